using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// Picks a line weight (a pen width) from a list of lines of each weight.
    /// </summary>
    public class StyleLineWeight : StylePicker
    {
        private static readonly object[] _weights = { 0.5f, 1f, 1.5f, 2f, 3f, 4f, 6f, 8f };
        private float _lineWeight = 1f;

        /// <summary>The pen width.</summary>
        [DefaultValue(1f)]
        public float LineWeight
        {
            get { return _lineWeight; }
            set { _lineWeight = value; Invalidate(); }
        }

        protected override object Value
        {
            get { return _lineWeight; }
            set { LineWeight = (float)value; }
        }

        protected override object[] Choices
        {
            get { return _weights; }
        }

        /// <summary>The weight's number, then a line of that weight (no thicker than the bounds).</summary>
        protected override void DrawValue(Graphics Graphics, Rectangle Bounds, object Value)
        {
            float weight = (float)Value;
            string text = weight.ToString();
            Size size = TextRenderer.MeasureText(text, Font);
            int textWidth = Bounds.Width >= 50 ? size.Width : 0;
            if (textWidth > 0)
            {
                TextRenderer.DrawText(Graphics, text, Font, new Rectangle(Bounds.X, Bounds.Y, textWidth, Bounds.Height), ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            using (Pen pen = new Pen(ForeColor, Math.Min(weight, Bounds.Height)))
            {
                int y = Bounds.Y + Bounds.Height / 2;
                Graphics.DrawLine(pen, Bounds.X + textWidth + 2, y, Bounds.Right - 2, y);
            }
        }
    }
}
