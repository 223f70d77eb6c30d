using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A tool bar button in the Plastic look: an image and optional text on a face drawn as
    /// BackgroundStyle says, acting as a push or toggle button (ButtonType), with an optional drop
    /// arrow that opens DropDownMenu or DropDownControl under the button (DropArrowBehaviour).
    /// It takes no focus, so clicking it leaves the keyboard with the control that had it.
    /// </summary>
    public class ToolButton : PlasticButton
    {
        /// <summary>Shape and content of the face.</summary>
        public enum ToolButtonStyle
        {
            /// <summary>Image and text, framed like a standard button even at rest.</summary>
            Standard,
            /// <summary>Image and text in a row, the face only as BackgroundStyle draws it.</summary>
            Horizontal,
            /// <summary>The image alone; Text is not drawn.</summary>
            ImageOnly,
            /// <summary>The image alone, and the face never shows the checked or pressed state.</summary>
            ImageNoState,
            /// <summary>The image scaled, keeping its proportions, to fill the face.</summary>
            Streched,
            /// <summary>Framed at rest; pressed or checked, the face is sunken and its content shifts by a pixel.</summary>
            PushButton,
            /// <summary>Image and text; checked, the face shows the latched (pressed) colours.</summary>
            Toggle,
            /// <summary>A drop-down button: the arrow is always drawn and any click opens the drop-down.</summary>
            Dropdown,
            /// <summary>The left part of a segmented pair: framed, with square corners on the right.</summary>
            Left,
            /// <summary>The right part of a segmented pair: framed, with square corners on the left.</summary>
            Right,
            /// <summary>Image and text on the dark graphite colours when hot, pressed or checked.</summary>
            Graphite
        }

        /// <summary>What a click does to Checked.</summary>
        public enum ToolButtonType
        {
            /// <summary>A plain button: a click raises Click; Checked changes only when the code sets it.</summary>
            Normal,
            /// <summary>Same as Normal.</summary>
            PushButton = Normal,
            /// <summary>A click flips Checked, then raises Click.</summary>
            Toggle,
            /// <summary>Same as Toggle.</summary>
            CheckButton = Toggle,
            /// <summary>Same as Toggle.</summary>
            Checkbox = Toggle
        }

        /// <summary>How the face is filled at rest, hot (mouse over), pressed and checked.</summary>
        public enum ToolButtonBackground
        {
            /// <summary>Normal for the framed styles (Standard, PushButton, Left, Right, Dropdown), Hover for the others.</summary>
            Auto,
            /// <summary>A framed gradient face from white to BackColor at rest, the Plastic colours otherwise.</summary>
            Normal,
            /// <summary>A gradient from white to BackColor at rest without a frame, the Plastic colours otherwise.</summary>
            ColorGradiant,
            /// <summary>Solid colours: BackColor at rest, the Plastic colour otherwise, with a thin frame.</summary>
            Flat,
            /// <summary>Nothing at rest; the Plastic colours when hot, pressed or checked.</summary>
            Hover,
            /// <summary>Nothing at rest; the Plastic colours at half strength, so the parent shows through.</summary>
            Transparent,
            /// <summary>Never a fill: hot, pressed and checked are shown by a frame only.</summary>
            None,
            /// <summary>BackColor unless checked or pressed; the mouse passing over changes nothing.</summary>
            Off
        }

        /// <summary>What a click on the button and on its drop arrow does.</summary>
        public enum ToolButtonDropStyle
        {
            /// <summary>No drop part: every click raises Click (a Dropdown style button still drops on any click).</summary>
            None,
            /// <summary>A click anywhere opens the drop-down when there is one; without one it raises Click.</summary>
            Normal,
            /// <summary>A click anywhere raises Click, then opens the drop-down when there is one.</summary>
            DropAsButton,
            /// <summary>The arrow opens the drop-down; the rest of the button raises Click.</summary>
            ShowOnArrowClick,
            /// <summary>As ShowOnArrowClick, with the arrow drawn as a separate part behind a divider.</summary>
            SeparateClick,
            /// <summary>As ShowOnArrowClick, and the arrow is drawn whenever there is a drop-down, even with ShowArrow off.</summary>
            AlwaysDisplay
        }

        /// <summary>Where the image and text sit on the face.</summary>
        public enum TextAlignments
        {
            /// <summary>Image and text start at the left edge.</summary>
            Left,
            /// <summary>Image and text are centred on the face as one block.</summary>
            Center_Left,
            /// <summary>Same as Left.</summary>
            left = Left,
            /// <summary>Same as Left.</summary>
            MiddleLeft = Left
        }

        private const int ArrowWidth = 10;

        private ToolButtonStyle _buttonStyle = ToolButtonStyle.ImageOnly;
        private ToolButtonType _buttonType = ToolButtonType.Normal;
        private ToolButtonBackground _backgroundStyle = ToolButtonBackground.Hover;
        private ToolButtonDropStyle _dropArrowBehaviour = ToolButtonDropStyle.ShowOnArrowClick;
        private TextAlignments _textAlignment = TextAlignments.Center_Left;
        private bool _showArrow;
        private bool _showDisabledBackground = true;
        private PaintEventHandler _customDraw;
        private ContextMenuStrip _dropDownMenu;
        private Control _dropDownControl;
        private ToolStripDropDown _dropDown;
        private ToolStripControlHost _dropHost;
        private bool _dropped;
        private bool _downOnArrow;

        #region Properties

        [DefaultValue(ToolButtonStyle.ImageOnly)]
        public ToolButtonStyle ButtonStyle
        {
            get { return _buttonStyle; }
            set { _buttonStyle = value; Invalidate(); }
        }

        [DefaultValue(ToolButtonType.Normal)]
        public ToolButtonType ButtonType
        {
            get { return _buttonType; }
            set { _buttonType = value; }
        }

        [DefaultValue(ToolButtonBackground.Hover)]
        public ToolButtonBackground BackgroundStyle
        {
            get { return _backgroundStyle; }
            set { _backgroundStyle = value; Invalidate(); }
        }

        [DefaultValue(ToolButtonDropStyle.ShowOnArrowClick)]
        public ToolButtonDropStyle DropArrowBehaviour
        {
            get { return _dropArrowBehaviour; }
            set { _dropArrowBehaviour = value; Invalidate(); }
        }

        [DefaultValue(TextAlignments.Center_Left)]
        public TextAlignments TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; Invalidate(); }
        }

        /// <summary>Draws the drop arrow at the right of the face.</summary>
        [DefaultValue(false)]
        public bool ShowArrow
        {
            get { return _showArrow; }
            set { _showArrow = value; Invalidate(); }
        }

        /// <summary>A disabled button still draws its face; when false only its greyed image shows.</summary>
        [DefaultValue(true)]
        public bool ShowDisabledBackground
        {
            get { return _showDisabledBackground; }
            set { _showDisabledBackground = value; Invalidate(); }
        }

        /// <summary>When set, draws the content of the face in place of the image and text.</summary>
        [Browsable(false), DefaultValue(null)]
        public PaintEventHandler CustomDraw
        {
            get { return _customDraw; }
            set { _customDraw = value; Invalidate(); }
        }

        /// <summary>A menu shown under the button when it drops.</summary>
        [DefaultValue(null)]
        public ContextMenuStrip DropDownMenu
        {
            get { return _dropDownMenu; }
            set { _dropDownMenu = value; Invalidate(); }
        }

        /// <summary>A control shown in a drop-down under the button when it drops (when there is no DropDownMenu).</summary>
        [DefaultValue(null)]
        public Control DropDownControl
        {
            get { return _dropDownControl; }
            set
            {
                _dropDownControl = value;
                _dropDown = null;
                Invalidate();
            }
        }

        private bool HasDropDown
        {
            get { return _dropDownMenu != null || _dropDownControl != null; }
        }

        private bool ArrowShown
        {
            get
            {
                return _showArrow || _buttonStyle == ToolButtonStyle.Dropdown ||
                    (_dropArrowBehaviour == ToolButtonDropStyle.AlwaysDisplay && HasDropDown);
            }
        }

        private Rectangle ArrowBounds
        {
            get
            {
                if (!ArrowShown) return Rectangle.Empty;
                return new Rectangle(ClientSize.Width - ArrowWidth - 1, 0, ArrowWidth, ClientSize.Height);
            }
        }

        #endregion

        #region Drop-down

        /// <summary>Opens DropDownMenu, or else DropDownControl, under the button.</summary>
        public virtual void ShowDropDown()
        {
            Point below = new Point(0, Height);
            if (_dropDownMenu != null)
            {
                _dropDownMenu.Closed -= DropDown_Closed;
                _dropDownMenu.Closed += DropDown_Closed;
                SetDropped(true);
                _dropDownMenu.Show(this, below);
            }
            else if (_dropDownControl != null)
            {
                if (_dropDown == null)
                {
                    _dropHost = new ToolStripControlHost(_dropDownControl);
                    _dropHost.Margin = Padding.Empty;
                    _dropHost.Padding = Padding.Empty;
                    _dropHost.AutoSize = false;
                    _dropHost.ControlAlign = ContentAlignment.TopLeft;
                    _dropDown = new ToolStripDropDown();
                    _dropDown.Padding = Padding.Empty;
                    _dropDown.Items.Add(_dropHost);
                    _dropDown.Closed += DropDown_Closed;
                }
                _dropHost.Size = _dropDownControl.Size;
                SetDropped(true);
                _dropDown.Show(this, below);
            }
        }

        /// <summary>Closes the drop-down opened by ShowDropDown.</summary>
        public void CloseDropDown()
        {
            if (_dropDownMenu != null) _dropDownMenu.Close();
            if (_dropDown != null) _dropDown.Close();
        }

        private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            SetDropped(false);
        }

        private void SetDropped(bool Dropped)
        {
            _dropped = Dropped;
            Invalidate();
        }

        #endregion

        #region Mouse

        /// <summary>
        /// Clears the hover and pressed look, for when the mouse has gone elsewhere without the
        /// button seeing it leave (a popup opened from MouseDown has taken the mouse).
        /// </summary>
        public new void Leave()
        {
            _hot = false;
            _pressed = false;
            Capture = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) _downOnArrow = ArrowBounds.Contains(e.Location);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Decides, from DropArrowBehaviour and where the mouse went down, whether the click opens
        /// the drop-down, raises Click (a toggle button flips Checked first), or both.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            bool onArrow = _downOnArrow;
            _downOnArrow = false;
            bool drop = false, click = true;
            if (_buttonStyle == ToolButtonStyle.Dropdown)
            {
                drop = true;
                click = false;
            }
            else
            {
                switch (_dropArrowBehaviour)
                {
                    case ToolButtonDropStyle.Normal:
                        drop = HasDropDown;
                        click = !drop;
                        break;
                    case ToolButtonDropStyle.DropAsButton:
                        drop = true;
                        break;
                    case ToolButtonDropStyle.ShowOnArrowClick:
                    case ToolButtonDropStyle.SeparateClick:
                    case ToolButtonDropStyle.AlwaysDisplay:
                        drop = onArrow;
                        click = !onArrow;
                        break;
                }
            }
            if (click)
            {
                if (_buttonType == ToolButtonType.Toggle) Checked = !Checked;
                base.OnClick(e);
            }
            if (drop) ShowDropDown();
        }

        #endregion

        #region Paint

        private bool Framed
        {
            get
            {
                return _buttonStyle == ToolButtonStyle.Standard || _buttonStyle == ToolButtonStyle.PushButton ||
                    _buttonStyle == ToolButtonStyle.Left || _buttonStyle == ToolButtonStyle.Right ||
                    _buttonStyle == ToolButtonStyle.Dropdown;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle face = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            bool stateShown = _buttonStyle != ToolButtonStyle.ImageNoState;
            bool isChecked = stateShown && (Checked || _dropped);
            bool isPressed = stateShown && _pressed && _hot;

            if (Enabled || _showDisabledBackground)
            {
                using (GraphicsPath path = PlasticPaint.RoundedRectangle(face, 3,
                    _buttonStyle != ToolButtonStyle.Right, _buttonStyle != ToolButtonStyle.Left))
                {
                    PaintFace(g, path, face, Enabled && _hot, isPressed, isChecked);
                    if (_dropArrowBehaviour == ToolButtonDropStyle.SeparateClick && ArrowShown)
                    {
                        Rectangle arrow = ArrowBounds;
                        g.SmoothingMode = SmoothingMode.None;
                        g.DrawLine(SystemPens.ControlDark, arrow.X, 3, arrow.X, face.Bottom - 3);
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                    }
                }
            }

            Rectangle content = Rectangle.FromLTRB(3, 2, face.Right - 2, face.Bottom - 1);
            if (ArrowShown)
            {
                content.Width -= ArrowWidth;
                PaintArrow(g, ArrowBounds);
            }
            if (_buttonStyle == ToolButtonStyle.PushButton && (isPressed || isChecked)) content.Offset(1, 1);
            g.SmoothingMode = SmoothingMode.None;
            if (_customDraw != null)
                _customDraw(this, new PaintEventArgs(g, content));
            else
                PaintContent(g, content, isPressed || isChecked || (Enabled && _hot));
        }

        private void PaintFace(Graphics g, GraphicsPath path, Rectangle face, bool hot, bool pressed, bool isChecked)
        {
            ToolButtonBackground style = _backgroundStyle;
            if (style == ToolButtonBackground.Auto) style = Framed ? ToolButtonBackground.Normal : ToolButtonBackground.Hover;
            if (style == ToolButtonBackground.Off) hot = false;
            bool active = hot || pressed || isChecked;
            Color back = BackColor.A == 0 ? SystemColors.Control : BackColor;

            if (!active)
            {
                switch (style)
                {
                    case ToolButtonBackground.Normal:
                    case ToolButtonBackground.ColorGradiant:
                        PlasticPaint.FillGradient(g, path, face, Color.White, back);
                        break;
                    case ToolButtonBackground.Flat:
                    case ToolButtonBackground.Off:
                        using (SolidBrush brush = new SolidBrush(back)) g.FillPath(brush, path);
                        break;
                }
                if (style == ToolButtonBackground.Normal || Framed)
                    g.DrawPath(SystemPens.ControlDark, path);
                return;
            }

            Color top, bottom, border;
            if (_buttonStyle == ToolButtonStyle.Graphite)
            {
                top = pressed ? Color.FromArgb(40, 40, 40) : Color.FromArgb(118, 118, 118);
                bottom = pressed ? Color.FromArgb(92, 92, 92) : isChecked ? Color.FromArgb(44, 44, 44) : Color.FromArgb(76, 76, 76);
                border = Color.FromArgb(32, 32, 32);
            }
            else
                PlasticPaint.StateColors(pressed || (isChecked && _buttonStyle == ToolButtonStyle.Toggle), isChecked, out top, out bottom, out border);

            switch (style)
            {
                case ToolButtonBackground.None:
                    break;
                case ToolButtonBackground.Flat:
                    using (SolidBrush brush = new SolidBrush(bottom)) g.FillPath(brush, path);
                    break;
                case ToolButtonBackground.Transparent:
                    PlasticPaint.FillGradient(g, path, face, Color.FromArgb(128, top), Color.FromArgb(128, bottom));
                    break;
                default:
                    PlasticPaint.FillGradient(g, path, face, top, bottom);
                    if (_buttonStyle != ToolButtonStyle.Graphite) PlasticPaint.Gloss(g, path, face);
                    break;
            }
            using (Pen pen = new Pen(border)) g.DrawPath(pen, path);
            if (_buttonStyle == ToolButtonStyle.PushButton && (pressed || isChecked))
            {
                Rectangle inner = Rectangle.Inflate(face, -1, -1);
                g.DrawLine(SystemPens.ControlDarkDark, inner.X + 2, inner.Y, inner.Right - 2, inner.Y);
                g.DrawLine(SystemPens.ControlDarkDark, inner.X, inner.Y + 2, inner.X, inner.Bottom - 2);
            }
        }

        private void PaintArrow(Graphics g, Rectangle arrow)
        {
            int cx = arrow.X + arrow.Width / 2, cy = arrow.Y + arrow.Height / 2;
            Point[] glyph = { new Point(cx - 3, cy - 1), new Point(cx + 3, cy - 1), new Point(cx, cy + 2) };
            Color color = !Enabled ? SystemColors.GrayText :
                (_buttonStyle == ToolButtonStyle.Graphite && (Checked || _hot)) ? Color.White : ForeColor;
            using (SolidBrush brush = new SolidBrush(color)) g.FillPolygon(brush, glyph);
        }

        private void PaintContent(Graphics g, Rectangle content, bool active)
        {
            Image image = Image;
            if (_buttonStyle == ToolButtonStyle.Streched)
            {
                if (image == null) return;
                float scale = Math.Min((float)content.Width / image.Width, (float)content.Height / image.Height);
                Size size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                DrawImage(g, image, new Rectangle(content.X + (content.Width - size.Width) / 2,
                    content.Y + (content.Height - size.Height) / 2, size.Width, size.Height));
                return;
            }

            bool showText = _buttonStyle != ToolButtonStyle.ImageOnly && _buttonStyle != ToolButtonStyle.ImageNoState &&
                !string.IsNullOrEmpty(Text);
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine |
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            Size imageSize = image == null ? Size.Empty : image.Size;
            Size textSize = showText ? TextRenderer.MeasureText(g, Text, Font, content.Size, flags) : Size.Empty;
            int gap = image != null && showText ? 3 : 0;
            int width = Math.Min(content.Width, imageSize.Width + gap + textSize.Width);
            int x = _textAlignment == TextAlignments.Center_Left ? content.X + (content.Width - width) / 2 : content.X;

            if (image != null)
                DrawImage(g, image, new Rectangle(x, content.Y + (content.Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height));
            if (showText)
            {
                Rectangle text = Rectangle.FromLTRB(x + imageSize.Width + gap, content.Y, content.Right, content.Bottom);
                Color color = !Enabled ? SystemColors.GrayText :
                    (_buttonStyle == ToolButtonStyle.Graphite && active) ? Color.White : ForeColor;
                TextRenderer.DrawText(g, Text, Font, text, color, flags);
            }
        }

        private void DrawImage(Graphics g, Image image, Rectangle bounds)
        {
            if (Enabled)
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, bounds);
            }
            else
            {
                using (Bitmap scaled = new Bitmap(image, bounds.Size))
                    ControlPaint.DrawImageDisabled(g, scaled, bounds.X, bounds.Y, Color.Transparent);
            }
        }

        #endregion
    }
}
