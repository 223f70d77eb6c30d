using System;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a single beam: the aperture (start and number of elements), the refracted
	/// angle, focus, gate and DB drop, with the alpha angle, near field, beam spread and catch the
	/// beam last calculated. For a conventional probe the aperture is its crystal and the angle
	/// follows its wedge, so those are shown but not edited.
	/// </summary>
	public class frmBSSingle : BeamsetForm<PABeamsetSingle>
	{
		private SpinSlider valRefractedAngle;
		private CheckBox chkGateReflect;
		private bool _loading;
		private ValueLabel valAlphaAngle;
		private ValueLabel valBeamSweep;
		private ValueLabel valNearField;
		private ValueLabel valBeamSpread;
		private ValueLabel valCatchAngle;
		private ValueLabel valCatchElements;

		public frmBSSingle() : base("$2169 Single Beam Configuration", 409)
		{
			valRefractedAngle = AddSlider("valRefractedAngle", "$1079 Refracted Angle", -89, 89, "0.0", UnitModes.Angle, "°", true);
			AddFocusAndGate();

			chkGateReflect = new CheckBox();
			chkGateReflect.Name = "chkGateReflect";
			chkGateReflect.Text = "$2170 Gate follows the reflected beam";
			chkGateReflect.Location = new System.Drawing.Point(112, NextRow() - 3);
			chkGateReflect.Size = new System.Drawing.Size(276, 18);
			chkGateReflect.CheckedChanged += new EventHandler(UpdateDrawing);
			Controls.Add(chkGateReflect);

			AddDBDropAndAperture();
			valAlphaAngle = AddReadout("valAlphaAngle", "$1081 Alpha Angle", "0.0", UnitModes.Angle, "°");
			valBeamSweep = AddReadout("valBeamSweep", "$1082 Beam Sweep", "0.0", UnitModes.Angle, "°");
			valNearField = AddReadout("valNearField", "$2171 Near Field", "0.0", UnitModes.Length, "mm");
			valBeamSpread = AddReadout("valBeamSpread", "$1212 Beam Spread", "0.0", UnitModes.Angle, "°");
			valCatchAngle = AddReadout("valCatchAngle", "$2172 Catch Angle", "0.0", UnitModes.Angle, "°");
			valCatchElements = AddReadout("valCatchElements", "$2173 Catch Elements", "0", UnitModes.Scalar, "");
			EndLayout();
		}

		public override void UpdateParameterBound()
		{
			// A conventional probe's aperture is its crystal and its angle is set by the wedge.
			bool conventional = Beamset.Probe is ZennoRia.UTObjects.Traditional.UTProbe;
			valTransducerStartElement.Visible = !conventional;
			valApertureElements.Visible = !conventional;
			valRefractedAngle.Enabled = !conventional;
			if (Beamset.Probe.WedgeMode == ProbeWedgeModes.Immersion)
				valRefractedAngle.Text = StaticLocalization.GetLocalizedString("$1981 Alpha Angle");
			else
				valRefractedAngle.Text = StaticLocalization.GetLocalizedString("$1079 Refracted Angle");
			base.UpdateParameterBound();
		}

		public override void UpdateReadoutFields()
		{
			valRefractedAngle.Value = Beamset.RefractedAngle;
			valAlphaAngle.Value = Beamset.AlphaAngle;
			valBeamSweep.Value = Beamset.BeamSweep;
			valNearField.Value = Beamset.NearField;
			valBeamSpread.Value = Beamset.BeamSpreadPiece;
			valCatchAngle.Value = Beamset.Receiving ? Beamset.CatchAngle : 0;
			valCatchElements.Value = Beamset.Receiving ? Beamset.CatchElements : 0;
			base.UpdateReadoutFields();
		}

		protected override void UpdateDrawing(object sender, EventArgs e)
		{
			// The gate check box reports changes made by CopyBeamsetToSliders too.
			if (!_loading) base.UpdateDrawing(sender, e);
		}

		protected override PABeamsetSingle NewTestBeamset()
		{
			PABeamsetSingle test = new PABeamsetSingle(Beamset.Piece, Beamset.Probe);
			test.Copy(Beamset);
			return test;
		}

		public override void CopyBeamsetToSliders()
		{
			_loading = true;
			valRefractedAngle.Value = Beamset.RefractedAngle;
			chkGateReflect.Checked = Beamset.GateReflect;
			base.CopyBeamsetToSliders();
			_loading = false;
		}

		protected override void CopySlidersToBeamset(PABeamsetSingle Target)
		{
			// A conventional probe keeps its crystal and the angle of its wedge.
			if (!(Beamset.Probe is ZennoRia.UTObjects.Traditional.UTProbe))
			{
				Target.StartElement = valTransducerStartElement.ValueInt;
				Target.ApertureElements = valApertureElements.ValueInt;
				Target.RefractedAngle = valRefractedAngle.Value;
			}
			Target.GateReflect = chkGateReflect.Checked;
			base.CopySlidersToBeamset(Target);
		}
	}
}
