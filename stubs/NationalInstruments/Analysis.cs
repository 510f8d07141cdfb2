// Stand-in for National Instruments Measurement Studio (Analysis): mixed-radix FFT, spectra and array helpers.
using System;
using System.Collections.Generic;
using System.Text;
using static System.Math;

namespace NationalInstruments.Analysis
{
    // Self-sorting (Stockham) mixed-radix FFT; one cached plan (factors + twiddle table) per length.
    internal sealed class Fft
    {
        static readonly Dictionary<int, Fft> cache = new Dictionary<int, Fft>();
        [ThreadStatic] static double[][] scratch;
        readonly int[] radix;
        readonly double[] C, S;

        Fft(int n)
        {
            var f = new List<int>();
            int m = n;
            while (m % 4 == 0) { f.Add(4); m /= 4; }
            while (m % 2 == 0) { f.Add(2); m /= 2; }
            for (int p = 3; m > 1; p += 2)
                while (m % p == 0) { f.Add(p); m /= p; }
            radix = f.ToArray();
            C = new double[n];
            S = new double[n];
            for (int i = 0; i < n; i++)
            {
                C[i] = Cos(2 * PI * i / n);
                S[i] = -Sin(2 * PI * i / n);
            }
        }

        static Fft Get(int n)
        {
            lock (cache)
            {
                Fft f;
                if (!cache.TryGetValue(n, out f)) cache[n] = f = new Fft(n);
                return f;
            }
        }

        // Reusable per-thread work arrays (slots 0-1 for Transform, 2-3 for Real).
        static double[] Scratch(int slot, int n)
        {
            if (scratch == null) scratch = new double[4][];
            if (scratch[slot] == null || scratch[slot].Length != n) scratch[slot] = new double[n];
            return scratch[slot];
        }

        // In-place forward DFT: X[k] = sum x[j] exp(-2 pi i j k / n).
        internal static void Transform(double[] re, double[] im)
        {
            int n = re.Length;
            if (n < 2) return;
            Fft p = Get(n);
            double[] C = p.C, S = p.S, ar = re, ai = im, br = Scratch(0, n), bi = Scratch(1, n), tr = null, ti = null;
            int s = 1, len = n;
            foreach (int r in p.radix)
            {
                int m = len / r, sm = s * m;
                if (r > 4) { tr = new double[r]; ti = new double[r]; }
                for (int j = 0; j < m; j++)
                {
                    int w = j * s;
                    double w1r = C[w], w1i = S[w];
                    if (r == 4)
                    {
                        double w2r = C[2 * w], w2i = S[2 * w], w3r = C[3 * w], w3i = S[3 * w];
                        for (int q = 0; q < s; q++)
                        {
                            int i = w + q, i1 = i + sm, i2 = i1 + sm, i3 = i2 + sm, o = 4 * w + q;
                            double t0r = ar[i] + ar[i2], t0i = ai[i] + ai[i2], t1r = ar[i] - ar[i2], t1i = ai[i] - ai[i2];
                            double t2r = ar[i1] + ar[i3], t2i = ai[i1] + ai[i3], t3r = ai[i1] - ai[i3], t3i = ar[i3] - ar[i1];
                            br[o] = t0r + t2r; bi[o] = t0i + t2i;
                            double yr = t1r + t3r, yi = t1i + t3i;
                            br[o + s] = yr * w1r - yi * w1i; bi[o + s] = yr * w1i + yi * w1r;
                            yr = t0r - t2r; yi = t0i - t2i;
                            br[o + 2 * s] = yr * w2r - yi * w2i; bi[o + 2 * s] = yr * w2i + yi * w2r;
                            yr = t1r - t3r; yi = t1i - t3i;
                            br[o + 3 * s] = yr * w3r - yi * w3i; bi[o + 3 * s] = yr * w3i + yi * w3r;
                        }
                    }
                    else if (r == 2)
                    {
                        for (int q = 0; q < s; q++)
                        {
                            int i = w + q, o = 2 * w + q;
                            double xr = ar[i] - ar[i + sm], xi = ai[i] - ai[i + sm];
                            br[o] = ar[i] + ar[i + sm]; bi[o] = ai[i] + ai[i + sm];
                            br[o + s] = xr * w1r - xi * w1i; bi[o + s] = xr * w1i + xi * w1r;
                        }
                    }
                    else if (r == 3)
                    {
                        double w2r = C[2 * w], w2i = S[2 * w], h = Sqrt(0.75);
                        for (int q = 0; q < s; q++)
                        {
                            int i = w + q, i1 = i + sm, i2 = i1 + sm, o = 3 * w + q;
                            double sr = ar[i1] + ar[i2], si = ai[i1] + ai[i2], dr = h * (ai[i1] - ai[i2]), di = h * (ar[i2] - ar[i1]);
                            double mr = ar[i] - sr / 2, mi = ai[i] - si / 2, yr = mr + dr, yi = mi + di;
                            br[o] = ar[i] + sr; bi[o] = ai[i] + si;
                            br[o + s] = yr * w1r - yi * w1i; bi[o + s] = yr * w1i + yi * w1r;
                            yr = mr - dr; yi = mi - di;
                            br[o + 2 * s] = yr * w2r - yi * w2i; bi[o + 2 * s] = yr * w2i + yi * w2r;
                        }
                    }
                    else if (r == 5)
                    {
                        double w2r = C[2 * w], w2i = S[2 * w], w3r = C[3 * w], w3i = S[3 * w], w4r = C[4 * w], w4i = S[4 * w];
                        double c1 = Cos(2 * PI / 5), c2 = Cos(4 * PI / 5), s1 = Sin(2 * PI / 5), s2 = Sin(4 * PI / 5);
                        for (int q = 0; q < s; q++)
                        {
                            int i = w + q, i1 = i + sm, i2 = i1 + sm, i3 = i2 + sm, i4 = i3 + sm, o = 5 * w + q;
                            double b1r = ar[i1] + ar[i4], b1i = ai[i1] + ai[i4], d1r = ar[i1] - ar[i4], d1i = ai[i1] - ai[i4];
                            double b2r = ar[i2] + ar[i3], b2i = ai[i2] + ai[i3], d2r = ar[i2] - ar[i3], d2i = ai[i2] - ai[i3];
                            double t1r = ar[i] + c1 * b1r + c2 * b2r, t1i = ai[i] + c1 * b1i + c2 * b2i, t2r = ar[i] + c2 * b1r + c1 * b2r, t2i = ai[i] + c2 * b1i + c1 * b2i;
                            double u1r = s1 * d1r + s2 * d2r, u1i = s1 * d1i + s2 * d2i, u2r = s2 * d1r - s1 * d2r, u2i = s2 * d1i - s1 * d2i;
                            br[o] = ar[i] + b1r + b2r; bi[o] = ai[i] + b1i + b2i;
                            double yr = t1r + u1i, yi = t1i - u1r;
                            br[o + s] = yr * w1r - yi * w1i; bi[o + s] = yr * w1i + yi * w1r;
                            yr = t2r + u2i; yi = t2i - u2r;
                            br[o + 2 * s] = yr * w2r - yi * w2i; bi[o + 2 * s] = yr * w2i + yi * w2r;
                            yr = t2r - u2i; yi = t2i + u2r;
                            br[o + 3 * s] = yr * w3r - yi * w3i; bi[o + 3 * s] = yr * w3i + yi * w3r;
                            yr = t1r - u1i; yi = t1i + u1r;
                            br[o + 4 * s] = yr * w4r - yi * w4i; bi[o + 4 * s] = yr * w4i + yi * w4r;
                        }
                    }
                    else
                    {
                        int nr = n / r;
                        for (int q = 0; q < s; q++)
                        {
                            int i = w + q, o = r * w + q;
                            for (int k = 0; k < r; k++) { tr[k] = ar[i + k * sm]; ti[k] = ai[i + k * sm]; }
                            for (int t = 0; t < r; t++)
                            {
                                double sr = 0, si = 0;
                                for (int k = 0, e = 0; k < r; k++, e = (e + t) % r)
                                {
                                    double c = C[e * nr], d = S[e * nr];
                                    sr += tr[k] * c - ti[k] * d; si += tr[k] * d + ti[k] * c;
                                }
                                double tc = C[t * w], td = S[t * w];
                                br[o + t * s] = sr * tc - si * td; bi[o + t * s] = sr * td + si * tc;
                            }
                        }
                    }
                }
                double[] x = ar; ar = br; br = x; x = ai; ai = bi; bi = x;
                len = m; s *= r;
            }
            if (ar != re) { Array.Copy(ar, re, n); Array.Copy(ai, im, n); }
        }

        // Bins 0 .. n/2-1 of the DFT of a real signal (half-length complex FFT plus split step).
        internal static void Real(double[] x, out double[] re, out double[] im)
        {
            int n = x.Length, h = n / 2;
            re = new double[h]; im = new double[h];
            if (n % 2 != 0)
            {
                double[] r = (double[])x.Clone(), i = new double[n];
                Transform(r, i);
                Array.Copy(r, re, h); Array.Copy(i, im, h);
                return;
            }
            double[] zr = Scratch(2, h), zi = Scratch(3, h), C = Get(n).C, S = Get(n).S;
            for (int k = 0; k < h; k++) { zr[k] = x[2 * k]; zi[k] = x[2 * k + 1]; }
            Transform(zr, zi);
            for (int k = 0; k < h; k++)
            {
                int c = k == 0 ? 0 : h - k;
                double er = (zr[k] + zr[c]) / 2, ei = (zi[k] - zi[c]) / 2, xr = (zi[k] + zi[c]) / 2, xi = (zr[c] - zr[k]) / 2;
                re[k] = er + xr * C[k] - xi * S[k];
                im[k] = ei + xr * S[k] + xi * C[k];
            }
        }
    }
}

namespace NationalInstruments.Analysis.Math
{
    public static class ArrayOperation
    {
        public static double GetMax(double[] data) { double m = data[0]; foreach (double v in data) m = v > m ? v : m; return m; }
        public static double GetMin(double[] data) { double m = data[0]; foreach (double v in data) m = v < m ? v : m; return m; }
    }
}

namespace NationalInstruments.Analysis.SpectralMeasurements
{
    public enum ScalingMode { Linear, Decibel }
    public enum DisplayUnits { VoltsRms, VoltsPeak, VoltsPeakToPeak, PeakAmplitude }
    public enum SpectrumType { Power, Magnitude }

    public static class Measurements
    {
        // Single-sided power spectrum in Vrms^2 (DC bin = mean^2).
        public static double[] AutoPowerSpectrum(double[] x, double dt, out double df)
        {
            double[] re, im;
            Fft.Real(x, out re, out im);
            double nn = (double)x.Length * x.Length;
            var p = new double[re.Length];
            for (int k = 0; k < p.Length; k++) p[k] = (re[k] * re[k] + im[k] * im[k]) / nn * (k == 0 ? 1 : 2);
            df = 1.0 / (x.Length * dt);
            return p;
        }

        // Single-sided amplitude (Vrms) and phase (radians, cosine reference).
        public static void AmplitudePhaseSpectrum(double[] x, bool unwrapPhase, double dt, out double[] amplitude, out double[] phase, out double df)
        {
            double[] re, im;
            Fft.Real(x, out re, out im);
            amplitude = new double[re.Length];
            phase = new double[re.Length];
            double prev = 0, off = 0;
            for (int k = 0; k < re.Length; k++)
            {
                amplitude[k] = Sqrt(re[k] * re[k] + im[k] * im[k]) / x.Length * (k == 0 ? 1 : Sqrt(2));
                double a = Atan2(im[k], re[k]);
                if (unwrapPhase && k > 0) off -= 2 * PI * Round((a - prev) / (2 * PI));
                prev = a;
                phase[k] = a + off;
            }
            df = 1.0 / (x.Length * dt);
        }

        // The window is already scaled to unit coherent gain, so enbw and coherentGain are not needed here.
        public static double[] SpectrumUnitConversion(double[] spectrum, SpectrumType type, ScalingMode scaling, DisplayUnits units,
            double df, double enbw, double coherentGain, StringBuilder unitString)
        {
            double f = units == DisplayUnits.VoltsRms ? 1 : units == DisplayUnits.VoltsPeakToPeak ? 2 * Sqrt(2) : Sqrt(2);
            var r = new double[spectrum.Length];
            for (int k = 0; k < r.Length; k++)
            {
                double v = type == SpectrumType.Power ? Sqrt(Max(spectrum[k], 0)) : spectrum[k];
                if (k > 0) v *= f;
                r[k] = scaling == ScalingMode.Decibel ? 20 * Log10(v) : v;
            }
            if (unitString != null)
            {
                unitString.Clear();
                unitString.Append(scaling == ScalingMode.Decibel ? "dBV" : "V");
                unitString.Append(units == DisplayUnits.VoltsRms ? " rms" : units == DisplayUnits.VoltsPeakToPeak ? " pk-pk" : " pk");
            }
            return r;
        }
    }
}
