using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// A colour swatch that opens a palette. ShowNone adds a "None" choice, which picks
    /// Color.Empty (callers read it as "no fill"); ShowAlpha adds opacity steps for the colour.
    /// </summary>
    public class StyleColor : StylePicker
    {
        /// <summary>How the swatch shows the colour: Fill, across the whole swatch; Box, as a small framed square.</summary>
        public enum ColorPreviewStyles { Fill, Box }

        private const int CELL = 22;
        private const int COLUMNS = 8;
        private static readonly int[] _palette =
        {
            0x000000, 0x993300, 0x333300, 0x003300, 0x003366, 0x000080, 0x333399, 0x333333,
            0x800000, 0xFF6600, 0x808000, 0x008000, 0x008080, 0x0000FF, 0x666699, 0x808080,
            0xFF0000, 0xFF9900, 0x99CC00, 0x339966, 0x33CCCC, 0x3366FF, 0x800080, 0x999999,
            0xFF00FF, 0xFFCC00, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x00CCFF, 0x993366, 0xC0C0C0,
            0xFF99CC, 0xFFCC99, 0xFFFF99, 0xCCFFCC, 0xCCFFFF, 0x99CCFF, 0xCC99FF, 0xFFFFFF
        };
        private static readonly int[] _opacities = { 100, 75, 50, 25 };

        private Color _color = Color.Black;
        private bool _showAlpha = true;
        private bool _showNone = true;
        private ColorPreviewStyles _previewStyle = ColorPreviewStyles.Fill;

        /// <summary>The colour; Color.Empty is "None".</summary>
        public Color Color
        {
            get { return _color; }
            set { _color = value; Invalidate(); }
        }

        /// <summary>Whether the palette offers opacity steps.</summary>
        [DefaultValue(true)]
        public bool ShowAlpha
        {
            get { return _showAlpha; }
            set { _showAlpha = value; }
        }

        /// <summary>Whether the palette offers "None" (Color.Empty).</summary>
        [DefaultValue(true)]
        public bool ShowNone
        {
            get { return _showNone; }
            set { _showNone = value; }
        }

        [DefaultValue(ColorPreviewStyles.Fill)]
        public ColorPreviewStyles PreviewStyle
        {
            get { return _previewStyle; }
            set { _previewStyle = value; Invalidate(); }
        }

        protected override object Value
        {
            get { return _color; }
            set { Color = (Color)value; }
        }

        /// <summary>The swatch: the colour over a checker board (so opacity shows), or a white box crossed in red for None.</summary>
        protected override void DrawValue(Graphics Graphics, Rectangle Bounds, object Value)
        {
            Color color = (Color)Value;
            Rectangle swatch = Bounds;
            if (_previewStyle == ColorPreviewStyles.Box)
            {
                int side = Bounds.Height - 2;
                swatch = new Rectangle(Bounds.X + (Bounds.Width - side) / 2, Bounds.Y + 1, side, side);
            }
            Graphics.FillRectangle(Brushes.White, swatch);
            if (color.IsEmpty)
            {
                Graphics.DrawLine(Pens.Red, swatch.Left, swatch.Bottom - 1, swatch.Right - 1, swatch.Top);
            }
            else
            {
                if (color.A < 255)
                {
                    using (Brush checker = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Silver, Color.White))
                    {
                        Graphics.FillRectangle(checker, swatch);
                    }
                }
                using (Brush brush = new SolidBrush(color))
                {
                    Graphics.FillRectangle(brush, swatch);
                }
            }
            if (_previewStyle == ColorPreviewStyles.Box) Graphics.DrawRectangle(SystemPens.ControlDarkDark, swatch.X, swatch.Y, swatch.Width - 1, swatch.Height - 1);
        }

        /// <summary>The palette: a grid of colours, then "None" and the opacity steps where shown.</summary>
        protected override Control CreateDropDown()
        {
            Panel panel = new Panel();
            panel.BackColor = SystemColors.Window;
            int width = COLUMNS * CELL + 6;
            int alpha = _color.IsEmpty || _color.A == 0 || !_showAlpha ? 255 : _color.A;
            for (int i = 0; i < _palette.Length; i++)
            {
                Color opaque = Color.FromArgb(255, Color.FromArgb(_palette[i]));
                Color color = Color.FromArgb(alpha, opaque);
                Button cell = CreateButton(panel, new Rectangle(4 + (i % COLUMNS) * CELL, 4 + (i / COLUMNS) * CELL, CELL - 2, CELL - 2), "", color);
                cell.BackColor = opaque;
                if (_color.ToArgb() == color.ToArgb() && !_color.IsEmpty) Mark(cell);
            }
            int y = 4 + (_palette.Length / COLUMNS) * CELL + 2;
            if (_showNone)
            {
                CreateButton(panel, new Rectangle(4, y, width - 10, 22), "None", Color.Empty);
                y += 24;
            }
            if (_showAlpha && !_color.IsEmpty)
            {
                int step = (width - 8) / _opacities.Length;
                for (int i = 0; i < _opacities.Length; i++)
                {
                    Color color = Color.FromArgb(_opacities[i] * 255 / 100, _color);
                    Button opacity = CreateButton(panel, new Rectangle(4 + i * step, y, step - 2, 22), _opacities[i] + "%", color);
                    if (color.A == _color.A) Mark(opacity);
                }
                y += 24;
            }
            panel.Size = new Size(width, y + 2);
            return panel;
        }

        /// <summary>Frames the button of the current choice.</summary>
        private static void Mark(Button Button)
        {
            Button.FlatAppearance.BorderColor = SystemColors.Highlight;
            Button.FlatAppearance.BorderSize = 2;
        }

        private Button CreateButton(Panel Panel, Rectangle Bounds, string Text, Color Choice)
        {
            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderColor = SystemColors.ControlDark;
            button.Bounds = Bounds;
            button.Text = Text;
            button.Font = Font;
            button.TabStop = false;
            button.Click += delegate { Pick(Choice); };
            Panel.Controls.Add(button);
            return button;
        }
    }
}
