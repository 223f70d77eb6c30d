using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// Picks a line's dash style from a list of lines drawn in each style.
    /// </summary>
    public class StyleLineStyle : StylePicker
    {
        private static readonly object[] _styles = { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot };
        private DashStyle _lineStyle = DashStyle.Solid;

        /// <summary>The dash style.</summary>
        [DefaultValue(DashStyle.Solid)]
        public DashStyle LineStyle
        {
            get { return _lineStyle; }
            set { _lineStyle = value; Invalidate(); }
        }

        protected override object Value
        {
            get { return _lineStyle; }
            set { LineStyle = (DashStyle)value; }
        }

        protected override object[] Choices
        {
            get { return _styles; }
        }

        protected override void DrawValue(Graphics Graphics, Rectangle Bounds, object Value)
        {
            using (Pen pen = new Pen(ForeColor, 2))
            {
                pen.DashStyle = (DashStyle)Value;
                int y = Bounds.Y + Bounds.Height / 2;
                Graphics.DrawLine(pen, Bounds.X + 2, y, Bounds.Right - 2, y);
            }
        }
    }
}
