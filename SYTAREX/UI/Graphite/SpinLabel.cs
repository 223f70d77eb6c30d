using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A captioned value with its unit: the caption (Text) flush right against the value, the value
    /// with optional spin buttons, and the unit label. Clicking the value opens an edit box when
    /// EditBox is set. The value is kept as stored; what is shown and typed is in the shown unit
    /// (a length with UnitScale US is shown and typed in inches).
    /// </summary>
    public class SpinLabel : Control
    {
        public enum Styles { Normal, Flat }

        private const float MillimetresPerInch = 25.4f;
        protected const int ButtonWidth = 9;

        private float _value;
        private float _min;
        private float _max = 100;
        private float _increment = 1;
        private bool _overrideMax;
        private string _format = "0.0";
        private string _unitLabel = "";
        private UnitModes _unitMode = UnitModes.Unknown;
        private UnitsScales _unitScale = UnitsScales.None;
        private bool _editBox = true;
        private bool _showButtons = true;
        private int _spinWidth = 60;
        private int _unitWidth = 30;
        private Styles _style = Styles.Normal;

        private TextBox _editor;
        private bool _editing;
        private Point _pressPoint;
        private bool _pressed;
        private bool _dragged;

        /// <summary>Raised when the user changes the value (spin, drag or typed value).</summary>
        public event EventHandler Changed;

        public SpinLabel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            Size = new Size(200, 15);
        }

        #region Value and range

        /// <summary>The stored value. Set from code it is clamped to the range and raises no Changed.</summary>
        public float Value
        {
            get { return _value; }
            set { _value = Clamp(value); Invalidate(); }
        }

        /// <summary>The value as shown, in the shown unit.</summary>
        public float ScaleValue
        {
            get { return _value * UnitFactor; }
            set { Value = value / UnitFactor; }
        }

        /// <summary>Lowest value. Setting it leaves the current value as it is.</summary>
        public float Min
        {
            get { return _min; }
            set { _min = value; Invalidate(); }
        }

        /// <summary>Highest value. Setting it leaves the current value as it is.</summary>
        public float Max
        {
            get { return _max; }
            set { _max = value; Invalidate(); }
        }

        /// <summary>When set, the value may go past Max.</summary>
        public bool OverrideMax
        {
            get { return _overrideMax; }
            set { _overrideMax = value; }
        }

        /// <summary>Step of one spin, in stored units.</summary>
        public float Increment
        {
            get { return _increment; }
            set { _increment = value; }
        }

        protected float Clamp(float NewValue)
        {
            if (!_overrideMax && NewValue > _max) NewValue = _max;
            if (NewValue < _min) NewValue = _min;
            return NewValue;
        }

        /// <summary>
        /// A change made by the user: clamped, offered to AcceptValue with the new value already in
        /// Value, put back if refused, else Changed is raised. True when the value changed.
        /// </summary>
        protected bool ChangeValue(float NewValue)
        {
            NewValue = Clamp(NewValue);
            if (NewValue == _value) return false;
            float oldValue = _value;
            _value = NewValue;
            if (!AcceptValue(NewValue))
            {
                _value = oldValue;
                Invalidate();
                return false;
            }
            Invalidate();
            if (Changed != null) Changed(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Whether a change by the user may stand; Value already holds NewValue.</summary>
        protected virtual bool AcceptValue(float NewValue)
        {
            return true;
        }

        protected void Spin(int Direction)
        {
            ChangeValue(_value + Direction * _increment);
        }

        #endregion

        #region Units and text

        /// <summary>Numeric format of the shown value, e.g. "0.00".</summary>
        public string Format
        {
            get { return _format; }
            set { _format = value; Invalidate(); }
        }

        /// <summary>Unit shown after the value; when empty the unit mode's own unit is shown.</summary>
        public string UnitLabel
        {
            get { return _unitLabel; }
            set { _unitLabel = value ?? ""; Invalidate(); }
        }

        public UnitModes UnitMode
        {
            get { return _unitMode; }
            set { _unitMode = value; Invalidate(); }
        }

        /// <summary>How a length is shown: as stored, in millimetres or in inches.</summary>
        public UnitsScales UnitScale
        {
            get { return _unitScale; }
            set { _unitScale = value; Invalidate(); }
        }

        private bool IsLength
        {
            get { return _unitMode == UnitModes.Length; }
        }

        /// <summary>Shown value per stored value.</summary>
        private float UnitFactor
        {
            get { return IsLength && _unitScale == UnitsScales.US ? 1f / MillimetresPerInch : 1f; }
        }

        /// <summary>The unit shown after the value.</summary>
        protected string UnitText
        {
            get
            {
                if (IsLength && _unitScale == UnitsScales.US) return "in";
                if (IsLength && _unitScale == UnitsScales.mm) return "mm";
                if (_unitLabel.Length > 0) return _unitLabel;
                switch (_unitMode)
                {
                    case UnitModes.Length: return "mm";
                    case UnitModes.Angle: return "°";
                    case UnitModes.Decibel: return "dB";
                    default: return "";
                }
            }
        }

        /// <summary>The value as shown, formatted, without its unit.</summary>
        protected string ValueText
        {
            get { return ScaleValue.ToString(_format, CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// Takes a typed value in the shown unit (the unit may be typed after it) as a change by
        /// the user. False when the text is not a number or the value did not change.
        /// </summary>
        protected bool CommitText(string Typed)
        {
            string text = (Typed ?? "").Trim();
            string unit = UnitText;
            if (unit.Length > 0 && text.EndsWith(unit, StringComparison.OrdinalIgnoreCase))
                text = text.Substring(0, text.Length - unit.Length).TrimEnd();
            float shown;
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out shown)
                && !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out shown))
                return false;
            return ChangeValue(shown / UnitFactor);
        }

        #endregion

        #region Look

        /// <summary>Whether clicking the value opens an edit box to type a value.</summary>
        public bool EditBox
        {
            get { return _editBox; }
            set { _editBox = value; }
        }

        public bool ShowButtons
        {
            get { return _showButtons; }
            set { _showButtons = value; Invalidate(); }
        }

        /// <summary>Width of the value with its spin buttons.</summary>
        public int SpinWidth
        {
            get { return _spinWidth; }
            set { _spinWidth = value; Invalidate(); }
        }

        /// <summary>Width of the unit label at the right.</summary>
        public int UnitWidth
        {
            get { return _unitWidth; }
            set { _unitWidth = value; Invalidate(); }
        }

        /// <summary>Normal: the value in a bordered box; Flat: the value on the background.</summary>
        public Styles Style
        {
            get { return _style; }
            set { _style = value; Invalidate(); }
        }

        /// <summary>Where the value (with its buttons) is drawn.</summary>
        protected virtual Rectangle ValueBounds
        {
            get
            {
                int right = ClientSize.Width - _unitWidth;
                return new Rectangle(right - _spinWidth, 0, _spinWidth, ClientSize.Height);
            }
        }

        protected Rectangle ButtonBounds
        {
            get
            {
                if (!_showButtons) return Rectangle.Empty;
                Rectangle value = ValueBounds;
                return new Rectangle(value.Right - ButtonWidth, value.Top, ButtonWidth, value.Height);
            }
        }

        /// <summary>The value without its buttons: where the value text and the edit box go.</summary>
        protected Rectangle TextBounds
        {
            get
            {
                Rectangle value = ValueBounds;
                if (_showButtons) value.Width -= ButtonWidth;
                return value;
            }
        }

        protected Color TextColor
        {
            get { return Enabled ? ForeColor : SystemColors.GrayText; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle value = ValueBounds;
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;

            TextRenderer.DrawText(g, Text, Font, new Rectangle(0, 0, value.Left - 4, ClientSize.Height), TextColor, flags | TextFormatFlags.Right);
            DrawBox(g, value);
            TextRenderer.DrawText(g, ValueText, Font, TextBounds, TextColor, flags | TextFormatFlags.Right);
            if (_showButtons) DrawSpinButtons(g, ButtonBounds);
            TextRenderer.DrawText(g, UnitText, Font, new Rectangle(value.Right + 2, 0, _unitWidth - 2, ClientSize.Height), TextColor, flags | TextFormatFlags.Left);
        }

        /// <summary>The box behind the value: white and bordered, or nothing when Flat.</summary>
        protected void DrawBox(Graphics g, Rectangle Bounds)
        {
            if (_style == Styles.Flat) return;
            g.FillRectangle(Enabled ? SystemBrushes.Window : SystemBrushes.Control, Bounds);
            g.DrawRectangle(SystemPens.ControlDark, Bounds.X, Bounds.Y, Bounds.Width - 1, Bounds.Height - 1);
        }

        /// <summary>An up arrow over a down arrow.</summary>
        protected void DrawSpinButtons(Graphics g, Rectangle Bounds)
        {
            Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText;
            int x = Bounds.Left + Bounds.Width / 2, y = Bounds.Top + Bounds.Height / 2;
            g.FillPolygon(brush, new[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y - 5) });
            g.FillPolygon(brush, new[] { new Point(x - 3, y + 1), new Point(x + 4, y + 1), new Point(x, y + 5) });
        }

        #endregion

        #region Mouse, keys and edit box

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled || e.Button != MouseButtons.Left) return;
            Focus();
            Rectangle buttons = ButtonBounds;
            if (buttons.Contains(e.Location))
            {
                Spin(e.Y < buttons.Top + buttons.Height / 2 ? 1 : -1);
                return;
            }
            _pressed = TextBounds.Contains(e.Location);
            _dragged = false;
            _pressPoint = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_pressed) return;
            if (!_dragged && Math.Abs(e.X - _pressPoint.X) <= 2) return;
            _dragged = true;
            DragTo(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_pressed && !_dragged) BeginEdit();
            _pressed = false;
        }

        /// <summary>The user drags over the value to X; nothing happens here.</summary>
        protected virtual void DragTo(int X)
        {
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Up) Spin(1);
            else if (e.KeyCode == Keys.Down) Spin(-1);
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F2) BeginEdit();
        }

        /// <summary>Opens the edit box over the value, holding the shown value.</summary>
        protected void BeginEdit()
        {
            if (!_editBox || !Enabled || _editing) return;
            if (_editor == null)
            {
                _editor = new TextBox();
                _editor.BorderStyle = BorderStyle.None;
                _editor.TextAlign = HorizontalAlignment.Right;
                _editor.Visible = false;
                _editor.KeyDown += Editor_KeyDown;
                _editor.Leave += (sender, e) => EndEdit(true);
                Controls.Add(_editor);
            }
            Rectangle text = TextBounds;
            text.Inflate(-2, -1);
            _editor.Font = Font;
            _editor.Bounds = text;
            _editor.Text = ValueText;
            _editing = true;
            _editor.Visible = true;
            _editor.Focus();
            _editor.SelectAll();
        }

        private void EndEdit(bool Commit)
        {
            if (!_editing) return;
            _editing = false;
            string typed = _editor.Text;
            _editor.Visible = false;
            if (Commit) CommitText(typed);
            Invalidate();
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                EndEdit(e.KeyCode == Keys.Enter);
                Focus();
            }
        }

        #endregion
    }
}
