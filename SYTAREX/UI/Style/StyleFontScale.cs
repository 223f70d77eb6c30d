using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// Picks a text scale, a whole number (its meaning, e.g. tenths, is the caller's), from a list.
    /// </summary>
    public class StyleFontScale : StylePicker
    {
        private static readonly object[] _scales = { 4, 6, 8, 10, 12, 14, 16, 18, 20, 24, 28, 32, 48 };
        private int _fontScale = 10;

        /// <summary>The scale.</summary>
        [DefaultValue(10)]
        public int FontScale
        {
            get { return _fontScale; }
            set { _fontScale = value; Invalidate(); }
        }

        protected override object Value
        {
            get { return _fontScale; }
            set { FontScale = (int)value; }
        }

        protected override object[] Choices
        {
            get { return _scales; }
        }

        /// <summary>A letter growing with the scale, and the number.</summary>
        protected override void DrawValue(Graphics Graphics, Rectangle Bounds, object Value)
        {
            int scale = (int)Value;
            float size = Math.Max(5f, Math.Min(Bounds.Height, 4f + scale / 3f));
            using (Font letter = new Font(Font.FontFamily, size, FontStyle.Regular, GraphicsUnit.Pixel))
            {
                TextRenderer.DrawText(Graphics, "A", letter, new Rectangle(Bounds.X, Bounds.Y, Bounds.Height, Bounds.Height), ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom | TextFormatFlags.NoPadding);
            }
            Rectangle number = new Rectangle(Bounds.X + Bounds.Height, Bounds.Y, Bounds.Width - Bounds.Height, Bounds.Height);
            TextRenderer.DrawText(Graphics, scale.ToString(), Font, number, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}
