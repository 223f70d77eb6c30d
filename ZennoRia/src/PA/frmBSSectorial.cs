/*
 * The sectorial beamset's parameter form, built on BeamsetForm's row layout. Its own sliders take
 * the rows after the aperture sliders, then focus and gate. Its readouts pair into left and right
 * columns after DB drop and used aperture: near field min and max, spread at start and end, and
 * the angle step alone on the left. Validated sliders are tried on a fresh beamset from
 * NewTestBeamset.
 */
using SYTAREX.UI;
using SYTAREX.UI.Graphite;

namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a sectorial beamset: the aperture (start and number of elements), the
	/// number of beams and the angle range, focus, gate and DB drop, with the near field and beam
	/// spread the beamset last calculated.
	/// </summary>
	public class frmBSSectorial : BeamsetForm<PABeamsetSectorial>
	{
		private SpinSlider valNumBeams;
		private SpinSlider valAngleMin;
		private SpinSlider valAngleMax;
		private ValueLabel valBeamStep;
		private ValueLabel valNearFieldMin;
		private ValueLabel valNearFieldMax;
		private ValueLabel valBeamSpreadMin;
		private ValueLabel valBeamSpreadMax;

		/// <summary>
		/// 388 is the form height passed to BeamFormLayout.SetupForm.
		/// </summary>
		public frmBSSectorial() : base("$2162 Sectorial Beamset Configuration", 388)
		{
			beamToolbar.ShowBeamCatch = false;
			beamToolbar.ShowWeldRefAngle = false;
			// At least 2 beams are required.
			valNumBeams = AddSlider("valNumBeams", "$1078 Number of Beams", 2, 255, "0", UnitModes.Scalar, "", true);
			valAngleMin = AddSlider("valAngleMin", "$2163 Start Angle", -89, 89, "0.0", UnitModes.Angle, "°", true);
			valAngleMax = AddSlider("valAngleMax", "$2164 End Angle", -89, 89, "0.0", UnitModes.Angle, "°", true);
			AddFocusAndGate();
			AddDBDropAndAperture();
			valNearFieldMin = AddReadout("valNearFieldMin", "$1343 Min Near Field", "0.0", UnitModes.Length, "mm");
			valNearFieldMax = AddReadout("valNearFieldMax", "$1344 Max Near Field", "0.0", UnitModes.Length, "mm");
			valBeamSpreadMin = AddReadout("valBeamSpreadMin", "$2165 Spread at Start", "0.0", UnitModes.Angle, "°");
			valBeamSpreadMax = AddReadout("valBeamSpreadMax", "$2166 Spread at End", "0.0", UnitModes.Angle, "°");
			valBeamStep = AddReadout("valBeamStep", "$2167 Angle Step", "0.00", UnitModes.Angle, "°");
			EndLayout();
		}

		public override void UpdateParameterBound()
		{
			// The beam limit is reset to 255 before the base class fits the beamset and bounds the
			// aperture sliders.
			valNumBeams.Max = 255;
			base.UpdateParameterBound();
		}

		public override void UpdateReadoutFields()
		{
			// These are the values from the beamset's last calculation; the base class then fills
			// used aperture and element usage.
			valNearFieldMin.Value = Beamset.NearFieldMin;
			valNearFieldMax.Value = Beamset.NearFieldMax;
			valBeamSpreadMin.Value = Beamset.BeamSpreadPieceMin;
			valBeamSpreadMax.Value = Beamset.BeamSpreadPieceMax;
			valBeamStep.Value = Beamset.BeamDeviation;
			base.UpdateReadoutFields();
		}

		protected override PABeamsetSectorial NewTestBeamset()
		{
			// The test beamset is not copied from Beamset, so anything the sliders do not set
			// keeps its constructor default.
			return new PABeamsetSectorial(Beamset.Piece, Beamset.Probe);
		}

		public override void CopyBeamsetToSliders()
		{
			// The form's own sliders are set first; the base class then copies aperture, focus,
			// gate, DB drop, toolbar and style.
			valNumBeams.Value = Beamset.NumBeams;
			valAngleMin.Value = Beamset.AngleMin;
			valAngleMax.Value = Beamset.AngleMax;
			base.CopyBeamsetToSliders();
		}

		protected override void CopySlidersToBeamset(PABeamsetSectorial Target)
		{
			// Aperture and beam count are whole numbers, so the integer values are read.
			Target.StartElement = valTransducerStartElement.ValueInt;
			Target.ApertureElements = valApertureElements.ValueInt;
			Target.NumBeams = valNumBeams.ValueInt;
			Target.AngleMin = valAngleMin.Value;
			Target.AngleMax = valAngleMax.Value;
			base.CopySlidersToBeamset(Target);
		}
	}
}
