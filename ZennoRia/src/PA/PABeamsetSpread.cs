using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using SYTAREX.Services;
using System.Xml;
using MiraRa;
using ZennoRia.Properties;

namespace ZennoRia.PA
{
	/// <summary>
	/// A linear-spread beamset: NumBeams beams of ApertureElements elements each, every beam
	/// shifted ElementStep elements along the probe, with angles stepped evenly from AngleMin to
	/// AngleMax.
	/// </summary>
	public class PABeamsetSpread : PABeamset
	{
		#region Constructors
		public PABeamsetSpread() { }

		public PABeamsetSpread(Piece thePiece, PAProbe theProbe) : base(thePiece, theProbe)
		{
			ApertureElements = 8;
			NumBeams = 1;
		}
		#endregion

		#region Properties
		public override Bitmap Glyph
		{
			get { return Resources.beamLinearSpread; }
		}

		// PA Specific Properties
		// Angle range (Degrees)
		public float AngleMax = 60.0f;
		public float AngleMin = 60.0f;
		// Element step between beams
		public int ElementStep = 1;
		#endregion

		#region Methods
		// Is the beamset valid?
		public override bool IsValid()
		{
			// This checks to see if the beamset goes off the end of the transducer
			return (!(LastElementUsed > Probe.Transducer.TotalElements));
		}

		// Attemps to fit the beamset into the transducer as best as possible
		public override void FitToTransducer()
		{
			var totalElements = Probe.Transducer.TotalElements;

			// Check the last element used
			// on if off the end, shink the beam count by one
			if (LastElementUsed > totalElements)
			{
				// Beams are dropped first and aperture second, and neither goes below 2; if it
				// still overruns after both loops, the settings are left as they are.
				while (NumBeams > 2)
				{
					NumBeams--;
					// If it fits now, get out
					if (LastElementUsed <= totalElements) return;
				}

				// If we cant shink any more, try changing the aperture
				while (ApertureElements > 2)
				{
					ApertureElements--;
					// If it fits now, get out
					if (LastElementUsed <= totalElements) return;
				}

				// Out of tricks...
			}
		}

		// End of the last beam
		public override int LastElementUsed
		{
			// One-based index of the last element the final beam fires. Example: start 1, 4 beams,
			// step 2, aperture 8 gives 1 + 3*2 + 8 - 1 = 14.
			get { return (int)(StartElement + (NumBeams - 1) * ElementStep + ApertureElements - 1); }
		}

		// Calculated Values
		public float FirstBeamCenter
		{
			// Centre of the first aperture in element units, half-way across it. Example: start 1,
			// aperture 8 gives 4.5.
			get { return StartElement + (ApertureElements - 1) / 2.0f; }
		}

		public float LasttBeamCenter
		{
			get { return StartElement + (NumBeams - 1) * ElementStep + (ApertureElements - 1) / 2.0f; }
		}

		public float BeamDeviation
		{
			// Angle step between neighbouring beams; a single beam gets 0 so there is no divide by
			// zero. Example: 40 to 60 degrees over 5 beams gives 5 degrees.
			get { return NumBeams > 1 ? (AngleMax - AngleMin) / (NumBeams - 1) : 0f; }
		}

		public float NearFieldMin
		{
			get { return (float)_nearFieldMin; }
		}

		public float NearFieldMax
		{
			get { return (float)_nearFieldMax; }
		}

		public float NearFieldMinIN
		{
			// Near field is held in millimetres; 25.4 converts it to inches.
			get { return NearFieldMin / 25.4f; }
		}

		public float NearFieldMaxIN
		{
			get { return NearFieldMax / 25.4f; }
		}

		private double _nearFieldMin;
		private double _nearFieldMax;
		private BeamTree[] _beamTrees;
		private Color[] _beamColors;
		private Color[] _colorArray;
		private esgLayer _tempLayer;

		// Beam spread at Specified angles
		public float BeamSpreadPieceMin
		{
			get { return BeamSpreadPiece(AngleMin); }
		}

		public float BeamSpreadPieceMax
		{
			get { return BeamSpreadPiece(AngleMax); }
		}

		// Returns an array of the used TX element
		public override bool[] TxElementUsage
		{
			get
			{
				var totalElements = Probe.Transducer.TotalElements;
				var elements = new bool[totalElements];
				for (var beam = 0; beam < NumBeams; beam++)
				{
					for (var element = 0; element < ApertureElements; element++)
					{
						// StartElement is one-based, hence the -1. This throws if any beam runs
						// past TotalElements, so FitToTransducer or IsValid should pass first.
						elements[(int)(StartElement - 1 + beam * ElementStep + element)] = true;
					}
				}
				return elements;
			}
		}
		#endregion

		# region Rendering
		public override void RenderToLayer(esgLayer Layer)
		{
			var tempLayer = new esgLayer("");

			// Render the focus markers as well
			_lineFocusReference = Probe.ConstructFocusReferenceLine(FocusType, FocusLength);

			// Remember to clear this tag
			Program.srvRayTrace._strExcludeGeometryTag = (IgnoreWeld) ? "WeldBevel" : "";

			// Produce the RayTrace Tree for each beam
			_beamTrees = new BeamTree[NumBeams];
			_beamColors = ColorSpectrum.BlendColors(BeamColorStart, BeamColorEnd, NumBeams);
			_colorArray = Program.Options.GetColorArray();
			_tempLayer = tempLayer;
			// Seeded inverted so the first traced beam sets both limits.
			_nearFieldMax = double.MinValue;
			_nearFieldMin = double.MaxValue;
			// Beams are traced concurrently, so every shared field GenerateBeam reads must be set
			// before this call.
			Parallel.For(0, NumBeams, GenerateBeam);

			OnCalculatedValuesChanged();

			// Only render these on instsruction
			if (!DisplayOnDrawing && !Program.IgnoreRenderVisibility) return;

			// min and max to use for the beam spread calc
			BeamTree minBeam, maxBeam;
			// On a reversed transducer the first element carries the largest angle, so the beams
			// that bound the spread swap ends.
			if (!Probe.Transducer.TransducerReversed)
			{
				//Normal
				minBeam = CalculateBeam(FirstBeamCenter, NumSkips, AngleMin);
				maxBeam = CalculateBeam(LasttBeamCenter, NumSkips, AngleMax);
			}
			else
			{
				// Reversed
				minBeam = CalculateBeam(LasttBeamCenter, NumSkips, AngleMin);
				maxBeam = CalculateBeam(FirstBeamCenter, NumSkips, AngleMax);
			}

			// Calculate the Spread beam
			if (ShowBeamSpread && minBeam != null && maxBeam != null)
			{
				// Caclulate beam spreads
				float spreadMin = BeamSpreadPiece(AngleMin);
				float spreadMax = BeamSpreadPiece(AngleMax);

				BeamTree spreadTreeMin;
				BeamTree spreadTreeMax;
				if (Probe.Transducer.TransducerReversed)
				{
					// Use secondary control on max
					spreadTreeMin = Program.srvBeam.BeamSpreadOffset(ref maxBeam, BeamSpreadProbe * Probe.Flip, spreadMin * Probe.Flip);
					// Offsets are mirrored by sign and Probe.Flip so each spread edge lies outside
					// the beam fan.
					spreadTreeMax = Program.srvBeam.BeamSpreadOffset(ref minBeam, -BeamSpreadProbe * Probe.Flip, -spreadMax * Probe.Flip);
				}
				else
				{
					// Use secondary control on min
					spreadTreeMin = Program.srvBeam.BeamSpreadOffset(ref minBeam, -BeamSpreadProbe * Probe.Flip, -spreadMin * Probe.Flip);
					spreadTreeMax = Program.srvBeam.BeamSpreadOffset(ref maxBeam, BeamSpreadProbe * Probe.Flip, spreadMax * Probe.Flip);
				}

				tempLayer.Add(spreadTreeMin);
				tempLayer.Add(spreadTreeMax);

				// Fill the beam region (left over)
				var color = (int)(BufferLevel / 100.0f * 55);
				Program.srvBeam.FillBeamBoundary(Layer, spreadTreeMin, spreadTreeMax, color);
			}

			// go through the trees and add them to the graphics list
			_beams = new List<PABeam>();
			for (var i = 0; i < NumBeams; i++)
			{
				// Beams the trace could not produce are skipped, so _beams may hold fewer than
				// NumBeams entries.
				if (_beamTrees[i] == null) continue;
				_tempLayer.Add(_beamTrees[i]);
				var newBeam = new PABeam
								{
									StartElement = (int)(StartElement + i * ElementStep),
									ApertureElements = ApertureElements
								};
				if (!Probe.Transducer.TransducerReversed)
				{
					newBeam.RefractedAngle = AngleMin + BeamDeviation * i;
				}
				else
				{
					// Must match the angle GenerateBeam used for this index so each stored beam
					// agrees with its drawn tree.
					newBeam.RefractedAngle = (AngleMax - BeamDeviation * i);
				}
				_beams.Add(newBeam);
			}
			// Copy the temp layer to the main layer
			tempLayer.CopyGraphicsToLayer(Layer);
		}

		/// <summary>
		/// Runs on a Parallel.For worker. Each call writes only its own slot, and the near-field
		/// min/max updates are made under a lock.
		/// </summary>
		private void GenerateBeam(int index)
		{
			float angle;
			if (!Probe.Transducer.TransducerReversed)
			{
				angle = AngleMin + BeamDeviation * index;
			}
			else
			{
				//Reversed
				angle = (AngleMax - BeamDeviation * index);
			}
			_beamTrees[index] =
				CalculateBeamParallel(StartElement + index * ElementStep + (ApertureElements - 1) / 2.0f,
									  NumSkips, angle);

			if (_beamTrees[index] == null) return;
			_beamTrees[index].Color = _beamColors[index];
			var hasWedge = Probe.HasWedge;

			if (RenderStyle == BeamRenderStyle.ColorList)
			{
				_beamTrees[index].EnableColorList(_colorArray);
			}

			// Check to see if near field cross is on, if so then render it
			var nearFieldCorrLength = NearFieldCorrected(_beamTrees[index].FirstBeam().Length);
			lock (_beamTrees)
			{
				if (nearFieldCorrLength > _nearFieldMax) _nearFieldMax = nearFieldCorrLength;
				if (nearFieldCorrLength < _nearFieldMin) _nearFieldMin = nearFieldCorrLength;
			}
			if (ShowNearField)
			{
				_beamTrees[index].EnableNearField(nearFieldCorrLength, Program.Options.NearFieldColor);
			}

			// Check and render gate markers show them 
			if (GateShow)
			{
				// No depth correction for gates
				_beamTrees[index].EnableGateMarker(GateStart, GateLength, hasWedge, Program.Options.GateColor);
			}

			if ((FocusMarker)FocusType != FocusMarker.NoFocusMarker)
			{
				// Render the focus marker
				var markerToUse1 = (FocusMarker)FocusType;
				_beamTrees[index].EnableFocusMarker(markerToUse1, FocusLength, _lineFocusReference,
													hasWedge, Program.Options.FocalPointColor);
			}
		}

		// Produces VRML output for this beamset
		public override string BuildVRML()
		{
			// Hidden beamsets produce no VRML; RenderToLayer itself would still draw when
			// IgnoreRenderVisibility is set.
			if (!DisplayOnDrawing) return "";
			var VRMLLayer = new esgLayer("");
			RenderToLayer(VRMLLayer);
			return VRML.ExtrudeLayer(VRMLLayer, 1, false);
		}
		#endregion

		#region storage
		public override XmlElement BuildXMLNode(XmlDocument doc)
		{
			var node = BuildXMLBaseNode(doc);
			sytarexXML.AddAttribute(node, "BeamsetType", "utBeamsetSpread");
			sytarexXML.AddAttribute(node, "AngleMin", AngleMin);
			sytarexXML.AddAttribute(node, "AngleMax", AngleMax);
			sytarexXML.AddAttribute(node, "ElementStep", ElementStep);

			return node;
		}

		public override void ParseXMLNode(XmlElement node)
		{
			// Check identifier
			if (string.Compare(sytarexXML.GetAttribute(node, "BeamsetType"), "utBeamsetSpread") != 0) return;
			ParseXMLBaseNode(node);
			AngleMin = sytarexXML.GetAttributeFloat(node, "AngleMin");
			AngleMax = sytarexXML.GetAttributeFloat(node, "AngleMax");
			ElementStep = sytarexXML.GetAttributeInt(node, "ElementStep");
		}

		public override PABeamset Clone()
		{
			var newBeamset = new PABeamsetSpread(Piece, Probe);
			newBeamset.Copy(this);
			// Copy handles the base settings; the spread-only fields are copied here.
			newBeamset.AngleMin = AngleMin;
			newBeamset.AngleMax = AngleMax;
			newBeamset.ElementStep = ElementStep;
			return newBeamset;
		}
		#endregion
	}
}
