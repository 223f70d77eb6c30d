/*
 * A toolbox control that edits one single-element ultrasonic probe, held in Probe, through its own
 * controls, a probe configuration form and a beam form, and all three act on the same probe
 * object. Edits in the box reach the probe through CopyUIToProbe before every render, save or
 * export. Values come back to the controls through CopyProbeToUI after a parse or a change in the
 * probe form. Whenever Probe is replaced, BindForms must run again so that both forms point at the
 * new object and its beam. Both forms raise Update into ParameterUpdate, and the refracted-angle
 * readout is refreshed after the beamsets are drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using MiraRa;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Services;
using ZennoRia.PA;
using ZennoRia.Properties;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia
{
    /// <summary>
    /// The box of a conventional single-element probe: its placement, mirroring and pinning, the
    /// configuration form of its crystal and wedge, and its beam (button and form) with the
    /// refracted angle that the wedge gives.
    /// </summary>
    public class UTProbeUIBox : ProbeUIBox
    {
        /// <summary>
        /// Both forms share this object once BindForms has run, so code that replaces it must call
        /// BindForms and then CopyProbeToUI, as Clone does.
        /// </summary>
        public UTProbe Probe;
        protected frmPAProbe objProbeForm;
        protected frmBSSingle objBeamForm;
        protected ToolButton cmdMirror;
        protected ToolButton cmdPin;
        protected ToolButton cmdBeam;
        protected ValueLabel valRefractedAngle;
        private ContextMenuStrip menuPin;

        /// <summary>
        /// Clone builds boxes through Activator.CreateInstance, so this type and any subclass need
        /// a public parameterless constructor.
        /// </summary>
        public UTProbeUIBox() : this(new UTProbe())
        {
        }

        /// <summary>A box for Probe; the TOFD box passes its pair.</summary>
        protected UTProbeUIBox(UTProbe Probe) : base()
        {
            this.Probe = Probe;
            InitializeComponent();

            // The form is switched to single-element mode before any probe is bound to it.
            objProbeForm = new frmPAProbe();
            objProbeForm.SingleElement = true;
            objProbeForm.Update += new EventHandler(ParameterUpdate);
            objProbeForm.ParameterBoundsChanged += new EventHandler(ProbeForm_ParameterBoundsChanged);
            objProbeForm.ProbeValueChanged += new BasicEventHandler(CopyProbeToUI);
            objProbeForm.ColorChanged += new EventHandler(ProbeForm_ColorChanged);

            objBeamForm = new frmBSSingle();
            objBeamForm.Update += new EventHandler(ParameterUpdate);

            // This runs after InitializeComponent because CopyProbeToUI writes to controls created
            // there.
            BindForms();
            CopyProbeToUI();
        }

        /// <summary>Points the forms at the current probe and its beam.</summary>
        private void BindForms()
        {
            // The beam is prepared first so that Probe.Beam matches the current probe before the
            // beam form loads it.
            Probe.PrepareBeam();
            objProbeForm.Probe = Probe;
            objProbeForm.CopyObjectsToSliders();
            objBeamForm.Beamset = Probe.Beam;
            objBeamForm.CopyBeamsetToSliders();
        }

        protected void CopyProbeToUI()
        {
            // The base overload fills the shared fields, and this method adds the mirror state,
            // the pin image, the enabled states, the toolbar and the readouts.
            CopyProbeToUI(Probe);
            cmdMirror.Checked = Probe.Mirrored;
            SetPinImage();
            UpdateViewMode();
            UpdateToolbar();
            UpdateReadouts();
        }

        protected void CopyUIToProbe()
        {
            CopyUIToProbe(Probe);
            // Pin mode is not copied here because mnuPin_Click writes it straight to the probe.
            Probe.Mirrored = cmdMirror.Checked;
        }

        /// <summary>Shows the values the drawing calculated.</summary>
        protected virtual void UpdateReadouts()
        {
            // A NaN angle is shown as 0 instead of being passed to the label.
            valRefractedAngle.Value = float.IsNaN(Probe.RefractedAngle) ? 0 : Probe.RefractedAngle;
        }

        #region ProbeUIBox

        public override ProbeUIBox Clone()
        {
            // The runtime type is created, so a subclass clones as itself; the probe and binding
            // its constructor made are replaced just below.
            UTProbeUIBox box = (UTProbeUIBox)Activator.CreateInstance(GetType());
            // This box's edits are flushed first so that the clone copies current values rather
            // than those from the last render.
            CopyUIToProbe();
            box.Probe = (UTProbe)Probe.Clone();
            // The new box's forms still point at its constructor's probe until they are rebound
            // here.
            box.BindForms();
            box.CopyProbeToUI();
            return box;
        }

        public override void RenderSideView(esgLayer Layer)
        {
            // Each render and export starts with CopyUIToProbe so that unsaved edits in the
            // controls are included.
            CopyUIToProbe();
            Probe.RenderSideView(Layer, false);
        }

        public override void RenderTopView(esgLayer Layer)
        {
            CopyUIToProbe();
            Probe.RenderTopView(Layer);
        }

        public override void AddBeamsetsToDrawing(esgLayer Layer)
        {
            CopyUIToProbe();
            Probe.AddBeamsetsToDrawing(Layer);
            // The refracted angle is only meaningful after AddBeamsetsToDrawing has computed it.
            UpdateReadouts();
            if (objBeamForm.Visible) objBeamForm.UpdateReadoutFields();
        }

        public override esgLine TransducerBaseLine()
        {
            esgLine line = Probe.Transducer.TransducerBaseline();
            // The base line takes the wedge's velocity rather than the transducer's.
            line.Velocity = Probe.Wedge.Velocity;
            return line;
        }

        public override void CloseParameterForms()
        {
            if (objProbeForm.Visible) objProbeForm.Hide();
            if (objBeamForm.Visible) objBeamForm.Hide();
        }

        public override void UpdateAllParameterBounds()
        {
            UpdateViewMode();
            objBeamForm.UpdateParameterBound();
        }

        public override void UpdateToolbar()
        {
            // Pinning is offered only for IDOD pieces.
            cmdPin.Enabled = Program.Piece.PieceMode == PieceTypeEnum.IDOD;
        }

        /// <summary>In a pipe, a pinned probe follows the wall: its height and tilt are not free.</summary>
        protected override void UpdateViewMode()
        {
            base.UpdateViewMode();
            // All three conditions are needed; for example, PinOD on a piece that is not IDOD
            // leaves both fields editable.
            bool pinned = Program.Piece.PieceMode == PieceTypeEnum.IDOD && Probe.PinMode != ProbePinModes.PinNone && Probe.HasWedge;
            valAngleOffset.Enabled = !pinned;
            valFrontY.Enabled = !pinned;
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            CopyUIToProbe();
            return Probe.BuildXMLNode(doc);
        }

        public override void ParseXMLNode(XmlElement node)
        {
            // There is no CopyUIToProbe here, because the parsed values overwrite the probe and
            // then go to the controls.
            Probe.ParseXMLNode(node);
            BindForms();
            CopyProbeToUI();
        }

        public override string BuildVRML()
        {
            CopyUIToProbe();
            return Probe.BuildVRML();
        }

        public override void SaveProbeSet(string FileName)
        {
            CopyUIToProbe();
            Probe.SaveProbeSet(FileName);
        }

        /// <summary>Loads a probe saved by a box of the same kind; another kind's file is ignored.</summary>
        public override void LoadProbeSet(string FileName)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps Load from fetching external resources such as DTDs.
            doc.XmlResolver = null;
            doc.Load(FileName);
            XmlElement node = (XmlElement)doc.SelectSingleNode("Probe");
            // A throwaway node is built only to learn this box's Type attribute, and this also
            // flushes the controls into Probe. A missing Probe root or a different type changes
            // nothing.
            XmlElement mine = BuildXMLNode(new XmlDocument());
            if (node != null && node.GetAttribute("Type") == mine.GetAttribute("Type")) ParseXMLNode(node);
        }

        protected override void infoTip_PopupOpening(object sender, EventArgs e)
        {
            // Unlike UpdateReadouts, a NaN refracted angle is formatted here as it is.
            infoTip.InfoHTML = string.Format("<h2>{0}</h2><table><tr><td>Frequency</td><td>{1:0.##} MHz</td></tr><tr><td>Element size</td><td>{2:0.##} mm</td></tr>" +
                "<tr><td>Wedge angle</td><td>{3:0.#}°</td></tr><tr><td>Refracted angle</td><td>{4:0.#}°</td></tr></table>",
                Text, Probe.Transducer.Frequency, Probe.ElementSize, Probe.Wedge.Angle, Probe.RefractedAngle);
        }

        #endregion

        #region Events

        private void ShowForm(Form Form, string Caption)
        {
            // The location is just under the box's bottom-left corner, overlapping it by 2 pixels,
            // and it is applied only when the form first opens; an open form is only brought to
            // front.
            Point location = Parent.PointToScreen(new Point(Left, Bottom - 2));
            Form.Text = Caption;
            if (!Form.Visible)
            {
                Form.Location = location;
                Form.Show(ParentForm);
            }
            else Form.BringToFront();
        }

        private void cmdProbeOptions_Click(object sender, EventArgs e)
        {
            ShowForm(objProbeForm, Text + " Configuration");
        }

        private void cmdBeam_Click(object sender, EventArgs e)
        {
            // The beam is rebuilt and reloaded before the form opens so that it reflects probe
            // edits made since it was last shown.
            Probe.PrepareBeam();
            objBeamForm.CopyBeamsetToSliders();
            ShowForm(objBeamForm, Text + " Beam");
            objBeamForm.UpdateParameterBound();
        }

        private void ProbeForm_ParameterBoundsChanged(object sender, EventArgs e)
        {
            // A bounds change in the probe form can change the beam, so the beam, the readouts,
            // the beam form's bounds and the enabled fields are all refreshed.
            Probe.PrepareBeam();
            UpdateReadouts();
            objBeamForm.UpdateParameterBound();
            UpdateViewMode();
        }

        private void ProbeForm_ColorChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void cmdMirror_Click(object sender, EventArgs e)
        {
            // Flipping mirrors the position about zero as well.
            valFrontPosition.Value *= -1;
            // The negated position, for example 12.5 becoming -12.5, reaches the probe together
            // with the button's checked state.
            CopyUIToProbe();
            RaiseUpdate();
        }

        private void SetPinImage()
        {
            switch (Probe.PinMode)
            {
                case ProbePinModes.PinOD: cmdPin.Image = Resources.PinOD; break;
                case ProbePinModes.PinID: cmdPin.Image = Resources.PinID; break;
                default: cmdPin.Image = Resources.PinNone; break;
            }
        }

        private void mnuPin_Click(object sender, EventArgs e)
        {
            // The Tag holds the ProbePinModes value set in NewPinItem.
            Probe.PinMode = (ProbePinModes)((ToolStripItem)sender).Tag;
            SetPinImage();
            UpdateViewMode();
            RaiseUpdate();
        }

        private void Box_CaptionChanged(object sender, EventArgs e)
        {
            // Only the probe form's caption changes here, while the beam form gets its caption on
            // its next ShowForm.
            objProbeForm.Text = Text + " Configuration";
            ParameterUpdate(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The box owns both forms, so they are disposed with it.
                objProbeForm.Dispose();
                objBeamForm.Dispose();
            }
            base.Dispose(disposing);
        }

        private ToolStripMenuItem NewPinItem(string Caption, Bitmap Image, ProbePinModes Mode)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Image, new EventHandler(mnuPin_Click));
            item.Tag = Mode;
            return item;
        }

        /// <summary>
        /// The Properties button and OptionsClicked both open the probe form, and localization runs
        /// last so that it covers every added control.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            cmdMirror = new ToolButton();
            cmdMirror.Name = "cmdMirror";
            cmdMirror.Image = Resources.Bevel;
            cmdMirror.BackColor = Color.Transparent;
            cmdMirror.BackgroundStyle = ToolButton.ToolButtonBackground.Flat;
            cmdMirror.ButtonStyle = ToolButton.ToolButtonStyle.Toggle;
            cmdMirror.ButtonType = ToolButton.ToolButtonType.Checkbox;
            cmdMirror.Location = new Point(229, 3);
            cmdMirror.Size = new Size(25, 22);
            cmdMirror.Click += new EventHandler(cmdMirror_Click);
            toolTips.SetToolTip(cmdMirror, "$1029 Flip the probe horizontally");

            menuPin = new ContextMenuStrip();
            menuPin.Items.AddRange(new ToolStripItem[] {
                NewPinItem("$1432 No Pin", Resources.PinNone, ProbePinModes.PinNone),
                NewPinItem("$1433 Pin to OD", Resources.PinOD, ProbePinModes.PinOD),
                NewPinItem("$1434 Pin to ID", Resources.PinID, ProbePinModes.PinID) });
            cmdPin = new ToolButton();
            cmdPin.Name = "cmdPin";
            cmdPin.BackColor = Color.Gainsboro;
            cmdPin.BackgroundStyle = ToolButton.ToolButtonBackground.Flat;
            cmdPin.ButtonStyle = ToolButton.ToolButtonStyle.Dropdown;
            cmdPin.DropDownMenu = menuPin;
            cmdPin.Location = new Point(254, 3);
            cmdPin.Size = new Size(32, 22);
            toolTips.SetToolTip(cmdPin, "$1304 Pin");

            cmdBeam = new ToolButton();
            cmdBeam.Name = "cmdBeam";
            cmdBeam.Image = Resources.beamSingle;
            cmdBeam.Text = "$2220 Beam";
            cmdBeam.BackColor = Color.Transparent;
            cmdBeam.BackgroundStyle = ToolButton.ToolButtonBackground.Flat;
            cmdBeam.ButtonStyle = ToolButton.ToolButtonStyle.Horizontal;
            cmdBeam.Location = new Point(4, 28);
            cmdBeam.Size = new Size(70, 22);
            cmdBeam.Click += new EventHandler(cmdBeam_Click);
            toolTips.SetToolTip(cmdBeam, "$2221 Configure the beam");

            valRefractedAngle = new ValueLabel();
            valRefractedAngle.Name = "valRefractedAngle";
            valRefractedAngle.Text = "$2223 Angle";
            valRefractedAngle.Font = new Font("Tahoma", 8.25F);
            valRefractedAngle.EditBox = false;
            valRefractedAngle.ShowButtons = false;
            valRefractedAngle.Style = SpinLabel.Styles.Flat;
            valRefractedAngle.Format = "0.0";
            valRefractedAngle.Min = -90;
            valRefractedAngle.Max = 90;
            valRefractedAngle.UnitMode = UnitModes.Angle;
            valRefractedAngle.UnitLabel = "°";
            valRefractedAngle.SpinWidth = 40;
            valRefractedAngle.UnitWidth = 14;
            valRefractedAngle.Location = new Point(78, 32);
            valRefractedAngle.Size = new Size(120, 15);
            toolTips.SetToolTip(valRefractedAngle, "$1079 Refracted Angle");

            Controls.AddRange(new Control[] { cmdMirror, cmdPin, cmdBeam, valRefractedAngle });
            cmdProperties.Click += new EventHandler(cmdProbeOptions_Click);
            OptionsClicked += new EventHandler(cmdProbeOptions_Click);
            CaptionChanged += new EventHandler(Box_CaptionChanged);
            FillGradientStart = Color.FromArgb(222, 236, 214);
            FillGradientEnd = Color.FromArgb(208, 226, 198);
            valRefractedAngle.BackColor = FillGradientEnd;
            Font = new Font("Arial", 8.25F, FontStyle.Bold);
            Style = ToolGroupStyles.Large;
            TextShadow = true;
            MinimumSize = new Size(306, 123);
            Size = new Size(306, 123);
            ResumeLayout(false);
            StaticLocalization.LocalizeControls(this, toolTips);
        }
    }
}
