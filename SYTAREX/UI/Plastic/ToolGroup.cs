/*
 * Paints a rounded, gradient-filled group background with a caption band along the bottom, and
 * lets that band act as a small input area. OnPaintBackground draws everything, and PaintCaption
 * fills the band. CaptionBounds and OptionButtonBounds derive the band and the glyph from
 * ClientSize and Padding.Bottom, so painting and mouse hit-testing always agree. A left click on
 * the glyph raises OptionsClicked. A double-click elsewhere in the band opens a TextBox over it,
 * and Enter, Escape or losing focus closes it again. _txtRename is shared state: it is non-null
 * only while the rename box is open, which hides the drawn caption and blocks a second box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A rounded, gradient-filled group of tool buttons with its caption in a band along the
    /// bottom (the band is Padding.Bottom high). The caption can carry an option button that raises
    /// OptionsClicked, and, with AllowRename, is renamed by double-clicking it.
    /// </summary>
    public class ToolGroup : UserControl
    {
        /// <summary>Look of the group.</summary>
        public enum ToolGroupStyles
        {
            /// <summary>A plain gradient panel; the caption sits on a lightly shaded band.</summary>
            Normal,
            /// <summary>The gradient with a plastic shine over its upper half.</summary>
            Plastic,
            /// <summary>Wider corners and a caption band in the border colour, like a title bar.</summary>
            Large
        }

        /// <summary>Raised when the option button in the caption is clicked.</summary>
        public event EventHandler OptionsClicked;

        /// <summary>Raised when the user has renamed the group through its caption.</summary>
        public event EventHandler CaptionChanged;

        /// <summary>The caption text, as drawn.</summary>
        protected string _strText = "";

        private ToolGroupStyles _style = ToolGroupStyles.Normal;
        private Color _fillGradientStart = Color.White;
        private Color _fillGradientEnd = Color.FromArgb(234, 237, 241);
        private Color _borderColor = Color.DimGray;
        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
        private bool _showCaption = true;
        private bool _showOptionButton;
        private bool _allowRename;
        private bool _textShadow;
        /// <summary>
        /// Serves as the guard for BeginRename and EndRename, and tells PaintCaption not to draw
        /// text under the box.
        /// </summary>
        private TextBox _txtRename;

        public ToolGroup()
        {
            // ResizeRedraw is needed because the band and the glyph move with ClientSize; double
            // buffering avoids flicker from the layered fills.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // Padding.Bottom is the caption band height, and docked child controls keep clear of
            // it.
            Padding = new Padding(3, 3, 3, 16);
        }

        #region Properties

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return _strText; }
            set
            {
                // A null value becomes "", so painting and the comparison in EndRename never see
                // null. Setting base.Text as well keeps the control's own text and its TextChanged
                // event in step.
                _strText = value ?? "";
                base.Text = _strText;
                Invalidate();
            }
        }

        [DefaultValue(ToolGroupStyles.Normal)]
        public ToolGroupStyles Style
        {
            get { return _style; }
            set { _style = value; Invalidate(); }
        }

        public Color FillGradientStart
        {
            get { return _fillGradientStart; }
            set { _fillGradientStart = value; Invalidate(); }
        }

        public Color FillGradientEnd
        {
            get { return _fillGradientEnd; }
            set { _fillGradientEnd = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        /// <summary>Where the caption sits in its band.</summary>
        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; Invalidate(); }
        }

        [DefaultValue(true)]
        public bool ShowCaption
        {
            get { return _showCaption; }
            set { _showCaption = value; Invalidate(); }
        }

        /// <summary>Shows the option button at the right of the caption band.</summary>
        [DefaultValue(false)]
        public bool ShowOptionButton
        {
            get { return _showOptionButton; }
            set { _showOptionButton = value; Invalidate(); }
        }

        /// <summary>Lets the user rename the group by double-clicking its caption.</summary>
        [DefaultValue(false)]
        public bool AllowRename
        {
            get { return _allowRename; }
            set { _allowRename = value; }
        }

        /// <summary>Draws the caption over a white shadow one pixel down and right.</summary>
        [DefaultValue(false)]
        public bool TextShadow
        {
            get { return _textShadow; }
            set { _textShadow = value; Invalidate(); }
        }

        private Rectangle CaptionBounds
        {
            get
            {
                // The height is clamped to fit inside a one-pixel border. For example,
                // Padding.Bottom 16 and ClientSize.Height 40 give height 16 at Y = 23; a control
                // 10 high gives height 8. Below 2 pixels the height is 0, and no band is painted.
                int height = Math.Max(0, Math.Min(Padding.Bottom, ClientSize.Height - 2));
                return new Rectangle(1, ClientSize.Height - height - 1, Math.Max(0, ClientSize.Width - 2), height);
            }
        }

        private Rectangle OptionButtonBounds
        {
            get
            {
                if (!_showCaption || !_showOptionButton) return Rectangle.Empty;
                Rectangle caption = CaptionBounds;
                // The glyph is at most 12 pixels square, 3 pixels from the band's right edge and
                // centred vertically. A 16-pixel band gives size min(12, 14) = 12 at caption.Y +
                // 2.
                int size = Math.Min(12, caption.Height - 2);
                return new Rectangle(caption.Right - size - 3, caption.Y + (caption.Height - size) / 2, size, size);
            }
        }

        #endregion

        #region Paint

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bounds = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            // A control too small for a one-pixel outline draws nothing beyond the base
            // background.
            if (bounds.Width <= 0 || bounds.Height <= 0) return;

            using (GraphicsPath path = PlasticPaint.RoundedRectangle(bounds, _style == ToolGroupStyles.Large ? 6 : 3, true, true))
            {
                PlasticPaint.FillGradient(g, path, bounds, _fillGradientStart, _fillGradientEnd);
                if (_style == ToolGroupStyles.Plastic) PlasticPaint.Gloss(g, path, bounds);

                if (_showCaption && CaptionBounds.Height > 0)
                {
                    Rectangle caption = CaptionBounds;
                    // The band is the border colour at low alpha, nearly opaque for Large so it
                    // reads like a title bar.
                    using (SolidBrush band = new SolidBrush(Color.FromArgb(_style == ToolGroupStyles.Large ? 90 : 28, _borderColor)))
                        PlasticPaint.FillInside(g, path, band, caption);
                    PaintCaption(g, caption);
                }
                // The outline is drawn last, so neither the gloss nor the band covers it.
                using (Pen pen = new Pen(_borderColor)) g.DrawPath(pen, path);
            }
        }

        private void PaintCaption(Graphics g, Rectangle caption)
        {
            Rectangle option = OptionButtonBounds;
            Rectangle text = Rectangle.Inflate(caption, -3, 0);
            // The text area stops 2 pixels before the glyph. With caption X 1 and width 98, text
            // starts at 4 and the glyph at 84, so the text is 78 wide.
            if (!option.IsEmpty) text.Width = option.X - text.X - 2;

            // While renaming, the TextBox covers the band, so the caption is not drawn beneath it.
            if (_txtRename == null && text.Width > 0)
            {
                using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
                {
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    int align = (int)_textAlign;
                    // ContentAlignment holds one bit per cell, three to a row.
                    int column = (align & 0x111) != 0 ? 0 : (align & 0x222) != 0 ? 1 : 2;
                    // For example, MiddleCenter is 0x20: it shares no bit with 0x111 but does with
                    // 0x222, giving column 1, and 0x20 lies in [0x10, 0x100), giving row 1. Both
                    // cast to StringAlignment.Center, since Near, Center and Far are 0, 1 and 2.
                    int row = align < 0x10 ? 0 : align < 0x100 ? 1 : 2;
                    format.Alignment = (StringAlignment)column;
                    format.LineAlignment = (StringAlignment)row;
                    if (_textShadow)
                    {
                        Rectangle shadow = text;
                        shadow.Offset(1, 1);
                        // The shadow is drawn first, so the real caption lands on top of it.
                        g.DrawString(_strText, Font, Brushes.White, shadow, format);
                    }
                    using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                        g.DrawString(_strText, Font, brush, text, format);
                }
            }

            if (!option.IsEmpty)
            {
                // The option glyph: a corner bracket with an arrow pointing down and right.
                using (Pen pen = new Pen(ForeColor))
                {
                    // Drawn without anti-aliasing so the one-pixel lines stay crisp.
                    g.SmoothingMode = SmoothingMode.None;
                    g.DrawLine(pen, option.X, option.Y, option.X + option.Width / 2, option.Y);
                    g.DrawLine(pen, option.X, option.Y, option.X, option.Y + option.Height / 2);
                    g.DrawLine(pen, option.X + 3, option.Y + 3, option.Right - 2, option.Bottom - 2);
                    // A filled right triangle with 5-pixel legs, pointing into the glyph's
                    // bottom-right corner.
                    Point[] head = { new Point(option.Right, option.Bottom), new Point(option.Right - 5, option.Bottom), new Point(option.Right, option.Bottom - 5) };
                    using (SolidBrush brush = new SolidBrush(ForeColor)) g.FillPolygon(brush, head);
                }
            }
        }

        #endregion

        #region Caption mouse and rename

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Base handlers run first; only a left click inside the glyph raises OptionsClicked.
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left && OptionButtonBounds.Contains(e.Location))
                OptionsClicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // A double-click on the glyph is left to the option button and does not start a
            // rename.
            if (_allowRename && _showCaption && CaptionBounds.Contains(e.Location) && !OptionButtonBounds.Contains(e.Location))
                BeginRename();
        }

        private void BeginRename()
        {
            // A second double-click while the box is open does nothing.
            if (_txtRename != null) return;
            Rectangle caption = CaptionBounds;
            _txtRename = new TextBox();
            _txtRename.BorderStyle = BorderStyle.FixedSingle;
            _txtRename.Font = Font;
            _txtRename.Text = _strText;
            // The box is centred in the band but kept 1 pixel above the client bottom when it is
            // taller than the band. For example, a client 80 high with a 16-pixel band at Y 63 and
            // a 20-pixel box: centred gives 61, the clamp gives 59, so Y is 59.
            _txtRename.Bounds = new Rectangle(caption.X + 2, Math.Min(caption.Y + (caption.Height - _txtRename.Height) / 2,
                ClientSize.Height - _txtRename.Height - 1), caption.Width - 4, _txtRename.Height);
            _txtRename.KeyDown += txtRename_KeyDown;
            _txtRename.LostFocus += txtRename_LostFocus;
            // The box is added as a child and brought to the front, and its text is selected so
            // typing replaces the whole name. Invalidate repaints the band without the caption.
            Controls.Add(_txtRename);
            _txtRename.BringToFront();
            _txtRename.Focus();
            _txtRename.SelectAll();
            Invalidate();
        }

        private void txtRename_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                // Suppressing the key keeps Enter or Escape from reaching the box as input after
                // it is closed.
                e.SuppressKeyPress = true;
                EndRename(e.KeyCode == Keys.Enter);
            }
        }

        private void txtRename_LostFocus(object sender, EventArgs e)
        {
            // Clicking elsewhere keeps what was typed, just as Enter does.
            EndRename(true);
        }

        /// <summary>Closes the rename box; when accepted, a changed name becomes Text and raises CaptionChanged.</summary>
        private void EndRename(bool Accept)
        {
            TextBox box = _txtRename;
            if (box == null) return;
            // The field is cleared before the box is removed. Removing a focused box may raise
            // LostFocus, and that second EndRename call then returns at once.
            _txtRename = null;
            string name = box.Text;
            Controls.Remove(box);
            box.Dispose();
            Invalidate();
            // Escape, or an unchanged name, leaves Text alone and raises no CaptionChanged.
            if (Accept && name != _strText)
            {
                Text = name;
                CaptionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
