using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A captioned slider: the caption (Text) in a column of CaptionWidth at the left, then a box
    /// showing the value and its unit, filled to where the value lies between Min and Max.
    /// Dragging over the box slides the value in steps of Increment, the spin buttons step it,
    /// clicking opens an edit box. Each change by the user is offered to Validate first and then
    /// raises Changed.
    /// </summary>
    public class SpinSlider : SpinLabel
    {
        /// <summary>Value: a value box without the slider fill (no dragging).</summary>
        public enum SpinSliderDisplayModes
        {
            BoxAndFill,
            Slider = BoxAndFill,
            SpinSlider = BoxAndFill,
            ValueWithSlider = BoxAndFill,
            BothValueAndScale = BoxAndFill,
            Horizontal = BoxAndFill,
            Value,
            NumericEdit = Value
        }

        /// <summary>A change the user is making: Value is the proposed value; Cancel refuses it.</summary>
        public class ValidationEventArgs : CancelEventArgs
        {
            public ValidationEventArgs(float Value)
            {
                this.Value = Value;
            }

            public float Value { get; private set; }
        }

        public delegate void ChangeVaidationHandler(object sender, ValidationEventArgs args);

        /// <summary>
        /// Raised before a change by the user is kept; the slider's Value already holds the
        /// proposed value. A handler that sets Cancel keeps the old value.
        /// </summary>
        public event ChangeVaidationHandler Validate;

        private CaptionAlignments _captionAlignment = CaptionAlignments.Left;
        private int _captionWidth = 80;
        private SpinSliderDisplayModes _displayMode = SpinSliderDisplayModes.BoxAndFill;
        private bool _fillVisible = true;
        private Image _glyph;

        public CaptionAlignments CaptionAlignment
        {
            get { return _captionAlignment; }
            set { _captionAlignment = value; Invalidate(); }
        }

        public int CaptionWidth
        {
            get { return _captionWidth; }
            set { _captionWidth = value; Invalidate(); }
        }

        public SpinSliderDisplayModes DisplayMode
        {
            get { return _displayMode; }
            set { _displayMode = value; Invalidate(); }
        }

        /// <summary>Whether the box is filled up to the value.</summary>
        public bool FillVisible
        {
            get { return _fillVisible; }
            set { _fillVisible = value; Invalidate(); }
        }

        /// <summary>An image drawn before the caption.</summary>
        public Image Glyph
        {
            get { return _glyph; }
            set { _glyph = value; Invalidate(); }
        }

        /// <summary>The value rounded to a whole number.</summary>
        public int ValueInt
        {
            get { return (int)Math.Round(Value); }
        }

        private bool IsSlider
        {
            get { return _displayMode == SpinSliderDisplayModes.BoxAndFill; }
        }

        private int GlyphWidth
        {
            get { return _glyph == null ? 0 : ClientSize.Height + 2; }
        }

        protected override Rectangle ValueBounds
        {
            get
            {
                int left = Math.Min(GlyphWidth + _captionWidth, ClientSize.Width);
                return new Rectangle(left, 0, ClientSize.Width - left, ClientSize.Height);
            }
        }

        protected override bool AcceptValue(float NewValue)
        {
            if (Validate == null) return true;
            ValidationEventArgs args = new ValidationEventArgs(NewValue);
            Validate(this, args);
            return !args.Cancel;
        }

        /// <summary>Slides the value to where X lies across the box, in steps of Increment.</summary>
        protected override void DragTo(int X)
        {
            if (!IsSlider) return;
            Rectangle box = TextBounds;
            float fraction = box.Width <= 1 ? 0 : Math.Max(0f, Math.Min(1f, (X - box.Left) / (float)(box.Width - 1)));
            float value = Min + fraction * (Max - Min);
            if (Increment > 0) value = Min + (float)Math.Round((value - Min) / Increment) * Increment;
            ChangeValue(Math.Min(value, Max));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int height = ClientSize.Height;
            if (_glyph != null)
                g.DrawImage(_glyph, new Rectangle(0, 0, height, height));

            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
            flags |= _captionAlignment == CaptionAlignments.LeftRight ? TextFormatFlags.Right : TextFormatFlags.Left;
            TextRenderer.DrawText(g, Text, Font, new Rectangle(GlyphWidth, 0, _captionWidth - 4, height), TextColor, flags);

            Rectangle box = ValueBounds;
            if (box.Width <= 0) return;
            DrawBox(g, box);
            Rectangle text = TextBounds;
            if (IsSlider && _fillVisible && Max > Min)
            {
                float fraction = Math.Max(0f, Math.Min(1f, (Value - Min) / (Max - Min)));
                Rectangle fill = new Rectangle(text.X + 1, text.Y + 1, (int)Math.Round((text.Width - 2) * fraction), text.Height - 2);
                using (Brush brush = new SolidBrush(Enabled ? Color.FromArgb(140, SystemColors.Highlight) : SystemColors.ControlLight))
                    g.FillRectangle(brush, fill);
            }
            string shown = UnitText.Length > 0 ? ValueText + " " + UnitText : ValueText;
            TextRenderer.DrawText(g, shown, Font, text, TextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix
                | (IsSlider ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Right));
            if (ShowButtons) DrawSpinButtons(g, ButtonBounds);
        }
    }
}
