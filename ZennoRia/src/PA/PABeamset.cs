/*
 * Abstract base for phased-array beamsets: it holds one beamset's aperture, focus, gate, colour
 * and display settings and derives acoustic values from its Probe's transducer and its Piece's
 * velocity. These derived values include wavelength, refracted angles, aperture sizes, beam spread
 * and near field. Piece and Probe must both be set before any derived value, beam projection or
 * XML parse runs, because those members dereference them directly. CalculateBeam configures the
 * shared Program.srvBeam service, and AddGateMarkerToBeam reads that service's last projected
 * beam, so the gate marker must follow the projection. The Parallel variants use a private UTBeam
 * and a caller-supplied polyline instead. Settings round-trip through
 * BuildXMLBaseNode/ParseXMLBaseNode and Copy, while subclasses supply rendering, validation,
 * element usage and the glyph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using MiraRa;
using ZennoRia.Controls.DropDown;
using ZennoRia.Controls;
using SYTAREX.Services;
using ZennoRia.UTObjects.Base;
using ZennoRia.Codes;
using ZennoRia.Utils;

namespace ZennoRia.PA
{
	/// <summary>
	/// PABeamset descendents represent "beamsets" as different techniques for
	/// multi-beam exposure.  Each beamset participating in a probe assembly
	/// represents a single datum for an inspection.
	/// </summary>
	public abstract class PABeamset : IVRML
	{
		#region Members
		/// <summary>
		/// Reference line that AddFocusDepthMarkerToBeam intersects with the beam for Depth and
		/// Projection focus; it must be assigned before those focus types are drawn.
		/// </summary>
		protected esgLine _lineFocusReference;

		public bool ShowBeamSpread = false;
		public bool ShowNearField = false;
		public bool ShowWeldRefAngle = false;
		public bool ShowCatch;

		public bool DisplayOnDrawing = true;

		/// <summary>
		/// Number of elements in the active aperture; UsedAperture derives the aperture width from
		/// it.
		/// </summary>
		public int ApertureElements = 16;
		private string _label = "";


		/// <summary>
		/// Persisted as StartElement but read back with GetAttributeInt, so a fractional value does
		/// not survive an XML round trip.
		/// </summary>
		public float StartElement = 1;
		public Color BeamColorStart = Color.FromArgb(255, Color.Blue);
		public Color BeamColorEnd = Color.FromArgb(255, Color.Blue);
		public Color FillColor = Color.FromArgb(50, Color.Yellow);
		public int BufferLevel = 25;
		public BeamRenderStyle RenderStyle;


		/// <summary>
		/// Backing field for the virtual NumBeams; XML parsing and Copy write it directly,
		/// bypassing any overridden setter.
		/// </summary>
		private int _intNumBeams = 4;
		public int NumSkips = 2;
		/// <summary>
		/// Selects shear or longitudinal piece velocity in PieceVelocity and is also passed to
		/// ProjectBeam.
		/// </summary>
		public PieceVelocityMode VelocityMode = PieceVelocityMode.Shear;


		public Focus.FocusTypes FocusType = Focus.FocusTypes.None;
		/// <summary>
		/// Focus distance in millimetres; for HalfPath it is measured along the beam path starting
		/// from its second point.
		/// </summary>
		public float FocusLength = 5;
		public bool GateShow = false;
		/// <summary>
		/// Gate start and length in millimetres along the beam, measured from the beam's second
		/// point.
		/// </summary>
		public float GateStart = 5;
		public float GateLength = 5;
		public int CatchElementStart;
		public int CatchElementEnd;
		public string CatchProbeID;
		/// <summary>
		/// Used for added signal level at the exit of a weld when skipping the beam off the far surface
		/// </summary>
		public int DBDrop = -6;

		public bool IgnoreWeld = true;

		private Piece _piece = null;
		private PAProbe _probe;
		#endregion

		/// <summary>
		/// Leaves Piece and Probe null; every derived property throws until both are assigned.
		/// </summary>
		public PABeamset()
		{
		}

		public PABeamset(Piece thePiece, PAProbe theProbe)
		{
			this.Piece = thePiece;
			Probe = theProbe;
		}

		#region Properties
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		public virtual Piece Piece
		{
			get { return _piece; }
			set { _piece = value; }
		}

		public virtual PAProbe Probe
		{
			get { return _probe; }
			set { _probe = value; }
		}

		/// <summary>
		/// Shear mode returns the shear velocity; any other mode returns the longitudinal velocity.
		/// </summary>
		public float PieceVelocity
		{
			get
			{
				if (VelocityMode == PieceVelocityMode.Shear)
				{
					return Piece.VelocityShear;
				}
				else
				{
					return Piece.VelocityLong;
				}
			}
		}
		#endregion

		public abstract Bitmap Glyph { get; }

		#region Informational Properties

		/// <summary>
		/// Reports the focus type name and length with two decimals, e.g. Depth with FocusLength 5
		/// gives "Depth = 5.00mm".
		/// </summary>
		public string FocusInfo
		{
			get
			{
				if (FocusType == Focus.FocusTypes.None)
				{
					return "None";
				}

				return FocusType + " = " + FocusLength.ToString("0.00") + "mm";
			}
		}
		/// <summary>
		/// Inch variant of FocusInfo with three decimals, e.g. 5 mm gives 5 / 25.4 = 0.19685, shown
		/// as 0.197.
		/// </summary>
		public string FocusInfoIN
		{
			get
			{
				if (FocusType == Focus.FocusTypes.None)
				{
					return "None";
				}
				return FocusType + " = " + FocusLengthIN.ToString("0.000") + "\"";
			}
		}

		public string GateInfo
		{
			get
			{
				if (GateShow)
				{
					return "ON : Start = " + GateStart.ToString("0.00") + "mm  Length = " + GateLength.ToString("0.00") + "mm";
				}
				else
				{
					return "OFF";
				}
			}
		}
		public string GateInfoIN
		{
			get
			{
				if (GateShow)
				{
					return "ON : Start = " + GateStartIN.ToString("0.000") + "\"  Length = " + GateLengthIN.ToString("0.000") + "\"";
				}
				else
				{
					return "OFF";
				}
			}
		}
		/// <summary>
		/// Piece velocity divided by transducer frequency, e.g. 3.24 / 5 = 0.648 in the units those
		/// values carry.
		/// </summary>
		public float Wavelength
		{
			get { return PieceVelocity / Probe.Transducer.Frequency; }
		}

		/// <summary>
		/// Uses the probe velocity rather than the piece velocity; WavelengthWedge returns this
		/// same value.
		/// </summary>
		public float WavelengthProbe
		{
			get { return Probe.Velocity / Probe.Transducer.Frequency; }
		}

		public float WavelengthWedge
		{
			get { return WavelengthProbe; }
		}

		public float BeamSpreadProbe
		{
			// Full spread angle in degrees, computed as 2 × asin(K × λ / aperture); if that ratio
			// exceeds 1, Asin yields NaN.
			get { return (float)utMath.Degrees(Math.Asin(Program.srvTableLookup.GetKFactor(DBDrop) * WavelengthProbe / UsedAperture)) * 2; }
		}

		public float BeamSpreadWedge
		{
			get { return BeamSpreadProbe; }
		}

		/// <summary>
		/// Same formula applied in the piece with the aperture multiplied by 1.75, which narrows
		/// the estimate; 57.29… converts radians to degrees.
		/// </summary>
		public float BeamSpreadPieceEstimate
		{
			get { return (float)(57.2957795130823 * 2 * Math.Asin(Program.srvTableLookup.GetKFactor(DBDrop) * Wavelength / (UsedAperture * 1.75f))); }
		}

		/// <summary>
		/// Snell's law gives the incident angle in the wedge: sin α = vProbe × sin(refracted) /
		/// vPiece. For example, 45° with 2.33 and 3.24 gives asin(0.5085) ≈ 30.56°. Immersion
		/// returns the refracted angle unchanged, and a ratio above 1 yields NaN.
		/// </summary>
		protected float AlphaAngle(float RefractedAngle)
		{
			if (Probe.WedgeMode == ProbeWedgeModes.Immersion) return RefractedAngle;
			float fltAlpha = 0f;
			fltAlpha = esgMath.Degrees((float)Math.Asin(Probe.Velocity * (float)Math.Sin(esgMath.Radians(RefractedAngle)) / PieceVelocity));
			return fltAlpha;
		}

		/// <summary>
		/// Projects the aperture by cos(refracted) / cos(α), so the piece sees a width different
		/// from the physical aperture whenever the two angles differ.
		/// </summary>
		private float EffectiveAperture(float RefractedAngle)
		{
			return (float)(UsedAperture * Math.Cos(utMath.Radians(RefractedAngle)) / Math.Cos(utMath.Radians(AlphaAngle(RefractedAngle))));
		}

		/// <summary>
		/// Beam numbers are 1-based, so beam 3 with a pitch of 0.6 starts 1.2 along the transducer
		/// baseline; fractional numbers fall between elements.
		/// </summary>
		protected esgPoint BeamOrigin(float BeamNum)
		{
			esgLine Baseline = Probe.Transducer.TransducerBaseline();

			float OriginOffset = (BeamNum - 1) * Probe.Transducer.ElementPitch;

			return Baseline.PointAlongLine(OriginOffset);
		}

		protected BeamTree CalculateBeam(float BeamNum, int Skips, float RefractedAngle)
		{
			esgPoint BeamOrigin = this.BeamOrigin(BeamNum);

			return CalculateBeam(BeamOrigin, Skips, RefractedAngle);
		}
		/// <summary>
		/// The angle is 270 + (α + BaseAngle) × Flip, e.g. 270 + 30.56 × 1 = 300.56. A NaN α
		/// returns null before the shared service is touched. Otherwise every setting of
		/// Program.srvBeam is overwritten, replacing whatever the previous projection left there.
		/// </summary>
		protected BeamTree CalculateBeam(esgPoint origin, int Skips, float RefractedAngle)
		{
			double projectionAngle = (270.0 + (AlphaAngle(RefractedAngle) + Probe.BaseAngle) * Probe.Flip);
			if (double.IsNaN(projectionAngle)) return null;

			Program.srvBeam.Origin = origin;
			Program.srvBeam.ProjectionAngle = (float)projectionAngle;
			Program.srvBeam.VelocityProbe = Probe.Velocity;
			Program.srvBeam.VelocityPiece = PieceVelocity;
			Program.srvBeam.CurrentWedge = Probe.Wedge;
			Program.srvBeam.Skips = Skips;

			return Program.srvBeam.ProjectBeam(VelocityMode);
		}

		/// <summary>
		/// Builds its own UTBeam instead of configuring Program.srvBeam, so Program.srvBeam.Beam is
		/// not updated; pair it with AddGateMarkerToBeamParallel rather than AddGateMarkerToBeam.
		/// </summary>
		protected BeamTree CalculateBeamParallel(float BeamNum, int Skips, float RefractedAngle)
		{
			double projectionAngle = (270.0 + (AlphaAngle(RefractedAngle) + Probe.BaseAngle) * Probe.Flip);
			if (double.IsNaN(projectionAngle)) return null;
			UTBeam beam = new UTBeam();
			beam.Origin = BeamOrigin(BeamNum);
			beam.ProjectionAngle = (float)projectionAngle;
			beam.VelocityProbe = Probe.Velocity;
			beam.VelocityPiece = PieceVelocity;
			beam.CurrentWedge = Probe.Wedge;
			beam.Skips = Skips;

			return beam.ProjectBeam(this.VelocityMode);
		}

		/// <summary>
		/// Like BeamSpreadProbe, but uses the piece wavelength and the angle-corrected
		/// EffectiveAperture.
		/// </summary>
		public float BeamSpreadPiece(float RefractedAngle)
		{
			float K = Program.srvTableLookup.GetKFactor(DBDrop);
			float AEffective = EffectiveAperture(RefractedAngle);
			return (float)utMath.Degrees(Math.Asin(K * Wavelength / AEffective)) * 2;
		}

		/// <summary>
		/// Works on a clone, so the caller's beam is unchanged. The first point is dropped and the
		/// first remaining segment is extended by 500 to find where the focus reference line
		/// crosses it.
		/// </summary>
		protected void AddFocusDepthMarkerToBeam(esgLayer Layer, esgPolyline Beam)
		{
			if (FocusType == Focus.FocusTypes.None) return;
			esgPoint IntersectPoint = new esgPoint();
			esgPolyline Newbeam = Beam.CloneGeometry();
			Newbeam.Points.RemoveAt(0);
			esgLine Baseline = Newbeam.FirstSegment();
			if (Baseline == null) return;

			Baseline.Extend(500, LineExtensions.At);
			Color FocusColor = Program.Options.FocalPointColor;
			if (FocusType == Focus.FocusTypes.Depth || FocusType == Focus.FocusTypes.Projection)
			{
				// A crossing within 0.1 of the extended segment is mapped back onto the real
				// polyline by its distance from the segment start, so the marker follows the beam
				// path. If there is no crossing, nothing is drawn.
				if (_lineFocusReference.Intersect(ref Baseline, out IntersectPoint))
				{
					if (Baseline.OnSegment(ref IntersectPoint, 0.1f))
					{
						IntersectPoint = Newbeam.PointAlongLine(Baseline.Start.Distance(IntersectPoint));
						Layer.Add(ConstructMarker(IntersectPoint, FocusColor, 0.9f));
						return;
					}
				}
			}
			
			if (FocusType == Focus.FocusTypes.HalfPath)
			{
				// For HalfPath, one marker is added for each segment lying within 0.1 of the
				// point, so a point at a joint between segments can produce two markers.
				IntersectPoint = Newbeam.PointAlongLine(FocusLength);
				if (IntersectPoint.IsValid)
				{
					foreach (esgLine segment in Newbeam.Segments)
					{
						if (segment.OnSegment(ref IntersectPoint, 0.1f))
						{
							Layer.Add(ConstructMarker(IntersectPoint, FocusColor, 0.9f));
						}
					}
				}
			}

		}

		/// <summary>
		/// Clones Program.srvBeam.Beam, so it must run after CalculateBeam has projected the beam
		/// being marked.
		/// </summary>
		protected esgPolyline AddGateMarkerToBeam(esgLayer Layer)
		{
			if (!this.GateShow) return null;
			esgPolyline NewBeam = Program.srvBeam.Beam.CloneGeometry();
			NewBeam.Points.RemoveAt(0);

			esgPolyline Seg1 = new esgPolyline();
			esgPolyline Seg2 = new esgPolyline();
			esgPolyline pline = new esgPolyline();

			NewBeam.BreakAtDistance(this.GateStart, out Seg1, out Seg2);
			// A gate starting beyond the end of the beam returns null and draws nothing.
			if (Seg2 == null) return null;
			Seg2.BreakAtDistance(this.GateLength, out pline, out Seg2);
			pline.LineStyle.Width = 4;
			pline.LineStyle.Color = Program.Options.GateColor;
			pline.LineStyle.StartCap = LineCap.DiamondAnchor;
			// The end diamond is drawn only when the full gate length fits, e.g. start 5 and
			// length 5 on an 8-long path gives a 3-long gate with no end cap.
			if (pline.Length >= GateLength - 0.1)
			{
				pline.LineStyle.EndCap = LineCap.DiamondAnchor;
			}
			Layer.Add(pline);
			return pline;
		}

		protected esgPolyline AddGateMarkerToBeamParallel(esgLayer Layer, esgPolyline beam)
		{
			if (!this.GateShow) return null;
			// Removes the first point from the passed beam itself, so callers that still need the
			// full beam must pass a copy.
			beam.Points.RemoveAt(0);

			esgPolyline Seg1 = new esgPolyline();
			esgPolyline Seg2 = new esgPolyline();
			esgPolyline pline = new esgPolyline();

			beam.BreakAtDistance(this.GateStart, out Seg1, out Seg2);
			if (Seg2 == null) return null;
			Seg2.BreakAtDistance(this.GateLength, out pline, out Seg2);
			pline.LineStyle.Width = 4;
			pline.LineStyle.Color = Program.Options.GateColor;
			pline.LineStyle.StartCap = LineCap.DiamondAnchor;
			if (pline.Length >= GateLength - 0.1)
			{
				pline.LineStyle.EndCap = LineCap.DiamondAnchor;
			}
			Layer.Add(pline);
			return pline;
		}

		/// <summary>
		/// Builds a filled ellipse with a transparent outline, so only the fill colour shows.
		/// </summary>
		private esgGraphic ConstructMarker(esgPoint Center, Color Color, float Size)
		{
			esgEllipse mtheEllipse = new esgEllipse(Center, Size);
			mtheEllipse.FillStyle = new SolidBrush(Color);
			mtheEllipse.Color = Color.Transparent;
			return mtheEllipse;
		}

		/// <summary>
		/// Renders the beam with a separate color for each segment. The segment colors are taken from the options.
		/// </summary>
		protected void ColorListBeamColorer(esgLayer SourceLayer, esgLayer DestinationLayer, Color Color1, Color Color2)
		{
			//Find longest beam
			int MaxLen = 0;
			foreach (esgPolyline beam in SourceLayer)
			{
				if (beam.Points.Count > MaxLen)
				{
					MaxLen = beam.Points.Count;
				}
			}
			//Find the number of segments to cover every non-empty beam
			foreach (esgPolyline beam in SourceLayer)
			{
				// Colours come from Program.Options by segment index, so segment i has the same
				// colour in every beam.
				for (int i = 0; i < beam.NumSegments; i++)
				{
					Pen mtheParen = new Pen(Program.Options.BeamSegmentColor(i));
					//Construct a series of lines along the existing beam, thus copying the beam edges
					DestinationLayer.Add(new esgLine(mtheParen, beam.Segment(i).Start, beam.Segment(i).End));
                }
			}
		}

		/// <summary>
		/// Renders the beam to be a gradient from the start color in the first segment to the end color in the last segment.
		/// The longest beam is used for normalizing the color gradient for all beams
		/// </summary>
		protected void GradientBeamColorer(esgLayer SourceLayer, esgLayer DestinationLayer, Color Color1, Color Color2)
		{
			//Find longest beam for normalization
			int MaxLen = 0;
			// The longest beam's point count sets how many gradient colours are blended; segment i
			// of every beam takes colour i, so shorter beams stop partway along the gradient.
			foreach (esgPolyline beam in SourceLayer)
			{
				if (beam.Points.Count > MaxLen)
				{
					MaxLen = beam.Points.Count;
				}
			}

			//Construct the full color gradient
			Color[] BeamColors = ColorSpectrum.BlendColors(this.BeamColorStart, this.BeamColorEnd, MaxLen);

			//Find the number of segments to cover every non-empty beam
			foreach (esgPolyline beam in SourceLayer)
			{
				for (int i = 0; i < beam.NumSegments; i++)
				{
					Pen mtheParen = new Pen(BeamColors[i]);
					//Construct a series of lines along the existing beam, thus copying the beam edges
					DestinationLayer.Add(new esgLine(mtheParen, beam.Segment(i).Start, beam.Segment(i).End));
                }
			}
		}

		/// <summary>
		/// Millimetre-to-inch conversions using 25.4 mm per inch.
		/// </summary>
		public float GateStartIN
		{
			get { return GateStart / 25.4f; }
		}
		public float GateLengthIN
		{
			get { return GateLength / 25.4f; }
		}

		public float FocusLengthIN
		{
			get { return FocusLength / 25.4f; }
		}


		#endregion

		#region Element Memory

		/// <summary>
		/// Tx and Rx element usage
		/// </summary>
		public virtual bool[] TxElementUsage
		{
			// Default element usage is empty; subclasses override to report the elements they use,
			// which RenderElementUsage then draws.
			get { return new bool[0]; }
		}

		public virtual bool[] RxElementUsage
		{
			get { return new bool[0]; }
		}
		#endregion

		#region Sizing/Aperture Definition

		/// <summary>
		/// The used Aperture Width of this probe when using the current number of apertures
		/// </summary>
		public float UsedAperture
		{
			// Spans pitch from the first to the last element centre plus one element width, e.g.
			// 16 elements at pitch 0.6 and width 0.5 gives 15 × 0.6 + 0.5 = 9.5.
			get { return ((ApertureElements - 1) * Probe.Transducer.ElementPitch) + Probe.Transducer.ElementWidth; }
		}

		public float UsedApertureIN
		{
			get { return UsedAperture / 25.4f; }
		}

		public float VirtualDiameter
		{
			// (UsedAperture + width) × passive width / 4, e.g. (9.5 + 0.5) × 10 / 4 = 25.
			get { return (UsedAperture + Probe.Transducer.ElementWidth) * Probe.Transducer.ElementPassiveWidth / 4; }
		}

		public float VirtualDiameterIN
		{
			get { return VirtualDiameter / 25.4f; }
		}

		/// <summary>
		/// Actual area beam exits though.  The aperture of the beam.
		/// </summary>
		public float ApertureArea
		{
			// Aperture width times passive width, e.g. 9.5 × 10 = 95.
			get { return UsedAperture * Probe.Transducer.ElementPassiveWidth; }
		}

		public double NearField
		{
			// Near field with no path before the piece.
			get { return NearFieldCorrected(0); }
		}
		#endregion

		/// <summary>
		/// Each read writes a new PNG with a GUID name into the temp path and returns an HTML img
		/// tag pointing at it. Any exception yields an empty string.
		/// </summary>
		public string ElementUsageImage
		{
			get
			{
				string tmp = "";
				try
				{
					Bitmap img = RenderElementUsage(400, 100);
					string filename = Program.TempPath() + "ElementUsage" + Guid.NewGuid() + ".png";
					img.Save(filename);
					tmp = "<img src='" + filename + "' />";
				}
				catch
				{
				}
				return tmp;
			}
		}

		/// <summary>
		/// The portrayal of the tx and rx elements that are 
		/// used by this beamset
		/// </summary>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		public virtual Bitmap RenderElementUsage(int Width = 400, int Height = 70)
		{
			Bitmap img = new Bitmap(Width, Height);
			ElementUsageRenderer.RenderUsage(img, TxElementUsage, RxElementUsage);
			return img;
		}

		public double NearFieldCorrected(double BeamDistanceBeforePiece)
		{
			return UTBeam.NearFieldLength
				(UsedAperture,
				Probe.Transducer.ElementPassiveWidth,
				Probe.Transducer.Frequency,
				Probe.Velocity,
				PieceVelocity,
				(float)BeamDistanceBeforePiece);
		}

		#region XML

		/// <summary>
		/// Writes the shared settings onto a new Beamset element; BeamColorStart is stored under
		/// the BeamColor name. A Beams child is added only when the list is non-null and non-empty.
		/// </summary>
		protected XmlElement BuildXMLBaseNode(XmlDocument doc)
		{
			XmlElement node = doc.CreateElement("Beamset");
			sytarexXML.AddAttribute(node, "Label", Label);
			sytarexXML.AddAttribute(node, "StartElement", StartElement);
			sytarexXML.AddAttribute(node, "ApertureElements", ApertureElements);

			sytarexXML.AddAttribute(node, "NumBeams", _intNumBeams);
			sytarexXML.AddAttribute(node, "NumSkips", NumSkips);

			sytarexXML.AddAttribute(node, "RenderStyle", (int)RenderStyle);
			sytarexXML.AddAttribute(node, "BeamColor", BeamColorStart);
			sytarexXML.AddAttribute(node, "BeamColorEnd", BeamColorEnd);
			sytarexXML.AddAttribute(node, "FillColor", FillColor);
			sytarexXML.AddAttribute(node, "BufferLevel", BufferLevel);

			sytarexXML.AddAttribute(node, "DisplayOnDrawing", DisplayOnDrawing);

			sytarexXML.AddAttribute(node, "VelocityMode", (int)VelocityMode);
			sytarexXML.AddAttribute(node, "FocusType", (int)FocusType);
			sytarexXML.AddAttribute(node, "FocusLength", FocusLength);
			sytarexXML.AddAttribute(node, "GateShow", GateShow);
			sytarexXML.AddAttribute(node, "GateStart", GateStart);
			sytarexXML.AddAttribute(node, "GateLength", GateLength);

			sytarexXML.AddAttribute(node, "ShowNearField", ShowNearField);
            sytarexXML.AddAttribute(node, "ShowBeamSpread", ShowBeamSpread);
			sytarexXML.AddAttribute(node, "ShowWeldRefAngle", ShowWeldRefAngle);
			sytarexXML.AddAttribute(node, "IgnoreWeld", IgnoreWeld);
			sytarexXML.AddAttribute(node, "DBDrop", DBDrop);
			sytarexXML.AddAttribute(node, "ShowCatch", ShowCatch);
			sytarexXML.AddAttribute(node, "CatchElementStart", CatchElementStart);
			sytarexXML.AddAttribute(node, "CatchElementEnd", CatchElementEnd);
			sytarexXML.AddAttribute(node, "CatchProbeID", CatchProbeID);

			if (_beams != null && _beams.Count > 0)
			{
				XmlElement xn = doc.CreateElement("Beams");
				node.AppendChild(xn);
				foreach (PABeam pb in _beams)
				{
					XmlElement item = pb.BuildXMLNode(doc);
					xn.AppendChild(item);
				}
			}
			return node;
		}

		/// <summary>
		/// A null node leaves every field unchanged. Most attributes fall back to the field initial
		/// values, but StartElement, ApertureElements, NumBeams, NumSkips and BeamColor are read
		/// without defaults.
		/// </summary>
		protected void ParseXMLBaseNode(XmlElement node)
		{
			if (node == null) return;
			StartElement = sytarexXML.GetAttributeInt(node, "StartElement");
			ApertureElements = sytarexXML.GetAttributeInt(node, "ApertureElements");

			_intNumBeams = sytarexXML.GetAttributeInt(node, "NumBeams");
			NumSkips = sytarexXML.GetAttributeInt(node, "NumSkips");
			BeamColorStart = sytarexXML.GetAttributeColor(node, "BeamColor");
			BeamColorEnd = sytarexXML.GetAttributeColor(node, "BeamColorEnd", BeamColorStart);

			FillColor = sytarexXML.GetAttributeColor(node, "FillColor", FillColor);
			// An optional FillAlpha attribute, which the builder does not write, replaces only the
			// alpha channel of FillColor when it is 0 or above.
			int alpha = sytarexXML.GetAttributeInt(node, "FillAlpha", -1);
			if (alpha > -1)
			{
				FillColor = Color.FromArgb(alpha, FillColor);
			}
			BufferLevel = sytarexXML.GetAttributeInt(node, "BufferLevel", BufferLevel);

			// An optional Frequency attribute is written into the probe's transducer, so Probe
			// must be set before parsing.
			float freq = sytarexXML.GetAttributeFloat(node, "Frequency", -1);
			if (freq > -1)
			{
				Probe.Transducer.Frequency = freq;
			}

			RenderStyle = (BeamRenderStyle)sytarexXML.GetAttributeInt(node, "RenderStyle", 0);

			DisplayOnDrawing = sytarexXML.GetAttributeBool(node, "DisplayOnDrawing", true);

			Label = sytarexXML.GetAttribute(node, "Label", Label);
			VelocityMode = (PieceVelocityMode)sytarexXML.GetAttributeInt(node, "VelocityMode", 1);
			FocusType = (Focus.FocusTypes)sytarexXML.GetAttributeInt(node, "FocusType", 0);
			FocusLength = sytarexXML.GetAttributeFloat(node, "FocusLength", 5);
			GateShow = sytarexXML.GetAttributeBool(node, "GateShow", false);
			GateStart = sytarexXML.GetAttributeFloat(node, "GateStart", 5);
			GateLength = sytarexXML.GetAttributeFloat(node, "GateLength", 5);
			ShowNearField = sytarexXML.GetAttributeBool(node, "ShowNearField", false);
			ShowBeamSpread = sytarexXML.GetAttributeBool(node, "ShowBeamSpread", false);
			ShowWeldRefAngle = sytarexXML.GetAttributeBool(node, "ShowWeldRefAngle", false);
			IgnoreWeld = sytarexXML.GetAttributeBool(node, "IgnoreWeld", true);
			DBDrop = sytarexXML.GetAttributeInt(node, "DBDrop", -6);
			ShowCatch = sytarexXML.GetAttributeBool(node, "ShowCatch", false);
			CatchElementStart = sytarexXML.GetAttributeInt(node, "CatchElementStart", CatchElementStart);
			CatchElementEnd = sytarexXML.GetAttributeInt(node, "CatchElementEnd", CatchElementEnd);
			CatchProbeID = sytarexXML.GetAttribute(node, "CatchProbeID", CatchProbeID);
		}
		#endregion


		/// <summary>
		/// Copies settings only; Piece, Probe, the beam list and the focus reference line are left
		/// as they are.
		/// </summary>
		public void Copy(PABeamset Source)
		{
			StartElement = Source.StartElement;
			ApertureElements = Source.ApertureElements;
			_intNumBeams = Source._intNumBeams;
			NumSkips = Source.NumSkips;
			BeamColorStart = Source.BeamColorStart;
			BeamColorEnd = Source.BeamColorEnd;
			FillColor = Source.FillColor;
			BufferLevel = Source.BufferLevel;
			RenderStyle = Source.RenderStyle;
			Label = Source.Label;
			DisplayOnDrawing = Source.DisplayOnDrawing;
			VelocityMode = Source.VelocityMode;
			FocusType = Source.FocusType;
			FocusLength = Source.FocusLength;
			GateShow = Source.GateShow;
			GateStart = Source.GateStart;
			GateLength = Source.GateLength;
			ShowNearField = Source.ShowNearField;
            ShowBeamSpread = Source.ShowBeamSpread;
			ShowCatch = Source.ShowCatch;
			ShowWeldRefAngle = Source.ShowWeldRefAngle;
			IgnoreWeld = Source.IgnoreWeld;
			DBDrop = Source.DBDrop;
			CatchElementStart = Source.CatchElementStart;
			CatchElementEnd = Source.CatchElementEnd;
			CatchProbeID = Source.CatchProbeID;
		}

		public abstract string BuildVRML();

		public abstract bool IsValid();

		public abstract XmlElement BuildXMLNode(XmlDocument doc);

		public abstract void ParseXMLNode(XmlElement node);

		public abstract PABeamset Clone();

		public abstract void RenderToLayer(esgLayer Layer);

		public event BasicEventHandler CalculatedValuesChanged;
		/// <summary>
		/// Raises CalculatedValuesChanged with no arguments; it does nothing when nothing is
		/// subscribed.
		/// </summary>
		protected virtual void OnCalculatedValuesChanged()
		{
			if (CalculatedValuesChanged != null)
			{
				CalculatedValuesChanged();
			}
		}

		/// <summary>
		/// Defaults to 0, so ValidateElements always passes unless a subclass overrides this.
		/// </summary>
		public virtual int LastElementUsed
		{
			get { return 0; }
		}

		public virtual int NumBeams
		{
			get { return _intNumBeams; }
			set { _intNumBeams = value; }
		}

		/// <summary>
		/// May be null; _lstBeamSummary and Beams both expose this same list instance.
		/// </summary>
		protected List<PABeam> _beams;
		protected List<PABeam> _lstBeamSummary { get { return _beams; } set { _beams = value; } }
		public List<PABeam> Beams
		{
			get { return this._beams; }
			set { this._beams = value; }
		}

		virtual public void FitToTransducer()
		{
		
		}

		/// <summary>
		/// Adds one closed quadrilateral between matching points i-1 and i of the two beams, with a
		/// transparent outline and the name "Coverage". The loop follows Beam2's point count, so
		/// Beam1 needs at least that many points, and beams with fewer than two points add nothing.
		/// </summary>
		protected void AddCoverageBufferToLayer(esgLayer Layer, esgPolyline Beam1, esgPolyline Beam2)
		{
			for (int i = 1; i < Beam2.Points.Count; i++)
			{
				esgPoint[] thePoints = new esgPoint[] { Beam1.Points[i - 1], Beam1.Points[i], Beam2.Points[i], Beam2.Points[i - 1], Beam1.Points[i - 1] };
				esgPolygon poly = new esgPolygon(thePoints);
				poly.Color = Color.Transparent;
				poly._Name = "Coverage";
				Layer.Add(poly);
			}
		}

		/// <summary>
		/// This function returns false if the beamset would use more elements than is supported by the instrument
		/// </summary>
		public bool ValidateElements(bool silent=false)
		{
			// Only the PA channel count is compared; reaching it is allowed, e.g. last element 64
			// with 64 channels passes, while 65 fails and shows a warning unless silent.
			int maxChannels = Program.DrawingInfo.InstrumentPAChannels;
			int maxLaw = Program.DrawingInfo.InstrumentLawChannels;
			if (LastElementUsed > maxChannels)
			{
				if (!silent)
				{
					string message =
						String.Format("The maximum number of elements that can be used by the instrument is {0}.", maxChannels);
					MessageBox.Show(message, "Max Elements", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				return false;
			}
			return true;
		}
	}
}
