/*
 * A toolbar control that edits one phased-array probe together with its beamsets. It owns a
 * PAProbe model, a parameter form bound to that same probe, and one BeamButton per beamset, laid
 * out in a strip panel. Data moves both ways: CopyProbeToUI pushes model values into the controls,
 * and every render first calls CopyUIToProbe so the drawing follows the current control state.
 * Beamsets come from the picker popup, from cloning or from XML, and each path ends in the
 * two-argument AddBeamsetToProbe, which registers the button, wires its events and lays out the
 * strip again. Pin mode and view mode together decide which position controls are shown and
 * enabled.
 */
namespace ZennoRia.PA
{
    using ZennoRia.Controls.DropDown;
    using ZennoRia.Properties;
    using ZennoRia.Reporting;
    using MiraRa;
    using SYTAREX.UI;
    using SYTAREX.UI.Popups;
    using SYTAREX.UI.Services;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// highest level object, a phased array probe with multiple beamsets
    /// </summary>
    public class PAProbeUIBox : ProbeUIBox
    {
        /// <summary>
        /// Created fresh on each mouse-down of the add button and set back to null when the popup
        /// closes; AddBeamset relies on mPopup still being set when the picker raises its event.
        /// </summary>
        private SYTAREX.UI.Popups.Popup mPopup;
        private BeamsetPicker objBeamsetPicker;
        public frmPAProbe objPAProbe;
        /// <summary>
        /// Raised while AddBeamsetToProbe lays out buttons and may open a properties form;
        /// AddBeamsetsToDrawing returns at once while it is set.
        /// </summary>
        private bool SuspendRender;
        /// <summary>
        /// Probe.Beamsets holds the BeamButton controls themselves, which are also children of
        /// BeamBox, so the model list and the visible strip are kept in step.
        /// </summary>
        public PAProbe Probe;

        private IContainer components;
        private SYTAREX.UI.Plastic.ToolButton cmdBeamSetAdd;
        private GradientPanel BeamBox;

        protected SYTAREX.UI.Plastic.ToolButton cmdMirror;
        private SYTAREX.UI.Plastic.ToolButton cmdPin;
        private ContextMenuStrip menuPin;
        private ToolStripMenuItem mnuPinNone;
        private ToolStripMenuItem mnuPinOD;
        private ToolStripMenuItem mnuPinID;

        /// <summary>
        /// create new probe
        /// </summary>
        public PAProbeUIBox()
            : base()
        {
            // Must run before localization and before any use of cmdPin, cmdMirror or BeamBox,
            // since it creates those controls.
            this.InitializeComponent();
            StaticLocalization.LocalizeControls(this, this.toolTips);
            StaticLocalization.LocalizeComponents(components);

            // create empty probe
            this.Probe = new PAProbe();

            // local parameter form
            this.objPAProbe = new ZennoRia.PA.frmPAProbe();

            // update dimension property display and assign pointer
            this.UpdateParameterDialog();

            // copy probe values into sliders
            this.objPAProbe.CopyObjectsToSliders();

            // assign events
            this.objPAProbe.Update += new System.EventHandler(this.ParameterUpdate);
            // The form edits the same Probe instance, so these handlers only refresh bounds, the
            // UI and the painted colour; they do not copy values back.
            this.objPAProbe.ParameterBoundsChanged += new System.EventHandler(this.ParameterBoundsChanged);
            this.objPAProbe.ProbeValueChanged += new BasicEventHandler(this.CopyProbeToUI);
            this.objPAProbe.ColorChanged += new EventHandler(this.ColorChanged);

            // perform initial copy
            this.CopyProbeToUI(this.Probe);
        }

        /// <summary>
        /// Beamsets are cleared first, which hides every parameter form and disposes each button
        /// while objPAProbe still exists; then the form is hidden and disposed, and any exception
        /// from its disposal is ignored. The probe model is disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.ClearBeamsets();
            if (disposing && components != null)
                components.Dispose();
            if (this.objPAProbe != null)
            {
                this.objPAProbe.Hide();
                try
                {
                    this.objPAProbe.Dispose();
                }
                catch
                {
                }
                this.objPAProbe = null;
            }
            this.Probe.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>Deep copy the probe ui box (for flip operation)</summary>
        /// <returns></returns>
        public override ProbeUIBox Clone()
        {
            // clone
            PAProbeUIBox Box = new ZennoRia.PA.PAProbeUIBox();
            // The constructor already built an empty probe, so it is replaced here, and the dialog
            // is rebound so the form edits the clone and not the source.
            Box.Probe = Probe.Clone();
            Box.UpdateParameterDialog();
            Box.CopyProbeToUI(Box.Probe);
            // Beamsets are cloned one by one; AppendBeamsetToProbe points each copy at the new
            // box's probe and adds it without opening a properties form.
            foreach (BeamButton BS in Probe.Beamsets)
            {
                Box.AppendBeamsetToProbe(BS.BeamsetPA.Clone());
            }
            // done
            return Box;
        }

        #region "Properties"

        /// <summary>
        /// get/set pinning mode
        /// </summary>
        public ProbePinModes PinMode
        {
            get
            {
                return this.Probe.PinMode;
            }
            set
            {
                // The value is stored in the model first, so the getter and UpdateViewMode see it;
                // any value other than PinOD or PinID shows the PinNone image.
                this.Probe.PinMode = value;
                switch (this.Probe.PinMode)
                {
                    case ProbePinModes.PinOD:
                        this.cmdPin.Image = Resources.PinOD;
                        break;
                    case ProbePinModes.PinID:
                        this.cmdPin.Image = Resources.PinID;
                        break;
                    default:
                        this.cmdPin.Image = Resources.PinNone;
                        break;
                }
                // update parameters
                this.UpdateViewMode();
            }
        }

        #endregion "Properties"

        #region "Methods"

        /// <summary>
        /// download UI to probe
        /// </summary>
        protected void CopyUIToProbe(PAProbe Probe)
        {
            // The base call copies the shared fields, and only the mirror flag is added on top of
            // it.
            base.CopyUIToProbe(Probe);
            // local transducer and wedge
            Probe.Mirrored = this.cmdMirror.Checked;
        }

        /// <summary>
        /// download UI to local probe
        /// </summary>
        protected void CopyProbeToUI()
        {
            this.CopyProbeToUI(this.Probe);
        }

        /// <summary>
        /// download UI to passed probeset
        /// </summary>
        protected void CopyProbeToUI(PAProbe Probe)
        {
            base.CopyProbeToUI(Probe);
            // probe
            this.cmdMirror.Checked = Probe.Mirrored;
            // Assigning through the property, not the field, also updates the pin image and runs
            // UpdateViewMode.
            this.PinMode = Probe.PinMode;
            UpdateToolbar();
        }

        /// <summary>
        /// render probe to top view
        /// </summary>
        /// <param name="Layer"></param>
        public override void RenderTopView(esgLayer Layer)
        {
            // download params
            CopyUIToProbe(this.Probe);
            // render
            this.Probe.RenderTopView(Layer);
        }

        /// <summary>
        /// render probe and wedge id/od to side view
        /// </summary>
        public override void RenderSideView(esgLayer Layer)
        {
            // download params
            CopyUIToProbe(this.Probe);
            // split rendering into wedge and probe
            this.Probe.RenderSideView(Layer, false);
        }

        /// <summary>
        /// draw all beamsets to a layer
        /// </summary>
        /// <param name="Layer"></param>
        public override void AddBeamsetsToDrawing(esgLayer Layer)
        {
            // Skipped while a beamset is being added, so a half-built button is never drawn.
            if (this.SuspendRender) return;
            // set flag to permit bi-directional rendering and hold back wedge
            this.Probe.ApplyDamper(true);
            foreach (BeamButton Beam in this.Probe.Beamsets)
            {
                Beam.BeamsetPA.RenderToLayer(Layer);
            }
            // reset bi-directional rendering flag
            this.Probe.ApplyDamper(false);
        }

        /// <summary>
        /// Get the baseline of the transducer, used for default positioning
        /// </summary>
        /// <returns></returns>
        public override esgLine TransducerBaseLine()
        {
            // The baseline from the transducer is given the wedge's velocity before it is
            // returned.
            esgLine L = Probe.Transducer.TransducerBaseline();
            L.Velocity = Probe.Wedge.Velocity;
            return L;
        }

        /// <summary>
        /// hide parameter forms
        /// </summary>
        public override void CloseParameterForms()
        {
            // objPAProbe is null after Dispose, so the call is harmless late in teardown.
            if (this.objPAProbe == null) return;
            if (this.objPAProbe.Visible) this.objPAProbe.Hide();
            foreach (BeamButton Beam in this.Probe.Beamsets)
            {
                Beam.HidePropertiesForm();
            }
        }

        /// <summary>
        /// remove all beamsets
        /// </summary>
        public void ClearBeamsets()
        {
            this.CloseParameterForms();
            // The first item is removed repeatedly instead of using foreach, because the list
            // changes on every pass.
            while (this.Probe.Beamsets.Count > 0)
            {
                BeamButton Beam = this.Probe.Beamsets[0];
                this.Probe.Beamsets.Remove(Beam);
                Beam.Dispose();
            }
        }

        #endregion "Methods"

        #region "Events"

        private void ColorChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// transducer parameter bounds changed, update the probe controls as well
        /// </summary>
        private void ParameterBoundsChanged(object sender, System.EventArgs e)
        {
            foreach (BeamButton BS in this.Probe.Beamsets)
            {
                BS.UpdateParameterBounds();
            }
            this.UpdateViewMode();
        }

        #endregion "Events"

        /// <summary>
        /// open the rollup probe options form
        /// </summary>
        private void cmdProbeOptions_Click(object sender, System.EventArgs e)
        {
            // Places the form flush under the box's bottom-left corner in screen coordinates,
            // moved up 2 px to overlap the edge; a box bottom at screen y 400 puts the form top at
            // 398.
            Point P = this.Parent.PointToScreen(new Point(this.Left, this.Bottom));
            P.Y -= 2;
            this.objPAProbe.Top = P.Y;
            this.objPAProbe.Left = P.X;
            this.objPAProbe.Owner = this.ParentForm;
            this.objPAProbe.Text = this.Text + " Configuration";
            this.objPAProbe.Visible = true;
        }

        /// <summary>
        /// user edited label, change dialog caption
        /// </summary>
        private void ProbeBox_CaptionChanged(object sender, System.EventArgs e)
        {
            this.objPAProbe.Text = this.Text + " Configuration";
            this.ParameterUpdate(sender, e);
        }

        /// <summary>
        /// custom XML exporter, see Probe object
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            return this.Probe.BuildXMLNode(doc);
        }

        /// <summary>
        /// import probe from MDF file
        /// </summary>
        /// <param name="node"></param>
        public override void ParseXMLNode(XmlElement node)
        {
            // probe hardware
            try
            {
                // A failure while parsing the probe hardware is ignored, so the beamsets in the
                // node are still read.
                this.Probe.ParseXMLNode(node);
            }
            catch
            {
            }

            // read beams within probe
            foreach (XmlElement N in node.ChildNodes)
            {
                // The element name is compared without case, but BeamsetType values are matched
                // with case; a type that matches no branch is skipped.
                if (string.Compare(N.Name, "Beamset", true) == 0)
                {
                    // spawn correct dialog
                    if (string.Compare(SYTAREX.Services.sytarexXML.GetAttribute(N, "BeamsetType"), "utBeamsetLinear") == 0)
                    {
                        // beamset
                        PABeamsetLinear BeamPA = new  PABeamsetLinear(Program.Piece, this.Probe);
                        BeamPA.ParseXMLNode(N);
                        // False keeps a properties form from opening for each beamset read from a
                        // file.
                        this.AddBeamsetToProbe(BeamPA, false);
                    }
                    else if (string.Compare(SYTAREX.Services.sytarexXML.GetAttribute(N, "BeamsetType"), "utBeamsetSpread") == 0)
                    {
                        // beamset
                        PABeamsetSpread BeamPA = new PABeamsetSpread(Program.Piece, this.Probe);
                        BeamPA.ParseXMLNode(N);
                        this.AddBeamsetToProbe(BeamPA, false);
                    }
                    else if (string.Compare(SYTAREX.Services.sytarexXML.GetAttribute(N, "BeamsetType"), "utBeamsetSectorial") == 0)
                    {
                        // beamset
                        PABeamsetSectorial BeamPA = new PABeamsetSectorial(Program.Piece, this.Probe);
                        BeamPA.ParseXMLNode(N);
                        this.AddBeamsetToProbe(BeamPA, false);
                    }
                    else if (string.Compare(SYTAREX.Services.sytarexXML.GetAttribute(N, "BeamsetType"), "utBeamsetReference") == 0)
                    {
                        // beamset
                        PABeamsetReference BeamPA = new PABeamsetReference(Program.Piece, this.Probe);
                        BeamPA.ParseXMLNode(N);
                        this.AddBeamsetToProbe(BeamPA, false);
                    }
                    else if (string.Compare(SYTAREX.Services.sytarexXML.GetAttribute(N, "BeamsetType"), "utBeamsetSingle") == 0)
                    {
                        // beamset
                        PABeamsetSingle BeamPA = new PABeamsetSingle(Program.Piece, this.Probe);
                        BeamPA.ParseXMLNode(N);
                        this.AddBeamsetToProbe(BeamPA, false);
                    }
                    else if (string.Compare(SYTAREX.Services.sytarexXML.GetAttribute(N, "BeamsetType"), "utBeamsetZonal") == 0)
                    {
                        // Zonal beamsets are dropped silently unless that module flag is set.
                        if (Program.MODULE_Zonal)
                        {
                            // beamset
                            PABeamsetZonal BeamPA = new PABeamsetZonal(Program.Piece, this.Probe);
                            BeamPA.ParseXMLNode(N);
                            this.AddBeamsetToProbe(BeamPA, false);
                        }
                    }
                }
            }

            // update ui
            this.CopyProbeToUI(this.Probe);
            // copy probe values into sliders
            objPAProbe.CopyObjectsToSliders();
        }

        /// <summary>
        /// external method as this is called right before beamcaption property is valid
        /// </summary>
        public void AppendBeamsetToProbe(PABeamset NewBeamsetPA)
        {
            // Rebinds the beamset to this box's probe before adding it, which Clone needs because
            // the source beamset points at the original probe.
            NewBeamsetPA.Probe = this.Probe;
            this.AddBeamsetToProbe(NewBeamsetPA, false);
        }

        /// <summary>
        /// add a new beamset to the product
        /// </summary>
        private void AddBeamsetToProbe(PABeamset NewBeamsetPA)
        {
            // Interactive additions pass true, so the properties form may open when the options
            // allow it.
            this.AddBeamsetToProbe(NewBeamsetPA, true);
        }

        /// <summary>
        /// add a new beamset to the product
        /// </summary>
        public void AddBeamsetToProbe(PABeamset NewBeamsetPA, bool ShowProperties)
        {
            // create new button for ui
            BeamButton Beam = new BeamButton();
            // The button joins both the model list and the panel; DeleteBeamset removes it only
            // from the list and disposes it, and disposing a WinForms control detaches it from its
            // parent.
            this.Probe.Beamsets.Add(Beam);
            this.BeamBox.Controls.Add(Beam);

            // set button properties
            Beam.BeamsetPA = NewBeamsetPA;

            // size and position
            Beam.Top = 0;
            Beam.Image = NewBeamsetPA.Glyph;
            // This position is provisional; UpdateBeamsetButtons sets Left and Top again right
            // after.
            Beam.Location = new System.Drawing.Point(this.BeamBox.Left, 4);
            Beam.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
            Beam.Caption = NewBeamsetPA.Label;

            // event handlers
            Beam.Update += new System.EventHandler(this.ParameterUpdate);
            Beam.DeleteBeamset += new System.EventHandler(this.DeleteBeamset);
            Beam.CloneBeamset += new System.EventHandler(this.CloneBeamset);
            Beam.CaptionChanged += new System.EventHandler(this.BeamsetCaptionChanged);

            // disable editing in trial mode
            Beam.Enabled = !Program.TrialMode;
            toolTips.SetToolTip(Beam, StaticLocalization.GetLocalizedString("$1248 Configure Beamset"));

            // Rendering is held back from here until the layout and the optional form opening are
            // done, then one ParameterUpdate redraws.
            this.SuspendRender = true;
            this.UpdateBeamsetButtons();
            if (ShowProperties)
            {
                // The properties form opens only when both the caller asks for it and the option
                // is on; all other parameter forms are closed first.
                if (Program.Options.AutoOpenNewBeamsetParameterForms)
                {
                    // hide set probe properties form
                    Program.MainForm.CloseParameterForms();
                    // show beamset properties form once creation is completed and mouse is released
                    Beam.ShowPropertiesForm();
                }
            }
            this.SuspendRender = false;

            // update 3d view
            this.ParameterUpdate(null, null);
        }

        /// <summary>
        /// update the position of the beamset toolbuttons after reconfiguration
        /// </summary>
        private void UpdateBeamsetButtons()
        {
            // Buttons are packed left to right, each one overlapping the previous by 1 px: a first
            // button at Left 1 with AutoSizeWidth 60 puts the second at 60.
            base.SuspendLayout();
            BeamButton P = null;

            // position beam buttons
            foreach (BeamButton Beam in this.Probe.Beamsets)
            {
                Beam.AutoSizeToolbutton();
                if (P == null)
                {
                    Beam.Left = 1;
                }
                else
                {
                    Beam.Left = P.Left + P.AutoSizeWidth - 1;
                }
                Beam.Top = 0;
                P = Beam;
            }

            // get width
            int Right = 0;
            // The box width is the last button's Right plus 32, but never below 280: a last Right
            // of 300 gives 332, and no beamsets gives 280.
            if (P != null) Right = P.Right + 32;

            // min size
            if (Right > 280) this.Width = Right; else this.Width = 280;
            this.RaiseLayout();
            base.ResumeLayout();
        }

        /// <summary>
        /// fires with delete from child beamset box
        /// </summary>
        private void DeleteBeamset(object sender, System.EventArgs e)
        {
            // The caption is read before disposal because it is still needed for the undo text.
            BeamButton Beam = (BeamButton)sender;
            string t = Beam.BeamCaption;
            // remove from transducer
            this.Probe.Beamsets.Remove(Beam);
            // dispose
            Beam.Dispose();
            // update button pos
            this.UpdateBeamsetButtons();
            // update beam
            this.ParameterUpdate(null, null);
            // undo
            Program.UndoSnapshot(string.Format("Delete {0} Beamset", t));
        }

        /// <summary>
        /// beamset caption and image change
        /// </summary>
        private void BeamsetCaptionChanged(object sender, System.EventArgs e)
        {
            this.UpdateBeamsetButtons();
        }

        /// <summary>
        /// fires with clone from child beamset box
        /// </summary>
        private void CloneBeamset(object sender, System.EventArgs e)
        {
            // Uses the private overload, so the clone is added like a new beamset and may open its
            // properties form.
            BeamButton Beam = (BeamButton)sender;
            // add copy to transducer
            this.AddBeamsetToProbe(Beam.BeamsetPA.Clone());
            // undo
            Program.UndoSnapshot(string.Format("Clone {0} Beamset", Beam.BeamCaption));
        }

        /// <summary>
        /// Routes through the same handler that transducer bound changes use, so beamset bounds and
        /// view mode are refreshed together.
        /// </summary>
        public override void UpdateAllParameterBounds()
        {
            this.ParameterBoundsChanged(null, null);
        }

        /// <summary>
        /// Must be called again whenever Probe is replaced, or the form keeps editing the old
        /// instance.
        /// </summary>
        public void UpdateParameterDialog()
        {
            this.objPAProbe.Probe = this.Probe;
            this.objPAProbe.CopyObjectsToSliders();
        }

        private void ProbeBox_Paint(object sender, PaintEventArgs e)
        {
            // paint bottom label
            Graphics G = e.Graphics;
            // "PA" is drawn in white and then in black 1 px up and left, which gives a drop shadow
            // at the bottom-left.
            SizeF S = G.MeasureString("PA", this.Font);
            G.DrawString("PA", this.Font, Brushes.White, 3, this.Height - S.Height);
            G.DrawString("PA", this.Font, Brushes.Black, 2, this.Height - S.Height - 1);

            // paint wedge angle info
            Rectangle WR = new Rectangle(6, this.Height - 13, 8, 9);
            // The 8×9 wedge colour swatch sits just left of the centered caption: with width 306
            // and text width 40, X = 153 − 20 − 8 = 125. White is filled first so a translucent
            // wedge colour shows over white.
            S = G.MeasureString(this._strText, this.Font);
            WR.X = (int)((this.Width / 2) - (S.Width / 2) - WR.Width);
            G.FillRectangle(new SolidBrush(Color.White), WR);
            G.FillRectangle(new SolidBrush(this.Probe.Wedge.FillColor), WR);
            G.DrawRectangle(new Pen(this.Probe.Wedge.LineColor, 1), WR);
        }

        private void ProbeBox_Load(object sender, System.EventArgs e)
        {
            // Localization runs again on load; trial mode also disables adding beamsets.
            Common.InitValueScale(this);
            StaticLocalization.LocalizeControls(this, this.toolTips);
            if (Program.TrialMode)
            {
                this.cmdBeamSetAdd.Enabled = false;
            }
        }

        public override void UpdateToolbar()
        {
            // Pinning only applies to ID/OD pieces, so the pin button is disabled for every other
            // piece mode.
            this.cmdPin.Enabled = (Program.Piece.PieceMode == PieceTypeEnum.IDOD);
        }

        private void cmdFlip_Click(object sender, System.EventArgs e)
        {
            // Flipping negates the front position, so 12.5 becomes −12.5; the Checked state of
            // cmdMirror is read into the model at the next CopyUIToProbe.
            this.valFrontPosition.Value *= -1;
            this.ParameterBoundsChanged(sender, e);
            this.RaiseUpdate();
        }

        #region "Context Menu Handlers"

        private void valFrontY_Changed(object sender, System.EventArgs e)
        {
            // The front Y value goes straight into the model, then bounds and listeners are
            // refreshed.
            this.Probe.FrontY = this.valFrontY.Value;
            this.ParameterBoundsChanged(sender, e);
            RaiseUpdate();
        }

        #endregion "Context Menu Handlers"

        private void mnuPinNone_Click(object sender, EventArgs e)
        {
            // Each pin menu item sets the mode, refreshes bounds, which also runs UpdateViewMode,
            // and then raises an update.
            this.PinMode = ProbePinModes.PinNone;
            this.ParameterBoundsChanged(sender, e);
            RaiseUpdate();
        }

        private void mnuPinOD_Click(object sender, EventArgs e)
        {
            this.PinMode = ProbePinModes.PinOD;
            this.ParameterBoundsChanged(sender, e);
            RaiseUpdate();
        }

        private void mnuPinID_Click(object sender, EventArgs e)
        {
            this.PinMode = ProbePinModes.PinID;
            this.ParameterBoundsChanged(sender, e);
            RaiseUpdate();
        }

        /// <summary>
        /// update info box with probe details
        /// </summary>
        protected override void infoTip_PopupOpening(object sender, EventArgs e)
        {
            // The info popup text is rebuilt from the transducer each time it opens, so it always
            // shows current values.
            this.infoTip.InfoHTML = ReportService.FillHTML(Resources.InfoPA, this.Probe.Transducer);
        }

        /// <summary>
        /// update control visibility and state for the view and pin mode
        /// </summary>
        protected override void UpdateViewMode()
        {
            // The pin button's enabled state is set here as well as in UpdateToolbar, so a
            // view-mode change also picks up a piece-mode change.
            base.UpdateViewMode();
            this.cmdPin.Enabled = (Program.Piece.PieceMode == PieceTypeEnum.IDOD);
            // Front Y is only shown in side view and top position only in top view.
            bool SideView = (this._ViewMode == ViewModes.Side);

            // slave presentation style to view mode
            this.valFrontY.Visible = SideView;
            this.valTopPosition.Visible = !SideView;

            // config param state
            bool Pinned = (Program.Piece.PieceMode == PieceTypeEnum.IDOD) &&
                            ((this.PinMode == ProbePinModes.PinOD) || (this.PinMode == ProbePinModes.PinID)) &&
                            (this.Probe.HasWedge) &&
                            (!Program.TrialMode);

            // block these values when in pin mode
            this.valAngleOffset.Enabled = !Pinned;
            this.valFrontY.Enabled = !Pinned;
        }

        #region "Private Methods"

        private void cmdBeamSetAdd_MouseDown(object sender, MouseEventArgs e)
        {
            // A new picker and popup are built on each press and dropped by PopupClosed, so no
            // picker state carries over between openings.
            this.objBeamsetPicker = new ZennoRia.Controls.DropDown.BeamsetPicker();
            this.objBeamsetPicker.AddBeamset += new System.EventHandler(this.AddBeamset);
            this.mPopup = new SYTAREX.UI.Popups.Popup(objBeamsetPicker);
            this.mPopup.Closed += new ToolStripDropDownClosedEventHandler(this.PopupClosed);
            this.mPopup.ShowBelow(this.cmdBeamSetAdd);
            this.cmdBeamSetAdd.Leave();
        }

        private void PopupClosed(object sender, EventArgs e)
        {
            this.objBeamsetPicker = null;
            this.mPopup = null;
        }

        private void AddBeamset(object sender, System.EventArgs e)
        {
            // The sender is the chosen beamset; the popup is hidden first, before piece and probe
            // are set and the beamset is fitted to the transducer.
            this.mPopup.Hide();

            PABeamset B = (PABeamset)sender;
            // assign the transducer and probe to the beamset, required for mdf and 3d refresh
            B.Piece = Program.Piece;
            B.Probe = this.Probe;

            // fit to transducer?
            B.FitToTransducer();

            // append new beamset to view
            this.AddBeamsetToProbe(B);
        }

        #endregion "Private Methods"

        /// <summary>
        /// build ascii mesh
        /// </summary>
        public override string BuildVRML()
        {
            // The mesh text comes entirely from the probe model.
            return this.Probe.BuildVRML();
        }

        #region "Save And Load"

        /// <summary>
        /// Save probe as default
        /// </summary>
        public override void SaveProbeSet(string FileName)
        {
            // create root node
            XmlDocument xmlDocument = new XmlDocument();
            // create probe node
            xmlDocument.AppendChild(this.BuildXMLNode(xmlDocument));
            // The probe element becomes the document root, which is the node LoadProbeSet looks
            // for.
            xmlDocument.Save(FileName);
        }

        public override void LoadProbeSet(string FileName)
        {
            // read file
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // refers to.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(FileName);
            // get probe node
            XmlElement node = (XmlElement)xmlDocument.SelectSingleNode("Probe");
            // Only a root "Probe" element with Type "PA" is taken; any other file leaves the box
            // unchanged.
            if ((node != null) && (node.GetAttribute("Type") == "PA"))
            {
                // The box is a live one: its beamsets give way to the file's, and the file's probe
                // values reach the UI before the beamsets' redraws copy the UI back to the probe.
                foreach (BeamButton Beam in this.Probe.Beamsets) Beam.Dispose();
                this.Probe.Beamsets.Clear();
                // ParseXMLNode below parses this same node into the probe a second time before it
                // reads the beamset children.
                this.Probe.ParseXMLNode(node);
                this.CopyProbeToUI(this.Probe);
                // read XML node
                this.ParseXMLNode(node);
            }
        }

        #endregion "Save And Load"

        /// <summary>
        /// initialize the controls
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PAProbeUIBox));
            this.cmdBeamSetAdd = new SYTAREX.UI.Plastic.ToolButton();
            this.BeamBox = new ZennoRia.GradientPanel();
            this.cmdMirror = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdPin = new SYTAREX.UI.Plastic.ToolButton();
            this.menuPin = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuPinNone = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPinOD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPinID = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPin.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTips
            // 
            this.toolTips.SetToolTip(this.cmdProbeVisible, "$1028 Display Probe");
            this.toolTips.SetToolTipImage(this.cmdProbeVisible, null);
            this.toolTips.SetToolTip(this.cmdTransducerPartNumber, "$1034 Display the transducer part number on the drawing");
            this.toolTips.SetToolTipImage(this.cmdTransducerPartNumber, null);
            this.toolTips.SetToolTip(this.cmdProbeMore, "$1375 Probe Tools");
            this.toolTips.SetToolTipImage(this.cmdProbeMore, null);
            this.toolTips.SetToolTip(this.cmdWedgePartNumber, "$1033 Display the wedge part number on the drawing");
            this.toolTips.SetToolTipImage(this.cmdWedgePartNumber, null);
            this.toolTips.SetToolTip(this.cmdProbeLabel, "$1032 Display the probe name on the drawing");
            this.toolTips.SetToolTipImage(this.cmdProbeLabel, null);
            this.toolTips.SetToolTip(this.cmdDimPosition, "$1031 Display wedge position dimension");
            this.toolTips.SetToolTipImage(this.cmdDimPosition, null);
            this.toolTips.SetToolTip(this.cmdDimWedge, "$1030 Display wedge dimensions");
            this.toolTips.SetToolTipImage(this.cmdDimWedge, null);
            this.toolTips.SetToolTip(this.cmdProperties, "$1119 Probe configuration");
            this.toolTips.SetToolTipImage(this.cmdProperties, null);
            this.cmdProperties.Click += new System.EventHandler(this.cmdProbeOptions_Click);
            // 
            // valFrontPosition
            // 
            this.valFrontPosition.MaximumSize = new System.Drawing.Size(2500, 15);
            this.valFrontPosition.Size = new System.Drawing.Size(322, 15);
            this.valFrontPosition.UnitMode = SYTAREX.UI.UnitModes.Linear;
            this.toolTips.SetToolTip(this.valFrontPosition, "$1037 Probe position");
            this.toolTips.SetToolTipImage(this.valFrontPosition, null);
            // 
            // valTopPosition
            // 
            this.valTopPosition.MaximumSize = new System.Drawing.Size(2500, 15);
            this.valTopPosition.Size = new System.Drawing.Size(322, 15);
            this.valTopPosition.UnitMode = SYTAREX.UI.UnitModes.Linear;
            // 
            // valFrontY
            // 
            this.valFrontY.MaximumSize = new System.Drawing.Size(2500, 15);
            this.valFrontY.Size = new System.Drawing.Size(322, 15);
            this.valFrontY.UnitMode = SYTAREX.UI.UnitModes.Linear;
            // 
            // infoTip
            // 
            this.infoTip.InfoSize = new System.Drawing.Size(200, 100);
            this.infoTip.Location = new System.Drawing.Point(290, 106);
            // 
            // valAngleOffset
            // 
            this.valAngleOffset.MaximumSize = new System.Drawing.Size(2500, 15);
            this.valAngleOffset.Size = new System.Drawing.Size(322, 15);
            this.valAngleOffset.UnitMode = SYTAREX.UI.UnitModes.Angular;
            // 
            // cmdBeamSetAdd
            // 
            this.cmdBeamSetAdd.BackColor = System.Drawing.Color.Transparent;
            this.cmdBeamSetAdd.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Flat;
            this.cmdBeamSetAdd.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdBeamSetAdd.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdBeamSetAdd.Checked = false;
            this.cmdBeamSetAdd.CustomDraw = null;
            this.cmdBeamSetAdd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdBeamSetAdd.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdBeamSetAdd.DropDownControl = null;
            this.cmdBeamSetAdd.DropDownMenu = null;
            this.cmdBeamSetAdd.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBeamSetAdd.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdBeamSetAdd.Image")));
            this.cmdBeamSetAdd.Location = new System.Drawing.Point(4, 28);
            this.cmdBeamSetAdd.Margin = new System.Windows.Forms.Padding(2);
            this.cmdBeamSetAdd.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdBeamSetAdd.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdBeamSetAdd.Name = "cmdBeamSetAdd";
            this.cmdBeamSetAdd.ShowArrow = false;
            this.cmdBeamSetAdd.ShowDisabledBackground = true;
            this.cmdBeamSetAdd.Size = new System.Drawing.Size(25, 22);
            this.cmdBeamSetAdd.TabIndex = 19;
            this.cmdBeamSetAdd.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.toolTips.SetToolTip(this.cmdBeamSetAdd, "$1038 Add new beamset to probe");
            this.toolTips.SetToolTipImage(this.cmdBeamSetAdd, null);
            this.cmdBeamSetAdd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmdBeamSetAdd_MouseDown);
            // 
            // BeamBox
            // 
            this.BeamBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BeamBox.BackgroundImage = global::ZennoRia.Properties.Resources.BeamsetBarBG;
            this.BeamBox.Location = new System.Drawing.Point(27, 28);
            this.BeamBox.Name = "BeamBox";
            this.BeamBox.Size = new System.Drawing.Size(275, 22);
            this.BeamBox.TabIndex = 22;
            this.toolTips.SetToolTipImage(this.BeamBox, null);
            // 
            // cmdMirror
            // 
            this.cmdMirror.BackColor = System.Drawing.Color.Transparent;
            this.cmdMirror.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Flat;
            this.cmdMirror.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdMirror.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Checkbox;
            this.cmdMirror.Checked = false;
            this.cmdMirror.CustomDraw = null;
            this.cmdMirror.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdMirror.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdMirror.DropDownControl = null;
            this.cmdMirror.DropDownMenu = null;
            this.cmdMirror.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdMirror.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdMirror.Image")));
            this.cmdMirror.Location = new System.Drawing.Point(229, 3);
            this.cmdMirror.Margin = new System.Windows.Forms.Padding(2);
            this.cmdMirror.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdMirror.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdMirror.Name = "cmdMirror";
            this.cmdMirror.ShowArrow = false;
            this.cmdMirror.ShowDisabledBackground = true;
            this.cmdMirror.Size = new System.Drawing.Size(25, 22);
            this.cmdMirror.TabIndex = 41;
            this.cmdMirror.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.toolTips.SetToolTip(this.cmdMirror, "$1029 Flip the probe horizontally");
            this.toolTips.SetToolTipImage(this.cmdMirror, null);
            this.cmdMirror.Click += new System.EventHandler(this.cmdFlip_Click);
            // 
            // cmdPin
            // 
            this.cmdPin.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdPin.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Flat;
            this.cmdPin.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Dropdown;
            this.cmdPin.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdPin.Checked = false;
            this.cmdPin.CustomDraw = null;
            this.cmdPin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdPin.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.cmdPin.DropDownControl = null;
            this.cmdPin.DropDownMenu = this.menuPin;
            this.cmdPin.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdPin.Image = global::ZennoRia.Properties.Resources.PinOD;
            this.cmdPin.Location = new System.Drawing.Point(254, 3);
            this.cmdPin.Margin = new System.Windows.Forms.Padding(2);
            this.cmdPin.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdPin.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdPin.Name = "cmdPin";
            this.cmdPin.ShowArrow = true;
            this.cmdPin.ShowDisabledBackground = true;
            this.cmdPin.Size = new System.Drawing.Size(32, 22);
            this.cmdPin.TabIndex = 45;
            this.cmdPin.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.toolTips.SetToolTip(this.cmdPin, "$1304 Pin");
            this.toolTips.SetToolTipImage(this.cmdPin, null);
            // 
            // menuPin
            // 
            this.menuPin.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPinNone,
            this.mnuPinOD,
            this.mnuPinID});
            this.menuPin.Name = "menuPin";
            this.menuPin.Size = new System.Drawing.Size(126, 70);
            this.toolTips.SetToolTipImage(this.menuPin, null);
            // 
            // mnuPinNone
            // 
            this.mnuPinNone.Image = global::ZennoRia.Properties.Resources.PinNone;
            this.mnuPinNone.Name = "mnuPinNone";
            this.mnuPinNone.Size = new System.Drawing.Size(125, 22);
            this.mnuPinNone.Text = "$1432 No Pin";
            this.toolTips.SetToolTipImage(this.mnuPinNone, null);
            this.mnuPinNone.Click += new System.EventHandler(this.mnuPinNone_Click);
            // 
            // mnuPinOD
            // 
            this.mnuPinOD.Image = global::ZennoRia.Properties.Resources.PinOD;
            this.mnuPinOD.Name = "mnuPinOD";
            this.mnuPinOD.Size = new System.Drawing.Size(125, 22);
            this.mnuPinOD.Text = "$1433 Pin to OD";
            this.toolTips.SetToolTipImage(this.mnuPinOD, null);
            this.mnuPinOD.Click += new System.EventHandler(this.mnuPinOD_Click);
            // 
            // mnuPinID
            // 
            this.mnuPinID.Image = global::ZennoRia.Properties.Resources.PinID;
            this.mnuPinID.Name = "mnuPinID";
            this.mnuPinID.Size = new System.Drawing.Size(125, 22);
            this.mnuPinID.Text = "$1434 Pin to ID";
            this.toolTips.SetToolTipImage(this.mnuPinID, null);
            this.mnuPinID.Click += new System.EventHandler(this.mnuPinID_Click);
            // 
            // PAProbeUIBox
            // 
            this.Controls.Add(this.cmdPin);
            this.Controls.Add(this.cmdMirror);
            this.Controls.Add(this.cmdBeamSetAdd);
            this.Controls.Add(this.BeamBox);
            this.FillGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(210)))), ((int)(((byte)(249)))));
            this.FillGradientStart = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(211)))), ((int)(((byte)(246)))));
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(2333, 195);
            this.MinimumSize = new System.Drawing.Size(306, 123);
            this.Name = "PAProbeUIBox";
            this.Size = new System.Drawing.Size(306, 123);
            this.Style = SYTAREX.UI.Plastic.ToolGroup.ToolGroupStyles.Large;
            this.Text = "Probe";
            this.TextShadow = true;
            this.toolTips.SetToolTipImage(this, null);
            this.OptionsClicked += new System.EventHandler(this.cmdProbeOptions_Click);
            this.CaptionChanged += new System.EventHandler(this.ProbeBox_CaptionChanged);
            this.Load += new System.EventHandler(this.ProbeBox_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProbeBox_Paint);
            this.Controls.SetChildIndex(this.valFrontY, 0);
            this.Controls.SetChildIndex(this.valAngleOffset, 0);
            this.Controls.SetChildIndex(this.infoTip, 0);
            this.Controls.SetChildIndex(this.valTopPosition, 0);
            this.Controls.SetChildIndex(this.cmdProperties, 0);
            this.Controls.SetChildIndex(this.cmdProbeMore, 0);
            this.Controls.SetChildIndex(this.cmdProbeVisible, 0);
            this.Controls.SetChildIndex(this.cmdDimWedge, 0);
            this.Controls.SetChildIndex(this.cmdDimPosition, 0);
            this.Controls.SetChildIndex(this.cmdProbeLabel, 0);
            this.Controls.SetChildIndex(this.cmdWedgePartNumber, 0);
            this.Controls.SetChildIndex(this.cmdTransducerPartNumber, 0);
            this.Controls.SetChildIndex(this.valFrontPosition, 0);
            this.Controls.SetChildIndex(this.BeamBox, 0);
            this.Controls.SetChildIndex(this.cmdBeamSetAdd, 0);
            this.Controls.SetChildIndex(this.cmdMirror, 0);
            this.Controls.SetChildIndex(this.cmdPin, 0);
            this.menuPin.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
