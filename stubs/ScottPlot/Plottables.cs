// Plain stand-in for the ScottPlot 4 plotting library, written from the calls the program makes.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ScottPlot
{
    public enum LineStyle { Solid, Dash, Dot, DashDot, DashDotDot }
}

namespace ScottPlot.Plottable
{
    /// <summary>Anything that can be added to a <see cref="ScottPlot.Plot"/>.</summary>
    public interface IPlottable { }

    /// <summary>Internal view of a point list, independent of T.</summary>
    internal interface IPointSource
    {
        (double X, double Y)[] GetPoints();
        Color Color { get; }
        float LineWidth { get; }
    }

    /// <summary>A horizontal line at a fixed Y value.</summary>
    public class HLine : IPlottable
    {
        public double Y { get; set; }
        public Color Color { get; set; } = Color.Black;
        public float LineWidth { get; set; } = 1.5f;
        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
    }

    /// <summary>A growable list of (x, y) points drawn as a polyline. Add/Clear/reads lock on <see cref="SyncRoot"/>.</summary>
    public class ScatterPlotList<T> : IPlottable, IPointSource
    {
        private readonly List<T> xs = new List<T>(), ys = new List<T>();
        public object SyncRoot { get; } = new object();
        public string Label { get; set; }
        public Color Color { get; set; } = Color.Blue;
        public float LineWidth { get; set; } = 1.5f;

        public void Add(T x, T y) { lock (SyncRoot) { xs.Add(x); ys.Add(y); } }
        public void Clear() { lock (SyncRoot) { xs.Clear(); ys.Clear(); } }
        public int Count { get { lock (SyncRoot) return xs.Count; } }
        /// <summary>Snapshot copy of the X values.</summary>
        public T[] Xs { get { lock (SyncRoot) return xs.ToArray(); } }
        /// <summary>Snapshot copy of the Y values.</summary>
        public T[] Ys { get { lock (SyncRoot) return ys.ToArray(); } }

        /// <summary>Consistent snapshot of all points converted to double.</summary>
        public (double X, double Y)[] GetPoints()
        {
            lock (SyncRoot)
            {
                var pts = new (double, double)[xs.Count];
                for (int i = 0; i < pts.Length; i++) pts[i] = (Convert.ToDouble(xs[i]), Convert.ToDouble(ys[i]));
                return pts;
            }
        }
    }
}
