// Plain stand-in for the ScottPlot 4 plotting library, written from the calls the program makes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using ScottPlot.Plottable;

namespace ScottPlot
{
    /// <summary>Holds plottables and axis limits and draws them with System.Drawing.</summary>
    public class Plot
    {
        private readonly List<IPlottable> plottables = new List<IPlottable>();
        private readonly object sync = new object();
        private double? xMin, xMax, yMin, yMax;

        public string YAxisLabel { get; private set; } = "";

        public void YLabel(string label) => YAxisLabel = label ?? "";
        public void SetAxisLimitsX(double xMin, double xMax) { this.xMin = xMin; this.xMax = xMax; }
        public void SetAxisLimitsY(double yMin, double yMax) { this.yMin = yMin; this.yMax = yMax; }

        /// <summary>Current limits (X fitted to data / Y auto if never set).</summary>
        public (double XMin, double XMax, double YMin, double YMax) GetAxisLimits()
        {
            var (x0, x1) = xMin.HasValue ? (xMin.Value, xMax.Value) : FitX();
            var (y0, y1) = yMin.HasValue ? (yMin.Value, yMax.Value) : (FitY(x0, x1) ?? (-1, 1));
            return (x0, x1, y0, y1);
        }

        /// <summary>Fits Y to the list data inside the X limits (5% margin); keeps limits when there is no data.</summary>
        public void AxisAutoY()
        {
            var (x0, x1) = xMin.HasValue ? (xMin.Value, xMax.Value) : FitX();
            var fit = FitY(x0, x1);
            if (fit.HasValue) (yMin, yMax) = fit.Value;
        }

        public HLine AddHorizontalLine(double y, Color color, float width, LineStyle style)
        {
            var line = new HLine { Y = y, Color = color, LineWidth = width, LineStyle = style };
            Add(line);
            return line;
        }

        public void Add(IPlottable plottable) { lock (sync) if (plottable != null && !plottables.Contains(plottable)) plottables.Add(plottable); }
        public void Remove(IPlottable plottable) { lock (sync) plottables.Remove(plottable); }
        public void Clear() { lock (sync) plottables.Clear(); }
        public IPlottable[] GetPlottables() { lock (sync) return plottables.ToArray(); }

        private IEnumerable<(double X, double Y)> AllPoints() =>
            GetPlottables().OfType<IPointSource>().SelectMany(s => s.GetPoints());

        private (double, double) FitX()
        {
            var xs = AllPoints().Select(p => p.X).Where(IsFinite).ToList();
            return xs.Count == 0 ? (0, 1) : Widen(xs.Min(), xs.Max(), 0);
        }

        private (double, double)? FitY(double x0, double x1)
        {
            var ys = AllPoints().Where(p => p.X >= x0 && p.X <= x1).Select(p => p.Y).Where(IsFinite).ToList();
            if (ys.Count == 0) return null;
            return Widen(ys.Min(), ys.Max(), 0.05);
        }

        private static (double, double) Widen(double min, double max, double margin)
        {
            if (min == max) return (min - 1, max + 1);
            double pad = (max - min) * margin;
            return (min - pad, max + pad);
        }

        private static bool IsFinite(double v) => !double.IsNaN(v) && !double.IsInfinity(v);

        /// <summary>Draws frame, Y label, Y/X tick labels, scatter lists and horizontal lines into <paramref name="area"/>.</summary>
        public void Draw(Graphics g, Rectangle area)
        {
            var data = new Rectangle(area.Left + 70, area.Top + 14, area.Width - 90, area.Height - 40);
            if (data.Width < 2 || data.Height < 2) return;
            var (x0, x1, y0, y1) = GetAxisLimits();
            if (x1 == x0) x1 = x0 + 1;
            if (y1 == y0) y1 = y0 + 1;
            PointF ToPx(double x, double y) => new PointF(
                (float)Math.Max(-1e6, Math.Min(1e6, data.Left + (x - x0) / (x1 - x0) * data.Width)),
                (float)Math.Max(-1e6, Math.Min(1e6, data.Bottom - (y - y0) / (y1 - y0) * data.Height)));

            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            using (var frame = new Pen(Color.Black))
            using (var right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            using (var center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near })
            {
                // Only three Y ticks (bottom, middle, top) and two X labels at the ends are drawn
                // here. ScottPlot itself places evenly spaced ticks at round values.
                foreach (var v in new[] { y0, (y0 + y1) / 2, y1 })
                {
                    float py = ToPx(x0, v).Y;
                    g.DrawLine(frame, data.Left - 4, py, data.Left, py);
                    g.DrawString(v.ToString("G4", CultureInfo.CurrentCulture), font, Brushes.Black, data.Left - 5, py, right);
                }
                foreach (var v in new[] { x0, x1 })
                    g.DrawString(v.ToString("G6", CultureInfo.CurrentCulture), font, Brushes.Black, ToPx(v, y0).X, data.Bottom + 3, center);
                if (YAxisLabel.Length > 0)
                {
                    var state = g.Save();
                    g.TranslateTransform(area.Left + 2, data.Top + data.Height / 2f);
                    g.RotateTransform(-90);
                    g.DrawString(YAxisLabel, font, Brushes.Black, 0, 0, center);
                    g.Restore(state);
                }

                var oldClip = g.Clip;
                g.SetClip(data);
                foreach (var p in GetPlottables())
                {
                    if (p is HLine h)
                        using (var pen = new Pen(h.Color, h.LineWidth) { DashStyle = (DashStyle)(int)h.LineStyle })
                            g.DrawLine(pen, data.Left, ToPx(x0, h.Y).Y, data.Right, ToPx(x0, h.Y).Y);
                    else if (p is IPointSource s)
                    {
                        var pts = s.GetPoints().Where(q => IsFinite(q.X) && IsFinite(q.Y)).Select(q => ToPx(q.X, q.Y)).ToArray();
                        using (var pen = new Pen(s.Color, s.LineWidth))
                        using (var brush = new SolidBrush(s.Color))
                            if (pts.Length > 1) g.DrawLines(pen, pts);
                            else if (pts.Length == 1) g.FillEllipse(brush, pts[0].X - 2, pts[0].Y - 2, 4, 4);
                    }
                }
                g.Clip = oldClip;
                oldClip.Dispose();
                g.DrawRectangle(frame, data);
            }
        }
    }
}
