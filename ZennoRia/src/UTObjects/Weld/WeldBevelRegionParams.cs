using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;
using ZennoRia.UTObjects.Weld.Regions;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// Base of the weld region parameter panels: a header strip with the panel's Text as caption
    /// and the move up, move down and delete buttons, over the region's own controls, which write
    /// their values straight into WeldBevelRegion and then call RaiseParameterChanged.
    /// </summary>
    public abstract class WeldBevelRegionParams : UserControl
    {
        private const int HeaderHeight = 15;

        private readonly WeldBevelRegion _region;
        private Button cmdMoveUp;
        private Button cmdMoveDown;
        private Button cmdDelete;
        private bool _showMove = true;
        private bool _showDelete = true;
        private ToolTip _toolTip = new ToolTip();

        /// <summary>
        /// Raised after a control has written a new value into the region.
        /// </summary>
        public event EventHandler ParameterChanged;

        /// <summary>
        /// Raised when the user asks to move the region one place up, down, or to delete it.
        /// </summary>
        public event EventHandler MoveUpClicked;
        public event EventHandler MoveDownClicked;
        public event EventHandler DeleteClicked;

        protected WeldBevelRegionParams()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            cmdDelete = AddHeaderButton(1, "Delete", delegate { if (DeleteClicked != null) DeleteClicked(this, EventArgs.Empty); });
            cmdMoveDown = AddHeaderButton(2, "Move down", delegate { if (MoveDownClicked != null) MoveDownClicked(this, EventArgs.Empty); });
            cmdMoveUp = AddHeaderButton(3, "Move up", delegate { if (MoveUpClicked != null) MoveUpClicked(this, EventArgs.Empty); });
        }

        protected WeldBevelRegionParams(WeldBevelRegion Region)
            : this()
        {
            _region = Region;
        }

        /// <summary>
        /// The region this panel edits.
        /// </summary>
        [Browsable(false)]
        public WeldBevelRegion WeldBevelRegion
        {
            get { return _region; }
        }

        /// <summary>
        /// Shows the move up and move down buttons.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowMove
        {
            get { return _showMove; }
            set
            {
                _showMove = value;
                cmdMoveUp.Visible = value;
                cmdMoveDown.Visible = value;
            }
        }

        /// <summary>
        /// Shows the delete button.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowDelete
        {
            get { return _showDelete; }
            set
            {
                _showDelete = value;
                cmdDelete.Visible = value;
            }
        }

        /// <summary>
        /// Caps the panel's height values, at the piece thickness.
        /// </summary>
        public abstract float MaxHeightValue { set; }

        /// <summary>
        /// The caption of the header, localized when drawn ("$1537 Fill" shows "Fill").
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected void RaiseParameterChanged()
        {
            if (ParameterChanged != null)
                ParameterChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the region's controls inside the panel, whose width is set by its container.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            foreach (Control control in Controls)
            {
                if (control.Top >= HeaderHeight && control.Right > ClientSize.Width - 4 && (control.Anchor & AnchorStyles.Right) != 0)
                    control.Width = Math.Max(ClientSize.Width - 4 - control.Left, 30);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Brush header = new SolidBrush(Color.FromArgb(24, Color.Black)))
                g.FillRectangle(header, 0, 0, Width, HeaderHeight);
            using (Pen line = new Pen(Color.FromArgb(60, Color.Black)))
                g.DrawLine(line, 0, Height - 1, Width, Height - 1);
            using (Font bold = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(g, StaticLocalization.GetLocalizedString(Text), bold,
                    new Rectangle(4, 0, Width - 60, HeaderHeight), ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// A small flat button in the header, Slot places from the right, drawn as its glyph.
        /// </summary>
        private Button AddHeaderButton(int Slot, string ToolTipText, EventHandler Click)
        {
            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.BackColor = Color.Transparent;
            button.TabStop = false;
            button.Size = new Size(15, 13);
            button.Location = new Point(Width - 17 * Slot, 1);
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button.Tag = Slot;
            button.Click += Click;
            button.Paint += HeaderButton_Paint;
            _toolTip.SetToolTip(button, ToolTipText);
            Controls.Add(button);
            return button;
        }

        private void HeaderButton_Paint(object sender, PaintEventArgs e)
        {
            Button button = (Button)sender;
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            int cx = button.Width / 2, cy = button.Height / 2;
            using (Brush brush = new SolidBrush(button.Enabled ? Color.DimGray : Color.Silver))
            using (Pen pen = new Pen(Color.Firebrick, 2))
            {
                switch ((int)button.Tag)
                {
                    case 1:
                        g.DrawLine(pen, cx - 3, cy - 3, cx + 3, cy + 3);
                        g.DrawLine(pen, cx - 3, cy + 3, cx + 3, cy - 3);
                        break;
                    case 2:
                        g.FillPolygon(brush, new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) });
                        break;
                    default:
                        g.FillPolygon(brush, new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) });
                        break;
                }
            }
        }
    }
}
