// Stand-in for National Instruments Measurement Studio (Analysis.Dsp): scaled windows and a Butterworth band-pass IIR filter.
using System;
using System.Collections.Generic;
using static System.Math;

namespace NationalInstruments.Analysis.Dsp
{
    public class ScaledWindow
    {
        static readonly Dictionary<string, double[]> cache = new Dictionary<string, double[]>();
        readonly string name;
        readonly Func<int, double[]> make;

        ScaledWindow(string name, Func<int, double[]> make) { this.name = name; this.make = make; }

        static double[] Fill(int n, Func<int, double> f)
        {
            var w = new double[n];
            for (int i = 0; i < n; i++) w[i] = f(i);
            return w;
        }

        // Periodic cosine sum: w[i] = a0 - a1 cos(2 pi i/n) + a2 cos(4 pi i/n) - ...
        static ScaledWindow Cosine(string name, params double[] a) => new ScaledWindow(name, n => Fill(n, i =>
        {
            double s = 0;
            for (int k = 0; k < a.Length; k++) s += (k % 2 == 0 ? a[k] : -a[k]) * Cos(2 * PI * k * i / n);
            return s;
        }));

        // Window as a function of t = 2i/n - 1 in [-1, 1).
        static ScaledWindow Shape(string name, Func<double, double> f) => new ScaledWindow(name, n => Fill(n, i => f(2.0 * i / n - 1)));

        static double I0(double x)
        {
            double s = 1, t = 1;
            for (int k = 1; k < 500 && t > 1e-17 * s; k++) { t *= x * x / (4.0 * k * k); s += t; }
            return s;
        }

        static double Acosh(double x) => Log(x + Sqrt((x - 1) * (x + 1)));

        // Dolph-Chebyshev, 60 dB side lobes: inverse DFT of the Chebyshev polynomial response.
        static double[] Chebyshev(int n)
        {
            if (n < 3) return Fill(n, i => 1);
            double order = n - 1, beta = Cosh(Acosh(1000) / order);
            double[] re = new double[n], im = new double[n], w = new double[n];
            for (int k = 0; k < n; k++)
            {
                double x = beta * Cos(PI * k / n);
                double v = x > 1 ? Cosh(order * Acosh(x)) : x < -1 ? (n % 2 == 1 ? 1 : -1) * Cosh(order * Acosh(-x)) : Cos(order * Acos(x));
                re[k] = n % 2 == 1 ? v : v * Cos(PI * k / n);
                im[k] = n % 2 == 1 ? 0 : v * Sin(PI * k / n);
            }
            Fft.Transform(re, im);
            int h = n % 2 == 1 ? (n + 1) / 2 : n / 2 + 1, o = n % 2 == 1 ? 0 : 1;
            for (int i = 0; i < h - 1; i++) w[i] = re[h - 1 - i];
            for (int i = h - 1; i < n; i++) w[i] = re[i - (h - 1) + o];
            double max = 0;
            foreach (double v in w) max = Max(max, v);
            for (int i = 0; i < n; i++) w[i] /= max;
            return w;
        }

        public static ScaledWindow CreateRectangularWindow() => Cosine("Rectangular", 1);
        public static ScaledWindow CreateHanningWindow() => Cosine("Hanning", 0.5, 0.5);
        public static ScaledWindow CreateHammingWindow() => Cosine("Hamming", 0.54, 0.46);
        public static ScaledWindow CreateBlackmanHarrisWindow() => Cosine("BlackmanHarris", 0.42323, 0.49755, 0.07922);
        public static ScaledWindow CreateExactBlackmanWindow() => Cosine("ExactBlackman", 7938 / 18608.0, 9240 / 18608.0, 1430 / 18608.0);
        public static ScaledWindow CreateBlackmanWindow() => Cosine("Blackman", 0.42, 0.5, 0.08);
        public static ScaledWindow CreateFlatTopWindow() => Cosine("FlatTop", 0.21557895, 0.41663158, 0.277263158, 0.083578947, 0.006947368);
        public static ScaledWindow CreateBlackmanHarris4TermWindow() => Cosine("BlackmanHarris4", 0.35875, 0.48829, 0.14128, 0.01168);
        public static ScaledWindow CreateBlackmanHarris7TermWindow() => Cosine("BlackmanHarris7", 0.27105140069342, 0.43329793923448,
            0.21812299954311, 0.06592544638803, 0.01081174209837, 0.00077658482522, 0.00001388721735);
        public static ScaledWindow CreateLowSideLobeWindow() => Cosine("LowSideLobe", 0.323215218, 0.471492057, 0.17553428, 0.028497078, 0.001261367);
        public static ScaledWindow CreateBlackmanNuttallWindow() => Cosine("BlackmanNuttall", 0.3635819, 0.4891775, 0.1365995, 0.0106411);
        public static ScaledWindow CreateDolphChebyshevWindow() => new ScaledWindow("DolphChebyshev", Chebyshev);
        public static ScaledWindow CreateTriangleWindow() => Shape("Triangle", t => 1 - Abs(t));
        public static ScaledWindow CreateKaiserWindow() => Shape("Kaiser", t => I0(6 * Sqrt(1 - t * t)) / I0(6));
        public static ScaledWindow CreateGaussianWindow() => Shape("Gaussian", t => Exp(-0.5 * (t / 0.4) * (t / 0.4)));

        // Multiplies by w/mean(w) (unit coherent gain); reports ENBW in bins and the coherent gain of w.
        public void Apply(double[] waveform, out double equivalentNoiseBandwidth, out double coherentGain)
        {
            int n = waveform.Length;
            double[] w;
            lock (cache)
                if (!cache.TryGetValue(name + n, out w)) cache[name + n] = w = make(n);
            double s = 0, s2 = 0;
            foreach (double v in w) { s += v; s2 += v * v; }
            coherentGain = s / n;
            equivalentNoiseBandwidth = n * s2 / (s * s);
            for (int i = 0; i < n; i++) waveform[i] *= w[i] / coherentGain;
        }
    }
}

namespace NationalInstruments.Analysis.Dsp.Filters
{
    // Butterworth low-pass prototype -> band-pass -> bilinear (prewarped), as second-order sections g(1 - z^-2)/(1 + a1 z^-1 + a2 z^-2).
    public class ButterworthBandpassFilter
    {
        readonly List<double[]> sections = new List<double[]>();
        readonly double k, c2r, c2i, c1r, c1i;

        public ButterworthBandpassFilter(int order, double samplingFrequency, double lowerCutoff, double upperCutoff)
        {
            k = 2 * samplingFrequency;
            double w1 = k * Tan(PI * lowerCutoff / samplingFrequency), w2 = k * Tan(PI * upperCutoff / samplingFrequency);
            double b = w2 - w1, w0 = w1 * w2, wc = 2 * Atan(Sqrt(w0) / k);
            c1r = Cos(wc); c1i = -Sin(wc); c2r = Cos(2 * wc); c2i = -Sin(2 * wc);
            for (int i = 0; i < order; i++)
            {
                double th = PI * (2 * i + order + 1) / (2.0 * order), pr = Cos(th) * b / 2, pi = Sin(th) * b / 2;
                if (pi < -1e-9 * b) continue;
                // band-pass poles u +- sqrt(u^2 - w0) for u = p b / 2
                double qr = pr * pr - pi * pi - w0, qi = 2 * pr * pi, m = Sqrt(qr * qr + qi * qi);
                double dr = Sqrt((m + qr) / 2), di = Sqrt(Max(0, (m - qr) / 2)) * (qi < 0 ? -1 : 1);
                if (pi <= 1e-9 * b) Add(pr + dr, di, pr - dr, -di);
                else { Add(pr + dr, pi + di, pr + dr, -pi - di); Add(pr - dr, pi - di, pr - dr, di - pi); }
            }
        }

        void Add(double ar, double ai, double br, double bi)
        {
            var (zar, zai) = Z(ar, ai);
            var (zbr, zbi) = Z(br, bi);
            double a1 = -(zar + zbr), a2 = zar * zbr - zai * zbi;
            // normalise |H| = 1 at the band centre z = exp(i wc)
            double nr = 1 - c2r, dr = 1 + a1 * c1r + a2 * c2r, di = a1 * c1i + a2 * c2i;
            sections.Add(new[] { Sqrt((dr * dr + di * di) / (nr * nr + c2i * c2i)), a1, a2 });
        }

        // bilinear transform z = (k + s) / (k - s)
        (double, double) Z(double sr, double si)
        {
            double d = (k - sr) * (k - sr) + si * si;
            return (((k + sr) * (k - sr) - si * si) / d, 2 * k * si / d);
        }

        public double[] FilterData(double[] x)
        {
            // Each call starts every section from zero state and keeps none afterwards, so
            // consecutive blocks are filtered independently, each with a fresh transient. The
            // Measurement Studio filter objects carry their state from one FilterData call to the
            // next until Reset is called.
            var y = (double[])x.Clone();
            foreach (double[] c in sections)
            {
                double g = c[0], a1 = c[1], a2 = c[2], s1 = 0, s2 = 0;
                for (int i = 0; i < y.Length; i++)
                {
                    double v = g * y[i], o = v + s1;
                    s1 = s2 - a1 * o;
                    s2 = -v - a2 * o;
                    y[i] = o;
                }
            }
            return y;
        }
    }
}
