// Plain stand-in for the ScottPlot 4 plotting library, written from the calls the program makes.
using System.Drawing;
using System.Windows.Forms;

namespace ScottPlot
{
    /// <summary>A control that paints its <see cref="Plot"/>.</summary>
    public class FormsPlot : Control
    {
        public Plot Plot { get; } = new Plot();

        public FormsPlot()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public void Refresh(bool lowQuality, bool skipIfCurrentlyRendering) => Invalidate();
        public void Render() => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Plot.Draw(e.Graphics, ClientRectangle);
        }
    }
}
