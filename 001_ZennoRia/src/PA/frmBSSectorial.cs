using System;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using ZennoRia.Controls.DropDown.Focus;

namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a sectorial beamset: the aperture (start and number of elements), the
	/// number of beams and the angle range, focus, gate and DB drop, with the near field and beam
	/// spread the beamset last calculated.
	/// </summary>
	public class frmBSSectorial : Form, IBeamForm
	{
		public PABeamsetSectorial Beamset;
		public event EventHandler Update;
		public event EventHandler ColorChanged;

		private BeamToolbar beamToolbar;
		private BeamStyle beamStyle;
		private ZennoRia.Controls.ElementUsageRenderer Preview;
		private SpinSlider valTransducerStartElement;
		private SpinSlider valApertureElements;
		private SpinSlider valNumBeams;
		private SpinSlider valAngleMin;
		private SpinSlider valAngleMax;
		private SpinSlider valFocusLength;
		private SpinSlider valGateStart;
		private SpinSlider valGateLength;
		private ValueLabel valDBDrop;
		private ValueLabel valUsedAperture;
		private ValueLabel valBeamStep;
		private ValueLabel valNearFieldMin;
		private ValueLabel valNearFieldMax;
		private ValueLabel valBeamSpreadMin;
		private ValueLabel valBeamSpreadMax;

		public frmBSSectorial()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			BeamFormLayout.SetupForm(this, "$2162 Sectorial Beamset Configuration", 388);

			beamToolbar = new BeamToolbar();
			beamToolbar.Name = "beamToolbar";
			beamToolbar.GripStyle = ToolStripGripStyle.Hidden;
			beamToolbar.ShowBeamCatch = false;
			beamToolbar.ShowWeldRefAngle = false;
			beamToolbar.Changed += new EventHandler(beamToolbar_Changed);

			valTransducerStartElement = BeamFormLayout.AddSlider(this, "valTransducerStartElement", "$1076 Start Element", 34, 1, 255, "0", UnitModes.Scalar, "");
			valApertureElements = BeamFormLayout.AddSlider(this, "valApertureElements", "$1077 Aperture Elements", 55, 1, 255, "0", UnitModes.Scalar, "");
			valNumBeams = BeamFormLayout.AddSlider(this, "valNumBeams", "$1078 Number of Beams", 76, 2, 255, "0", UnitModes.Scalar, "");
			valAngleMin = BeamFormLayout.AddSlider(this, "valAngleMin", "$2163 Start Angle", 97, -89, 89, "0.0", UnitModes.Angle, "°");
			valAngleMax = BeamFormLayout.AddSlider(this, "valAngleMax", "$2164 End Angle", 118, -89, 89, "0.0", UnitModes.Angle, "°");
			valFocusLength = BeamFormLayout.AddSlider(this, "valFocusLength", "$1588 Focus Length", 139, 0, 200, "0.0", UnitModes.Length, "mm");
			valGateStart = BeamFormLayout.AddSlider(this, "valGateStart", "$1589 Gate Start", 160, 0, 200, "0.0", UnitModes.Length, "mm");
			valGateLength = BeamFormLayout.AddSlider(this, "valGateLength", "$1590 Gate Length", 181, 0, 200, "0.0", UnitModes.Length, "mm");
			valFocusLength.OverrideMax = valGateStart.OverrideMax = valGateLength.OverrideMax = true;
			foreach (SpinSlider slider in new SpinSlider[] { valTransducerStartElement, valApertureElements, valNumBeams, valAngleMin, valAngleMax })
				slider.Validate += new SpinSlider.ChangeVaidationHandler(ValidateParameters);
			foreach (SpinSlider slider in new SpinSlider[] { valTransducerStartElement, valApertureElements, valNumBeams, valAngleMin, valAngleMax, valFocusLength, valGateStart, valGateLength })
				slider.Changed += new EventHandler(UpdateDrawing);

			valDBDrop = BeamFormLayout.AddReadout(this, "valDBDrop", "$1264 DBDrop", 0, 202, "0", UnitModes.Decibel, "dB");
			BeamFormLayout.DBDropMenu(valDBDrop, UpdateDrawing);
			valUsedAperture = BeamFormLayout.AddReadout(this, "valUsedAperture", "$1080 Used Aperture", 1, 202, "0.0", UnitModes.Length, "mm");
			valNearFieldMin = BeamFormLayout.AddReadout(this, "valNearFieldMin", "$1343 Min Near Field", 0, 223, "0.0", UnitModes.Length, "mm");
			valNearFieldMax = BeamFormLayout.AddReadout(this, "valNearFieldMax", "$1344 Max Near Field", 1, 223, "0.0", UnitModes.Length, "mm");
			valBeamSpreadMin = BeamFormLayout.AddReadout(this, "valBeamSpreadMin", "$2165 Spread at Start", 0, 244, "0.0", UnitModes.Angle, "°");
			valBeamSpreadMax = BeamFormLayout.AddReadout(this, "valBeamSpreadMax", "$2166 Spread at End", 1, 244, "0.0", UnitModes.Angle, "°");
			valBeamStep = BeamFormLayout.AddReadout(this, "valBeamStep", "$2167 Angle Step", 0, 265, "0.00", UnitModes.Angle, "°");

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
			FormClosing += new FormClosingEventHandler(frmBSSectorial_FormClosing);
			Load += new EventHandler(frmBSSectorial_Load);
			ResumeLayout(false);
		}

		private void frmBSSectorial_Load(object sender, EventArgs e)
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
			valNumBeams.Max = 255;
			valApertureElements.Max = Math.Min(elements, Program.DrawingInfo.InstrumentLawChannels);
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
			valNearFieldMin.Value = Beamset.NearFieldMin;
			valNearFieldMax.Value = Beamset.NearFieldMax;
			valBeamSpreadMin.Value = Beamset.BeamSpreadPieceMin;
			valBeamSpreadMax.Value = Beamset.BeamSpreadPieceMax;
			valBeamStep.Value = Beamset.BeamDeviation;
			Preview.TxElements = Beamset.TxElementUsage;
			Preview.RxElements = Beamset.RxElementUsage;
		}

		private void UpdateDrawing(object sender, EventArgs e)
		{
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
			PABeamsetSectorial test = new PABeamsetSectorial(Beamset.Piece, Beamset.Probe);
			CopySlidersToBeamset(test);
			args.Cancel = !(test.IsValid() && test.ValidateElements(false));
		}

		private void frmBSSectorial_FormClosing(object sender, FormClosingEventArgs e)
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
			valTransducerStartElement.Value = Beamset.StartElement;
			valApertureElements.Value = Beamset.ApertureElements;
			valNumBeams.Value = Beamset.NumBeams;
			valAngleMin.Value = Beamset.AngleMin;
			valAngleMax.Value = Beamset.AngleMax;
			valFocusLength.Value = Beamset.FocusLength;
			valGateStart.Value = Beamset.GateStart;
			valGateLength.Value = Beamset.GateLength;
			valDBDrop.Value = Beamset.DBDrop;
			beamToolbar.CopyBeamsetToParameters(Beamset);
			beamStyle.CopyBeamsetToParameters(Beamset);
		}

		private void CopySlidersToBeamset(PABeamsetSectorial Target)
		{
			Target.StartElement = valTransducerStartElement.ValueInt;
			Target.ApertureElements = valApertureElements.ValueInt;
			Target.NumBeams = valNumBeams.ValueInt;
			Target.AngleMin = valAngleMin.Value;
			Target.AngleMax = valAngleMax.Value;
			Target.FocusLength = valFocusLength.Value;
			Target.GateStart = valGateStart.Value;
			Target.GateLength = valGateLength.Value;
			Target.DBDrop = (int)valDBDrop.Value;
			beamToolbar.CopyParametersToBeamset(Target);
		}
	}
}
