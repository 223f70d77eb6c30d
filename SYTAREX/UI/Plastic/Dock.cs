using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A panel for tool bars and tool groups: filled top to bottom from ColorFrom to ColorTo, with
    /// an optional plastic shine and a separator on the edge that faces the rest of the form.
    /// </summary>
    public class Dock : Panel
    {
        private Color _colorFrom = Color.WhiteSmoke;
        private Color _colorTo = Color.Gainsboro;
        private bool _plastic = true;
        private bool _showSeperator = true;

        public Dock()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.UserPaint, true);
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

        /// <summary>Adds the plastic shine over the upper half.</summary>
        [DefaultValue(true)]
        public bool Plastic
        {
            get { return _plastic; }
            set { _plastic = value; Invalidate(); }
        }

        /// <summary>
        /// Draws a separator (a dark and a light line) on the edge facing the rest of the form:
        /// the bottom when docked at the top, the top when docked at the bottom, and so on.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowSeperator
        {
            get { return _showSeperator; }
            set { _showSeperator = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            Graphics g = e.Graphics;
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, -1, bounds.Width, bounds.Height + 2),
                _colorFrom, _colorTo, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, bounds);
            }
            if (_plastic)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddRectangle(bounds);
                    PlasticPaint.Gloss(g, path, bounds);
                }
            }
            if (_showSeperator)
            {
                int right = bounds.Right - 1, bottom = bounds.Bottom - 1;
                switch (base.Dock)
                {
                    case DockStyle.Bottom:
                        g.DrawLine(SystemPens.ControlDark, 0, 0, right, 0);
                        g.DrawLine(SystemPens.ControlLightLight, 0, 1, right, 1);
                        break;
                    case DockStyle.Left:
                        g.DrawLine(SystemPens.ControlLightLight, right - 1, 0, right - 1, bottom);
                        g.DrawLine(SystemPens.ControlDark, right, 0, right, bottom);
                        break;
                    case DockStyle.Right:
                        g.DrawLine(SystemPens.ControlDark, 0, 0, 0, bottom);
                        g.DrawLine(SystemPens.ControlLightLight, 1, 0, 1, bottom);
                        break;
                    default:
                        g.DrawLine(SystemPens.ControlLightLight, 0, bottom - 1, right, bottom - 1);
                        g.DrawLine(SystemPens.ControlDark, 0, bottom, right, bottom);
                        break;
                }
            }
        }
    }
}
