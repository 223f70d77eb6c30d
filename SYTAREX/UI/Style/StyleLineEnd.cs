using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// Picks the cap of one end of a line from a list of lines ending in each cap.
    /// </summary>
    public class StyleLineEnd : StylePicker
    {
        /// <summary>Which end of the line the picker shows: Base, the start at the left; End, the end at the right.</summary>
        public enum LineCapModes { Base, End }

        private static readonly object[] _caps = { LineCap.Flat, LineCap.ArrowAnchor, LineCap.RoundAnchor, LineCap.SquareAnchor, LineCap.DiamondAnchor };
        private LineCap _lineCapStyle = LineCap.Flat;
        private LineCapModes _previewStyle = LineCapModes.Base;

        /// <summary>The cap.</summary>
        [DefaultValue(LineCap.Flat)]
        public LineCap LineCapStyle
        {
            get { return _lineCapStyle; }
            set { _lineCapStyle = value; Invalidate(); }
        }

        /// <summary>The end of the line the cap is drawn on.</summary>
        [DefaultValue(LineCapModes.Base)]
        public LineCapModes PreviewStyle
        {
            get { return _previewStyle; }
            set { _previewStyle = value; Invalidate(); }
        }

        protected override object Value
        {
            get { return _lineCapStyle; }
            set { LineCapStyle = (LineCap)value; }
        }

        protected override object[] Choices
        {
            get { return _caps; }
        }

        /// <summary>
        /// A line with the cap drawn at the chosen end. The anchor caps are drawn as shapes, since
        /// not every GDI+ (libgdiplus under Mono) draws pen caps.
        /// </summary>
        protected override void DrawValue(Graphics Graphics, Rectangle Bounds, object Value)
        {
            SmoothingMode smoothing = Graphics.SmoothingMode;
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int y = Bounds.Y + Bounds.Height / 2;
            int x = _previewStyle == LineCapModes.Base ? Bounds.X + 5 : Bounds.Right - 5;
            int outward = _previewStyle == LineCapModes.Base ? -1 : 1;
            const int r = 4;
            using (Pen pen = new Pen(ForeColor, 2))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                Graphics.DrawLine(pen, Bounds.X + 5, y, Bounds.Right - 5, y);
                switch ((LineCap)Value)
                {
                    case LineCap.ArrowAnchor:
                        Graphics.FillPolygon(brush, new Point[] { new Point(x + outward * r, y), new Point(x - outward * r, y - r), new Point(x - outward * r, y + r) });
                        break;
                    case LineCap.RoundAnchor:
                        Graphics.FillEllipse(brush, x - r, y - r, 2 * r, 2 * r);
                        break;
                    case LineCap.SquareAnchor:
                        Graphics.FillRectangle(brush, x - r + 1, y - r + 1, 2 * r - 2, 2 * r - 2);
                        break;
                    case LineCap.DiamondAnchor:
                        Graphics.FillPolygon(brush, new Point[] { new Point(x - r, y), new Point(x, y - r), new Point(x + r, y), new Point(x, y + r) });
                        break;
                }
            }
            Graphics.SmoothingMode = smoothing;
        }
    }
}
