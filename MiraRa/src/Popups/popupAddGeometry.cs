/*
 * A drop-down panel of tool buttons, grouped into piece geometry, annotation geometry, dimensions,
 * text and misc, that starts one drawing command per click. Each click handler calls a draw method
 * on the RenderSurface given to the constructor, then asks the CADSurface to close the panel, so
 * both references are shared by every handler. The polyline and polygon handlers, for pieces and
 * for annotation, pick a composite variant while Control is held. On Load, captions and tooltips
 * are localized, and any failure there leaves the designer text showing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ESVisualizer;
using SYTAREX.UI.Plastic;
using SYTAREX.Graphics;
using SYTAREX.UI.Services;

namespace MiraRa.Popups
{
    public class popupAddGeometry : UserControl
    {
        /// <summary>
        /// Target of every draw command; must be non-null before the first click, since no handler
        /// checks it.
        /// </summary>
        private RenderSurface _renderBox;
        /// <summary>
        /// Owner of this popup; only ClosePopup uses it, to dismiss the panel after a command
        /// starts.
        /// </summary>
        private CADSurface _CadSurface;

        /// <summary>
        /// InitializeComponent builds and wires the buttons before the surfaces are stored, which
        /// is harmless because no click can arrive before the control is shown.
        /// </summary>
        public popupAddGeometry(RenderSurface renderBox, CADSurface CadSurface)
        {
            InitializeComponent();
            _renderBox = renderBox;
            _CadSurface = CadSurface;
        }
        /// <summary>
        /// The command is started before the popup closes, so the surface is already in draw mode
        /// when focus returns to it.
        /// </summary>
        private void drawPieceLine_Click(object sender, EventArgs e)
        {
            _renderBox.DrawPieceLine();
            ClosePopup();
        }
        private void drawPieceArc_Click(object sender, EventArgs e)
        {
            _renderBox.DrawPieceArc();
            ClosePopup();
        }
        private void drawPiecePolyline_Click(object sender, EventArgs e)
        {
            // The test is exact equality, so only Control alone selects the composite tool; with
            // Ctrl+Shift, ModifierKeys is Control|Shift, the test fails and the plain polyline
            // starts.
            if (ModifierKeys == Keys.Control)
            {
                _renderBox.DrawPieceCompositPolyline();
            }
            else
            {
                _renderBox.DrawPiecePolyline();
            }
            ClosePopup();
        }
        private void drawPieceRectangle_Click(object sender, EventArgs e)
        {
            _renderBox.DrawPieceRectangle();
            ClosePopup();
        }
        private void drawPieceEllipse_Click(object sender, EventArgs e)
        {
            _renderBox.DrawPieceEllipse();
            ClosePopup();
        }
        private void drawPiecePolygon_Click(object sender, EventArgs e)
        {
            // Same exact-Control rule as the piece polyline: Control alone gives the composite
            // polygon, any other modifier combination gives the plain one.
            if (ModifierKeys == Keys.Control)
            {
                _renderBox.DrawPieceCompositPolygon();
            }
            else
            {
                _renderBox.DrawPiecePolygon();
            }
            ClosePopup();
        }
        private void drawLine_Click(object sender, EventArgs e)
        {
            _renderBox.DrawLine();
            ClosePopup();
        }
        private void drawRectangle_Click(object sender, EventArgs e)
        {
            _renderBox.DrawRectangle();
            ClosePopup();
        }
        private void drawArc_Click(object sender, EventArgs e)
        {
            _renderBox.DrawArc();
            ClosePopup();
        }
        private void drawPolyline_Click(object sender, EventArgs e)
        {
            // Annotation counterpart of the piece polyline choice, with the same exact-Control
            // rule.
            if (ModifierKeys == Keys.Control)
            {
                _renderBox.DrawCompositPolyline();
            }
            else
            {
                _renderBox.DrawPolyline();
            }
            ClosePopup();
        }
        private void drawEllipse_Click(object sender, EventArgs e)
        {
            _renderBox.DrawEllipse();
            ClosePopup();
        }
        private void drawPolygon_Click(object sender, EventArgs e)
        {
            // Annotation counterpart of the piece polygon choice, with the same exact-Control
            // rule.
            if (ModifierKeys == Keys.Control)
            {
                _renderBox.DrawCompositPolygon();
            }
            else
            {
                _renderBox.DrawPolygon();
            }
            ClosePopup();
        }
        /// <summary>
        /// Dimension handlers follow the same start-then-close order as the geometry handlers.
        /// </summary>
        private void cmdDrawDimLinear_Click(object sender, EventArgs e)
        {
            _renderBox.DrawDimLinear();
            ClosePopup();
        }
        private void cmdDrawDimArc_Click(object sender, EventArgs e)
        {
            // The surface method is DrawArcDim, not DrawDimArc as the button name would suggest.
            _renderBox.DrawArcDim();
            ClosePopup();
        }
        private void cmdDrawDimPoly_Click(object sender, EventArgs e)
        {
            _renderBox.DrawDimPoly();
            ClosePopup();
        }
        private void cmdDrawDimAngle_Click(object sender, EventArgs e)
        {
            _renderBox.DrawDimAngle();
            ClosePopup();
        }
        private void cmdDrawTextBox_Click(object sender, EventArgs e)
        {
            _renderBox.DrawText();
            ClosePopup();
        }
        private void cmdDrawTextCallout_Click(object sender, EventArgs e)
        {
            // The call-out button in the text group starts the surface's DrawDimCallOut command.
            _renderBox.DrawDimCallOut();
            ClosePopup();
        }
        private void cmdDrawSymbol_Click(object sender, EventArgs e)
        {
            _renderBox.DrawSymbol();
            ClosePopup();
        }
        private void cmdDrawBitmap_Click(object sender, EventArgs e)
        {
            _renderBox.DrawBitmap();
            ClosePopup();
        }
        /// <summary>
        /// Single exit path shared by every handler, so any extra work on dismissal belongs here.
        /// </summary>
        private void ClosePopup()
        {
            _CadSurface.ClosePopupAddGeometry();
        }
        /// <summary>
        /// Runs once when the control first loads, after InitializeComponent has set the
        /// placeholder text on the buttons.
        /// </summary>
        private void popupAddGeometry_Load(object sender, EventArgs ea)
        {
            try
            {
                //
                //  Localize all of our controls and tooltips.
                //
                sytarexLocalization sytarexLoc = new sytarexLocalization();
                // The locale name comes from the registry setting "Locale", with "English" when it
                // is unset, and selects the entries read from the ESGraphics resource.
                sytarexLoc.LoadLocaleXML(Properties.Resources.ESGraphics, SYTAREX.Services.sytarexRegistry.AppSetting.Load("Locale", "English"));
                // Components go first because the tooltip provider lives in the components
                // container; the controls pass then rewrites captions and button text.
                sytarexLoc.LocalizeComponents(components);
                sytarexLoc.LocalizeControls(this);
            }
            catch (Exception)
            {
                //
                //  Hey, if we failed, oh well - fallback is in English :)
                //
            }
        }
        /// <summary>
        /// Piece and annotation circles use separate surface methods, although both buttons share
        /// one caption.
        /// </summary>
        private void cmdDrawPieceCircle_Click(object sender, EventArgs e)
        {
            _renderBox.DrawPieceCircle();
            ClosePopup();
        }
        private void cmdDrawCircle_Click(object sender, EventArgs e)
        {
            _renderBox.DrawCircle();
            ClosePopup();
        }

        /// <summary>
        /// Starts the centre-based rectangle tools, which go straight to the surface with no
        /// modifier check.
        /// </summary>
        private void cmdDrawPieceCenterRectangle_Click(object sender, EventArgs e)
        {
            _renderBox.DrawPieceCenterRectangle();
            ClosePopup();
        }
        private void cmdDrawCenterRectangle_Click(object sender, EventArgs e)
        {
            _renderBox.DrawCenterRectangle();
            ClosePopup();
        }
        /// <summary>
        /// These handlers start the composite tools directly, with no need to hold Control.
        /// </summary>
        private void drawPieceCompositPolygon_Click(object sender, EventArgs e)
        {
            _renderBox.DrawPieceCompositPolygon();
            ClosePopup();
        }
        private void drawPieceCompositPolyline_Click(object sender, EventArgs e)
        {
            _renderBox.DrawPieceCompositPolyline();
            ClosePopup();
        }

        private void drawCompositPolyline_Click(object sender, EventArgs e)
        {
            _renderBox.DrawCompositPolyline();
            ClosePopup();
        }
        private void drawCompositPolylgon_Click(object sender, EventArgs e)
        {
            _renderBox.DrawCompositPolygon();
            ClosePopup();
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed parts, including the tooltip provider, are released only on an explicit
            // Dispose, not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new SYTAREX.UI.Graphite.GroupBox();
            this.drawPieceLine = new SYTAREX.UI.Plastic.ToolButton();
            this.drawPieceEllipse = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdDrawPieceCircle = new SYTAREX.UI.Plastic.ToolButton();
            this.drawPiecePolyline = new SYTAREX.UI.Plastic.ToolButton();
            this.drawPiecePolygon = new SYTAREX.UI.Plastic.ToolButton();
            this.drawPieceArc = new SYTAREX.UI.Plastic.ToolButton();
            this.drawPieceRectangle = new SYTAREX.UI.Plastic.ToolButton();
            this.groupBox2 = new SYTAREX.UI.Graphite.GroupBox();
            this.cmdDrawCircle = new SYTAREX.UI.Plastic.ToolButton();
            this.drawPolyline = new SYTAREX.UI.Plastic.ToolButton();
            this.drawArc = new SYTAREX.UI.Plastic.ToolButton();
            this.drawPolygon = new SYTAREX.UI.Plastic.ToolButton();
            this.drawLine = new SYTAREX.UI.Plastic.ToolButton();
            this.drawRectangle = new SYTAREX.UI.Plastic.ToolButton();
            this.drawEllipse = new SYTAREX.UI.Plastic.ToolButton();
            this.groupBox3 = new SYTAREX.UI.Graphite.GroupBox();
            this.cmdDrawDimLinear = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdDrawDimPoly = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdDrawDimArc = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdDrawDimAngle = new SYTAREX.UI.Plastic.ToolButton();
            this.groupBox4 = new SYTAREX.UI.Graphite.GroupBox();
            this.cmdDrawTextBox = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdDrawTextCallout = new SYTAREX.UI.Plastic.ToolButton();
            this.groupBox5 = new SYTAREX.UI.Graphite.GroupBox();
            this.cmdDrawSymbol = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdDrawBitmap = new SYTAREX.UI.Plastic.ToolButton();
            this.superTooltips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Caption = "$1446 Piece Geometry (Reflective)";
            this.groupBox1.ClientColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox1.Controls.Add(this.drawPieceLine);
            this.groupBox1.Controls.Add(this.drawPieceEllipse);
            this.groupBox1.Controls.Add(this.cmdDrawPieceCircle);
            this.groupBox1.Controls.Add(this.drawPiecePolyline);
            this.groupBox1.Controls.Add(this.drawPiecePolygon);
            this.groupBox1.Controls.Add(this.drawPieceArc);
            this.groupBox1.Controls.Add(this.drawPieceRectangle);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Glyph = null;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.groupBox1.Size = new System.Drawing.Size(166, 107);
            this.groupBox1.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
            this.groupBox1.TabIndex = 0;
            this.superTooltips.SetToolTipImage(this.groupBox1, null);
            // 
            // drawPieceLine
            // 
            this.drawPieceLine.BackColor = System.Drawing.Color.White;
            this.drawPieceLine.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawPieceLine.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawPieceLine.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawPieceLine.Checked = false;
            this.drawPieceLine.CustomDraw = null;
            this.drawPieceLine.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawPieceLine.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawPieceLine.DropDownControl = null;
            this.drawPieceLine.DropDownMenu = null;
            this.drawPieceLine.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawPieceLine.Image = global::MiraRa.Properties.Resources.redToolDrawLine;
            this.drawPieceLine.Location = new System.Drawing.Point(0, 19);
            this.drawPieceLine.Margin = new System.Windows.Forms.Padding(0);
            this.drawPieceLine.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawPieceLine.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawPieceLine.Name = "drawPieceLine";
            this.drawPieceLine.ShowArrow = false;
            this.drawPieceLine.ShowDisabledBackground = true;
            this.drawPieceLine.Size = new System.Drawing.Size(82, 22);
            this.drawPieceLine.TabIndex = 56;
            this.drawPieceLine.Text = "$1382 Line";
            this.drawPieceLine.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawPieceLine, "$1304 Draw piece line");
            this.superTooltips.SetToolTipImage(this.drawPieceLine, null);
            this.drawPieceLine.Click += new System.EventHandler(this.drawPieceLine_Click);
            // 
            // drawPieceEllipse
            // 
            this.drawPieceEllipse.BackColor = System.Drawing.Color.White;
            this.drawPieceEllipse.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawPieceEllipse.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawPieceEllipse.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawPieceEllipse.Checked = false;
            this.drawPieceEllipse.CustomDraw = null;
            this.drawPieceEllipse.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawPieceEllipse.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawPieceEllipse.DropDownControl = null;
            this.drawPieceEllipse.DropDownMenu = null;
            this.drawPieceEllipse.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawPieceEllipse.Image = global::MiraRa.Properties.Resources.redToolDrawEllipse;
            this.drawPieceEllipse.Location = new System.Drawing.Point(82, 41);
            this.drawPieceEllipse.Margin = new System.Windows.Forms.Padding(0);
            this.drawPieceEllipse.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawPieceEllipse.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawPieceEllipse.Name = "drawPieceEllipse";
            this.drawPieceEllipse.ShowArrow = false;
            this.drawPieceEllipse.ShowDisabledBackground = true;
            this.drawPieceEllipse.Size = new System.Drawing.Size(82, 22);
            this.drawPieceEllipse.TabIndex = 61;
            this.drawPieceEllipse.Text = "$1448 Ellipse";
            this.drawPieceEllipse.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawPieceEllipse, "$1321 Draw Ellipsis");
            this.superTooltips.SetToolTipImage(this.drawPieceEllipse, null);
            this.drawPieceEllipse.Click += new System.EventHandler(this.drawPieceEllipse_Click);
            // 
            // cmdDrawPieceCircle
            // 
            this.cmdDrawPieceCircle.BackColor = System.Drawing.Color.White;
            this.cmdDrawPieceCircle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawPieceCircle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawPieceCircle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawPieceCircle.Checked = false;
            this.cmdDrawPieceCircle.CustomDraw = null;
            this.cmdDrawPieceCircle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawPieceCircle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawPieceCircle.DropDownControl = null;
            this.cmdDrawPieceCircle.DropDownMenu = null;
            this.cmdDrawPieceCircle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawPieceCircle.Image = global::MiraRa.Properties.Resources.DrawPieceCircle;
            this.cmdDrawPieceCircle.Location = new System.Drawing.Point(-1, 85);
            this.cmdDrawPieceCircle.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawPieceCircle.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawPieceCircle.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawPieceCircle.Name = "cmdDrawPieceCircle";
            this.cmdDrawPieceCircle.ShowArrow = false;
            this.cmdDrawPieceCircle.ShowDisabledBackground = true;
            this.cmdDrawPieceCircle.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawPieceCircle.TabIndex = 58;
            this.cmdDrawPieceCircle.Text = "$1451 Circle";
            this.cmdDrawPieceCircle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawPieceCircle, "$1376 Draw Piece Circle");
            this.superTooltips.SetToolTipImage(this.cmdDrawPieceCircle, null);
            this.cmdDrawPieceCircle.Click += new System.EventHandler(this.cmdDrawPieceCircle_Click);
            // 
            // drawPiecePolyline
            // 
            this.drawPiecePolyline.BackColor = System.Drawing.Color.White;
            this.drawPiecePolyline.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawPiecePolyline.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawPiecePolyline.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawPiecePolyline.Checked = false;
            this.drawPiecePolyline.CustomDraw = null;
            this.drawPiecePolyline.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawPiecePolyline.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawPiecePolyline.DropDownControl = null;
            this.drawPiecePolyline.DropDownMenu = null;
            this.drawPiecePolyline.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawPiecePolyline.Image = global::MiraRa.Properties.Resources.redToolDrawPolyline;
            this.drawPiecePolyline.Location = new System.Drawing.Point(0, 63);
            this.drawPiecePolyline.Margin = new System.Windows.Forms.Padding(0);
            this.drawPiecePolyline.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawPiecePolyline.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawPiecePolyline.Name = "drawPiecePolyline";
            this.drawPiecePolyline.ShowArrow = false;
            this.drawPiecePolyline.ShowDisabledBackground = true;
            this.drawPiecePolyline.Size = new System.Drawing.Size(82, 22);
            this.drawPiecePolyline.TabIndex = 58;
            this.drawPiecePolyline.Text = "$1449 Polyline";
            this.drawPiecePolyline.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawPiecePolyline, "$1306 Draw piece polyline");
            this.superTooltips.SetToolTipImage(this.drawPiecePolyline, null);
            this.drawPiecePolyline.Click += new System.EventHandler(this.drawPiecePolyline_Click);
            // 
            // drawPiecePolygon
            // 
            this.drawPiecePolygon.BackColor = System.Drawing.Color.White;
            this.drawPiecePolygon.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawPiecePolygon.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawPiecePolygon.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawPiecePolygon.Checked = false;
            this.drawPiecePolygon.CustomDraw = null;
            this.drawPiecePolygon.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawPiecePolygon.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawPiecePolygon.DropDownControl = null;
            this.drawPiecePolygon.DropDownMenu = null;
            this.drawPiecePolygon.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawPiecePolygon.Image = global::MiraRa.Properties.Resources.DrawPiecePolygon;
            this.drawPiecePolygon.Location = new System.Drawing.Point(82, 63);
            this.drawPiecePolygon.Margin = new System.Windows.Forms.Padding(0);
            this.drawPiecePolygon.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawPiecePolygon.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawPiecePolygon.Name = "drawPiecePolygon";
            this.drawPiecePolygon.ShowArrow = false;
            this.drawPiecePolygon.ShowDisabledBackground = true;
            this.drawPiecePolygon.Size = new System.Drawing.Size(82, 22);
            this.drawPiecePolygon.TabIndex = 59;
            this.drawPiecePolygon.Text = "$1450 Polygon";
            this.drawPiecePolygon.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawPiecePolygon, "$1320 Draw Polygon");
            this.superTooltips.SetToolTipImage(this.drawPiecePolygon, null);
            this.drawPiecePolygon.Click += new System.EventHandler(this.drawPiecePolygon_Click);
            // 
            // drawPieceArc
            // 
            this.drawPieceArc.BackColor = System.Drawing.Color.White;
            this.drawPieceArc.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawPieceArc.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawPieceArc.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawPieceArc.Checked = false;
            this.drawPieceArc.CustomDraw = null;
            this.drawPieceArc.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawPieceArc.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawPieceArc.DropDownControl = null;
            this.drawPieceArc.DropDownMenu = null;
            this.drawPieceArc.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawPieceArc.Image = global::MiraRa.Properties.Resources.redDrawArc;
            this.drawPieceArc.Location = new System.Drawing.Point(0, 41);
            this.drawPieceArc.Margin = new System.Windows.Forms.Padding(0);
            this.drawPieceArc.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawPieceArc.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawPieceArc.Name = "drawPieceArc";
            this.drawPieceArc.ShowArrow = false;
            this.drawPieceArc.ShowDisabledBackground = true;
            this.drawPieceArc.Size = new System.Drawing.Size(82, 22);
            this.drawPieceArc.TabIndex = 60;
            this.drawPieceArc.Text = "$1407 Arc";
            this.drawPieceArc.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawPieceArc, "$1305 Draw piece arc\n");
            this.superTooltips.SetToolTipImage(this.drawPieceArc, null);
            this.drawPieceArc.Click += new System.EventHandler(this.drawPieceArc_Click);
            // 
            // drawPieceRectangle
            // 
            this.drawPieceRectangle.BackColor = System.Drawing.Color.White;
            this.drawPieceRectangle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawPieceRectangle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawPieceRectangle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawPieceRectangle.Checked = false;
            this.drawPieceRectangle.CustomDraw = null;
            this.drawPieceRectangle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawPieceRectangle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawPieceRectangle.DropDownControl = null;
            this.drawPieceRectangle.DropDownMenu = null;
            this.drawPieceRectangle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawPieceRectangle.Image = global::MiraRa.Properties.Resources.redToolDrawRectangle;
            this.drawPieceRectangle.Location = new System.Drawing.Point(82, 19);
            this.drawPieceRectangle.Margin = new System.Windows.Forms.Padding(0);
            this.drawPieceRectangle.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawPieceRectangle.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawPieceRectangle.Name = "drawPieceRectangle";
            this.drawPieceRectangle.ShowArrow = false;
            this.drawPieceRectangle.ShowDisabledBackground = true;
            this.drawPieceRectangle.Size = new System.Drawing.Size(82, 22);
            this.drawPieceRectangle.TabIndex = 57;
            this.drawPieceRectangle.Text = "$1447 Rectangle";
            this.drawPieceRectangle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawPieceRectangle, "$1319 Draw Rectangle");
            this.superTooltips.SetToolTipImage(this.drawPieceRectangle, null);
            this.drawPieceRectangle.Click += new System.EventHandler(this.drawPieceRectangle_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Caption = "$1452 Annotative Geometry ";
            this.groupBox2.ClientColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.cmdDrawCircle);
            this.groupBox2.Controls.Add(this.drawPolyline);
            this.groupBox2.Controls.Add(this.drawArc);
            this.groupBox2.Controls.Add(this.drawPolygon);
            this.groupBox2.Controls.Add(this.drawLine);
            this.groupBox2.Controls.Add(this.drawRectangle);
            this.groupBox2.Controls.Add(this.drawEllipse);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Glyph = null;
            this.groupBox2.Location = new System.Drawing.Point(0, 107);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.groupBox2.Size = new System.Drawing.Size(166, 107);
            this.groupBox2.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
            this.groupBox2.TabIndex = 1;
            this.superTooltips.SetToolTipImage(this.groupBox2, null);
            // 
            // cmdDrawCircle
            // 
            this.cmdDrawCircle.BackColor = System.Drawing.Color.White;
            this.cmdDrawCircle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawCircle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawCircle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawCircle.Checked = false;
            this.cmdDrawCircle.CustomDraw = null;
            this.cmdDrawCircle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawCircle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawCircle.DropDownControl = null;
            this.cmdDrawCircle.DropDownMenu = null;
            this.cmdDrawCircle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawCircle.Image = global::MiraRa.Properties.Resources.DrawCircle;
            this.cmdDrawCircle.Location = new System.Drawing.Point(-1, 85);
            this.cmdDrawCircle.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawCircle.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawCircle.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawCircle.Name = "cmdDrawCircle";
            this.cmdDrawCircle.ShowArrow = false;
            this.cmdDrawCircle.ShowDisabledBackground = true;
            this.cmdDrawCircle.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawCircle.TabIndex = 68;
            this.cmdDrawCircle.Text = "$1451 Circle";
            this.cmdDrawCircle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawCircle, "$1377 Draw Annotation Circle");
            this.superTooltips.SetToolTipImage(this.cmdDrawCircle, null);
            this.cmdDrawCircle.Click += new System.EventHandler(this.cmdDrawCircle_Click);
            // 
            // drawPolyline
            // 
            this.drawPolyline.BackColor = System.Drawing.Color.White;
            this.drawPolyline.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawPolyline.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawPolyline.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawPolyline.Checked = false;
            this.drawPolyline.CustomDraw = null;
            this.drawPolyline.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawPolyline.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawPolyline.DropDownControl = null;
            this.drawPolyline.DropDownMenu = null;
            this.drawPolyline.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawPolyline.Image = global::MiraRa.Properties.Resources.tbbToolDrawPolyline;
            this.drawPolyline.Location = new System.Drawing.Point(0, 63);
            this.drawPolyline.Margin = new System.Windows.Forms.Padding(0);
            this.drawPolyline.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawPolyline.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawPolyline.Name = "drawPolyline";
            this.drawPolyline.ShowArrow = false;
            this.drawPolyline.ShowDisabledBackground = true;
            this.drawPolyline.Size = new System.Drawing.Size(82, 22);
            this.drawPolyline.TabIndex = 68;
            this.drawPolyline.Text = "$1449 Polyline";
            this.drawPolyline.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawPolyline, "$1311 Draw Annotation Polyline");
            this.superTooltips.SetToolTipImage(this.drawPolyline, null);
            this.drawPolyline.Click += new System.EventHandler(this.drawPolyline_Click);
            // 
            // drawArc
            // 
            this.drawArc.BackColor = System.Drawing.Color.White;
            this.drawArc.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawArc.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawArc.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawArc.Checked = false;
            this.drawArc.CustomDraw = null;
            this.drawArc.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawArc.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawArc.DropDownControl = null;
            this.drawArc.DropDownMenu = null;
            this.drawArc.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawArc.Image = global::MiraRa.Properties.Resources.RedlineDrawArc;
            this.drawArc.Location = new System.Drawing.Point(0, 41);
            this.drawArc.Margin = new System.Windows.Forms.Padding(0);
            this.drawArc.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawArc.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawArc.Name = "drawArc";
            this.drawArc.ShowArrow = false;
            this.drawArc.ShowDisabledBackground = true;
            this.drawArc.Size = new System.Drawing.Size(82, 22);
            this.drawArc.TabIndex = 66;
            this.drawArc.Text = "$1407 Arc";
            this.drawArc.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawArc, "$1315 Draw Annotation Arc");
            this.superTooltips.SetToolTipImage(this.drawArc, null);
            this.drawArc.Click += new System.EventHandler(this.drawArc_Click);
            // 
            // drawPolygon
            // 
            this.drawPolygon.BackColor = System.Drawing.Color.White;
            this.drawPolygon.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawPolygon.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawPolygon.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawPolygon.Checked = false;
            this.drawPolygon.CustomDraw = null;
            this.drawPolygon.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawPolygon.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawPolygon.DropDownControl = null;
            this.drawPolygon.DropDownMenu = null;
            this.drawPolygon.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawPolygon.Image = global::MiraRa.Properties.Resources.DrawPolygon;
            this.drawPolygon.Location = new System.Drawing.Point(82, 63);
            this.drawPolygon.Margin = new System.Windows.Forms.Padding(0);
            this.drawPolygon.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawPolygon.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawPolygon.Name = "drawPolygon";
            this.drawPolygon.ShowArrow = false;
            this.drawPolygon.ShowDisabledBackground = true;
            this.drawPolygon.Size = new System.Drawing.Size(82, 22);
            this.drawPolygon.TabIndex = 67;
            this.drawPolygon.Text = "$1450 Polygon";
            this.drawPolygon.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawPolygon, "$1312 Draw Annotation Polygon");
            this.superTooltips.SetToolTipImage(this.drawPolygon, null);
            this.drawPolygon.Click += new System.EventHandler(this.drawPolygon_Click);
            // 
            // drawLine
            // 
            this.drawLine.BackColor = System.Drawing.Color.White;
            this.drawLine.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawLine.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawLine.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawLine.Checked = false;
            this.drawLine.CustomDraw = null;
            this.drawLine.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawLine.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawLine.DropDownControl = null;
            this.drawLine.DropDownMenu = null;
            this.drawLine.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawLine.Image = global::MiraRa.Properties.Resources.tbbToolDrawLine;
            this.drawLine.Location = new System.Drawing.Point(0, 19);
            this.drawLine.Margin = new System.Windows.Forms.Padding(0);
            this.drawLine.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawLine.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawLine.Name = "drawLine";
            this.drawLine.ShowArrow = false;
            this.drawLine.ShowDisabledBackground = true;
            this.drawLine.Size = new System.Drawing.Size(82, 22);
            this.drawLine.TabIndex = 63;
            this.drawLine.Text = "$1382 Line";
            this.drawLine.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawLine, "$1307 Draw Annotation Line");
            this.superTooltips.SetToolTipImage(this.drawLine, null);
            this.drawLine.Click += new System.EventHandler(this.drawLine_Click);
            // 
            // drawRectangle
            // 
            this.drawRectangle.BackColor = System.Drawing.Color.White;
            this.drawRectangle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawRectangle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawRectangle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawRectangle.Checked = false;
            this.drawRectangle.CustomDraw = null;
            this.drawRectangle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawRectangle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawRectangle.DropDownControl = null;
            this.drawRectangle.DropDownMenu = null;
            this.drawRectangle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawRectangle.Image = global::MiraRa.Properties.Resources.tbbToolDrawRectangle;
            this.drawRectangle.Location = new System.Drawing.Point(82, 19);
            this.drawRectangle.Margin = new System.Windows.Forms.Padding(0);
            this.drawRectangle.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawRectangle.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawRectangle.Name = "drawRectangle";
            this.drawRectangle.ShowArrow = false;
            this.drawRectangle.ShowDisabledBackground = true;
            this.drawRectangle.Size = new System.Drawing.Size(82, 22);
            this.drawRectangle.TabIndex = 64;
            this.drawRectangle.Text = "$1447 Rectangle";
            this.drawRectangle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawRectangle, "$1308 Draw Annotation Rectangle");
            this.superTooltips.SetToolTipImage(this.drawRectangle, null);
            this.drawRectangle.Click += new System.EventHandler(this.drawRectangle_Click);
            // 
            // drawEllipse
            // 
            this.drawEllipse.BackColor = System.Drawing.Color.White;
            this.drawEllipse.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.drawEllipse.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.drawEllipse.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.drawEllipse.Checked = false;
            this.drawEllipse.CustomDraw = null;
            this.drawEllipse.DialogResult = System.Windows.Forms.DialogResult.None;
            this.drawEllipse.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.drawEllipse.DropDownControl = null;
            this.drawEllipse.DropDownMenu = null;
            this.drawEllipse.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawEllipse.Image = global::MiraRa.Properties.Resources.tbbToolDrawEllipse;
            this.drawEllipse.Location = new System.Drawing.Point(82, 41);
            this.drawEllipse.Margin = new System.Windows.Forms.Padding(0);
            this.drawEllipse.MaximumSize = new System.Drawing.Size(200, 22);
            this.drawEllipse.MinimumSize = new System.Drawing.Size(25, 22);
            this.drawEllipse.Name = "drawEllipse";
            this.drawEllipse.ShowArrow = false;
            this.drawEllipse.ShowDisabledBackground = true;
            this.drawEllipse.Size = new System.Drawing.Size(82, 22);
            this.drawEllipse.TabIndex = 65;
            this.drawEllipse.Text = "$1448 Ellipse";
            this.drawEllipse.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.drawEllipse, "$1309 Draw Annotation Ellipsis");
            this.superTooltips.SetToolTipImage(this.drawEllipse, null);
            this.drawEllipse.Click += new System.EventHandler(this.drawEllipse_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Caption = "$1453 Dimensions";
            this.groupBox3.ClientColor = System.Drawing.SystemColors.Control;
            this.groupBox3.Controls.Add(this.cmdDrawDimLinear);
            this.groupBox3.Controls.Add(this.cmdDrawDimPoly);
            this.groupBox3.Controls.Add(this.cmdDrawDimArc);
            this.groupBox3.Controls.Add(this.cmdDrawDimAngle);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Glyph = null;
            this.groupBox3.Location = new System.Drawing.Point(0, 214);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.groupBox3.Size = new System.Drawing.Size(166, 63);
            this.groupBox3.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
            this.groupBox3.TabIndex = 2;
            this.superTooltips.SetToolTipImage(this.groupBox3, null);
            // 
            // cmdDrawDimLinear
            // 
            this.cmdDrawDimLinear.BackColor = System.Drawing.Color.White;
            this.cmdDrawDimLinear.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawDimLinear.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawDimLinear.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawDimLinear.Checked = false;
            this.cmdDrawDimLinear.CustomDraw = null;
            this.cmdDrawDimLinear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawDimLinear.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawDimLinear.DropDownControl = null;
            this.cmdDrawDimLinear.DropDownMenu = null;
            this.cmdDrawDimLinear.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawDimLinear.Image = global::MiraRa.Properties.Resources.tbbToolDrawDimension;
            this.cmdDrawDimLinear.Location = new System.Drawing.Point(0, 19);
            this.cmdDrawDimLinear.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawDimLinear.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawDimLinear.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawDimLinear.Name = "cmdDrawDimLinear";
            this.cmdDrawDimLinear.ShowArrow = false;
            this.cmdDrawDimLinear.ShowDisabledBackground = true;
            this.cmdDrawDimLinear.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawDimLinear.TabIndex = 56;
            this.cmdDrawDimLinear.Text = "$1454 Linear";
            this.cmdDrawDimLinear.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawDimLinear, "$1313 Draw Linear Dimension");
            this.superTooltips.SetToolTipImage(this.cmdDrawDimLinear, null);
            this.cmdDrawDimLinear.Click += new System.EventHandler(this.cmdDrawDimLinear_Click);
            // 
            // cmdDrawDimPoly
            // 
            this.cmdDrawDimPoly.BackColor = System.Drawing.Color.White;
            this.cmdDrawDimPoly.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawDimPoly.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawDimPoly.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawDimPoly.Checked = false;
            this.cmdDrawDimPoly.CustomDraw = null;
            this.cmdDrawDimPoly.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawDimPoly.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawDimPoly.DropDownControl = null;
            this.cmdDrawDimPoly.DropDownMenu = null;
            this.cmdDrawDimPoly.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawDimPoly.Image = global::MiraRa.Properties.Resources.RedlinelDrawPolyDim;
            this.cmdDrawDimPoly.Location = new System.Drawing.Point(0, 41);
            this.cmdDrawDimPoly.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawDimPoly.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawDimPoly.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawDimPoly.Name = "cmdDrawDimPoly";
            this.cmdDrawDimPoly.ShowArrow = false;
            this.cmdDrawDimPoly.ShowDisabledBackground = true;
            this.cmdDrawDimPoly.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawDimPoly.TabIndex = 58;
            this.cmdDrawDimPoly.Text = "$1449 Polyline";
            this.cmdDrawDimPoly.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawDimPoly, "$1364 Draw Polydimension");
            this.superTooltips.SetToolTipImage(this.cmdDrawDimPoly, null);
            this.cmdDrawDimPoly.Click += new System.EventHandler(this.cmdDrawDimPoly_Click);
            // 
            // cmdDrawDimArc
            // 
            this.cmdDrawDimArc.BackColor = System.Drawing.Color.White;
            this.cmdDrawDimArc.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawDimArc.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawDimArc.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawDimArc.Checked = false;
            this.cmdDrawDimArc.CustomDraw = null;
            this.cmdDrawDimArc.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawDimArc.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawDimArc.DropDownControl = null;
            this.cmdDrawDimArc.DropDownMenu = null;
            this.cmdDrawDimArc.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawDimArc.Image = global::MiraRa.Properties.Resources.RedlinelDrawArcDim;
            this.cmdDrawDimArc.Location = new System.Drawing.Point(82, 19);
            this.cmdDrawDimArc.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawDimArc.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawDimArc.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawDimArc.Name = "cmdDrawDimArc";
            this.cmdDrawDimArc.ShowArrow = false;
            this.cmdDrawDimArc.ShowDisabledBackground = true;
            this.cmdDrawDimArc.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawDimArc.TabIndex = 60;
            this.cmdDrawDimArc.Text = "$1407 Arc";
            this.cmdDrawDimArc.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawDimArc, "$1374 Draw Arc Dimension");
            this.superTooltips.SetToolTipImage(this.cmdDrawDimArc, null);
            this.cmdDrawDimArc.Click += new System.EventHandler(this.cmdDrawDimArc_Click);
            // 
            // cmdDrawDimAngle
            // 
            this.cmdDrawDimAngle.BackColor = System.Drawing.Color.White;
            this.cmdDrawDimAngle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawDimAngle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawDimAngle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawDimAngle.Checked = false;
            this.cmdDrawDimAngle.CustomDraw = null;
            this.cmdDrawDimAngle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawDimAngle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawDimAngle.DropDownControl = null;
            this.cmdDrawDimAngle.DropDownMenu = null;
            this.cmdDrawDimAngle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawDimAngle.Image = global::MiraRa.Properties.Resources.RedlinelDrawAngle;
            this.cmdDrawDimAngle.Location = new System.Drawing.Point(82, 41);
            this.cmdDrawDimAngle.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawDimAngle.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawDimAngle.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawDimAngle.Name = "cmdDrawDimAngle";
            this.cmdDrawDimAngle.ShowArrow = false;
            this.cmdDrawDimAngle.ShowDisabledBackground = true;
            this.cmdDrawDimAngle.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawDimAngle.TabIndex = 57;
            this.cmdDrawDimAngle.Text = "$1455 Angle";
            this.cmdDrawDimAngle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawDimAngle, "$1322 Draw Angular Dimension");
            this.superTooltips.SetToolTipImage(this.cmdDrawDimAngle, null);
            this.cmdDrawDimAngle.Click += new System.EventHandler(this.cmdDrawDimAngle_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Caption = "$1383 Text";
            this.groupBox4.ClientColor = System.Drawing.SystemColors.Control;
            this.groupBox4.Controls.Add(this.cmdDrawTextBox);
            this.groupBox4.Controls.Add(this.cmdDrawTextCallout);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Glyph = null;
            this.groupBox4.Location = new System.Drawing.Point(0, 277);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.groupBox4.Size = new System.Drawing.Size(166, 41);
            this.groupBox4.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
            this.groupBox4.TabIndex = 3;
            this.superTooltips.SetToolTipImage(this.groupBox4, null);
            // 
            // cmdDrawTextBox
            // 
            this.cmdDrawTextBox.BackColor = System.Drawing.Color.White;
            this.cmdDrawTextBox.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawTextBox.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawTextBox.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawTextBox.Checked = false;
            this.cmdDrawTextBox.CustomDraw = null;
            this.cmdDrawTextBox.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawTextBox.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawTextBox.DropDownControl = null;
            this.cmdDrawTextBox.DropDownMenu = null;
            this.cmdDrawTextBox.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawTextBox.Image = global::MiraRa.Properties.Resources.tbbToolDrawText;
            this.cmdDrawTextBox.Location = new System.Drawing.Point(0, 19);
            this.cmdDrawTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawTextBox.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawTextBox.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawTextBox.Name = "cmdDrawTextBox";
            this.cmdDrawTextBox.ShowArrow = false;
            this.cmdDrawTextBox.ShowDisabledBackground = true;
            this.cmdDrawTextBox.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawTextBox.TabIndex = 56;
            this.cmdDrawTextBox.Text = "$1456 Text Box";
            this.cmdDrawTextBox.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawTextBox, "$1310 Draw Annotation Text");
            this.superTooltips.SetToolTipImage(this.cmdDrawTextBox, null);
            this.cmdDrawTextBox.Click += new System.EventHandler(this.cmdDrawTextBox_Click);
            // 
            // cmdDrawTextCallout
            // 
            this.cmdDrawTextCallout.BackColor = System.Drawing.Color.White;
            this.cmdDrawTextCallout.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawTextCallout.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawTextCallout.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawTextCallout.Checked = false;
            this.cmdDrawTextCallout.CustomDraw = null;
            this.cmdDrawTextCallout.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawTextCallout.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawTextCallout.DropDownControl = null;
            this.cmdDrawTextCallout.DropDownMenu = null;
            this.cmdDrawTextCallout.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawTextCallout.Image = global::MiraRa.Properties.Resources.RedlinelDrawCallOut;
            this.cmdDrawTextCallout.Location = new System.Drawing.Point(82, 19);
            this.cmdDrawTextCallout.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawTextCallout.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawTextCallout.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawTextCallout.Name = "cmdDrawTextCallout";
            this.cmdDrawTextCallout.ShowArrow = false;
            this.cmdDrawTextCallout.ShowDisabledBackground = true;
            this.cmdDrawTextCallout.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawTextCallout.TabIndex = 60;
            this.cmdDrawTextCallout.Text = "$1423 Call Out";
            this.cmdDrawTextCallout.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawTextCallout, "$1481 Draw Call Out");
            this.superTooltips.SetToolTipImage(this.cmdDrawTextCallout, null);
            this.cmdDrawTextCallout.Click += new System.EventHandler(this.cmdDrawTextCallout_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Caption = "$1457 Misc";
            this.groupBox5.ClientColor = System.Drawing.SystemColors.Control;
            this.groupBox5.Controls.Add(this.cmdDrawSymbol);
            this.groupBox5.Controls.Add(this.cmdDrawBitmap);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Glyph = null;
            this.groupBox5.Location = new System.Drawing.Point(0, 318);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.groupBox5.Size = new System.Drawing.Size(166, 69);
            this.groupBox5.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
            this.groupBox5.TabIndex = 4;
            this.superTooltips.SetToolTipImage(this.groupBox5, null);
            // 
            // cmdDrawSymbol
            // 
            this.cmdDrawSymbol.BackColor = System.Drawing.Color.White;
            this.cmdDrawSymbol.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawSymbol.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawSymbol.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawSymbol.Checked = false;
            this.cmdDrawSymbol.CustomDraw = null;
            this.cmdDrawSymbol.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawSymbol.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawSymbol.DropDownControl = null;
            this.cmdDrawSymbol.DropDownMenu = null;
            this.cmdDrawSymbol.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawSymbol.Image = global::MiraRa.Properties.Resources.tbbToolDrawSymbol;
            this.cmdDrawSymbol.Location = new System.Drawing.Point(0, 19);
            this.cmdDrawSymbol.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawSymbol.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawSymbol.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawSymbol.Name = "cmdDrawSymbol";
            this.cmdDrawSymbol.ShowArrow = false;
            this.cmdDrawSymbol.ShowDisabledBackground = true;
            this.cmdDrawSymbol.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawSymbol.TabIndex = 56;
            this.cmdDrawSymbol.Text = "$1458 Symbol";
            this.cmdDrawSymbol.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawSymbol, "$1314 Draw Annotation Symbol");
            this.superTooltips.SetToolTipImage(this.cmdDrawSymbol, null);
            this.cmdDrawSymbol.Click += new System.EventHandler(this.cmdDrawSymbol_Click);
            // 
            // cmdDrawBitmap
            // 
            this.cmdDrawBitmap.BackColor = System.Drawing.Color.White;
            this.cmdDrawBitmap.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.ColorGradiant;
            this.cmdDrawBitmap.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Horizontal;
            this.cmdDrawBitmap.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdDrawBitmap.Checked = false;
            this.cmdDrawBitmap.CustomDraw = null;
            this.cmdDrawBitmap.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdDrawBitmap.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.AlwaysDisplay;
            this.cmdDrawBitmap.DropDownControl = null;
            this.cmdDrawBitmap.DropDownMenu = null;
            this.cmdDrawBitmap.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDrawBitmap.Image = global::MiraRa.Properties.Resources.RedlineDrawBitmap1;
            this.cmdDrawBitmap.Location = new System.Drawing.Point(82, 19);
            this.cmdDrawBitmap.Margin = new System.Windows.Forms.Padding(0);
            this.cmdDrawBitmap.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdDrawBitmap.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdDrawBitmap.Name = "cmdDrawBitmap";
            this.cmdDrawBitmap.ShowArrow = false;
            this.cmdDrawBitmap.ShowDisabledBackground = true;
            this.cmdDrawBitmap.Size = new System.Drawing.Size(82, 22);
            this.cmdDrawBitmap.TabIndex = 60;
            this.cmdDrawBitmap.Text = "$1459 Bitmap";
            this.cmdDrawBitmap.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.superTooltips.SetToolTip(this.cmdDrawBitmap, "$1316 Draw Bitmap");
            this.superTooltips.SetToolTipImage(this.cmdDrawBitmap, null);
            this.cmdDrawBitmap.Click += new System.EventHandler(this.cmdDrawBitmap_Click);
            // 
            // superTooltips
            // 
            this.superTooltips.InitialDelay = 2000;
            this.superTooltips.ShowDelay = 5000;
            // 
            // popupAddGeometry
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.Name = "popupAddGeometry";
            this.Size = new System.Drawing.Size(166, 361);
            this.superTooltips.SetToolTipImage(this, null);
            this.Load += new System.EventHandler(this.popupAddGeometry_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Holds the piece geometry buttons, docked at the top of the popup.
        /// </summary>
        private SYTAREX.UI.Graphite.GroupBox groupBox1;
        private SYTAREX.UI.Plastic.ToolButton drawPieceLine;
        private SYTAREX.UI.Plastic.ToolButton drawPiecePolyline;
        private SYTAREX.UI.Plastic.ToolButton drawPiecePolygon;
        private SYTAREX.UI.Plastic.ToolButton drawPieceEllipse;
        private SYTAREX.UI.Plastic.ToolButton drawPieceArc;
        private SYTAREX.UI.Plastic.ToolButton drawPieceRectangle;
        private SYTAREX.UI.Graphite.GroupBox groupBox2;
        private SYTAREX.UI.Graphite.GroupBox groupBox3;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawDimLinear;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawDimPoly;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawDimArc;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawDimAngle;
        private SYTAREX.UI.Plastic.ToolButton drawPolyline;
        private SYTAREX.UI.Plastic.ToolButton drawArc;
        private SYTAREX.UI.Plastic.ToolButton drawPolygon;
        private SYTAREX.UI.Plastic.ToolButton drawLine;
        private SYTAREX.UI.Plastic.ToolButton drawRectangle;
        private SYTAREX.UI.Plastic.ToolButton drawEllipse;
        private SYTAREX.UI.Graphite.GroupBox groupBox4;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawTextBox;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawTextCallout;
        private SYTAREX.UI.Graphite.GroupBox groupBox5;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawSymbol;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawBitmap;
        /// <summary>
        /// Built with the components container, so Dispose releases it together with the other
        /// designer components.
        /// </summary>
        private SYTAREX.UI.Popups.SuperTooltip superTooltips;
        /// <summary>
        /// Declared after the tooltip field but added to the piece group, at its lower left.
        /// </summary>
        private SYTAREX.UI.Plastic.ToolButton cmdDrawPieceCircle;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawCircle;
        #endregion
    }
}
