using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZennoRia
{
    /// <summary>
    /// A panel filled top to bottom from ColorFrom to ColorTo, with its background image, if any,
    /// stretched over the fill. It holds the beamset buttons of a probe box.
    /// </summary>
    public class GradientPanel : Panel
    {
        private Color _colorFrom = Color.White;
        private Color _colorTo = Color.Gainsboro;

        public GradientPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Color ColorFrom
        {
            get { return _colorFrom; }
            set { _colorFrom = value; Invalidate(); }
        }

        public Color ColorTo
        {
            get { return _colorTo; }
            set { _colorTo = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, _colorFrom, _colorTo, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, bounds);
            if (BackgroundImage != null) e.Graphics.DrawImage(BackgroundImage, bounds);
        }
    }
}
