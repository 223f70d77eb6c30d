using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using ZennoRia.Properties;

namespace ZennoRia.PA
{
	/// <summary>
	/// Linear (electronic) scan: NumBeams beams of ApertureElements elements each, every beam
	/// shifted ElementStep elements along the probe, all at the same RefractedAngle. Element numbers
	/// are 1-based.
	/// </summary>
	public class PABeamsetLinear : PABeamset
	{
		public float RefractedAngle = 60;
		public int ElementStep = 1;

		private double _nearFieldMin;
		private double _nearFieldMax;
		private BeamTree[] _beamTrees;
		private Color[] _beamColors;
		private Color[] _colorArray;

		public PABeamsetLinear()
		{
		}

		public PABeamsetLinear(Piece thePiece, PAProbe theProbe) : base(thePiece, theProbe)
		{
			ApertureElements = 16;
			NumBeams = 16;
			RenderStyle = BeamRenderStyle.Coverage;
		}

		public override Bitmap Glyph
		{
			get { return Resources.beamLinearSpread; }
		}

		#region Calculated values

		/// <summary>The angle of every beam at the transducer face.</summary>
		public float AlphaAngle
		{
			get { return base.AlphaAngle(RefractedAngle); }
		}

		/// <summary>Steering of the beams against the transducer's mounting angle; 0 when they fire square to it.</summary>
		public float BeamSweep
		{
			get { return AlphaAngle - Probe.TransducerAngle; }
		}

		/// <summary>Last element the last beam fires, e.g. start 1, 16 beams, step 1, aperture 16 gives 31.</summary>
		public override int LastElementUsed
		{
			get { return (int)(StartElement + (NumBeams - 1) * ElementStep + ApertureElements - 1); }
		}

		/// <summary>Centre of the first aperture in element units, e.g. start 1, aperture 16 gives 8.5.</summary>
		public float FirstBeamCenter
		{
			get { return StartElement + (ApertureElements - 1) / 2.0f; }
		}

		public float LastBeamCenter
		{
			get { return FirstBeamCenter + (NumBeams - 1) * ElementStep; }
		}

		public float NearFieldMin
		{
			get { return (float)_nearFieldMin; }
		}

		public float NearFieldMax
		{
			get { return (float)_nearFieldMax; }
		}

		public override bool[] TxElementUsage
		{
			get
			{
				int totalElements = Probe.Transducer.TotalElements;
				bool[] elements = new bool[totalElements];
				for (int beam = 0; beam < NumBeams; beam++)
				{
					for (int element = 0; element < ApertureElements; element++)
					{
						int index = (int)(StartElement - 1 + beam * ElementStep + element);
						if (index >= 0 && index < totalElements) elements[index] = true;
					}
				}
				return elements;
			}
		}

		#endregion

		/// <summary>False when the last beam runs off the end of the transducer.</summary>
		public override bool IsValid()
		{
			return LastElementUsed <= Probe.Transducer.TotalElements;
		}

		/// <summary>
		/// Drops beams, then aperture elements, never below 2 of either, until the scan fits the
		/// transducer.
		/// </summary>
		public override void FitToTransducer()
		{
			int totalElements = Probe.Transducer.TotalElements;
			while (LastElementUsed > totalElements && NumBeams > 2) NumBeams--;
			while (LastElementUsed > totalElements && ApertureElements > 2) ApertureElements--;
		}

		#region Rendering

		public override void RenderToLayer(esgLayer Layer)
		{
			esgLayer tempLayer = new esgLayer("");
			_lineFocusReference = Probe.ConstructFocusReferenceLine(FocusType, FocusLength);
			Program.srvRayTrace._strExcludeGeometryTag = IgnoreWeld ? "WeldBevel" : "";

			_beamTrees = new BeamTree[NumBeams];
			_beamColors = ColorSpectrum.BlendColors(BeamColorStart, BeamColorEnd, NumBeams);
			_colorArray = Program.Options.GetColorArray();
			_nearFieldMax = double.MinValue;
			_nearFieldMin = double.MaxValue;
			Parallel.For(0, NumBeams, GenerateBeam);
			OnCalculatedValuesChanged();

			if (!DisplayOnDrawing && !Program.IgnoreRenderVisibility) return;

			// The spread is drawn outside the first and the last beam of the scan.
			if (ShowBeamSpread)
			{
				BeamTree first = CalculateBeam(FirstBeamCenter, NumSkips, RefractedAngle);
				BeamTree last = CalculateBeam(LastBeamCenter, NumSkips, RefractedAngle);
				if (first != null && last != null)
				{
					float spread = BeamSpreadPiece(RefractedAngle);
					// On a reversed transducer the first element lies at the far end of the array.
					BeamTree back = Probe.Transducer.TransducerReversed ? last : first;
					BeamTree front = Probe.Transducer.TransducerReversed ? first : last;
					BeamTree edgeBack = Program.srvBeam.BeamSpreadOffset(ref back, -BeamSpreadProbe * Probe.Flip, -spread * Probe.Flip);
					BeamTree edgeFront = Program.srvBeam.BeamSpreadOffset(ref front, BeamSpreadProbe * Probe.Flip, spread * Probe.Flip);
					if (edgeBack != null && edgeFront != null)
					{
						tempLayer.Add(edgeBack);
						tempLayer.Add(edgeFront);
						Program.srvBeam.FillBeamBoundary(Layer, edgeBack, edgeFront, (int)(55f * (BufferLevel / 100.0f)));
					}
				}
			}

			// Coverage shades the band between neighbouring beams.
			if (RenderStyle == BeamRenderStyle.Coverage)
			{
				esgPolyline previous = null;
				foreach (BeamTree tree in _beamTrees)
				{
					if (tree == null) continue;
					esgPolyline path = tree.GetBeamPath();
					if (previous != null && previous.Points.Count >= path.Points.Count)
						AddCoverageBufferToLayer(tempLayer, previous, path);
					else if (previous != null)
						AddCoverageBufferToLayer(tempLayer, path, previous);
					previous = path;
				}
				foreach (esgGraphic band in tempLayer)
					if (band._Name == "Coverage") band.FillStyle = new SolidBrush(FillColor);
			}

			_beams = new List<PABeam>();
			for (int i = 0; i < NumBeams; i++)
			{
				if (_beamTrees[i] == null) continue;
				tempLayer.Add(_beamTrees[i]);
				PABeam beam = new PABeam();
				beam.StartElement = (int)(StartElement + i * ElementStep);
				beam.ApertureElements = ApertureElements;
				beam.RefractedAngle = RefractedAngle;
				_beams.Add(beam);
			}
			tempLayer.CopyGraphicsToLayer(Layer);
		}

		/// <summary>
		/// Traces beam number index on a Parallel.For worker; each call writes its own slot only.
		/// </summary>
		private void GenerateBeam(int index)
		{
			_beamTrees[index] = CalculateBeamParallel(FirstBeamCenter + index * ElementStep, NumSkips, RefractedAngle);
			if (_beamTrees[index] == null) return;
			_beamTrees[index].Color = _beamColors[index];
			bool hasWedge = Probe.HasWedge;
			if (RenderStyle == BeamRenderStyle.ColorList) _beamTrees[index].EnableColorList(_colorArray);

			double nearField = NearFieldCorrected(_beamTrees[index].FirstBeam().Length);
			lock (_beamTrees)
			{
				if (nearField > _nearFieldMax) _nearFieldMax = nearField;
				if (nearField < _nearFieldMin) _nearFieldMin = nearField;
			}
			if (ShowNearField) _beamTrees[index].EnableNearField(nearField, Program.Options.NearFieldColor);
			if (GateShow) _beamTrees[index].EnableGateMarker(GateStart, GateLength, hasWedge, Program.Options.GateColor);
			if (FocusType != Focus.FocusTypes.None)
				_beamTrees[index].EnableFocusMarker((FocusMarker)FocusType, FocusLength, _lineFocusReference, hasWedge, Program.Options.FocalPointColor);
		}

		#endregion

		#region Storage

		public override XmlElement BuildXMLNode(XmlDocument doc)
		{
			XmlElement node = BuildXMLBaseNode(doc);
			sytarexXML.AddAttribute(node, "BeamsetType", "utBeamsetLinear");
			sytarexXML.AddAttribute(node, "RefractedAngle", RefractedAngle);
			sytarexXML.AddAttribute(node, "ElementStep", ElementStep);
			return node;
		}

		public override void ParseXMLNode(XmlElement node)
		{
			// A node of another beamset type leaves this one as it is.
			if (string.Compare(sytarexXML.GetAttribute(node, "BeamsetType"), "utBeamsetLinear") != 0) return;
			ParseXMLBaseNode(node);
			RefractedAngle = sytarexXML.GetAttributeFloat(node, "RefractedAngle", RefractedAngle);
			ElementStep = sytarexXML.GetAttributeInt(node, "ElementStep", 1);
		}

		public override PABeamset Clone()
		{
			PABeamsetLinear newBeamset = new PABeamsetLinear(Piece, Probe);
			newBeamset.Copy(this);
			newBeamset.RefractedAngle = RefractedAngle;
			newBeamset.ElementStep = ElementStep;
			return newBeamset;
		}

		public override string BuildVRML()
		{
			if (!DisplayOnDrawing) return "";
			esgLayer layer = new esgLayer("");
			RenderToLayer(layer);
			layer.LabelGraphics("Linear Beamset");
			return VRML.ExtrudeLayer(layer, 1, false);
		}

		#endregion
	}
}
