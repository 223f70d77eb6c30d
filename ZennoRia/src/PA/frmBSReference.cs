/*
 * Runs a tool window for editing one reference beamset. Its sliders hold the start element, the
 * refracted angle, the focus length, and the gate start and length, while the toolbar and colour
 * picker hold display settings. Each edit is copied into the shared Beamset object, the computed
 * alpha angle is read back, and Update and ColorChanged are raised for listeners. Beamset must be
 * assigned before the form loads, because Load reads its probe. When the user closes the window it
 * only hides, after recording an undo snapshot.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;
using ZennoRia.Controls;

namespace ZennoRia.PA
{
    public class frmBSReference : Form, IBeamForm
    {
        public event EventHandler Update;
        public event EventHandler ColorChanged;
        private Container components;
        private HelpProvider theHelpProvider;
        /// <summary>
        /// The form edits this object directly. It must be non-null before Load, UpdateDrawing or
        /// either copy direction runs.
        /// </summary>
        public PABeamsetReference Beamset;
        private ValueLabel valAlphaAngle;
        private SpinSlider valRefractedAngle;
        private SpinSlider valTransducerStartElement;
        private SYTAREX.UI.Popups.SuperTooltip toolTips;
        private BeamToolbar beamToolbar;
        private ColorProps colorRef;
        private SpinSlider valFocusLength;
        private SYTAREX.UI.Plastic.Dock dock1;
        private SpinSlider valGateLength;
        private SpinSlider valGateStart;
        private ZennoRia.Controls.ElementUsageRenderer Preview;

        public frmBSReference()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Sets the start element's upper limit to the probe's element count, then redraws. It also
        /// relabels the angle slider, which reads as alpha angle for immersion probes and as
        /// refracted angle otherwise.
        /// </summary>
        public void UpdateParameterBound()
        {
            // Check bounds
            valTransducerStartElement.Max = Beamset.Probe.Transducer.TotalElements;

            // update the drawing
            UpdateDrawing(null, null);

            // Update the preview
            UpdateElementPreview();

            // Refracted angle
            if(Beamset.Probe.WedgeMode == ProbeWedgeModes.Immersion)
                this.valRefractedAngle.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1981 Alpha Angle");
            else
                this.valRefractedAngle.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1079 Refracted Angle");
        }



        public void UpdateBeamsetVisibility()
        {
            this.beamToolbar.CopyBeamsetToParameters(Beamset);
        }



        public void ReloadParametersFromObjects()
        {
            CopyBeamsetToSliders();
            UpdateDrawing(null, null);
        }

        public void SetMaxLawElements(int MaxLawElements)
        { 
        }

        /// <summary>
        /// Shows the transducer's element count with a marker at the current start element. The
        /// marker can sit on a half element.
        /// </summary>
        private void UpdateElementPreview()
        {
            // General properties
            Preview.NumTxElements = Beamset.Probe.Transducer.TotalElements;
            Preview.MarkerElement = Beamset.StartElement;
        }

        /// <summary>
        /// Handles most slider changes. It pushes every control value into Beamset and shows the
        /// AlphaAngle the beamset derives. Then it raises ColorChanged and then Update. Any
        /// exception ends the refresh silently, so the later steps, the preview included, are
        /// skipped.
        /// </summary>
        private void UpdateDrawing(object sender, EventArgs e)
        {
            try
            {
                CopySlidersToBeamset();
                this.valAlphaAngle.Value = Beamset.AlphaAngle;

                // Send changes to the main window in case anything important has been updated.
                if (ColorChanged != null)
                    ColorChanged(this, e);

                if (Update != null)
                    Update(this, e);

                UpdateElementPreview();
            }
            catch { }

        }

        /// <summary>
        /// Builds a separate beamset on the same piece and probe, so checking slider values never
        /// changes the live Beamset.
        /// </summary>
        private bool IsBeamsetValid()
        {
            // Make a copy of the current beamset to test values
            PABeamsetReference Test = new PABeamsetReference(Beamset.Piece, Beamset.Probe);
            CopySlidersToBeamset(Test);
            return Test.IsValid();
        }

    

        private void valTransducerStartElement_Changed(object sender, EventArgs e)
        {
            // Snaps the value to the nearest half element. For example, 3.3 becomes 6.6, rounds to
            // 7 and gives 3.5. Because Math.Round rounds halves to even, 3.25 becomes 6.5, rounds
            // to 6 and gives 3.0.
            valTransducerStartElement.Value = (float)Math.Round(valTransducerStartElement.Value * 2) / 2;
            UpdateDrawing(sender, e);
        }

        private void valBeamSweep_Load(object sender, EventArgs e)
        {

        }

        private void beamToolbar_Changed(object sender, EventArgs e)
        {
                // The focus length applies only when a focus type is chosen, so the slider is
                // disabled for None.
                valFocusLength.Enabled = (beamToolbar.FocusType != ZennoRia.Controls.DropDown.Focus.FocusTypes.None);
                UpdateDrawing(sender, e);
        }

        private void ValidateParameters(object sender, SpinSlider.ValidationEventArgs args)
        {
            // Returning Cancel rejects the slider change when the candidate beamset fails IsValid.
            args.Cancel = !IsBeamsetValid();
        }

        private void frmBSReference_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save operation to undo history
            Program.UndoSnapshot("Edits to Beamset \"" + Beamset.Label + "\" Parameters");

            // Clicking on form close just hides it
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling the close and hiding keeps the same instance and its Beamset link for
                // later reuse. Other close reasons, such as application exit, proceed normally.
                e.Cancel = true;
                this.Hide();
                Program.MainForm.Focus();
            }

        }

        private void frmBSReference_Load(object sender, EventArgs e)
        {
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTips);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(this.components);
            UpdateParameterBound();
            UpdateDrawing(null, null);
        }

        /// <summary>
        /// ColorChanged is raised here and again inside UpdateDrawing, so listeners get it twice
        /// for each colour edit.
        /// </summary>
        private void beamStyle_Changed(object sender, EventArgs e)
        {
            // copy, notify, draw
            CopySlidersToBeamset();
            if (ColorChanged != null)
                ColorChanged(this, null);
            UpdateDrawing(sender, e);
        }

        #region Attribute Translation

        public void CopySlidersToBeamset()
        {
            CopySlidersToBeamset(this.Beamset);
        }

        public void CopyBeamsetToSliders()
        {
            CopyBeamsetToSliders(Beamset);
        }

        /// <summary>
        /// The parameter hides the Beamset field, so this writes into whichever object is passed.
        /// That lets IsBeamsetValid fill its test copy.
        /// </summary>
        public void CopySlidersToBeamset(PABeamsetReference Beamset)
        {
            Beamset.StartElement = valTransducerStartElement.Value;
            Beamset.RefractedAngle = valRefractedAngle.Value;

            // Color stuff
            beamToolbar.CopyParametersToBeamset(Beamset);
            Beamset.BeamColorStart = colorRef.LineColor;
            Beamset.BeamColorStart = colorRef.LineColor;

            Beamset.FocusLength = valFocusLength.Value;
            Beamset.GateStart = valGateStart.Value;
            Beamset.GateLength = valGateLength.Value;
        }

        /// <summary>
        /// Loads an existing beamset's values into the controls, in the reverse direction of
        /// CopySlidersToBeamset.
        /// </summary>
        public void CopyBeamsetToSliders(PABeamsetReference Beamset)
        {
            valTransducerStartElement.Value = Beamset.StartElement;
            valRefractedAngle.Value = Beamset.RefractedAngle;
            colorRef.LineColor = Beamset.BeamColorStart;

            // Color stuff
            beamToolbar.CopyBeamsetToParameters(Beamset);
            colorRef.LineColor = Beamset.BeamColorStart;
            valFocusLength.Value = Beamset.FocusLength;

            this.valGateStart.Value = Beamset.GateStart;
            this.valGateLength.Value = Beamset.GateLength;
        }

        #endregion

        private void Preview_Load(object sender, EventArgs e)
        {
            Preview.BackColor = Color.FromArgb(239, 239, 239);
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(this.components);
            UpdateParameterBound();
            // Running the toolbar handler with null arguments sets the focus slider's enabled
            // state and performs a full redraw.
            beamToolbar_Changed(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Most sliders send Changed to UpdateDrawing, but the start element goes through its
        /// rounding handler first. The start element and refracted angle sliders also validate
        /// through IsBeamsetValid. The start element runs from 1 to 255 in half steps until
        /// UpdateParameterBound resets its maximum.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.theHelpProvider = new System.Windows.Forms.HelpProvider();
            this.beamToolbar = new BeamToolbar();
            this.dock1 = new SYTAREX.UI.Plastic.Dock();
            this.colorRef = new ColorProps();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.valGateLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valGateStart = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFocusLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valRefractedAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAlphaAngle = new ValueLabel();
            this.valTransducerStartElement = new SYTAREX.UI.Graphite.SpinSlider();
            this.Preview = new ZennoRia.Controls.ElementUsageRenderer();
            this.dock1.SuspendLayout();
            this.SuspendLayout();
            // 
            // theHelpProvider
            // 
            this.theHelpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // beamToolbar
            // 
            this.beamToolbar.AutoSize = false;
            this.beamToolbar.ClickThrough = true;
            this.beamToolbar.FocusType = ZennoRia.Controls.DropDown.Focus.FocusTypes.None;
            this.beamToolbar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.beamToolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.beamToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.beamToolbar.Location = new System.Drawing.Point(0, 0);
            this.beamToolbar.Name = "beamToolbar";
            this.beamToolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Default;
            this.beamToolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.beamToolbar.ShowBeamCatch = true;
            this.beamToolbar.ShowBeamSpread = false;
            this.beamToolbar.ShowButtonAlways = true;
            this.beamToolbar.ShowDropButtonAlways = false;
            this.beamToolbar.ShowFocus = true;
            this.theHelpProvider.SetShowHelp(this.beamToolbar, false);
            this.beamToolbar.ShowIgnoreWeld = true;
            this.beamToolbar.ShowItemToolTips = false;
            this.beamToolbar.ShowNearField = false;
            this.beamToolbar.ShowRefDims = true;
            this.beamToolbar.ShowWeldRefAngle = false;
            this.beamToolbar.Size = new System.Drawing.Size(400, 28);
            this.beamToolbar.SuppressHighlighting = false;
            this.beamToolbar.TabIndex = 103;
            this.toolTips.SetToolTipImage(this.beamToolbar, null);
            this.beamToolbar.VelocityMode = PieceVelocityMode.Longitudinal;
            this.beamToolbar.Changed += new System.EventHandler(this.beamToolbar_Changed);
            // 
            // dock1
            // 
            this.dock1.ColorFrom = System.Drawing.Color.FromArgb(239, 239, 239);
            this.dock1.ColorTo = System.Drawing.Color.FromArgb(197, 197, 197);
            this.dock1.Controls.Add(this.colorRef);
            this.dock1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dock1.Location = new System.Drawing.Point(0, 234);
            this.dock1.Name = "dock1";
            this.dock1.Plastic = false;
            this.dock1.ShowSeperator = false;
            this.dock1.Size = new System.Drawing.Size(400, 27);
            this.dock1.TabIndex = 121;
            this.toolTips.SetToolTipImage(this.dock1, null);
            // 
            // colorRef
            // 
            this.colorRef.BackColor = System.Drawing.Color.Transparent;
            this.colorRef.BeamStyle = BeamRenderStyle.SolidBeam;
            this.colorRef.BufferLevel = 0;
            this.colorRef.FillColor = System.Drawing.Color.Blue;
            this.colorRef.LineColor = System.Drawing.Color.Navy;
            this.colorRef.LineToColor = System.Drawing.Color.Navy;
            this.colorRef.Location = new System.Drawing.Point(3, 6);
            this.colorRef.Name = "colorRef";
            this.colorRef.ShowBufferLevel = false;
            this.colorRef.ShowFillColor = false;
            this.colorRef.ShowLineColor = true;
            this.colorRef.ShowLineToColor = false;
            this.colorRef.ShowTextColor = false;
            this.colorRef.Size = new System.Drawing.Size(76, 18);
            this.colorRef.TabIndex = 104;
            this.colorRef.TextColor = System.Drawing.Color.Navy;
            this.toolTips.SetToolTipImage(this.colorRef, null);
            this.colorRef.Changed += new System.EventHandler(this.beamStyle_Changed);
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1000;
            this.toolTips.ShowDelay = 10000;
            // 
            // valGateLength
            // 
            this.valGateLength.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.valGateLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGateLength.CaptionWidth = 100;
            this.valGateLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valGateLength.FillVisible = true;
            this.valGateLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valGateLength.Format = "0.0";
            this.valGateLength.Glyph = null;
            this.valGateLength.Increment = 1F;
            this.valGateLength.Location = new System.Drawing.Point(12, 118);
            this.valGateLength.Max = 89F;
            this.valGateLength.MaximumSize = new System.Drawing.Size(500, 15);
            this.valGateLength.Min = 0F;
            this.valGateLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valGateLength.Name = "valGateLength";
            this.valGateLength.OverrideMax = true;
            this.valGateLength.ScaleValue = 45F;
            this.valGateLength.Size = new System.Drawing.Size(398, 15);
            this.valGateLength.TabIndex = 124;
            this.valGateLength.Text = "$1590 Gate Length";
            this.toolTips.SetToolTipImage(this.valGateLength, null);
            this.valGateLength.UnitLabel = "mm";
            this.valGateLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valGateLength.UnitScale = SYTAREX.UI.UnitsScales.Normal;
            this.valGateLength.Value = 45F;
            this.valGateLength.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // valGateStart
            // 
            this.valGateStart.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.valGateStart.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGateStart.CaptionWidth = 100;
            this.valGateStart.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valGateStart.FillVisible = true;
            this.valGateStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valGateStart.Format = "0.0";
            this.valGateStart.Glyph = null;
            this.valGateStart.Increment = 1F;
            this.valGateStart.Location = new System.Drawing.Point(12, 97);
            this.valGateStart.Max = 89F;
            this.valGateStart.MaximumSize = new System.Drawing.Size(500, 15);
            this.valGateStart.Min = 0F;
            this.valGateStart.MinimumSize = new System.Drawing.Size(30, 15);
            this.valGateStart.Name = "valGateStart";
            this.valGateStart.OverrideMax = true;
            this.valGateStart.ScaleValue = 45F;
            this.valGateStart.Size = new System.Drawing.Size(398, 15);
            this.valGateStart.TabIndex = 123;
            this.valGateStart.Text = "$1589 Gate Start";
            this.toolTips.SetToolTipImage(this.valGateStart, null);
            this.valGateStart.UnitLabel = "mm";
            this.valGateStart.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valGateStart.UnitScale = SYTAREX.UI.UnitsScales.Normal;
            this.valGateStart.Value = 45F;
            this.valGateStart.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // valFocusLength
            // 
            this.valFocusLength.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.valFocusLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFocusLength.CaptionWidth = 100;
            this.valFocusLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valFocusLength.FillVisible = true;
            this.valFocusLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valFocusLength.Format = "0.0";
            this.valFocusLength.Glyph = null;
            this.valFocusLength.Increment = 1F;
            this.valFocusLength.Location = new System.Drawing.Point(12, 76);
            this.valFocusLength.Max = 89F;
            this.valFocusLength.MaximumSize = new System.Drawing.Size(500, 15);
            this.valFocusLength.Min = 0F;
            this.valFocusLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valFocusLength.Name = "valFocusLength";
            this.valFocusLength.OverrideMax = true;
            this.valFocusLength.ScaleValue = 45F;
            this.valFocusLength.Size = new System.Drawing.Size(398, 15);
            this.valFocusLength.TabIndex = 120;
            this.valFocusLength.Text = "$1588 Focus Length";
            this.toolTips.SetToolTipImage(this.valFocusLength, null);
            this.valFocusLength.UnitLabel = "mm";
            this.valFocusLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valFocusLength.UnitScale = SYTAREX.UI.UnitsScales.Normal;
            this.valFocusLength.Value = 45F;
            this.valFocusLength.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // valRefractedAngle
            // 
            this.valRefractedAngle.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.valRefractedAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRefractedAngle.CaptionWidth = 100;
            this.valRefractedAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valRefractedAngle.FillVisible = true;
            this.valRefractedAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valRefractedAngle.Format = "0.0";
            this.valRefractedAngle.Glyph = null;
            this.valRefractedAngle.Increment = 1F;
            this.valRefractedAngle.Location = new System.Drawing.Point(12, 55);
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
            this.valRefractedAngle.UnitScale = SYTAREX.UI.UnitsScales.Normal;
            this.valRefractedAngle.Value = 60F;
            this.valRefractedAngle.Changed += new System.EventHandler(this.UpdateDrawing);
            this.valRefractedAngle.Validate += new SYTAREX.UI.Graphite.SpinSlider.ChangeVaidationHandler(this.ValidateParameters);
            // 
            // valAlphaAngle
            // 
            this.valAlphaAngle.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.valAlphaAngle.EditBox = false;
            this.valAlphaAngle.Format = "0.0";
            this.valAlphaAngle.Location = new System.Drawing.Point(136, 139);
            this.valAlphaAngle.Max = 1E+13F;
            this.valAlphaAngle.MaximumSize = new System.Drawing.Size(1000, 15);
            this.valAlphaAngle.Min = -1E+09F;
            this.valAlphaAngle.MinimumSize = new System.Drawing.Size(100, 15);
            this.valAlphaAngle.Name = "valAlphaAngle";
            this.valAlphaAngle.OverrideMax = false;
            this.valAlphaAngle.ShowButtons = false;
            this.valAlphaAngle.Size = new System.Drawing.Size(274, 15);
            this.valAlphaAngle.SpinWidth = 60;
            this.valAlphaAngle.Style = SYTAREX.UI.Graphite.SpinLabel.Styles.Normal;
            this.valAlphaAngle.TabIndex = 96;
            this.valAlphaAngle.Text = "$1081 Alpha Angle";
            this.toolTips.SetToolTipImage(this.valAlphaAngle, null);
            this.valAlphaAngle.UnitLabel = "°";
            this.valAlphaAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAlphaAngle.UnitWidth = 45;
            this.valAlphaAngle.Value = 1F;
            // 
            // valTransducerStartElement
            // 
            this.valTransducerStartElement.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.valTransducerStartElement.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerStartElement.CaptionWidth = 100;
            this.valTransducerStartElement.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valTransducerStartElement.FillVisible = true;
            this.valTransducerStartElement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTransducerStartElement.Format = "0.0";
            this.valTransducerStartElement.Glyph = null;
            this.valTransducerStartElement.Increment = 0.5F;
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
            this.valTransducerStartElement.UnitMode = SYTAREX.UI.UnitModes.Count;
            this.valTransducerStartElement.UnitScale = SYTAREX.UI.UnitsScales.Normal;
            this.valTransducerStartElement.Value = 1F;
            this.valTransducerStartElement.Changed += new System.EventHandler(this.valTransducerStartElement_Changed);
            this.valTransducerStartElement.Validate += new SYTAREX.UI.Graphite.SpinSlider.ChangeVaidationHandler(this.ValidateParameters);
            // 
            // Preview
            // 
            this.Preview.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Preview.Location = new System.Drawing.Point(0, 154);
            this.Preview.MarkerElement = 1F;
            this.Preview.Name = "Preview";
            this.Preview.NumRxElements = 0;
            this.Preview.NumTxElements = 0;
            this.Preview.RenderMode = ZennoRia.Controls.ElementUsageRenderer.ElementUsageRenderModes.Marker;
            this.Preview.RxElements = new bool[0];
            this.Preview.Size = new System.Drawing.Size(400, 80);
            this.Preview.TabIndex = 128;
            this.toolTips.SetToolTipImage(this.Preview, null);
            this.Preview.TxElements = new bool[0];
            // 
            // frmBSReference
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.ClientSize = new System.Drawing.Size(400, 261);
            this.Controls.Add(this.Preview);
            this.Controls.Add(this.valGateLength);
            this.Controls.Add(this.valGateStart);
            this.Controls.Add(this.dock1);
            this.Controls.Add(this.valFocusLength);
            this.Controls.Add(this.beamToolbar);
            this.Controls.Add(this.valRefractedAngle);
            this.Controls.Add(this.valAlphaAngle);
            this.Controls.Add(this.valTransducerStartElement);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.theHelpProvider.SetHelpKeyword(this, "Probe.htm");
            this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBSReference";
            this.theHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "$1135 Reference Beam Configuration";
            this.toolTips.SetToolTipImage(this, null);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBSReference_FormClosing);
            this.Load += new System.EventHandler(this.frmBSReference_Load);
            this.dock1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
