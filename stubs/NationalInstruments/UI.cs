// Stand-in for National Instruments Measurement Studio (UI, UI.WindowsForms): waveform and scatter graphs drawn plainly with GDI+.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.UI
{
    public struct Range
    {
        public Range(double minimum, double maximum) { Minimum = minimum; Maximum = maximum; }
        public double Minimum { get; }
        public double Maximum { get; }
    }

    public enum AxisMode { Fixed, AutoScaleLoose, AutoScaleExact, StripChart }

    // Base of everything a graph holds: a change asks the owning graph to repaint.
    public abstract class GraphElement
    {
        internal Action Owner;
        internal virtual void Attach(Action owner) { Owner = owner; }
        internal void Changed() { Owner?.Invoke(); }
    }

    public abstract class Scale : GraphElement
    {
        internal Range range = new Range(0, 10);
        AxisMode mode = AxisMode.AutoScaleLoose;
        public Range Range { get => range; set { range = value; Mode = AxisMode.Fixed; } }
        public AxisMode Mode { get => mode; set { mode = value; Changed(); } }
        public string Caption { get; set; } = "";

        // Range to draw with; the autoscaled modes follow the data and keep the result.
        internal Range Fit(double[] v)
        {
            if (mode == AxisMode.Fixed) return range;
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (double d in v) if (!double.IsNaN(d) && !double.IsInfinity(d)) { lo = Math.Min(lo, d); hi = Math.Max(hi, d); }
            if (lo > hi) return range;
            if (mode == AxisMode.StripChart) lo = hi - (range.Maximum - range.Minimum);
            else if (hi - lo <= 1e-12 * Math.Abs(hi)) { lo -= 1; hi += 1; }
            else if (mode == AxisMode.AutoScaleLoose)
            {
                double step = Math.Pow(10, Math.Floor(Math.Log10(hi - lo))) / 2;
                lo = Math.Floor(lo / step) * step;
                hi = Math.Ceiling(hi / step) * step;
            }
            return range = new Range(lo, hi);
        }
    }

    public class XAxis : Scale { }
    public class YAxis : Scale { }

    public abstract class XYPlot : GraphElement
    {
        XAxis xAxis = new XAxis();
        YAxis yAxis = new YAxis();
        Color color = Color.Yellow;
        public XAxis XAxis { get => xAxis; set { xAxis = value; Attach(Owner); } }
        public YAxis YAxis { get => yAxis; set { yAxis = value; Attach(Owner); } }
        public int HistoryCapacity { get; set; } = 1000;
        public Color LineColor { get => color; set { color = value; Changed(); } }

        internal override void Attach(Action owner)
        {
            Owner = owner;
            if (owner != null) { xAxis.Owner = owner; yAxis.Owner = owner; owner(); }
        }

        internal abstract void GetData(out double[] x, out double[] y);

        // The last cap values of old followed by add.
        internal static double[] Keep(double[] old, double[] add, int cap)
        {
            int n = Math.Min(old.Length + add.Length, Math.Max(cap, 0)), na = Math.Min(add.Length, n);
            var r = new double[n];
            Array.Copy(old, old.Length - (n - na), r, 0, n - na);
            Array.Copy(add, add.Length - na, r, n - na, na);
            return r;
        }
    }

    public class WaveformPlot : XYPlot
    {
        double[] y = new double[0];
        double x0, dx = 1, next;

        public void PlotY(double[] yData, double start, double increment)
        {
            y = (double[])yData.Clone();
            x0 = start; dx = increment; next = start + y.Length * increment;
            Changed();
        }

        public void PlotYAppend(double[] yData, double increment)
        {
            y = Keep(y, yData, HistoryCapacity);
            dx = increment; next += yData.Length * increment; x0 = next - y.Length * increment;
            Changed();
        }

        public double[] GetYData() => (double[])y.Clone();

        internal override void GetData(out double[] x, out double[] yData)
        {
            x = new double[y.Length];
            for (int i = 0; i < x.Length; i++) x[i] = x0 + i * dx;
            yData = y;
        }
    }

    public class ScatterPlot : XYPlot
    {
        double[] xs = new double[0], ys = new double[0];

        public void PlotXYAppend(double[] xData, double[] yData)
        {
            xs = Keep(xs, xData, HistoryCapacity);
            ys = Keep(ys, yData, HistoryCapacity);
            Changed();
        }

        public double[] GetXData() => (double[])xs.Clone();
        public double[] GetYData() => (double[])ys.Clone();
        internal override void GetData(out double[] x, out double[] y) { x = xs; y = ys; }
    }

    public abstract class Annotation : GraphElement
    {
        string caption = "";
        public string Caption { get => caption; set { caption = value; Changed(); } }
    }

    public class XYPointAnnotation : Annotation
    {
        double x, y;
        public double XPosition { get => x; set => SetPosition(value, y); }
        public double YPosition { get => y; set => SetPosition(x, value); }
        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }
        public void SetPosition(double xPosition, double yPosition) { x = xPosition; y = yPosition; Changed(); }
    }

    public class XYCursor : GraphElement
    {
        double x, y;
        public double XPosition { get => x; set { x = value; Changed(); } }
        public double YPosition { get => y; set { y = value; Changed(); } }
        public XYPlot Plot { get; set; }
        public Color Color { get; set; } = Color.Red;
    }

    public class GraphElementCollection<T> where T : GraphElement
    {
        internal readonly List<T> Items = new List<T>();
        readonly Action owner;
        internal GraphElementCollection(Action owner) { this.owner = owner; }
        public T this[int index] => Items[index];
        public int Count => Items.Count;
        public void Add(T item) { Items.Add(item); item.Attach(owner); owner(); }
        public void AddRange(T[] items) { foreach (T item in items) Add(item); }
    }

    public class WaveformPlotCollection : GraphElementCollection<WaveformPlot> { internal WaveformPlotCollection(Action o) : base(o) { } }
    public class ScatterPlotCollection : GraphElementCollection<ScatterPlot> { internal ScatterPlotCollection(Action o) : base(o) { } }
    public class XAxisCollection : GraphElementCollection<XAxis> { internal XAxisCollection(Action o) : base(o) { } }
    public class YAxisCollection : GraphElementCollection<YAxis> { internal YAxisCollection(Action o) : base(o) { } }
    public class AnnotationCollection : GraphElementCollection<Annotation> { internal AnnotationCollection(Action o) : base(o) { } }
    public class XYCursorCollection : GraphElementCollection<XYCursor> { internal XYCursorCollection(Action o) : base(o) { } }
}

namespace NationalInstruments.UI.WindowsForms
{
    public abstract class XYGraph : Control
    {
        int updating;
        string caption = "";

        internal XYGraph()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.FromArgb(24, 24, 28);
            ForeColor = Color.Gainsboro;
            XAxes = new XAxisCollection(Changed);
            YAxes = new YAxisCollection(Changed);
            Annotations = new AnnotationCollection(Changed);
            Cursors = new XYCursorCollection(Changed);
        }

        public XAxisCollection XAxes { get; }
        public YAxisCollection YAxes { get; }
        public AnnotationCollection Annotations { get; }
        public XYCursorCollection Cursors { get; }
        public string Caption { get => caption; set { caption = value; Changed(); } }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (updating > 0 && --updating == 0) Invalidate(); }
        internal void Changed() { if (updating == 0) Invalidate(); }
        internal abstract IEnumerable<XYPlot> AllPlots { get; }

        static float Map(double v, Range r, float a, float b)
        {
            double p = a + (v - r.Minimum) / (r.Maximum - r.Minimum) * (b - a);
            return (float)Math.Max(-1e5, Math.Min(1e5, double.IsNaN(p) ? a : p));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            var r = new Rectangle(60, 22, Width - 70, Height - 44);
            if (r.Width < 4 || r.Height < 4) return;
            using (var text = new SolidBrush(ForeColor))
            {
                Action<string, float, float, float> write = (s, x, y, align) => g.DrawString(s, Font, text, x - align * g.MeasureString(s, Font).Width, y);
                write(caption, Width / 2, 3, 0.5f);
                g.DrawRectangle(Pens.DimGray, r);
                g.SetClip(r);
                XYPlot first = null;
                // Only the axes held by the plots are scaled and drawn. Axes added to XAxes and
                // YAxes are kept but never used here, unlike Measurement Studio, which shows every
                // axis in those collections.
                foreach (XYPlot p in AllPlots)
                {
                    first = first ?? p;
                    p.GetData(out double[] x, out double[] y);
                    Range xr = p.XAxis.Fit(x), yr = p.YAxis.Fit(y);
                    bool scatter = p is ScatterPlot;
                    int n = Math.Min(x.Length, y.Length), col = int.MinValue;
                    var pts = new List<PointF>();
                    float lo = 0, hi = 0;
                    for (int i = 0; i < n; i += scatter ? Math.Max(1, n / 20000) : 1)
                    {
                        float px = Map(x[i], xr, r.Left, r.Right), py = Map(y[i], yr, r.Bottom, r.Top);
                        if (scatter) pts.Add(new PointF(px, py));
                        else if ((int)px == col) { lo = Math.Min(lo, py); hi = Math.Max(hi, py); }
                        else
                        {
                            // waveforms: one min/max pair per pixel column
                            if (col != int.MinValue) pts.AddRange(new[] { new PointF(col, lo), new PointF(col, hi) });
                            col = (int)px; lo = hi = py;
                        }
                    }
                    if (col != int.MinValue) pts.AddRange(new[] { new PointF(col, lo), new PointF(col, hi) });
                    using (var pen = new Pen(p.LineColor))
                        if (pts.Count > 1) g.DrawLines(pen, pts.ToArray());
                }
                // Each cursor is drawn only as a vertical line at XPosition, and YPosition is not
                // used. Measurement Studio cursors show a horizontal crosshair line as well by
                // default.
                foreach (XYCursor c in Cursors.Items)
                {
                    XAxis ax = (c.Plot ?? first)?.XAxis;
                    if (ax == null) continue;
                    float px = Map(c.XPosition, ax.range, r.Left, r.Right);
                    using (var pen = new Pen(c.Color)) g.DrawLine(pen, px, r.Top, px, r.Bottom);
                }
                float ty = r.Top + 2;
                // Annotation captions are stacked as text in the top-left corner, and a point
                // annotation adds only a small circle at its position. Measurement Studio draws
                // each caption near its own point with an arrow to it.
                foreach (Annotation a in Annotations.Items)
                {
                    write(a.Caption, r.Left + 4, ty, 0);
                    ty += Font.Height;
                    var pa = a as XYPointAnnotation;
                    XAxis ax = pa?.XAxis ?? first?.XAxis;
                    YAxis ay = pa?.YAxis ?? first?.YAxis;
                    if (pa == null || ax == null || ay == null) continue;
                    float px = Map(pa.XPosition, ax.range, r.Left, r.Right), py = Map(pa.YPosition, ay.range, r.Bottom, r.Top);
                    if (r.Contains((int)px, (int)py)) g.DrawEllipse(Pens.White, px - 3, py - 3, 6, 6);
                }
                g.ResetClip();
                // Only the first plot's axes are labelled, with the minimum and maximum of each
                // range and the captions. There are no tick marks or grid, whereas the Measurement
                // Studio graphs draw ticks and labels along each axis.
                if (first == null) return;
                Range xa = first.XAxis.range, ya = first.YAxis.range;
                write(ya.Maximum.ToString("G5"), 2, r.Top, 0);
                write(ya.Minimum.ToString("G5"), 2, r.Bottom - Font.Height, 0);
                write(first.YAxis.Caption, 2, r.Top + r.Height / 2 - Font.Height / 2, 0);
                write(xa.Minimum.ToString("G5"), r.Left, r.Bottom + 2, 0);
                write(xa.Maximum.ToString("G5"), r.Right, r.Bottom + 2, 1);
                write(first.XAxis.Caption, r.Left + r.Width / 2, r.Bottom + 2, 0.5f);
            }
        }
    }

    public class WaveformGraph : XYGraph
    {
        public WaveformGraph() { Plots = new WaveformPlotCollection(Changed); }
        public WaveformPlotCollection Plots { get; }
        internal override IEnumerable<XYPlot> AllPlots => Plots.Items;
    }

    public class ScatterGraph : XYGraph
    {
        public ScatterGraph() { Plots = new ScatterPlotCollection(Changed); }
        public ScatterPlotCollection Plots { get; }
        internal override IEnumerable<XYPlot> AllPlots => Plots.Items;
    }
}
