/*
 * Popup panel that mirrors and edits the display options of a RenderSurface passed in at
 * construction. LoadSettings pulls the surface's current toggles, grid spacing and grid colour
 * into the controls. After that, each toggle click, colour change or grid text edit writes
 * straight back to the surface, and most of them then call RefreshDrawing. Grid spacing is shown
 * divided by a distance factor read from the surface and multiplied back on the way in, with a
 * lower bound applied. The X and Y spacing boxes can be locked together, so that X edits are
 * copied into Y, and captions are localized when the control loads.
 */
namespace MiraRa.Popups
{
    using SYTAREX.Services;
    using SYTAREX.UI.Plastic;
    using SYTAREX.UI.Services;
    using SYTAREX.UI.Style;
    using MiraRa.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class popupDisplaySettings : UserControl
    {
        private IContainer components;
        private SYTAREX.UI.Graphite.GroupBox groupBox1;
        private SYTAREX.UI.Popups.SuperTooltip superTooltips;
        private ToolButton cmdRedlineAlignmentMarkerVisible;
        private ToolButton cmdRedlineCrosshairVisible;
        private ToolButton cmdRedlineRulerVisible;
        private ToolButton cmdRedlineGridVisible;
        private ToolButton cmdRedlineGridAxisVisible;
        private SYTAREX.UI.Graphite.GroupBox groupBox2;
        private Label label1;
        private StyleColor colorGrid;
        private TextBox txtGridY;
        private Label label2;
        private TextBox txtGridX;
        private LockBar lockGrid;
        private Label label7;
        private Label label3;
        private Label label6;
        private Label label4;
        private Label label5;
        private Label label8;
        private ToolButton cmdShowBitmaps;
        private SYTAREX.UI.Graphite.GroupBox groupBox3;
        private ToolButton cmdRedlineVisible;
        private Label label9;
        private Label label10;
        private ToolButton cmdLockBitmap;
        private RenderSurface _renderBox;
        /// <summary>
        /// Surface distance value for one displayed unit, set by LoadSettings. Grid values are
        /// divided by it for display and multiplied by it in UpdateGrid, so until LoadSettings runs
        /// the boxes are read as raw surface units.
        /// </summary>
        private double fltDistanceFactor = 1.0;
        /// <summary>
        /// Smallest grid spacing, in surface units, that UpdateGrid allows; LoadSettings lowers it
        /// to 0.01 for imperial scales.
        /// </summary>
        private float _fltMinScale = 0.1f;

        public popupDisplaySettings(RenderSurface renderBox)
        {
            // InitializeComponent assigns the initial text, colour and lock state before wiring
            // the change handlers, so no handler touches _renderBox while it is still null.
            this.InitializeComponent();
            this._renderBox = renderBox;
        }

        /// <summary>
        /// Unlike the other toggle handlers, this one sets the flag on the surface's Redlines
        /// object and does not call RefreshDrawing.
        /// </summary>
        private void cmdLockBitmap_Click(object sender, EventArgs e)
        {
            this._renderBox.Redlines.LockBitmaps = this.cmdLockBitmap.Checked;
        }

        private void cmdRedlineAlignmentMarkerVisible_Click(object sender, EventArgs e)
        {
            this._renderBox.ShowAlignmentMarker = this.cmdRedlineAlignmentMarkerVisible.Checked;
            this._renderBox.RefreshDrawing();
        }

        private void cmdRedlineCrosshairVisible_Click(object sender, EventArgs e)
        {
            this._renderBox.ShowCrossHair = this.cmdRedlineCrosshairVisible.Checked;
            this._renderBox.RefreshDrawing();
        }

        private void cmdRedlineGridAxisVisible_Click(object sender, EventArgs e)
        {
            this._renderBox.ShowGridAxis = this.cmdRedlineGridAxisVisible.Checked;
            this._renderBox.RefreshDrawing();
        }

        private void cmdRedlineGridVisible_Click(object sender, EventArgs e)
        {
            this._renderBox.ShowGrid = this.cmdRedlineGridVisible.Checked;
            this._renderBox.RefreshDrawing();
        }

        private void cmdRedlineRulerVisible_Click(object sender, EventArgs e)
        {
            this._renderBox.ShowRulers = this.cmdRedlineRulerVisible.Checked;
            this._renderBox.RefreshDrawing();
        }

        private void cmdRedlineVisible_Click(object sender, EventArgs e)
        {
            this._renderBox.ShowAnnotations = this.cmdRedlineVisible.Checked;
            this._renderBox.RefreshDrawing();
        }

        private void cmdShowBitmaps_Click(object sender, EventArgs e)
        {
            this._renderBox.ShowBitmaps = this.cmdShowBitmaps.Checked;
            this._renderBox.RefreshDrawing();
        }

        private void colorGrid_Changed(object sender, EventArgs e)
        {
            this._renderBox.GridColor = this.colorGrid.Color;
            this._renderBox.RefreshDrawing();
        }

        /// <summary>
        /// components owns the tooltip provider, which was created with it, so disposing it
        /// releases the tooltips too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three header group boxes docked to the top, with the annotations toggle and its
        /// label placed below them at y 0x12F. groupBox1 is added to Controls last, so it docks
        /// first and sits at the top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBox1 = new SYTAREX.UI.Graphite.GroupBox();
            this.label7 = new Label();
            this.label3 = new Label();
            this.label6 = new Label();
            this.cmdRedlineAlignmentMarkerVisible = new ToolButton();
            this.cmdRedlineCrosshairVisible = new ToolButton();
            this.cmdRedlineRulerVisible = new ToolButton();
            this.label8 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.cmdShowBitmaps = new ToolButton();
            this.cmdRedlineGridAxisVisible = new ToolButton();
            this.cmdRedlineGridVisible = new ToolButton();
            this.superTooltips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.groupBox2 = new SYTAREX.UI.Graphite.GroupBox();
            this.label1 = new Label();
            this.colorGrid = new StyleColor();
            this.txtGridY = new TextBox();
            this.label2 = new Label();
            this.txtGridX = new TextBox();
            this.lockGrid = new LockBar();
            this.groupBox3 = new SYTAREX.UI.Graphite.GroupBox();
            this.label10 = new Label();
            this.cmdLockBitmap = new ToolButton();
            this.cmdRedlineVisible = new ToolButton();
            this.label9 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Caption = "$1421 Display Settings";
            this.groupBox1.ClientColor = SystemColors.Control;
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmdRedlineAlignmentMarkerVisible);
            this.groupBox1.Controls.Add(this.cmdRedlineCrosshairVisible);
            this.groupBox1.Controls.Add(this.cmdRedlineRulerVisible);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.groupBox1.Glyph = null;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(2, 20, 2, 2);
            this.groupBox1.Size = new Size(0x9d, 0x67);
            this.groupBox1.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Header;
            this.groupBox1.TabIndex = 0x3b;
            this.superTooltips.SetToolTipImage(this.groupBox1, null);
            this.label7.Font = new Font("Tahoma", 8.25f);
            this.label7.Location = new Point(0x21, 0x4a);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x94, 0x16);
            this.label7.TabIndex = 0x3d;
            this.label7.Text = "$1439 Show Alignment Marker";
            this.label7.TextAlign = ContentAlignment.MiddleLeft;
            this.superTooltips.SetToolTipImage(this.label7, null);
            this.label3.Font = new Font("Tahoma", 8.25f);
            this.label3.Location = new Point(0x21, 0x16);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 0x16);
            this.label3.TabIndex = 0x3d;
            this.label3.Text = "$1437 Show Rulers";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            this.superTooltips.SetToolTipImage(this.label3, null);
            this.label6.Font = new Font("Tahoma", 8.25f);
            this.label6.Location = new Point(0x21, 0x30);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x84, 0x16);
            this.label6.TabIndex = 60;
            this.label6.Text = "$1438 Show Crosshairs";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            this.superTooltips.SetToolTipImage(this.label6, null);
            this.cmdRedlineAlignmentMarkerVisible.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdRedlineAlignmentMarkerVisible.BackColor = Color.Gainsboro;
            this.cmdRedlineAlignmentMarkerVisible.BackgroundStyle = ToolButton.ToolButtonBackground.Transparent;
            this.cmdRedlineAlignmentMarkerVisible.ButtonStyle = ToolButton.ToolButtonStyle.Graphite;
            this.cmdRedlineAlignmentMarkerVisible.ButtonType = ToolButton.ToolButtonType.Toggle;
            this.cmdRedlineAlignmentMarkerVisible.Checked = false;
            this.cmdRedlineAlignmentMarkerVisible.CustomDraw = null;
            this.cmdRedlineAlignmentMarkerVisible.DialogResult = DialogResult.None;
            this.cmdRedlineAlignmentMarkerVisible.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.None;
            this.cmdRedlineAlignmentMarkerVisible.DropDownControl = null;
            this.cmdRedlineAlignmentMarkerVisible.DropDownMenu = null;
            this.cmdRedlineAlignmentMarkerVisible.Font = new Font("Arial Unicode MS", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdRedlineAlignmentMarkerVisible.Image = Resources.ShowAlignmentMarker;
            this.cmdRedlineAlignmentMarkerVisible.Location = new Point(4, 0x4a);
            this.cmdRedlineAlignmentMarkerVisible.Margin = new Padding(2);
            this.cmdRedlineAlignmentMarkerVisible.MaximumSize = new Size(200, 0x16);
            this.cmdRedlineAlignmentMarkerVisible.MinimumSize = new Size(0x18, 0x16);
            this.cmdRedlineAlignmentMarkerVisible.Name = "cmdRedlineAlignmentMarkerVisible";
            this.cmdRedlineAlignmentMarkerVisible.ShowArrow = false;
            this.cmdRedlineAlignmentMarkerVisible.ShowDisabledBackground = true;
            this.cmdRedlineAlignmentMarkerVisible.Size = new Size(0x18, 0x16);
            this.cmdRedlineAlignmentMarkerVisible.TabIndex = 0x36;
            this.cmdRedlineAlignmentMarkerVisible.TextAlignment = ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdRedlineAlignmentMarkerVisible, "$1368 Show Aligmnent Marker");
            this.superTooltips.SetToolTipImage(this.cmdRedlineAlignmentMarkerVisible, Resources.TipAlignmentMarker);
            this.cmdRedlineAlignmentMarkerVisible.Click += new EventHandler(this.cmdRedlineAlignmentMarkerVisible_Click);
            this.cmdRedlineCrosshairVisible.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdRedlineCrosshairVisible.BackColor = Color.Gainsboro;
            this.cmdRedlineCrosshairVisible.BackgroundStyle = ToolButton.ToolButtonBackground.Transparent;
            this.cmdRedlineCrosshairVisible.ButtonStyle = ToolButton.ToolButtonStyle.Graphite;
            this.cmdRedlineCrosshairVisible.ButtonType = ToolButton.ToolButtonType.Toggle;
            this.cmdRedlineCrosshairVisible.Checked = false;
            this.cmdRedlineCrosshairVisible.CustomDraw = null;
            this.cmdRedlineCrosshairVisible.DialogResult = DialogResult.None;
            this.cmdRedlineCrosshairVisible.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.None;
            this.cmdRedlineCrosshairVisible.DropDownControl = null;
            this.cmdRedlineCrosshairVisible.DropDownMenu = null;
            this.cmdRedlineCrosshairVisible.Font = new Font("Arial Unicode MS", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdRedlineCrosshairVisible.Image = Resources.ShowCrosshair;
            this.cmdRedlineCrosshairVisible.Location = new Point(4, 0x30);
            this.cmdRedlineCrosshairVisible.Margin = new Padding(2);
            this.cmdRedlineCrosshairVisible.MaximumSize = new Size(200, 0x16);
            this.cmdRedlineCrosshairVisible.MinimumSize = new Size(0x18, 0x16);
            this.cmdRedlineCrosshairVisible.Name = "cmdRedlineCrosshairVisible";
            this.cmdRedlineCrosshairVisible.ShowArrow = false;
            this.cmdRedlineCrosshairVisible.ShowDisabledBackground = true;
            this.cmdRedlineCrosshairVisible.Size = new Size(0x18, 0x16);
            this.cmdRedlineCrosshairVisible.TabIndex = 0x34;
            this.cmdRedlineCrosshairVisible.TextAlignment = ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdRedlineCrosshairVisible, "$1361 Display Crosshairs");
            this.superTooltips.SetToolTipImage(this.cmdRedlineCrosshairVisible, null);
            this.cmdRedlineCrosshairVisible.Click += new EventHandler(this.cmdRedlineCrosshairVisible_Click);
            this.cmdRedlineRulerVisible.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdRedlineRulerVisible.BackColor = Color.Gainsboro;
            this.cmdRedlineRulerVisible.BackgroundStyle = ToolButton.ToolButtonBackground.Transparent;
            this.cmdRedlineRulerVisible.ButtonStyle = ToolButton.ToolButtonStyle.Graphite;
            this.cmdRedlineRulerVisible.ButtonType = ToolButton.ToolButtonType.Toggle;
            this.cmdRedlineRulerVisible.Checked = false;
            this.cmdRedlineRulerVisible.CustomDraw = null;
            this.cmdRedlineRulerVisible.DialogResult = DialogResult.None;
            this.cmdRedlineRulerVisible.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.None;
            this.cmdRedlineRulerVisible.DropDownControl = null;
            this.cmdRedlineRulerVisible.DropDownMenu = null;
            this.cmdRedlineRulerVisible.Font = new Font("Arial Unicode MS", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdRedlineRulerVisible.Image = Resources.ShowRuler;
            this.cmdRedlineRulerVisible.Location = new Point(4, 0x16);
            this.cmdRedlineRulerVisible.Margin = new Padding(2);
            this.cmdRedlineRulerVisible.MaximumSize = new Size(200, 0x16);
            this.cmdRedlineRulerVisible.MinimumSize = new Size(0x18, 0x16);
            this.cmdRedlineRulerVisible.Name = "cmdRedlineRulerVisible";
            this.cmdRedlineRulerVisible.ShowArrow = false;
            this.cmdRedlineRulerVisible.ShowDisabledBackground = true;
            this.cmdRedlineRulerVisible.Size = new Size(0x18, 0x16);
            this.cmdRedlineRulerVisible.TabIndex = 0x35;
            this.cmdRedlineRulerVisible.TextAlignment = ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdRedlineRulerVisible, "$1362 Display Rulers");
            this.superTooltips.SetToolTipImage(this.cmdRedlineRulerVisible, null);
            this.cmdRedlineRulerVisible.Click += new EventHandler(this.cmdRedlineRulerVisible_Click);
            this.label8.Font = new Font("Tahoma", 8.25f);
            this.label8.Location = new Point(0x21, 0x16);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x94, 0x16);
            this.label8.TabIndex = 0x3d;
            this.label8.Text = "$1443 Show Bitmaps";
            this.label8.TextAlign = ContentAlignment.MiddleLeft;
            this.superTooltips.SetToolTipImage(this.label8, null);
            this.label4.Font = new Font("Tahoma", 8.25f);
            this.label4.Location = new Point(0x21, 0x30);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x84, 0x16);
            this.label4.TabIndex = 60;
            this.label4.Text = "$1441 Show Grid Axis";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            this.superTooltips.SetToolTipImage(this.label4, null);
            this.label5.Font = new Font("Tahoma", 8.25f);
            this.label5.Location = new Point(0x21, 0x16);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x84, 0x16);
            this.label5.TabIndex = 0x3b;
            this.label5.Text = "$1440 Show Grid";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            this.superTooltips.SetToolTipImage(this.label5, null);
            this.cmdShowBitmaps.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdShowBitmaps.BackColor = Color.Gainsboro;
            this.cmdShowBitmaps.BackgroundStyle = ToolButton.ToolButtonBackground.Transparent;
            this.cmdShowBitmaps.ButtonStyle = ToolButton.ToolButtonStyle.Graphite;
            this.cmdShowBitmaps.ButtonType = ToolButton.ToolButtonType.Toggle;
            this.cmdShowBitmaps.Checked = false;
            this.cmdShowBitmaps.CustomDraw = null;
            this.cmdShowBitmaps.DialogResult = DialogResult.None;
            this.cmdShowBitmaps.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.None;
            this.cmdShowBitmaps.DropDownControl = null;
            this.cmdShowBitmaps.DropDownMenu = null;
            this.cmdShowBitmaps.Font = new Font("Arial Unicode MS", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdShowBitmaps.Image = Resources.RedlineDrawBitmap;
            this.cmdShowBitmaps.Location = new Point(4, 0x16);
            this.cmdShowBitmaps.Margin = new Padding(2);
            this.cmdShowBitmaps.MaximumSize = new Size(200, 0x16);
            this.cmdShowBitmaps.MinimumSize = new Size(0x18, 0x16);
            this.cmdShowBitmaps.Name = "cmdShowBitmaps";
            this.cmdShowBitmaps.ShowArrow = false;
            this.cmdShowBitmaps.ShowDisabledBackground = true;
            this.cmdShowBitmaps.Size = new Size(0x18, 0x16);
            this.cmdShowBitmaps.TabIndex = 0x36;
            this.cmdShowBitmaps.TextAlignment = ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdShowBitmaps, "$1479 Show Bitmaps");
            this.superTooltips.SetToolTipImage(this.cmdShowBitmaps, null);
            this.cmdShowBitmaps.Click += new EventHandler(this.cmdShowBitmaps_Click);
            this.cmdRedlineGridAxisVisible.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdRedlineGridAxisVisible.BackColor = Color.Gainsboro;
            this.cmdRedlineGridAxisVisible.BackgroundStyle = ToolButton.ToolButtonBackground.Transparent;
            this.cmdRedlineGridAxisVisible.ButtonStyle = ToolButton.ToolButtonStyle.Graphite;
            this.cmdRedlineGridAxisVisible.ButtonType = ToolButton.ToolButtonType.Toggle;
            this.cmdRedlineGridAxisVisible.Checked = false;
            this.cmdRedlineGridAxisVisible.CustomDraw = null;
            this.cmdRedlineGridAxisVisible.DialogResult = DialogResult.None;
            this.cmdRedlineGridAxisVisible.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.None;
            this.cmdRedlineGridAxisVisible.DropDownControl = null;
            this.cmdRedlineGridAxisVisible.DropDownMenu = null;
            this.cmdRedlineGridAxisVisible.Font = new Font("Arial Unicode MS", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdRedlineGridAxisVisible.Image = Resources.ShowGridAxis;
            this.cmdRedlineGridAxisVisible.Location = new Point(4, 0x30);
            this.cmdRedlineGridAxisVisible.Margin = new Padding(2);
            this.cmdRedlineGridAxisVisible.MaximumSize = new Size(200, 0x16);
            this.cmdRedlineGridAxisVisible.MinimumSize = new Size(0x18, 0x16);
            this.cmdRedlineGridAxisVisible.Name = "cmdRedlineGridAxisVisible";
            this.cmdRedlineGridAxisVisible.ShowArrow = false;
            this.cmdRedlineGridAxisVisible.ShowDisabledBackground = true;
            this.cmdRedlineGridAxisVisible.Size = new Size(0x18, 0x16);
            this.cmdRedlineGridAxisVisible.TabIndex = 0x33;
            this.cmdRedlineGridAxisVisible.TextAlignment = ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdRedlineGridAxisVisible, "$1478 Show Grid Axis");
            this.superTooltips.SetToolTipImage(this.cmdRedlineGridAxisVisible, null);
            this.cmdRedlineGridAxisVisible.Click += new EventHandler(this.cmdRedlineGridAxisVisible_Click);
            this.cmdRedlineGridVisible.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdRedlineGridVisible.BackColor = Color.Gainsboro;
            this.cmdRedlineGridVisible.BackgroundStyle = ToolButton.ToolButtonBackground.Transparent;
            this.cmdRedlineGridVisible.ButtonStyle = ToolButton.ToolButtonStyle.Graphite;
            this.cmdRedlineGridVisible.ButtonType = ToolButton.ToolButtonType.Toggle;
            this.cmdRedlineGridVisible.Checked = false;
            this.cmdRedlineGridVisible.CustomDraw = null;
            this.cmdRedlineGridVisible.DialogResult = DialogResult.None;
            this.cmdRedlineGridVisible.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.None;
            this.cmdRedlineGridVisible.DropDownControl = null;
            this.cmdRedlineGridVisible.DropDownMenu = null;
            this.cmdRedlineGridVisible.Font = new Font("Arial Unicode MS", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdRedlineGridVisible.Image = Resources.RedlineGrid;
            this.cmdRedlineGridVisible.Location = new Point(4, 0x16);
            this.cmdRedlineGridVisible.Margin = new Padding(2);
            this.cmdRedlineGridVisible.MaximumSize = new Size(200, 0x16);
            this.cmdRedlineGridVisible.MinimumSize = new Size(0x18, 0x16);
            this.cmdRedlineGridVisible.Name = "cmdRedlineGridVisible";
            this.cmdRedlineGridVisible.ShowArrow = false;
            this.cmdRedlineGridVisible.ShowDisabledBackground = true;
            this.cmdRedlineGridVisible.Size = new Size(0x18, 0x16);
            this.cmdRedlineGridVisible.TabIndex = 0x33;
            this.cmdRedlineGridVisible.TextAlignment = ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdRedlineGridVisible, "$1337 Show Grid");
            this.superTooltips.SetToolTipImage(this.cmdRedlineGridVisible, null);
            this.cmdRedlineGridVisible.Click += new EventHandler(this.cmdRedlineGridVisible_Click);
            this.superTooltips.InitialDelay = 0x7d0;
            this.superTooltips.ShowDelay = 0x1388;
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.Caption = "$1355 Grid Settings";
            this.groupBox2.ClientColor = Color.FromArgb(0xef, 0xef, 0xef);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.colorGrid);
            this.groupBox2.Controls.Add(this.txtGridY);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.txtGridX);
            this.groupBox2.Controls.Add(this.lockGrid);
            this.groupBox2.Controls.Add(this.cmdRedlineGridVisible);
            this.groupBox2.Controls.Add(this.cmdRedlineGridAxisVisible);
            this.groupBox2.Dock = DockStyle.Top;
            this.groupBox2.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.groupBox2.Glyph = null;
            this.groupBox2.Location = new Point(0, 0x67);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(2, 20, 2, 2);
            this.groupBox2.Size = new Size(0x9d, 126);
            this.groupBox2.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Header;
            this.groupBox2.TabIndex = 0x3c;
            this.superTooltips.SetToolTipImage(this.groupBox2, null);
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 8.25f);
            this.label1.Location = new Point(0x10, 0x4c);
            this.label1.Name = "label1";
            this.label1.Size = new Size(13, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "X";
            this.superTooltips.SetToolTipImage(this.label1, null);
            this.colorGrid.Color = Color.Red;
            this.colorGrid.Font = new Font("Tahoma", 8.25f);
            this.colorGrid.Location = new Point(0x68, 0x58);
            this.colorGrid.MaximumSize = new Size(200, 15);
            this.colorGrid.MinimumSize = new Size(0x12, 15);
            this.colorGrid.Name = "colorGrid";
            this.colorGrid.PreviewStyle = StyleColor.ColorPreviewStyles.Box;
            this.colorGrid.ShowAlpha = false;
            this.colorGrid.ShowNone = false;
            this.colorGrid.Size = new Size(40, 15);
            this.colorGrid.TabIndex = 6;
            this.superTooltips.SetToolTipImage(this.colorGrid, null);
            this.colorGrid.Changed += new EventHandler(this.colorGrid_Changed);
            this.txtGridY.Font = new Font("Tahoma", 8.25f);
            this.txtGridY.Location = new Point(0x24, 0x63);
            this.txtGridY.Name = "txtGridY";
            this.txtGridY.Size = new Size(0x27, 0x15);
            this.txtGridY.TabIndex = 4;
            this.txtGridY.Text = "10";
            this.txtGridY.TextAlign = HorizontalAlignment.Center;
            this.superTooltips.SetToolTipImage(this.txtGridY, null);
            this.txtGridY.TextChanged += new EventHandler(this.txtGridY_TextChanged);
            this.txtGridY.Enter += new EventHandler(this.txtGridY_Enter);
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Tahoma", 8.25f);
            this.label2.Location = new Point(0x10, 0x66);
            this.label2.Name = "label2";
            this.label2.Size = new Size(13, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Y";
            this.superTooltips.SetToolTipImage(this.label2, null);
            this.txtGridX.Font = new Font("Tahoma", 8.25f);
            this.txtGridX.Location = new Point(0x24, 0x49);
            this.txtGridX.Name = "txtGridX";
            this.txtGridX.Size = new Size(0x27, 0x15);
            this.txtGridX.TabIndex = 2;
            this.txtGridX.Text = "10";
            this.txtGridX.TextAlign = HorizontalAlignment.Center;
            this.superTooltips.SetToolTipImage(this.txtGridX, null);
            this.txtGridX.TextChanged += new EventHandler(this.txtGridX_TextChanged);
            this.txtGridX.Enter += new EventHandler(this.txtGridX_Enter);
            this.lockGrid.Checked = true;
            this.lockGrid.Font = new Font("Tahoma", 8.25f);
            this.lockGrid.Location = new Point(70, 0x49);
            this.lockGrid.LockSide = LockBar.LockSides.Left;
            this.lockGrid.MaximumSize = new Size(200, 150);
            this.lockGrid.MinimumSize = new Size(0x12, 15);
            this.lockGrid.Name = "lockGrid";
            this.lockGrid.OffsetPad = 7;
            this.lockGrid.Size = new Size(0x16, 0x2e);
            this.lockGrid.TabIndex = 7;
            this.superTooltips.SetToolTipImage(this.lockGrid, null);
            this.lockGrid.Changed += new EventHandler(this.lockGrid_Changed);
            this.groupBox3.BackColor = Color.Transparent;
            this.groupBox3.Caption = "$1442 Workspace Objects";
            this.groupBox3.ClientColor = Color.FromArgb(0xef, 0xef, 0xef);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.cmdLockBitmap);
            this.groupBox3.Controls.Add(this.cmdShowBitmaps);
            this.groupBox3.Dock = DockStyle.Top;
            this.groupBox3.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.groupBox3.Glyph = null;
            this.groupBox3.Location = new Point(0, 0xe5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new Padding(2, 20, 2, 2);
            this.groupBox3.Size = new Size(0x9d, 0x4a);
            this.groupBox3.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Header;
            this.groupBox3.TabIndex = 0x3d;
            this.superTooltips.SetToolTipImage(this.groupBox3, null);
            this.label10.Font = new Font("Tahoma", 8.25f);
            this.label10.Location = new Point(0x21, 0x30);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x94, 0x16);
            this.label10.TabIndex = 0x3d;
            this.label10.Text = "$1444 Lock Bitmaps";
            this.label10.TextAlign = ContentAlignment.MiddleLeft;
            this.superTooltips.SetToolTipImage(this.label10, null);
            this.cmdLockBitmap.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmdLockBitmap.BackColor = Color.Gainsboro;
            this.cmdLockBitmap.BackgroundStyle = ToolButton.ToolButtonBackground.Transparent;
            this.cmdLockBitmap.ButtonStyle = ToolButton.ToolButtonStyle.Graphite;
            this.cmdLockBitmap.ButtonType = ToolButton.ToolButtonType.Toggle;
            this.cmdLockBitmap.Checked = false;
            this.cmdLockBitmap.CustomDraw = null;
            this.cmdLockBitmap.DialogResult = DialogResult.None;
            this.cmdLockBitmap.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.None;
            this.cmdLockBitmap.DropDownControl = null;
            this.cmdLockBitmap.DropDownMenu = null;
            this.cmdLockBitmap.Font = new Font("Arial Unicode MS", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdLockBitmap.Image = Resources.RedlineBitmapLock;
            this.cmdLockBitmap.Location = new Point(4, 0x30);
            this.cmdLockBitmap.Margin = new Padding(2);
            this.cmdLockBitmap.MaximumSize = new Size(200, 0x16);
            this.cmdLockBitmap.MinimumSize = new Size(0x18, 0x16);
            this.cmdLockBitmap.Name = "cmdLockBitmap";
            this.cmdLockBitmap.ShowArrow = false;
            this.cmdLockBitmap.ShowDisabledBackground = true;
            this.cmdLockBitmap.Size = new Size(0x18, 0x16);
            this.cmdLockBitmap.TabIndex = 0x36;
            this.cmdLockBitmap.TextAlignment = ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdLockBitmap, "$1480 Lock Bitmaps");
            this.superTooltips.SetToolTipImage(this.cmdLockBitmap, null);
            this.cmdLockBitmap.Click += new EventHandler(this.cmdLockBitmap_Click);
            this.cmdRedlineVisible.BackColor = Color.Gainsboro;
            this.cmdRedlineVisible.BackgroundStyle = ToolButton.ToolButtonBackground.Transparent;
            this.cmdRedlineVisible.ButtonStyle = ToolButton.ToolButtonStyle.Graphite;
            this.cmdRedlineVisible.ButtonType = ToolButton.ToolButtonType.Toggle;
            this.cmdRedlineVisible.Checked = false;
            this.cmdRedlineVisible.CustomDraw = null;
            this.cmdRedlineVisible.DialogResult = DialogResult.None;
            this.cmdRedlineVisible.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.None;
            this.cmdRedlineVisible.DropDownControl = null;
            this.cmdRedlineVisible.DropDownMenu = null;
            this.cmdRedlineVisible.Font = new Font("Arial Unicode MS", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdRedlineVisible.Image = Resources.tbbShowRedline;
            this.cmdRedlineVisible.Location = new Point(4, 0x12f);
            this.cmdRedlineVisible.Margin = new Padding(2);
            this.cmdRedlineVisible.MaximumSize = new Size(200, 0x16);
            this.cmdRedlineVisible.MinimumSize = new Size(0x18, 0x16);
            this.cmdRedlineVisible.Name = "cmdRedlineVisible";
            this.cmdRedlineVisible.ShowArrow = false;
            this.cmdRedlineVisible.ShowDisabledBackground = true;
            this.cmdRedlineVisible.Size = new Size(0x18, 0x16);
            this.cmdRedlineVisible.TabIndex = 0x3e;
            this.cmdRedlineVisible.TextAlignment = ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdRedlineVisible, "$1336 Show Annotations");
            this.superTooltips.SetToolTipImage(this.cmdRedlineVisible, null);
            this.cmdRedlineVisible.Click += new EventHandler(this.cmdRedlineVisible_Click);
            this.label9.Font = new Font("Tahoma", 8.25f);
            this.label9.Location = new Point(0x21, 0x12f);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x94, 0x16);
            this.label9.TabIndex = 0x3d;
            this.label9.Text = "$1445 Show Annotations";
            this.label9.TextAlign = ContentAlignment.MiddleLeft;
            this.superTooltips.SetToolTipImage(this.label9, null);
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.BorderStyle = BorderStyle.FixedSingle;
            base.Controls.Add(this.cmdRedlineVisible);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Name = "popupDisplaySettings";
            base.Size = new Size(0x9d, 0x149);
            this.superTooltips.SetToolTipImage(this, null);
            base.Load += new EventHandler(this.popupDisplaySettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Call after construction and before the popup is used, since it sets the distance factor
        /// and minimum spacing that UpdateGrid relies on. Imperial scales use fixed two-decimal
        /// text, while metric trims trailing zeros.
        /// </summary>
        public void LoadSettings()
        {
            string strDD = "0.##";
            if (this._renderBox.ScaleMode == ScaleUnits.Imperial)
            {
                strDD = "0.00";
                this._fltMinScale = 0.01f;
            }
            this.fltDistanceFactor = this._renderBox.ScaleDistanceValue(1.0);
            this.cmdRedlineGridVisible.Checked = this._renderBox.ShowGrid;
            this.cmdRedlineCrosshairVisible.Checked = this._renderBox.ShowCrossHair;
            this.cmdRedlineGridAxisVisible.Checked = this._renderBox.ShowGridAxis;
            this.cmdRedlineRulerVisible.Checked = this._renderBox.ShowRulers;
            this.cmdRedlineAlignmentMarkerVisible.Checked = this._renderBox.ShowAlignmentMarker;
            this.cmdShowBitmaps.Checked = this._renderBox.ShowBitmaps;
            // Assigning the text runs UpdateGrid, which writes the rounded display value back to
            // the render box. With the metric format "0.##", a GridX of 10.4 at factor 1 stays 10.4.
            string strGridY = (this._renderBox.GridY / this.fltDistanceFactor).ToString(strDD);
            // The Y text is formatted before X is assigned. With lockGrid checked, setting X
            // copies it into txtGridY and UpdateGrid then overwrites the surface's GridY, so
            // reading GridY afterwards would give X's value.
            this.txtGridX.Text = (this._renderBox.GridX / this.fltDistanceFactor).ToString(strDD);
            this.txtGridY.Text = strGridY;
            this.colorGrid.Color = this._renderBox.GridColor;
            this.cmdRedlineVisible.Checked = this._renderBox.ShowAnnotations;
            this.cmdLockBitmap.Checked = this._renderBox.Redlines.LockBitmaps;
        }

        private void lockGrid_Changed(object sender, EventArgs e)
        {
            // Locking only disables the Y box; its text is brought in line with X on the next X
            // edit, not here.
            this.txtGridY.Enabled = !this.lockGrid.Checked;
        }

        private void popupDisplaySettings_Load(object sender, EventArgs e)
        {
            try
            {
                sytarexLocalization i = new sytarexLocalization();
                // The locale name comes from app settings and defaults to "English"; any failure
                // is swallowed and the captions set in InitializeComponent stay.
                i.LoadLocaleXML(Resources.ESGraphics, sytarexRegistry.AppSetting.Load("Locale", "English"));
                i.LocalizeComponents(this.components);
                i.LocalizeControls(this);
            }
            catch (Exception)
            {
            }
        }

        private void txtGridX_Enter(object sender, EventArgs e)
        {
            this.txtGridX.SelectAll();
        }

        private void txtGridX_TextChanged(object sender, EventArgs e)
        {
            // While locked, a copied text that differs raises txtGridY's TextChanged, so
            // UpdateGrid runs once from there and again below.
            if (this.lockGrid.Checked)
            {
                this.txtGridY.Text = this.txtGridX.Text;
            }
            this.UpdateGrid();
        }

        private void txtGridY_Enter(object sender, EventArgs e)
        {
            this.txtGridY.SelectAll();
        }

        private void txtGridY_TextChanged(object sender, EventArgs e)
        {
            this.UpdateGrid();
        }

        private void UpdateGrid()
        {
            try
            {
                // Example: text "5" with a factor of 2 gives GridX 10, while text "0.05" with
                // factor 1 gives 0.05, which is below the metric minimum 0.1 and is raised to 0.1.
                // If either box does not parse, for example while empty, the exception is
                // swallowed. A failure on Y keeps the new X and the old Y, and the surface is
                // redrawn either way.
                this._renderBox.GridX = (float)(float.Parse(this.txtGridX.Text) * this.fltDistanceFactor);
                this._renderBox.GridY = (float)(float.Parse(this.txtGridY.Text) * this.fltDistanceFactor);
                if (this._renderBox.GridX < this._fltMinScale)
                {
                    this._renderBox.GridX = this._fltMinScale;
                }
                if (this._renderBox.GridY < this._fltMinScale)
                {
                    this._renderBox.GridY = this._fltMinScale;
                }
            }
            catch
            {
            }
            this._renderBox.RefreshDrawing();
        }
    }
}
