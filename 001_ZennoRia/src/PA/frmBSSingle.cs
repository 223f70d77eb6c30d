using System;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using ZennoRia.Controls.DropDown.Focus;

namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a single beam: the aperture (start and number of elements), the refracted
	/// angle, focus, gate and DB drop, with the alpha angle, near field, beam spread and catch the
	/// beam last calculated. For a conventional probe the aperture is its crystal and the angle
	/// follows its wedge, so those are shown but not edited.
	/// </summary>
	public class frmBSSingle : Form, IBeamForm
	{
		public PABeamsetSingle Beamset;
		public event EventHandler Update;
		public event EventHandler ColorChanged;

		private BeamToolbar beamToolbar;
		private BeamStyle beamStyle;
		private ZennoRia.Controls.ElementUsageRenderer Preview;
		private SpinSlider valTransducerStartElement;
		private SpinSlider valApertureElements;
		private SpinSlider valRefractedAngle;
		private CheckBox chkGateReflect;
		private bool _loading;
		private SpinSlider valFocusLength;
		private SpinSlider valGateStart;
		private SpinSlider valGateLength;
		private ValueLabel valDBDrop;
		private ValueLabel valUsedAperture;
		private ValueLabel valAlphaAngle;
		private ValueLabel valBeamSweep;
		private ValueLabel valNearField;
		private ValueLabel valBeamSpread;
		private ValueLabel valCatchAngle;
		private ValueLabel valCatchElements;

		public frmBSSingle()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			BeamFormLayout.SetupForm(this, "$2169 Single Beam Configuration", 409);

			beamToolbar = new BeamToolbar();
			beamToolbar.Name = "beamToolbar";
			beamToolbar.GripStyle = ToolStripGripStyle.Hidden;
			beamToolbar.Changed += new EventHandler(beamToolbar_Changed);

			valTransducerStartElement = BeamFormLayout.AddSlider(this, "valTransducerStartElement", "$1076 Start Element", 34, 1, 255, "0", UnitModes.Scalar, "");
			valApertureElements = BeamFormLayout.AddSlider(this, "valApertureElements", "$1077 Aperture Elements", 55, 1, 255, "0", UnitModes.Scalar, "");
			valRefractedAngle = BeamFormLayout.AddSlider(this, "valRefractedAngle", "$1079 Refracted Angle", 76, -89, 89, "0.0", UnitModes.Angle, "°");
			valFocusLength = BeamFormLayout.AddSlider(this, "valFocusLength", "$1588 Focus Length", 97, 0, 200, "0.0", UnitModes.Length, "mm");
			valGateStart = BeamFormLayout.AddSlider(this, "valGateStart", "$1589 Gate Start", 118, 0, 200, "0.0", UnitModes.Length, "mm");
			valGateLength = BeamFormLayout.AddSlider(this, "valGateLength", "$1590 Gate Length", 139, 0, 200, "0.0", UnitModes.Length, "mm");
			valFocusLength.OverrideMax = valGateStart.OverrideMax = valGateLength.OverrideMax = true;
			foreach (SpinSlider slider in new SpinSlider[] { valTransducerStartElement, valApertureElements, valRefractedAngle })
				slider.Validate += new SpinSlider.ChangeVaidationHandler(ValidateParameters);
			foreach (SpinSlider slider in new SpinSlider[] { valTransducerStartElement, valApertureElements, valRefractedAngle, valFocusLength, valGateStart, valGateLength })
				slider.Changed += new EventHandler(UpdateDrawing);

			chkGateReflect = new CheckBox();
			chkGateReflect.Name = "chkGateReflect";
			chkGateReflect.Text = "$2170 Gate follows the reflected beam";
			chkGateReflect.Location = new System.Drawing.Point(112, 157);
			chkGateReflect.Size = new System.Drawing.Size(276, 18);
			chkGateReflect.CheckedChanged += new EventHandler(UpdateDrawing);
			Controls.Add(chkGateReflect);

			valDBDrop = BeamFormLayout.AddReadout(this, "valDBDrop", "$1264 DBDrop", 0, 181, "0", UnitModes.Decibel, "dB");
			BeamFormLayout.DBDropMenu(valDBDrop, UpdateDrawing);
			valUsedAperture = BeamFormLayout.AddReadout(this, "valUsedAperture", "$1080 Used Aperture", 1, 181, "0.0", UnitModes.Length, "mm");
			valAlphaAngle = BeamFormLayout.AddReadout(this, "valAlphaAngle", "$1081 Alpha Angle", 0, 202, "0.0", UnitModes.Angle, "°");
			valBeamSweep = BeamFormLayout.AddReadout(this, "valBeamSweep", "$1082 Beam Sweep", 1, 202, "0.0", UnitModes.Angle, "°");
			valNearField = BeamFormLayout.AddReadout(this, "valNearField", "$2171 Near Field", 0, 223, "0.0", UnitModes.Length, "mm");
			valBeamSpread = BeamFormLayout.AddReadout(this, "valBeamSpread", "$1212 Beam Spread", 1, 223, "0.0", UnitModes.Angle, "°");
			valCatchAngle = BeamFormLayout.AddReadout(this, "valCatchAngle", "$2172 Catch Angle", 0, 244, "0.0", UnitModes.Angle, "°");
			valCatchElements = BeamFormLayout.AddReadout(this, "valCatchElements", "$2173 Catch Elements", 1, 244, "0", UnitModes.Scalar, "");

			Preview = new ZennoRia.Controls.ElementUsageRenderer();
			Preview.Name = "Preview";
			Preview.Dock = DockStyle.Bottom;
			Preview.RenderMode = ZennoRia.Controls.ElementUsageRenderer.ElementUsageRenderModes.Usage;
			Preview.Size = new System.Drawing.Size(400, 80);

			beamStyle = new BeamStyle();
			beamStyle.Name = "beamStyle";
			beamStyle.ColorFrom = BeamFormLayout.FormColor;
			beamStyle.ColorTo = System.Drawing.Color.FromArgb(197, 197, 197);
			beamStyle.Dock = DockStyle.Bottom;
			beamStyle.Plastic = false;
			beamStyle.ShowSeperator = false;
			beamStyle.Size = new System.Drawing.Size(400, 27);
			beamStyle.Changed += new EventHandler(beamStyle_Changed);

			Controls.Add(Preview);
			Controls.Add(beamStyle);
			Controls.Add(beamToolbar);
			FormClosing += new FormClosingEventHandler(frmBSSingle_FormClosing);
			Load += new EventHandler(frmBSSingle_Load);
			ResumeLayout(false);
		}

		private void frmBSSingle_Load(object sender, EventArgs e)
		{
			StaticLocalization.LocalizeControls(this);
			UpdateParameterBound();
			beamToolbar_Changed(null, null);
		}

		#region IBeamForm

		public void UpdateParameterBound()
		{
			Beamset.FitToTransducer();
			int elements = Beamset.Probe.Transducer.TotalElements;
			valTransducerStartElement.Max = elements;
			valApertureElements.Max = Math.Min(elements, Program.DrawingInfo.InstrumentLawChannels);
			// A conventional probe's aperture is its crystal and its angle is set by the wedge.
			bool conventional = Beamset.Probe is ZennoRia.UTObjects.Traditional.UTProbe;
			valTransducerStartElement.Visible = !conventional;
			valApertureElements.Visible = !conventional;
			valRefractedAngle.Enabled = !conventional;
			if (Beamset.Probe.WedgeMode == ProbeWedgeModes.Immersion)
				valRefractedAngle.Text = StaticLocalization.GetLocalizedString("$1981 Alpha Angle");
			else
				valRefractedAngle.Text = StaticLocalization.GetLocalizedString("$1079 Refracted Angle");
			UpdateReadoutFields();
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

		#endregion

		public void UpdateReadoutFields()
		{
			valUsedAperture.Value = Beamset.UsedAperture;
			valRefractedAngle.Value = Beamset.RefractedAngle;
			valAlphaAngle.Value = Beamset.AlphaAngle;
			valBeamSweep.Value = Beamset.BeamSweep;
			valNearField.Value = Beamset.NearField;
			valBeamSpread.Value = Beamset.BeamSpreadPiece;
			valCatchAngle.Value = Beamset.Receiving ? Beamset.CatchAngle : 0;
			valCatchElements.Value = Beamset.Receiving ? Beamset.CatchElements : 0;
			Preview.TxElements = Beamset.TxElementUsage;
			Preview.RxElements = Beamset.RxElementUsage;
		}

		private void UpdateDrawing(object sender, EventArgs e)
		{
			// The gate check box reports changes made by CopyBeamsetToSliders too.
			if (_loading) return;
			try
			{
				CopySlidersToBeamset(Beamset);
				if (ColorChanged != null) ColorChanged(this, e);
				if (Update != null) Update(this, e);
				UpdateReadoutFields();
			}
			catch { }
		}

		private void beamToolbar_Changed(object sender, EventArgs e)
		{
			valFocusLength.Enabled = beamToolbar.FocusType != FocusTypes.None;
			UpdateDrawing(sender, e);
		}

		private void beamStyle_Changed(object sender, EventArgs e)
		{
			beamStyle.CopyParametersToBeamset(Beamset);
			if (ColorChanged != null) ColorChanged(this, null);
			UpdateDrawing(sender, e);
		}

		/// <summary>Tries the new values on a copy; a change that does not fit the transducer is refused.</summary>
		private void ValidateParameters(object sender, SpinSlider.ValidationEventArgs args)
		{
			PABeamsetSingle test = new PABeamsetSingle(Beamset.Piece, Beamset.Probe);
			test.Copy(Beamset);
			CopySlidersToBeamset(test);
			args.Cancel = !(test.IsValid() && test.ValidateElements(false));
		}

		private void frmBSSingle_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!Disposing) Program.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", Beamset.Label));
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				Program.MainForm.Focus();
			}
		}

		public void CopyBeamsetToSliders()
		{
			_loading = true;
			valTransducerStartElement.Value = Beamset.StartElement;
			valApertureElements.Value = Beamset.ApertureElements;
			valRefractedAngle.Value = Beamset.RefractedAngle;
			chkGateReflect.Checked = Beamset.GateReflect;
			valFocusLength.Value = Beamset.FocusLength;
			valGateStart.Value = Beamset.GateStart;
			valGateLength.Value = Beamset.GateLength;
			valDBDrop.Value = Beamset.DBDrop;
			beamToolbar.CopyBeamsetToParameters(Beamset);
			beamStyle.CopyBeamsetToParameters(Beamset);
			_loading = false;
		}

		private void CopySlidersToBeamset(PABeamsetSingle Target)
		{
			// A conventional probe keeps its crystal and the angle of its wedge.
			if (!(Beamset.Probe is ZennoRia.UTObjects.Traditional.UTProbe))
			{
				Target.StartElement = valTransducerStartElement.ValueInt;
				Target.ApertureElements = valApertureElements.ValueInt;
				Target.RefractedAngle = valRefractedAngle.Value;
			}
			Target.GateReflect = chkGateReflect.Checked;
			Target.FocusLength = valFocusLength.Value;
			Target.GateStart = valGateStart.Value;
			Target.GateLength = valGateLength.Value;
			Target.DBDrop = (int)valDBDrop.Value;
			beamToolbar.CopyParametersToBeamset(Target);
		}
	}
}
