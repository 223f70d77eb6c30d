/*
 * Models a single phased-array beam whose aperture is ApertureElements consecutive elements,
 * numbered from 1 and starting at StartElement. RenderToLayer traces the beam from BeamCenter,
 * then stores the near field, catch angle and catch element range. It then adds spread, gate,
 * focus, ghosting and weld-angle graphics to the layer, and keeps the traced tree and path for
 * later inspection. Derived values such as NearField, CatchAngle, BeamPath and Receiving reflect
 * the most recent render. RenderToLayer also writes the exclude tag on the shared
 * Program.srvRayTrace. BuildXMLNode and ParseXMLNode persist the single-beam settings on top of
 * the base attributes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using SYTAREX.Services;
using MiraRa;
using ZennoRia.UTObjects.Base;
using ZennoRia.Properties;
using System.Drawing.Drawing2D;


namespace ZennoRia.PA
{
    public class PABeamsetSingle : PABeamset
    {
        /// <summary>
        /// Set by CatchBeam during a render with ShowCatch on, and also restored from XML.
        /// </summary>
        private float _fltCatchAngle;
        /// <summary>
        /// Recomputed on each successful render from the first beam leg; it stays zero until then.
        /// </summary>
        private double _nearField;
        private bool _selected;
        private bool _ghosted;
        /// <summary>
        /// Refracted angle in the piece, passed to AlphaAngle, BeamSpreadPiece and CalculateBeam.
        /// </summary>
        public float RefractedAngle = 60;
        /// <summary>
        /// True draws the gate as a marker on the main beam. False projects a separate three-skip
        /// beam from the gate start.
        /// </summary>
        public bool GateReflect = true;
        private UsageType _usage = UsageType.None;

        /// <summary>
        /// Tree and path from the last successful render; a render that returns early leaves the
        /// previous ones in place.
        /// </summary>
        private BeamTree _beamTree;
        private esgPolyline _beamPath;

        public enum UsageType
        {
            None,
            Fusion,
            Volumetric,
            Coupling,
            TOFD
        }

        public PABeamsetSingle()
        {
            NumBeams = 1;
        }

        public PABeamsetSingle(Piece thePiece, PAProbe theProbe) : base(thePiece, theProbe)
        {
            // New beamsets on a probe start with an eight-element aperture.
            ApertureElements = 8;
            NumBeams = 1;
        }

        public override Bitmap Glyph
        {
            get { return Resources.beamSingle; }
        }

        public override PABeamset Clone()
        {
            // The clone shares Piece and Probe; Copy then overwrites the remaining settings.
            PABeamsetSingle NewBeamset = new PABeamsetSingle(Piece, Probe);
            NewBeamset.Copy(this);
            return NewBeamset;
        }

        public void Copy(PABeamsetSingle source)
        {
            // Base settings are copied before the single-beam fields.
            base.Copy(source);
            RefractedAngle = source.RefractedAngle;
            GateReflect = source.GateReflect;
            Usage = source.Usage;
        }

        #region "Properties"
        /// <summary>
        /// Example: StartElement 60 with 8 elements gives LastElementUsed 67, which is invalid on a
        /// 64-element transducer.
        /// </summary>
        public override bool IsValid()
        {
            //returns FALSE if a part of the beam falls off the transducer
            return (LastElementUsed <= Probe.Transducer.TotalElements);
        }

        /// <summary>
        /// Shrinks the aperture one element at a time without moving StartElement, and never goes
        /// below 2. Example: 64 elements, start 60, aperture 8: the aperture drops to 5, reaching
        /// element 64, and the method returns. With start 70 the loop stops at 2 elements and the
        /// beam still falls off the transducer.
        /// </summary>
        public override void FitToTransducer()
        {
            //removes elements until it falls within the transducer boundaries
            int TotalElements = Probe.Transducer.TotalElements;
            if (LastElementUsed > TotalElements)
            {
                while (ApertureElements > 2)
                {
                    ApertureElements -= 1;
                    if (LastElementUsed <= TotalElements) return;
                }
            }
        }

        /// <summary>
        /// The angle that the beam makes at the probe surface. This is different depending on Normal or Flipped configuration
        /// </summary>
        public float AlphaAngle
        {
            get { return base.AlphaAngle(RefractedAngle); }
        }

        /// <summary>
        /// The difference between TransducerAngle and AlphaAngle. Will return 0 for normal configuration, negative for flipped configuration
        /// </summary>
        public float BeamSweep
        {
            get { return AlphaAngle - Probe.TransducerAngle; }
        }

        /// <summary>
        /// Final element used by the beam
        /// </summary>
        public override int LastElementUsed
        {
            // Inclusive end of the aperture. Example: start 5 with 8 elements ends at 12.
            get { return (int)(StartElement + ApertureElements - 1); }
        }

        public float BeamCenter
        {
            // Midpoint of the aperture in element units; it can be fractional. Example: start 5
            // with 8 elements gives 5 + 3.5 = 8.5, which RenderToLayer passes to CalculateBeam.
            get { return StartElement + (ApertureElements - 1) / 2f; }
        }

        /// <summary>
        /// Fixed at one beam. The setter discards its value, so the assignments in the constructors
        /// and in ParseXMLNode have no effect.
        /// </summary>
        public override int NumBeams
        {
            get { return 1; }
            set { }
        }

        /// <summary>
        /// Beam spread for NDT pieces
        /// </summary>
        public float BeamSpreadPiece
        {
            get { return base.BeamSpreadPiece(RefractedAngle); }
        }

        /// <summary>
        /// NearFieldIN divides by 25.4, so NearField is read as millimetres.
        /// </summary>
        public float NearField { get { return (float)_nearField; } }
        public float NearFieldIN { get { return NearField / 25.4f; } }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public bool Ghosted
        {
            get { return _ghosted; }
            set { _ghosted = value; }
        }

        /// <summary>
        /// The beam path as applied to the scene
        /// </summary>
        public esgPolyline BeamPath
        {
            get { return _beamPath; }
        }

        /// <summary>
        /// The angle that the catch beam makes with the surface of the transducer
        /// </summary>
        public float CatchAngle
        {
            get { return _fltCatchAngle; }
        }

        /// <summary>
        /// Calculated number of elements for the active catch aperture. This assumes all elements fire to produce each receive element.
        /// This means that focused beams will have CatchElements == TxApertureElements.
        /// </summary>
        public int CatchElements
        {
            // Inclusive count, so 10..17 gives 8. With both bounds zero it yields 1, so Receiving
            // is what tells whether a catch was found.
            get { return (CatchElementEnd - CatchElementStart + 1); }
        }

        public string CatchAngleLabel
        {
            // A single space when not receiving; otherwise the angle to two decimals with a degree
            // sign.
            get { return (Receiving == false ? " " : _fltCatchAngle.ToString("0.00") + "°"); }
        }

        public string CatchElementsLabel
        {
            get { return (Receiving == false ? " " : (CatchElementEnd - CatchElementStart + 1).ToString()); }
        }

        public UsageType Usage
        {
            get { return _usage; }
            set { _usage = value; }
        }

        public string UsageLabel
        {
            // None is written as an empty string. The setter matches the exact, case-sensitive
            // enum names, and any other text, including "None" or an empty string, yields None.
            get { return (_usage == UsageType.None ? "" : _usage.ToString()); }
            set
            {
                switch (value)
                {
                    case "Fusion":
                        _usage = UsageType.Fusion;
                        break;
                    case "Volumetric":
                        _usage = UsageType.Volumetric;
                        break;
                    case "Coupling":
                        _usage = UsageType.Coupling;
                        break;
                    case "TOFD":
                        _usage = UsageType.TOFD;
                        break;
                    default:
                        _usage = UsageType.None;
                        break;
                }
            }
        }

        public override bool[] TxElementUsage
        {
            get
            {
                int TotalElements = Probe.Transducer.TotalElements;
                // Index is element number minus one. Elements past either end are skipped rather
                // than raising an error. Example: 64 elements, start 62, aperture 4 marks indexes
                // 61 to 63 and drops element 65.
                bool[] Result = new bool[TotalElements];
                //Aperture starts at 1
                for (int x = 0; x < ApertureElements; x++)
                {
                    int idx = (int)(StartElement - 1 + x);
                    if (idx >= 0 && idx < TotalElements) Result[idx] = true;
                }
                return Result;
            }
        }

        public override bool[] RxElementUsage
        {
            get
            {
                // Returns an empty array when catch display is off or no catching probe was found;
                // otherwise it returns one flag per element.
                if (!ShowCatch) return new bool[0];
                if (CatchElementStart == 0 && CatchElementEnd == 0) return new bool[0];
                int TotalElements = Probe.Transducer.TotalElements;
                bool[] Result = new bool[TotalElements];
                for (int x = 1; x <= TotalElements; x++)
                    Result[x - 1] = (x >= CatchElementStart && x <= CatchElementEnd);
                return Result;
            }
        }

        public bool Receiving
        {
            // Both bounds are nonzero only after CalculateCatchElements matched a probe baseline.
            get { return (CatchElementStart != 0 && CatchElementEnd != 0); }
        }

        #endregion

        #region "Rendering"

        /// <summary>
        /// The near field, catch values and OnCalculatedValuesChanged run before the visibility
        /// check. A hidden beamset therefore still refreshes its derived values but adds nothing to
        /// the layer.
        /// </summary>
        public override void RenderToLayer(esgLayer Layer)
        {
            //Build the reference line depending on the type of focus used
            _lineFocusReference = Probe.ConstructFocusReferenceLine(FocusType, FocusLength);

            //In the incident scan, ignore the geometry tagged: "WeldBevel", or the incident scan will show a reflection off
            //the weld bevel (ie setup the scan to measure from the opposite side of the part that has the weld).
            Program.srvRayTrace._strExcludeGeometryTag = (IgnoreWeld ? "WeldBevel" : "");

            //Beam defined by its center, alpha angle and number of skips, (with or without constant alpha)
            BeamTree MainBeam = CalculateBeam(BeamCenter, NumSkips, RefractedAngle);
            // A failed trace leaves _nearField, the catch values and the stored tree and path
            // unchanged.
            if (MainBeam == null) return;
            esgPolyline BeamPath = MainBeam.GetBeamPath();
            MainBeam.Color = BeamColorStart;
            if (RenderStyle == BeamRenderStyle.ColorList)
                MainBeam.EnableColorList(Program.Options.GetColorArray());

            //NearField calculated from the first beam leg
            double fltNearField = NearFieldCorrected(MainBeam.FirstBeam().Length);
            _nearField = fltNearField;

            if (ShowCatch == true)
            {
                //locate intersect with pieces (from incident)
                esgPoint catchIntersectPoint;
                // CatchBeam supplies the catch angle and the point where the catch beam meets
                // geometry; CalculateCatchElements turns that point into an element range.
                Program.srvBeam.CatchBeam(MainBeam, Layer, out _fltCatchAngle, out catchIntersectPoint);
                CalculateCatchElements(catchIntersectPoint);
            }
            OnCalculatedValuesChanged();

            // Program.IgnoreRenderVisibility forces drawing even when the beamset is hidden on the
            // drawing.
            if (DisplayOnDrawing == false && Program.IgnoreRenderVisibility == false)
            {
                return; // Beamset invisible on the drawing canvas
            }

            //Parameters that affect display of main beam
            bool ShowReflected = Probe.HasWedge;

            // The two limits are offset by minus and plus the spread angles multiplied by
            // Probe.Flip, so they swap sides for a flipped probe.
            if (ShowBeamSpread == true)
            {
                //beam spread (from incident)
                BeamTree BeamSpreadNegLimit = Program.srvBeam.BeamSpreadOffset(ref MainBeam, -BeamSpreadProbe * Probe.Flip, -base.BeamSpreadPiece(RefractedAngle) * Probe.Flip);
                BeamTree BeamSpreadPosLimit = Program.srvBeam.BeamSpreadOffset(ref MainBeam, BeamSpreadProbe * Probe.Flip, base.BeamSpreadPiece(RefractedAngle) * Probe.Flip);
                Layer.Add(BeamSpreadNegLimit);
                Layer.Add(BeamSpreadPosLimit);


                //appearence
                int BeamSpreadAlpha = (int)(55 * (BufferLevel / 100f));
                // The fill alpha is 55 scaled by BufferLevel as a percentage. Example: BufferLevel
                // 50 gives 27.5, which truncates to 27.
                Program.srvBeam.FillBeamBoundary(Layer, BeamSpreadNegLimit, BeamSpreadPosLimit, BeamSpreadAlpha);
            }
            if (ShowNearField == true)
            {
                //near field
                MainBeam.EnableNearField(fltNearField, Program.Options.NearFieldColor);
            }
            if (GateShow == true)
            {
                if (GateReflect == true)
                {
                    MainBeam.EnableGateMarker(GateStart, GateLength, ShowReflected, Program.Options.GateColor);
                }
                else
                {
                    //refracted backwall
                    esgLine ProjectionVector;
                    // Finds the point at GateStart along the path and the beam direction there. An
                    // empty point skips the backwall drawing.
                    esgPoint ProjectionOrigin = BeamPath.PointAlongLine(GateStart, ShowReflected, out ProjectionVector);
                    if (!ProjectionOrigin.IsEmpty)
                    {
                        // This overrides the IgnoreWeld choice made at the top. The shared tag
                        // stays WeldBevel after this method returns until the next render resets
                        // it.
                        Program.srvRayTrace._strExcludeGeometryTag = "WeldBevel";

                        UTBeam TOFD = new UTBeam();
                        TOFD.Origin = ProjectionOrigin;
                        TOFD.ProjectionAngle = ProjectionVector.Angle;
                        TOFD.VelocityProbe = Probe.Velocity;
                        TOFD.VelocityPiece = PieceVelocity;
                        TOFD.Skips = 3;
                        BeamTree BackwallTree = TOFD.ProjectBeam(VelocityMode);

                        if (BackwallTree != null)
                        {
                            esgPolyline BackwallBeamPath = BackwallTree.GetBeamPath();
                            // Only the first GateLength of the projected path is drawn, as a thick
                            // gate-coloured line with diamond ends. A ghosted beam uses
                            // translucent light grey instead.
                            BackwallBeamPath = BackwallBeamPath.ClipToLength(GateLength);
                            Pen TOFDLinePen = new Pen(Program.Options.GateColor, 4);
                            TOFDLinePen.StartCap = LineCap.DiamondAnchor;
                            TOFDLinePen.EndCap = LineCap.DiamondAnchor;
                            if (Ghosted == true) TOFDLinePen.Color = Color.FromArgb(100, Color.LightGray);
                            BackwallBeamPath.LineStyle = TOFDLinePen;
                            Layer.Add(BackwallBeamPath);
                        }
                    }
                }
            }
            //focus point
            if ((FocusMarker)FocusType != FocusMarker.None)
            {
                // FocusType is cast to FocusMarker, and the marker is placed along the reference
                // line built at the start of the render.
                FocusMarker ft = (FocusMarker)FocusType;
                MainBeam.EnableFocusMarker(ft, FocusLength, _lineFocusReference, ShowReflected, Program.Options.FocalPointColor);
            }

            //ghosting
            if (Ghosted == true) MainBeam.EnableGhosting();

            //Weld Reference Angle measurements
            if (ShowWeldRefAngle == true) RenderWeldRefAngle(Layer, BeamPath);

            //Add to layer
            Layer.Add(MainBeam);

            //For UTUtilities stuff (examining the rendered object sometime later)
            _beamTree = MainBeam;
            // Kept so other code can examine the rendered beam after this call.
            _beamPath = BeamPath;
        }

        /// <summary>
        /// Every probe whose baseline passes within 0.1 of the point overwrites the result, so the
        /// last match in Program.PAProbes wins. If none matches, both bounds stay 0 and Receiving
        /// is false.
        /// </summary>
        private void CalculateCatchElements(esgPoint catchIntersectPoint)
        {
            //catch element calculation:

            //Don't look for catch elements if we don't care.
            if (!ShowCatch) { CatchElementStart = CatchElementEnd = 0; return; }

            if (catchIntersectPoint.IsValid)
            {
                //determine catching probe (this is turning into a mess)
                CatchElementStart = CatchElementEnd = 0;
                foreach (PAProbe ap in Program.PAProbes)
                {
                    PATransducer t = ap.Transducer;
                    MiraRa.esgLine baseline = t.TransducerBaseline();
                    if (baseline.OnLine(ref catchIntersectPoint, 0.1))
                    {
                        // For a reversed transducer the baseline is inverted, so the distance is
                        // measured from its other end.
                        if (t.TransducerReversed) baseline.Invert();   // Compensate for flipped baseline
                        double offset = (catchIntersectPoint.Distance(baseline.Start) - (UsedAperture / 2.0)); // same way the probe does this
                        // Example: distance 20 and UsedAperture 10 give offset 15. With
                        // ElementWidth 0.5 and pitch 0.6 this is (15 - 0.25) / 0.6 + 1 = 25.58,
                        // which rounds to element 26. With 8 aperture elements the end is 33; both
                        // ends are then clamped to 1..TotalElements.
                        CatchElementStart = (int)Math.Round(((offset - t.ElementWidth / 2.0) / t.ElementPitch) + 1.0);
                        CatchElementEnd = CatchElementStart + ApertureElements - 1;
                        CatchElementStart = Math.Max(1, CatchElementStart);
                        CatchElementEnd = Math.Min(t.TotalElements, CatchElementEnd);
                        CatchProbeID = ap.ID;
                    }
                }
            }
            else
            {
                CatchElementStart = CatchElementEnd = 0;
            }
        }

        /// <summary>
        /// Traces against a private scene holding a reversed, reflective copy of the weld geometry,
        /// so the shared ray-trace scene is not touched. The first path segment that hits the weld
        /// is labelled with the absolute difference between its relative angle and 90°. A
        /// horizontal dimension is drawn from the path's second point to the hit's X, so the path
        /// needs at least two points.
        /// </summary>
        private void RenderWeldRefAngle(esgLayer Layer, esgPolyline RefLine)
        {
            //reference at 70%, Measurement at far end
            esgPoint RefPoint = RefLine.LastSegment().PercentAlongLine(0.7);
            esgText DimText;

            //Measure
            esgPolyline ref2 = RefLine;
            esgRayTrace _traceLocal = new esgRayTrace();
            esgLayer Scene = new esgLayer("");
            Scene.Add(Program.Piece.WeldGeometry, PolylineAddMode.NewData | PolylineAddMode.ReverseOrder);
            foreach (esgGraphic grh in Scene) grh.Reflective = true;
            _traceLocal._layerScene = Scene;

            esgGraphic nearIntersectGraphic;
            esgPoint nearIntersectPoint;
            esgLine nearIntersectVector;
            bool nearIntersectDown;
            foreach (esgLine refSegment in ref2.Lines())
            {
                if (_traceLocal.LocateClosestIntersectGeometry(refSegment, out nearIntersectGraphic, out nearIntersectPoint, out nearIntersectVector, out nearIntersectDown))
                {
                    //found one
                    DimText = new esgText(Program.Options.DimensionTextColor,
                        nearIntersectPoint.X,
                        nearIntersectPoint.Y,
                        Math.Abs(refSegment.RelativeAngle(ref nearIntersectVector) - 90).ToString("0.0°"),
                        MiraRa.TextAlignmentEnum.MiddleLeft);
                    DimText.Scale = 0.8f;
                    Layer.Add(DimText);
                    Common.AddStandardDimension(Layer, ref2.Points[1].X, ref2.Points[1].Y, nearIntersectPoint.X, ref2.Points[1].Y, 5);
                    break;
                }
            }

        }

        #endregion

        /// <summary>
        /// Base attributes come first; BeamsetType marks the node for ParseXMLNode.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement ret = BuildXMLBaseNode(doc);
            ret.AddAttribute("BeamsetType", "utBeamsetSingle");
            ret.AddAttribute("RefractedAngle", RefractedAngle);
            ret.AddAttribute("CatchAngle", _fltCatchAngle);
            ret.AddAttribute("GateReflect", GateReflect);
            ret.AddAttribute("Usage", UsageLabel);
            return ret;
        }

        public override void ParseXMLNode(XmlElement node)
        {
            NumBeams = 1;
            // A node of another beamset type is ignored and the current values are kept. A missing
            // GateReflect defaults to true, and a missing Usage becomes None.
            if (String.Compare(node.GetAttribute("BeamsetType"), "utBeamsetSingle") != 0) return;
            ParseXMLBaseNode(node);
            RefractedAngle = node.GetAttributeFloat("RefractedAngle");
            _fltCatchAngle = node.GetAttributeFloat("CatchAngle");
            GateReflect = node.GetAttributeBool("GateReflect", true);
            UsageLabel = sytarexXML.GetAttribute(node, "Usage", "None");
        }

        /// <summary>
        /// Renders into a throwaway layer, which also updates the stored render state. Returns an
        /// empty string when the beamset is hidden.
        /// </summary>
        public override string BuildVRML()
        {
            if (!DisplayOnDrawing) return "";
            esgLayer RenderedLayer = new esgLayer("");
            RenderToLayer(RenderedLayer);
            return VRML.ExtrudeLayer(RenderedLayer, 1f);
        }
    }
}
