/*
 * Edits a linear phased-array beamset through sliders, a beam toolbar and a style panel, and shows
 * derived read-only values with an element-usage preview. Most slider changes run UpdateDrawing,
 * which writes every control into the shared Beamset, raises ColorChanged and Update, then
 * refreshes the readouts. Validating sliders first copy all values into a scratch beamset and
 * reject the change if that copy is invalid. Beamset must be assigned before the form loads,
 * because Load dereferences it. A user close hides the form instead of closing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using SYTAREX.UI;

namespace ZennoRia.PA
{
	public class frmBSLinear : Form, IBeamForm
	{
		private ValueLabel valUsedAperture;
		private ValueLabel valBeamSweep;
		private ValueLabel valAlphaAngle;
		private SpinSlider valRefractedAngle;
		private SpinSlider valTransducerStartElement;
		private SpinSlider valApertureElements;
		private SuperTooltip toolTips;
		private SpinSlider valNumBeams;
		private EventHandler updateHandler;
		private EventHandler colorChangedHandler;
		private BeamStyle beamStyle;
		private BeamToolbar beamToolbar;
		private SpinSlider valElementStep;
		private SpinSlider valFocusLength;
		private SpinSlider valGateLength;
		private SpinSlider valGateStart;
		private ValueLabel valNearFieldMin;
        protected ValueLabel valDBDrop;
        protected ContextMenuStrip contextDBDrop;
		private ValueLabel valBeamSpread;
		private ValueLabel valNearFieldMax;
		private ZennoRia.Controls.ElementUsageRenderer Preview;
		private ToolStripSeparator toolStripSeparator1;
		/// <summary>
		/// The beamset being edited. Nearly every handler reads or writes it, so it must not be
		/// null once Load has run.
		/// </summary>
		public PABeamsetLinear Beamset;
		private System.ComponentModel.IContainer components = (System.ComponentModel.IContainer)null;
		private HelpProvider theHelpProvider;
		
		public frmBSLinear()
		{
			this.InitializeComponent();
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.theHelpProvider = new System.Windows.Forms.HelpProvider();
			this.valUsedAperture = new ZennoRia.PA.ValueLabel();
			this.valNearFieldMax = new ZennoRia.PA.ValueLabel();
			this.valNearFieldMin = new ZennoRia.PA.ValueLabel();
			this.valBeamSpread = new ZennoRia.PA.ValueLabel();
			this.valAlphaAngle = new ZennoRia.PA.ValueLabel();
			this.valBeamSweep = new ZennoRia.PA.ValueLabel();
			this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
			this.valDBDrop = new ZennoRia.PA.ValueLabel();
			this.contextDBDrop = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.valGateLength = new SYTAREX.UI.Graphite.SpinSlider();
			this.valGateStart = new SYTAREX.UI.Graphite.SpinSlider();
			this.valFocusLength = new SYTAREX.UI.Graphite.SpinSlider();
			this.valElementStep = new SYTAREX.UI.Graphite.SpinSlider();
			this.Preview = new ZennoRia.Controls.ElementUsageRenderer();
			this.beamToolbar = new ZennoRia.PA.BeamToolbar();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.beamStyle = new ZennoRia.PA.BeamStyle();
			this.valRefractedAngle = new SYTAREX.UI.Graphite.SpinSlider();
			this.valTransducerStartElement = new SYTAREX.UI.Graphite.SpinSlider();
			this.valApertureElements = new SYTAREX.UI.Graphite.SpinSlider();
			this.valNumBeams = new SYTAREX.UI.Graphite.SpinSlider();
			this.beamToolbar.SuspendLayout();
			this.SuspendLayout();
			
			// theHelpProvider
			this.theHelpProvider.HelpNamespace = "ZennoRia.chm";
			
			// toolTips
			this.toolTips.InitialDelay = 1000;
			this.toolTips.ShowDelay = 10000;
			
			// valUsedAperture
			this.valUsedAperture.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valUsedAperture.EditBox = false;
			this.valUsedAperture.Format = "0.0";
			this.valUsedAperture.Location = new System.Drawing.Point(-66, 265);
			this.valUsedAperture.Max = 1E+13F;
			this.valUsedAperture.MaximumSize = new System.Drawing.Size(1000, 15);
			this.valUsedAperture.Min = -1E+09F;
			this.valUsedAperture.MinimumSize = new System.Drawing.Size(100, 15);
			this.valUsedAperture.Name = "valUsedAperture";
			this.valUsedAperture.OverrideMax = false;
			this.valUsedAperture.ShowButtons = false;
			this.valUsedAperture.Size = new System.Drawing.Size(286, 15);
			this.valUsedAperture.SpinWidth = 60;
			this.valUsedAperture.Style = SYTAREX.UI.Graphite.SpinLabel.Styles.Flat;
			this.valUsedAperture.TabIndex = 98;
			this.valUsedAperture.Text = "$1080 Used Aperture";
			this.toolTips.SetToolTipImage(this.valUsedAperture, null);
			this.valUsedAperture.UnitLabel = "mm";
			this.valUsedAperture.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valUsedAperture.UnitWidth = 45;
			this.valUsedAperture.Value = 0F;
			
			// valNearFieldMax
			this.valNearFieldMax.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valNearFieldMax.EditBox = false;
			this.valNearFieldMax.Format = "0.0";
			this.valNearFieldMax.Location = new System.Drawing.Point(-66, 244);
			this.valNearFieldMax.Max = 1E+13F;
			this.valNearFieldMax.MaximumSize = new System.Drawing.Size(1000, 15);
			this.valNearFieldMax.Min = -1E+09F;
			this.valNearFieldMax.MinimumSize = new System.Drawing.Size(100, 15);
			this.valNearFieldMax.Name = "valNearFieldMax";
			this.valNearFieldMax.OverrideMax = false;
			this.valNearFieldMax.ShowButtons = false;
			this.valNearFieldMax.Size = new System.Drawing.Size(286, 15);
			this.valNearFieldMax.SpinWidth = 60;
			this.valNearFieldMax.Style = SYTAREX.UI.Graphite.SpinLabel.Styles.Flat;
			this.valNearFieldMax.TabIndex = 126;
			this.valNearFieldMax.Text = "$1344 Max Near Field";
			this.toolTips.SetToolTipImage(this.valNearFieldMax, null);
			this.valNearFieldMax.UnitLabel = "mm";
			this.valNearFieldMax.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valNearFieldMax.UnitWidth = 45;
			this.valNearFieldMax.Value = 0F;
			
			// valNearFieldMin
			this.valNearFieldMin.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valNearFieldMin.EditBox = false;
			this.valNearFieldMin.Format = "0.0";
			this.valNearFieldMin.Location = new System.Drawing.Point(-66, 223);
			this.valNearFieldMin.Max = 1E+13F;
			this.valNearFieldMin.MaximumSize = new System.Drawing.Size(1000, 15);
			this.valNearFieldMin.Min = -1E+09F;
			this.valNearFieldMin.MinimumSize = new System.Drawing.Size(100, 15);
			this.valNearFieldMin.Name = "valNearFieldMin";
			this.valNearFieldMin.OverrideMax = false;
			this.valNearFieldMin.ShowButtons = false;
			this.valNearFieldMin.Size = new System.Drawing.Size(286, 15);
			this.valNearFieldMin.SpinWidth = 60;
			this.valNearFieldMin.Style = SYTAREX.UI.Graphite.SpinLabel.Styles.Flat;
			this.valNearFieldMin.TabIndex = 98;
			this.valNearFieldMin.Text = "$1343 Min Near Field";
			this.toolTips.SetToolTipImage(this.valNearFieldMin, null);
			this.valNearFieldMin.UnitLabel = "mm";
			this.valNearFieldMin.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valNearFieldMin.UnitWidth = 45;
			this.valNearFieldMin.Value = 0F;
			
			// valBeamSpread
			this.valBeamSpread.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valBeamSpread.EditBox = false;
			this.valBeamSpread.Format = "0.0";
			this.valBeamSpread.Location = new System.Drawing.Point(83, 244);
			this.valBeamSpread.Max = 1E+13F;
			this.valBeamSpread.MaximumSize = new System.Drawing.Size(1000, 15);
			this.valBeamSpread.Min = -1E+09F;
			this.valBeamSpread.MinimumSize = new System.Drawing.Size(100, 15);
			this.valBeamSpread.Name = "valBeamSpread";
			this.valBeamSpread.OverrideMax = false;
			this.valBeamSpread.ShowButtons = false;
			this.valBeamSpread.Size = new System.Drawing.Size(327, 15);
			this.valBeamSpread.SpinWidth = 60;
			this.valBeamSpread.Style = SYTAREX.UI.Graphite.SpinLabel.Styles.Flat;
			this.valBeamSpread.TabIndex = 125;
			this.valBeamSpread.Text = "$1212 Beam Spread";
			this.toolTips.SetToolTipImage(this.valBeamSpread, null);
			this.valBeamSpread.UnitLabel = "°";
			this.valBeamSpread.UnitMode = SYTAREX.UI.UnitModes.Angle;
			this.valBeamSpread.UnitWidth = 45;
			this.valBeamSpread.Value = -2F;
			
			// valAlphaAngle
			this.valAlphaAngle.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valAlphaAngle.EditBox = false;
			this.valAlphaAngle.Format = "0.0";
			this.valAlphaAngle.Location = new System.Drawing.Point(136, 265);
			this.valAlphaAngle.Max = 1E+13F;
			this.valAlphaAngle.MaximumSize = new System.Drawing.Size(1000, 15);
			this.valAlphaAngle.Min = -1E+09F;
			this.valAlphaAngle.MinimumSize = new System.Drawing.Size(100, 15);
			this.valAlphaAngle.Name = "valAlphaAngle";
			this.valAlphaAngle.OverrideMax = false;
			this.valAlphaAngle.ShowButtons = false;
			this.valAlphaAngle.Size = new System.Drawing.Size(274, 15);
			this.valAlphaAngle.SpinWidth = 60;
			this.valAlphaAngle.Style = SYTAREX.UI.Graphite.SpinLabel.Styles.Flat;
			this.valAlphaAngle.TabIndex = 96;
			this.valAlphaAngle.Text = "$1081 Alpha Angle";
			this.toolTips.SetToolTipImage(this.valAlphaAngle, null);
			this.valAlphaAngle.UnitLabel = "°";
			this.valAlphaAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
			this.valAlphaAngle.UnitWidth = 45;
			this.valAlphaAngle.Value = 1F;
			
			// valBeamSweep
			this.valBeamSweep.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valBeamSweep.EditBox = false;
			this.valBeamSweep.Format = "0.0";
			this.valBeamSweep.Location = new System.Drawing.Point(83, 223);
			this.valBeamSweep.Max = 1E+13F;
			this.valBeamSweep.MaximumSize = new System.Drawing.Size(1000, 15);
			this.valBeamSweep.Min = -1E+09F;
			this.valBeamSweep.MinimumSize = new System.Drawing.Size(100, 15);
			this.valBeamSweep.Name = "valBeamSweep";
			this.valBeamSweep.OverrideMax = false;
			this.valBeamSweep.ShowButtons = false;
			this.valBeamSweep.Size = new System.Drawing.Size(327, 15);
			this.valBeamSweep.SpinWidth = 60;
			this.valBeamSweep.Style = SYTAREX.UI.Graphite.SpinLabel.Styles.Flat;
			this.valBeamSweep.TabIndex = 97;
			this.valBeamSweep.Text = "$1082 Beam Sweep";
			this.toolTips.SetToolTipImage(this.valBeamSweep, null);
			this.valBeamSweep.UnitLabel = "°";
			this.valBeamSweep.UnitMode = SYTAREX.UI.UnitModes.Angle;
			this.valBeamSweep.UnitWidth = 45;
			this.valBeamSweep.Value = -2F;
			
			// valDBDrop
			this.valDBDrop.ContextMenuStrip = this.contextDBDrop;
			this.valDBDrop.EditBox = false;
			this.valDBDrop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valDBDrop.Format = "0.0";
			this.valDBDrop.Location = new System.Drawing.Point(-44, 202);
			this.valDBDrop.Max = 1E+13F;
			this.valDBDrop.MaximumSize = new System.Drawing.Size(1000, 15);
			this.valDBDrop.Min = -1E+09F;
			this.valDBDrop.MinimumSize = new System.Drawing.Size(100, 15);
			this.valDBDrop.Name = "valDBDrop";
			this.valDBDrop.OverrideMax = false;
			this.valDBDrop.ShowButtons = false;
			this.valDBDrop.Size = new System.Drawing.Size(454, 15);
			this.valDBDrop.SpinWidth = 60;
			this.valDBDrop.Style = SYTAREX.UI.Graphite.SpinLabel.Styles.Flat;
			this.valDBDrop.TabIndex = 124;
			this.valDBDrop.Text = "$1264 DBDrop";
			this.toolTips.SetToolTipImage(this.valDBDrop, null);
			this.valDBDrop.UnitLabel = "";
			this.valDBDrop.UnitMode = SYTAREX.UI.UnitModes.Decibel;
			this.valDBDrop.UnitWidth = 45;
			this.valDBDrop.Value = 0F;
			this.valDBDrop.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// contextDBDrop
			this.contextDBDrop.Name = "contextVelocity";
			this.contextDBDrop.Size = new System.Drawing.Size(61, 4);
			this.toolTips.SetToolTipImage(this.contextDBDrop, null);
			
			// valGateLength
			this.valGateLength.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valGateLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valGateLength.CaptionWidth = 100;
			this.valGateLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.BoxAndFill;
			this.valGateLength.FillVisible = true;
			this.valGateLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valGateLength.Format = "0.0";
			this.valGateLength.Glyph = null;
			this.valGateLength.Increment = 1F;
			this.valGateLength.Location = new System.Drawing.Point(12, 181);
			this.valGateLength.Max = 89F;
			this.valGateLength.MaximumSize = new System.Drawing.Size(500, 15);
			this.valGateLength.Min = 0F;
			this.valGateLength.MinimumSize = new System.Drawing.Size(30, 15);
			this.valGateLength.Name = "valGateLength";
			this.valGateLength.OverrideMax = true;
			this.valGateLength.ScaleValue = 45F;
			this.valGateLength.Size = new System.Drawing.Size(398, 15);
			this.valGateLength.TabIndex = 122;
			this.valGateLength.Text = "$1590 Gate Length";
			this.toolTips.SetToolTipImage(this.valGateLength, null);
			this.valGateLength.UnitLabel = "mm";
			this.valGateLength.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valGateLength.UnitScale = SYTAREX.UI.UnitsScales.Linear;
			this.valGateLength.Value = 45F;
			this.valGateLength.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// valGateStart
			this.valGateStart.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valGateStart.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valGateStart.CaptionWidth = 100;
			this.valGateStart.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.BoxAndFill;
			this.valGateStart.FillVisible = true;
			this.valGateStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valGateStart.Format = "0.0";
			this.valGateStart.Glyph = null;
			this.valGateStart.Increment = 1F;
			this.valGateStart.Location = new System.Drawing.Point(12, 160);
			this.valGateStart.Max = 89F;
			this.valGateStart.MaximumSize = new System.Drawing.Size(500, 15);
			this.valGateStart.Min = 0F;
			this.valGateStart.MinimumSize = new System.Drawing.Size(30, 15);
			this.valGateStart.Name = "valGateStart";
			this.valGateStart.OverrideMax = true;
			this.valGateStart.ScaleValue = 45F;
			this.valGateStart.Size = new System.Drawing.Size(398, 15);
			this.valGateStart.TabIndex = 121;
			this.valGateStart.Text = "$1589 Gate Start";
			this.toolTips.SetToolTipImage(this.valGateStart, null);
			this.valGateStart.UnitLabel = "mm";
			this.valGateStart.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valGateStart.UnitScale = SYTAREX.UI.UnitsScales.Linear;
			this.valGateStart.Value = 45F;
			this.valGateStart.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// valFocusLength
			this.valFocusLength.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valFocusLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valFocusLength.CaptionWidth = 100;
			this.valFocusLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.BoxAndFill;
			this.valFocusLength.FillVisible = true;
			this.valFocusLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valFocusLength.Format = "0.0";
			this.valFocusLength.Glyph = null;
			this.valFocusLength.Increment = 1F;
			this.valFocusLength.Location = new System.Drawing.Point(12, 139);
			this.valFocusLength.Max = 89F;
			this.valFocusLength.MaximumSize = new System.Drawing.Size(500, 15);
			this.valFocusLength.Min = 0F;
			this.valFocusLength.MinimumSize = new System.Drawing.Size(30, 15);
			this.valFocusLength.Name = "valFocusLength";
			this.valFocusLength.OverrideMax = true;
			this.valFocusLength.ScaleValue = 45F;
			this.valFocusLength.Size = new System.Drawing.Size(398, 15);
			this.valFocusLength.TabIndex = 119;
			this.valFocusLength.Text = "$1588 Focus Length";
			this.toolTips.SetToolTipImage(this.valFocusLength, null);
			this.valFocusLength.UnitLabel = "mm";
			this.valFocusLength.UnitMode = SYTAREX.UI.UnitModes.Length;
			this.valFocusLength.UnitScale = SYTAREX.UI.UnitsScales.Linear;
			this.valFocusLength.Value = 45F;
			this.valFocusLength.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// valElementStep
			this.valElementStep.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valElementStep.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valElementStep.CaptionWidth = 100;
			this.valElementStep.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.BoxAndFill;
			this.valElementStep.FillVisible = true;
			this.valElementStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valElementStep.Format = "0";
			this.valElementStep.Glyph = null;
			this.valElementStep.Increment = 1F;
			this.valElementStep.Location = new System.Drawing.Point(12, 97);
			this.valElementStep.Max = 255F;
			this.valElementStep.MaximumSize = new System.Drawing.Size(500, 15);
			this.valElementStep.Min = 1F;
			this.valElementStep.MinimumSize = new System.Drawing.Size(30, 15);
			this.valElementStep.Name = "valElementStep";
			this.valElementStep.OverrideMax = false;
			this.valElementStep.ScaleValue = 1F;
			this.valElementStep.Size = new System.Drawing.Size(398, 15);
			this.valElementStep.TabIndex = 104;
			this.valElementStep.Text = "$1136 Element Step";
			this.toolTips.SetToolTipImage(this.valElementStep, null);
			this.valElementStep.UnitLabel = "";
			this.valElementStep.UnitMode = SYTAREX.UI.UnitModes.Scalar;
			this.valElementStep.UnitScale = SYTAREX.UI.UnitsScales.Linear;
			this.valElementStep.Value = 1F;
			this.valElementStep.Validate += new SYTAREX.UI.Graphite.SpinSlider.ChangeVaidationHandler(this.ValidateParameters);
			this.valElementStep.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// Preview
			this.Preview.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Preview.Location = new System.Drawing.Point(0, 281);
			this.Preview.MarkerElement = 1F;
			this.Preview.Name = "Preview";
			this.Preview.NumRxElements = 0;
			this.Preview.NumTxElements = 0;
			this.Preview.RenderMode = ZennoRia.Controls.ElementUsageRenderer.ElementUsageRenderModes.Usage;
			this.Preview.RxElements = new System.Boolean[0];
			this.Preview.Size = new System.Drawing.Size(400, 80);
			this.Preview.TabIndex = 127;
			this.toolTips.SetToolTipImage(this.Preview, null);
			this.Preview.TxElements = new System.Boolean[0];
			
			// beamToolbar
			this.beamToolbar.AutoSize = false;
			this.beamToolbar.ClickThrough = true;
			this.beamToolbar.FocusType = ZennoRia.Controls.DropDown.Focus.FocusTypes.None;
			this.beamToolbar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.beamToolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
			this.beamToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.beamToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.toolStripSeparator1});
			this.beamToolbar.Location = new System.Drawing.Point(0, 0);
			this.beamToolbar.Name = "beamToolbar";
			this.beamToolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.System;
			this.beamToolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
			this.beamToolbar.ShowBeamCatch = true;
			this.beamToolbar.ShowBeamSpread = true;
			this.beamToolbar.ShowButtonAlways = true;
			this.beamToolbar.ShowDropButtonAlways = false;
			this.beamToolbar.ShowFocus = true;
			this.beamToolbar.ShowIgnoreWeld = true;
			this.beamToolbar.ShowItemToolTips = false;
			this.beamToolbar.ShowNearField = true;
			this.beamToolbar.ShowRefDims = false;
			this.beamToolbar.ShowWeldRefAngle = false;
			this.beamToolbar.Size = new System.Drawing.Size(400, 28);
			this.beamToolbar.SuppressHighlighting = false;
			this.beamToolbar.TabIndex = 103;
			this.toolTips.SetToolTipImage(this.beamToolbar, null);
			this.beamToolbar.VelocityMode = PieceVelocityMode.Longitudinal;
			this.beamToolbar.Changed += new System.EventHandler(this.beamToolbar_Changed);
			
			// toolStripSeparator1
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
			this.toolTips.SetToolTipImage(this.toolStripSeparator1, null);
			this.toolStripSeparator1.Visible = false;
			
			// beamStyle
			this.beamStyle.ColorFrom = System.Drawing.Color.FromArgb(239, 239, 239);
			this.beamStyle.ColorTo = System.Drawing.Color.FromArgb(197, 197, 197);
			this.beamStyle.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.beamStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.beamStyle.Location = new System.Drawing.Point(0, 361);
			this.beamStyle.Name = "beamStyle";
			this.beamStyle.Plastic = false;
			this.beamStyle.RenderStyle = ZennoRia.PA.BeamRenderStyle.SolidBeam;
			this.beamStyle.ShowSeperator = false;
			this.beamStyle.Size = new System.Drawing.Size(400, 27);
			this.beamStyle.TabIndex = 102;
			this.toolTips.SetToolTipImage(this.beamStyle, null);
			this.beamStyle.Changed += new System.EventHandler(this.beamStyle_Changed);
			
			// valRefractedAngle
			this.valRefractedAngle.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valRefractedAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valRefractedAngle.CaptionWidth = 100;
			this.valRefractedAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.BoxAndFill;
			this.valRefractedAngle.FillVisible = true;
			this.valRefractedAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valRefractedAngle.Format = "0.0";
			this.valRefractedAngle.Glyph = null;
			this.valRefractedAngle.Increment = 1F;
			this.valRefractedAngle.Location = new System.Drawing.Point(12, 118);
			this.valRefractedAngle.Max = 89F;
			this.valRefractedAngle.MaximumSize = new System.Drawing.Size(500, 15);
			this.valRefractedAngle.Min = 0F;
			this.valRefractedAngle.MinimumSize = new System.Drawing.Size(30, 15);
			this.valRefractedAngle.Name = "valRefractedAngle";
			this.valRefractedAngle.OverrideMax = true;
			this.valRefractedAngle.ScaleValue = 60F;
			this.valRefractedAngle.Size = new System.Drawing.Size(398, 15);
			this.valRefractedAngle.TabIndex = 95;
			this.valRefractedAngle.Text = "$1079 Refracted Angle";
			this.toolTips.SetToolTipImage(this.valRefractedAngle, null);
			this.valRefractedAngle.UnitLabel = "°";
			this.valRefractedAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
			this.valRefractedAngle.UnitScale = SYTAREX.UI.UnitsScales.Linear;
			this.valRefractedAngle.Value = 60F;
			this.valRefractedAngle.Validate += new SYTAREX.UI.Graphite.SpinSlider.ChangeVaidationHandler(this.ValidateParameters);
			this.valRefractedAngle.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// valTransducerStartElement
			this.valTransducerStartElement.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valTransducerStartElement.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valTransducerStartElement.CaptionWidth = 100;
			this.valTransducerStartElement.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.BoxAndFill;
			this.valTransducerStartElement.FillVisible = true;
			this.valTransducerStartElement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valTransducerStartElement.Format = "0";
			this.valTransducerStartElement.Glyph = null;
			this.valTransducerStartElement.Increment = 1F;
			this.valTransducerStartElement.Location = new System.Drawing.Point(12, 34);
			this.valTransducerStartElement.Max = 255F;
			this.valTransducerStartElement.MaximumSize = new System.Drawing.Size(500, 15);
			this.valTransducerStartElement.Min = 1F;
			this.valTransducerStartElement.MinimumSize = new System.Drawing.Size(30, 15);
			this.valTransducerStartElement.Name = "valTransducerStartElement";
			this.valTransducerStartElement.OverrideMax = false;
			this.valTransducerStartElement.ScaleValue = 1F;
			this.valTransducerStartElement.Size = new System.Drawing.Size(398, 15);
			this.valTransducerStartElement.TabIndex = 92;
			this.valTransducerStartElement.Text = "$1076 Start Element";
			this.toolTips.SetToolTipImage(this.valTransducerStartElement, null);
			this.valTransducerStartElement.UnitLabel = "";
			this.valTransducerStartElement.UnitMode = SYTAREX.UI.UnitModes.Scalar;
			this.valTransducerStartElement.UnitScale = SYTAREX.UI.UnitsScales.Linear;
			this.valTransducerStartElement.Value = 1F;
			this.valTransducerStartElement.Validate += new SYTAREX.UI.Graphite.SpinSlider.ChangeVaidationHandler(this.ValidateParameters);
			this.valTransducerStartElement.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// valApertureElements
			this.valApertureElements.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valApertureElements.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valApertureElements.CaptionWidth = 100;
			this.valApertureElements.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.BoxAndFill;
			this.valApertureElements.FillVisible = true;
			this.valApertureElements.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valApertureElements.Format = "0";
			this.valApertureElements.Glyph = null;
			this.valApertureElements.Increment = 1F;
			this.valApertureElements.Location = new System.Drawing.Point(12, 55);
			this.valApertureElements.Max = 255F;
			this.valApertureElements.MaximumSize = new System.Drawing.Size(500, 15);
			this.valApertureElements.Min = 1F;
			this.valApertureElements.MinimumSize = new System.Drawing.Size(30, 15);
			this.valApertureElements.Name = "valApertureElements";
			this.valApertureElements.OverrideMax = false;
			this.valApertureElements.ScaleValue = 32F;
			this.valApertureElements.Size = new System.Drawing.Size(398, 15);
			this.valApertureElements.TabIndex = 91;
			this.valApertureElements.Text = "$1077 Aperture Elements";
			this.toolTips.SetToolTipImage(this.valApertureElements, null);
			this.valApertureElements.UnitLabel = "";
			this.valApertureElements.UnitMode = SYTAREX.UI.UnitModes.Scalar;
			this.valApertureElements.UnitScale = SYTAREX.UI.UnitsScales.Linear;
			this.valApertureElements.Value = 32F;
			this.valApertureElements.Validate += new SYTAREX.UI.Graphite.SpinSlider.ChangeVaidationHandler(this.ValidateParameters);
			this.valApertureElements.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// valNumBeams
			this.valNumBeams.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.valNumBeams.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valNumBeams.CaptionWidth = 100;
			this.valNumBeams.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.BoxAndFill;
			this.valNumBeams.FillVisible = true;
			this.valNumBeams.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valNumBeams.Format = "0";
			this.valNumBeams.Glyph = null;
			this.valNumBeams.Increment = 1F;
			this.valNumBeams.Location = new System.Drawing.Point(12, 76);
			this.valNumBeams.Max = 255F;
			this.valNumBeams.MaximumSize = new System.Drawing.Size(500, 15);
			this.valNumBeams.Min = 1F;
			this.valNumBeams.MinimumSize = new System.Drawing.Size(30, 15);
			this.valNumBeams.Name = "valNumBeams";
			this.valNumBeams.OverrideMax = false;
			this.valNumBeams.ScaleValue = 32F;
			this.valNumBeams.Size = new System.Drawing.Size(398, 15);
			this.valNumBeams.TabIndex = 99;
			this.valNumBeams.Text = "$1078 Number of Beams";
			this.toolTips.SetToolTipImage(this.valNumBeams, null);
			this.valNumBeams.UnitLabel = "";
			this.valNumBeams.UnitMode = SYTAREX.UI.UnitModes.Scalar;
			this.valNumBeams.UnitScale = SYTAREX.UI.UnitsScales.Linear;
			this.valNumBeams.Value = 32F;
			this.valNumBeams.Validate += new SYTAREX.UI.Graphite.SpinSlider.ChangeVaidationHandler(this.ValidateParameters);
			this.valNumBeams.Changed += new System.EventHandler(this.UpdateDrawing);
			
			// frmBSLinear
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.ClientSize = new System.Drawing.Size(400, 388);
			this.Controls.Add(this.Preview);
			this.Controls.Add(this.valUsedAperture);
			this.Controls.Add(this.valNearFieldMax);
			this.Controls.Add(this.valNearFieldMin);
			this.Controls.Add(this.valBeamSpread);
			this.Controls.Add(this.valAlphaAngle);
			this.Controls.Add(this.valBeamSweep);
			this.Controls.Add(this.valDBDrop);
			this.Controls.Add(this.valGateLength);
			this.Controls.Add(this.valGateStart);
			this.Controls.Add(this.valFocusLength);
			this.Controls.Add(this.valElementStep);
			this.Controls.Add(this.beamToolbar);
			this.Controls.Add(this.beamStyle);
			this.Controls.Add(this.valRefractedAngle);
			this.Controls.Add(this.valTransducerStartElement);
			this.Controls.Add(this.valApertureElements);
			this.Controls.Add(this.valNumBeams);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.theHelpProvider.SetHelpKeyword(this, "Probe.htm");
			this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBSLinear";
			this.theHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "$1121 Linear Beamset Configuration";
			this.toolTips.SetToolTipImage(this, null);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBSLinear_FormClosing);
			this.Load += new System.EventHandler(this.frmBSLinear_Load);
			this.beamToolbar.ResumeLayout(false);
			this.beamToolbar.PerformLayout();
			this.ResumeLayout(false);
		}

		private void frmBSLinear_Load(object sender, EventArgs e)
		{
			Preview.BackColor = Color.FromArgb(0xEF, 0xEF, 0xEF);
			
			StaticLocalization.LocalizeControls(this);
			StaticLocalization.LocalizeComponents(components);
			InitDBDropMenu(contextDBDrop);
			UpdateParameterBound();
			// Runs the toolbar handler with null arguments to set whether the focus slider is
			// enabled. It also pushes the current slider values into Beamset. To keep the
			// beamset's own values, load them into the sliders before this runs.
			beamToolbar_Changed(null, null);
		}

        public void InitDBDropMenu(ContextMenuStrip ContextMenu)
        {
	        // Adds one menu item per lookup value, using the integer as the item text.
	        // DBDropItemClick parses that text back into a number.
	        foreach (int v in Program.srvTableLookup.DBDropVaues)
	        {
		        var withBlock = ContextMenu.Items.Add(v.ToString());
		        withBlock.Click += DBDropItemClick;
	        }
        }

        /// <summary>
        /// Sets the dB drop from the clicked item's text, then redraws. A plain value assignment
        /// may not raise the label's Changed event, so the redraw is called directly.
        /// </summary>
        private void DBDropItemClick(object sender, EventArgs e)
        {
	        ToolStripItem item = (ToolStripItem)sender;
	        valDBDrop.Value = float.Parse(item.Text);
	        UpdateDrawing(null, null);
        }

		public void UpdateParameterBound()
		{
			// Fits the beamset to the transducer before its element count is read for the slider
			// limits.
			Beamset.FitToTransducer();
			valTransducerStartElement.Max = Beamset.Probe.Transducer.TotalElements;
			valApertureElements.Max = Beamset.Probe.Transducer.TotalElements;
			valNumBeams.Max = Beamset.Probe.Transducer.TotalElements;
			valElementStep.Max = Beamset.Probe.Transducer.TotalElements;
			// Overwrites the limit set two lines above. The aperture is therefore capped by the
			// instrument's law channels, not by the transducer's element count.
			valApertureElements.Max = Program.DrawingInfo.InstrumentLawChannels;
			
			UpdateReadoutFields();
			
			// In immersion mode the same slider is relabelled as an alpha angle. It still feeds
			// RefractedAngle.
			if (Beamset.Probe.WedgeMode == ProbeWedgeModes.Immersion)
			{
				valRefractedAngle.Text = StaticLocalization.GetLocalizedString("$1981 Alpha Angle");
			}
			else
			{
				valRefractedAngle.Text = StaticLocalization.GetLocalizedString("$1079 Refracted Angle");
			}
		}

		public void UpdateBeamsetVisibility()
		{
			beamToolbar.CopyBeamsetToParameters(Beamset);
		}

		public void ReloadParametersFromObjects()
		{
			CopyBeamsetToSliders();
			UpdateDrawing(null, null);
		}

		public void SetMaxLawElements(int MaxLawElements)
		{
			valApertureElements.Max = MaxLawElements;
		}

        /// <summary>
        /// Hand-written accessors that combine and remove delegates under a lock on this form,
        /// matching a field-like event.
        /// </summary>
        public event EventHandler Update
        {
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                updateHandler = (EventHandler) System.Delegate.Combine(updateHandler, value);
            }
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                updateHandler = (EventHandler) System.Delegate.Remove(updateHandler, value);
            }
        }
		
        public event EventHandler ColorChanged
        {
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                colorChangedHandler = (EventHandler) System.Delegate.Combine(colorChangedHandler, value);
            }
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                colorChangedHandler = (EventHandler) System.Delegate.Remove(colorChangedHandler, value);
            }
        }

		private void UpdateElementPreview()
		{
			Preview.TxElements = Beamset.TxElementUsage;
			Preview.RxElements = Beamset.RxElementUsage;
		}

		/// <summary>
		/// Sliders are copied first so that the ColorChanged and Update listeners see the new
		/// values, and the readouts are refreshed last. Any exception is swallowed, and the
		/// remaining steps are skipped.
		/// </summary>
		private void UpdateDrawing(object sender, EventArgs e)
		{
			try
			{
				CopySlidersToBeamset();				
				if (colorChangedHandler != null) colorChangedHandler(this, e);
				if (updateHandler != null) updateHandler(this, e);
				UpdateReadoutFields();
			}
			catch {}
		}

		public void UpdateReadoutFields()
		{
			valAlphaAngle.Value = (float)Beamset.AlphaAngle;
			valBeamSweep.Value = (float)Beamset.BeamSweep;
			valUsedAperture.Value = (float)Beamset.UsedAperture;
			valNearFieldMin.Value = (float)Beamset.NearFieldMin;
			valNearFieldMax.Value = (float)Beamset.NearFieldMax;
			// Spread is evaluated at the refracted angle currently stored in the beamset.
			valBeamSpread.Value = (float)Beamset.BeamSpreadPiece(Beamset.RefractedAngle);
			UpdateElementPreview();
		}

		/// <summary>
		/// Builds a throwaway beamset on the same piece and probe, so that checking the slider
		/// values never alters Beamset. It is valid only if both IsValid and
		/// ValidateElements(false) pass.
		/// </summary>
		private bool IsBeamsetValid()
		{
			PABeamsetLinear b = new PABeamsetLinear(Beamset.Piece, Beamset.Probe);
			CopySlidersToBeamset(b);
			return b.IsValid() && b.ValidateElements(false);
		}
		
		private void beamToolbar_Changed(object sender, EventArgs e)
		{
			valFocusLength.Enabled = beamToolbar.FocusType != ZennoRia.Controls.DropDown.Focus.FocusTypes.None;
			UpdateDrawing(sender, e);
		}

		private void ValidateParameters(object sender, SYTAREX.UI.Graphite.SpinSlider.ValidationEventArgs args)
		{
			// Setting Cancel to true rejects the pending slider change.
			args.Cancel = !this.IsBeamsetValid();
		}
		
		private void frmBSLinear_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Records an undo snapshot named after the beamset label on every close request while
			// the form is not being disposed.
			if (!(Disposing))
			{
				Program.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", Beamset.Label));
			}
			// Only a user close is turned into a hide that returns focus to the main form. Other
			// close reasons proceed normally.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				Program.MainForm.Focus();
			}
		}


		/// <summary>
		/// Copies the style into the beamset before notifying listeners. ColorChanged is raised
		/// here and again inside UpdateDrawing.
		/// </summary>
		private void beamStyle_Changed(object sender, EventArgs e)
		{
			beamStyle.CopyParametersToBeamset(Beamset);
			if (colorChangedHandler != null) colorChangedHandler(this, null);
			UpdateDrawing(sender, e);
		}
		
		public void CopySlidersToBeamset()
		{
			CopySlidersToBeamset(Beamset);
		}

		public void CopyBeamsetToSliders()
		{
			CopyBeamsetToSliders(Beamset);
		}

		/// <summary>
		/// Serves both the live Beamset and the scratch copy in IsBeamsetValid. DBDrop is truncated
		/// to an int, so 6.9 is stored as 6.
		/// </summary>
		public void CopySlidersToBeamset(PABeamsetLinear Beamset)
		{		
			Beamset.StartElement = (int)valTransducerStartElement.ValueInt;
			Beamset.ApertureElements = (int)valApertureElements.ValueInt;
			Beamset.NumBeams = (int)valNumBeams.ValueInt;
			Beamset.ElementStep = (int)valElementStep.ValueInt;
			Beamset.RefractedAngle = valRefractedAngle.Value;
			Beamset.FocusLength = valFocusLength.Value;
			Beamset.GateStart = valGateStart.Value;
			Beamset.GateLength = valGateLength.Value;
			beamToolbar.CopyParametersToBeamset(Beamset);
			Beamset.DBDrop = (int) valDBDrop.Value;
		}

		/// <summary>
		/// Mirrors CopySlidersToBeamset, and also loads the style panel, which the reverse copy
		/// leaves alone.
		/// </summary>
		public void CopyBeamsetToSliders(PABeamsetLinear Beamset)
		{
			valTransducerStartElement.Value = Beamset.StartElement;
			valApertureElements.Value = Beamset.ApertureElements;
			valNumBeams.Value = Beamset.NumBeams;
			valElementStep.Value = Beamset.ElementStep;
			valRefractedAngle.Value = (float)Beamset.RefractedAngle;
			beamToolbar.CopyBeamsetToParameters(Beamset);
			beamStyle.CopyBeamsetToParameters(Beamset);
			valFocusLength.Value = (float)Beamset.FocusLength;
			valGateStart.Value = (float)Beamset.GateStart;
			valGateLength.Value = (float)Beamset.GateLength;
			valDBDrop.Value = Beamset.DBDrop;
		}

		protected override void Dispose(bool disposing)
		{
			// The components container owns the tooltip and the dB-drop context menu.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
