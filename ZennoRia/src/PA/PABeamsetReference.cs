/*
 * A beamset that traces one reference beam at a fixed refracted angle from StartElement, derives
 * values from it, and draws it with optional dimensions. The derived values are the probe-side
 * incidence angle by Snell's law, the sweep against the transducer angle, the surface distance and
 * the angle at which the beam meets the weld. RenderToLayer is the entry point. It builds the beam
 * tree, adds it to the layer, attaches gate, focus and catch markers, then passes the first beam
 * path to the dimension helpers, which read its points 1 to 3. BuildXMLNode and ParseXMLNode share
 * the "utBeamsetReference" type tag. BuildVRML reuses RenderToLayer on a throwaway layer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml;
using ZennoRia.Controls.MonitorControl;
using ZennoRia.PlugIns;
using ZennoRia.UTObjects.Traditional;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace ZennoRia.PA
{
    public class PABeamsetReference : PABeamset
    {

        /// <summary>
        /// Display toggles read only by RenderToLayer; each adds one dimension or annotation to the
        /// drawing.
        /// </summary>
        public bool ShowBeamExitWedgeDim;
        public bool ShowBeamExitWeldDim;
        public bool ShowSurfaceDistance;
        public bool ShowVPathDistance;
        /// <summary>
        /// Refracted angle in degrees inside the piece; it drives every beam calculation here and
        /// is passed through esgMath.Radians before use.
        /// </summary>
        public float RefractedAngle = 60;
        
        public PABeamsetReference()
        {
        }
        /// <summary>
        /// Starts with zero aperture elements and zero beams, so TxElementUsage marks no element
        /// until NumBeams is set, and the beam is drawn purple.
        /// </summary>
        public PABeamsetReference(Piece thePiece, PAProbe theProbe) : base(thePiece, theProbe)
        {
            ApertureElements = 0;
            NumBeams = 0;
            BeamColorStart = Color.Purple;
        }
        public override Bitmap Glyph
        {
            get
            {
                return ZennoRia.Properties.Resources.beamReference;
            }
        }
        /// <summary>
        /// Always reports valid, whatever the angle or probe state.
        /// </summary>
        public override bool IsValid()
        {
            return (true);
        }
        /// <summary>
        /// Snell's law solved for the probe-side angle: asin(probeVelocity · sin(refracted) /
        /// pieceVelocity). For example, velocities 2330 and 3230 at 60° give 2330·0.866/3230 ≈
        /// 0.625, so asin is about 38.7°. A ratio above 1 makes Math.Asin return NaN.
        /// </summary>
        public float AlphaAngle
        {
            get
            {
                return (esgMath.Degrees((float)(Math.Asin((Probe.Velocity * (float)Math.Sin(esgMath.Radians(RefractedAngle))) / PieceVelocity))));
            }

        }
        /// <summary>
        /// Difference between the required incidence angle and the transducer's own angle; with
        /// 38.7° required on a 36° transducer the sweep is 2.7°.
        /// </summary>
        public float BeamSweep
        {
            get
            {
                return (AlphaAngle - Probe.TransducerAngle);
            }
        }
        /// <summary>
        /// Always traces with 2 skips, whatever NumSkips is set to, and measures the chord between
        /// beam path points 1 and 3.
        /// </summary>
        public float SurfaceDistance
        {
            get
            {
                return (CalcSurfaceDistance(CalculateBeam(StartElement, 2, RefractedAngle)));
            }
        }
        /// <summary>
        /// Traces the beam with the current NumSkips, then ray-traces each beam line against a
        /// scene that holds only the weld geometry. It returns the angle between the first line
        /// that hits and the weld face, minus 90. The result is 0 when the tree has no lines or
        /// nothing hits.
        /// </summary>
        public float WeldRefAngle
        {
            get
            {
                BeamTree theBeamTree = CalculateBeam(StartElement, NumSkips, RefractedAngle);
                esgRayTrace rayTrace = new esgRayTrace();
                esgLayer tempLayer = new esgLayer("");
                tempLayer.Add(Program.Piece.WeldGeometry, PolylineAddMode.AddReflectiveElements);

                // Each weld polyline is forced reflective so the ray tracer will report hits on
                // it.
                foreach (esgGraphic pline in tempLayer)
                    pline.Reflective = true;

                rayTrace._layerScene = tempLayer;

                esgLine[] lines = theBeamTree.Lines();
                if (lines == null)
                    return 0.0f;

                foreach (esgLine seg in lines)
                {
                    esgGraphic ptrResultGraphic;
                    esgPoint ptResult;
                    esgLine geomMatchingSeg;
                    bool isOuterFace;
                    // Only the first line in beam order that hits counts; later lines are not
                    // tested.
                    if (rayTrace.LocateClosestIntersectGeometry(seg, out ptrResultGraphic, out ptResult, out geomMatchingSeg, out isOuterFace))
                        return (float)(seg.RelativeAngle(ref geomMatchingSeg) - 90.0);
                }
                return 0.0f;
            }
        }

        /// <summary>
        /// Even skip counts (0, 2, …) name the cap and odd ones the root; WedgeMirrored picks the
        /// right side instead of the left. NumSkips 1 on an unmirrored wedge gives "Left Root".
        /// </summary>
        public string WeldRefPart
        {
            get
            {
                if (Probe.WedgeMirrored)
                {
                    if ((NumSkips % 2) == 0)
                        return (StaticLocalization.GetLocalizedString("$1131 Right Cap"));
                    else
                        return (StaticLocalization.GetLocalizedString("$1132 Right Root"));
                }
                else
                {
                    if ((NumSkips % 2) == 0)
                        return (StaticLocalization.GetLocalizedString("$1129 Left Cap"));
                    else
                        return (StaticLocalization.GetLocalizedString("$1130 Left Root"));
                }
            }
        }

        /// <summary>
        /// SurfaceDistance divided by 25.4, so 50.8 becomes 2.0.
        /// </summary>
        public float SurfaceDistanceIN
        {
            get
            {
                return (SurfaceDistance / 25.4f);
            }

        }
        /// <summary>
        /// Marks elements 0 to NumBeams-1 as used, so NumBeams must not exceed TotalElements; any
        /// remaining elements stay false.
        /// </summary>
        public override bool[] TxElementUsage
        {
            get
            {
                int elCount = Probe.Transducer.TotalElements;
                bool[] TxElements = new bool[elCount];
                for (int i = 0; i < NumBeams; i++)
                    TxElements[i] = true;

                return (TxElements);
            }
        }
        /// <summary>
        /// Draws the element strip from the total element count and StartElement, not from
        /// TxElementUsage.
        /// </summary>
        public override Bitmap RenderElementUsage(int Width = 400, int Height = 70)
        {
            Bitmap txeBitmap = new Bitmap(Width, Height);
            Controls.ElementUsageRenderer.RenderUsage(txeBitmap, Probe.Transducer.TotalElements, StartElement);
            return (txeBitmap);
        }

        public override void RenderToLayer(esgLayer Layer)
        {
            // Skipped when hidden, unless the global IgnoreRenderVisibility flag forces every
            // beamset to draw.
            if ((!DisplayOnDrawing) && (!Program.IgnoreRenderVisibility))
                return;

            // Stored on the instance because EnableFocusMarker below needs the same reference
            // line.
            this._lineFocusReference = Probe.ConstructFocusReferenceLine(FocusType, FocusLength);
            // The shared ray-trace service keeps this tag between calls, so it is set or cleared
            // on every render before CalculateBeam to stop an earlier beamset's setting carrying
            // over.
            Program.srvRayTrace._strExcludeGeometryTag = (IgnoreWeld) ? "WeldBevel" : "";
            BeamTree TheBeamTree = CalculateBeam(StartElement, NumSkips, RefractedAngle);
            TheBeamTree.Color = BeamColorStart;
            bool hasWedge = Probe.HasWedge;
            if (TheBeamTree != null)
                Layer.Add(TheBeamTree);

            // The gate and focus markers are attached to the tree already added to the layer, so
            // they are drawn with it.
            if (GateShow == true)
                TheBeamTree.EnableGateMarker(GateStart, GateLength, hasWedge, Program.Options.GateColor);

            // FocusType is cast straight to FocusMarker, so the two enums must keep matching
            // values.
            if ((FocusMarker)FocusType != FocusMarker.None)
            {
                TheBeamTree.EnableFocusMarker((FocusMarker)FocusType, FocusLength, this._lineFocusReference, hasWedge, Program.Options.FocalPointColor);
            }

            // The catch distance and point come back as outputs but are discarded here.
            if (ShowCatch)
            {
                float distance; esgPoint point;
                Program.srvBeam.CatchBeam(TheBeamTree, Layer, out distance, out point);
            }

            // This single path feeds all the dimension helpers below, which index its points 1 to
            // 3.
            esgPolyline firstBeam = TheBeamTree.GetBeamPath();
            if (ShowSurfaceDistance)
                AddDimSurfaceDistance(Layer, firstBeam);

            if (ShowVPathDistance)
                AddDimVPathDistance(Layer, firstBeam);

            if (ShowWeldRefAngle)
                RenderWeldRefAngle(Layer, firstBeam);

            if (ShowBeamExitWedgeDim)
                AddDimBeamExitWedge(Layer, firstBeam);

            if (ShowBeamExitWeldDim)
                AddDimBeamExitWeld(Layer, firstBeam);
        }

        /// <summary>
        /// Repeats the weld ray-trace of WeldRefAngle on the drawn path, then labels the first hit
        /// point with the absolute angle to one decimal (-12.34 becomes "12.3°"). It also adds a
        /// horizontal dimension from point 1 to the hit point's X, offset 5.
        /// </summary>
        private void RenderWeldRefAngle(esgLayer Layer, esgPolyline RefLine)
        {
            esgPoint intersection = RefLine.LastSegment().PercentAlongLine(0.7f);
            double angle;

            esgRayTrace rayTrace = new esgRayTrace();
            esgLayer tempLayer = new esgLayer("");
            tempLayer.Add(Program.Piece.WeldGeometry, PolylineAddMode.AddReflectiveElements);

            foreach (esgGraphic pline in tempLayer)
                pline.Reflective = true;

            rayTrace._layerScene = tempLayer;

            foreach (esgLine seg in RefLine.Lines())
            {
                esgGraphic ptrResultGraphic;
                esgPoint ptResult;
                esgLine geomMatchingSeg;
                bool isOuterFace;
                if (rayTrace.LocateClosestIntersectGeometry(seg, out ptrResultGraphic, out ptResult, out geomMatchingSeg, out isOuterFace))
                {
                    angle = seg.RelativeAngle(ref geomMatchingSeg) - 90.0;
                    esgText labeltxt = new esgText(Program.Options.DimensionTextColor, ptResult.X, ptResult.Y, Math.Abs(angle).ToString("0.0°"), TextAlignmentEnum.LeftMiddle);
                    labeltxt.Scale = 0.8f;
                    Layer.Add(labeltxt);

                    Common.AddStandardDimension(Layer, RefLine.Points[1].X, RefLine.Points[1].Y, ptResult.X, RefLine.Points[1].Y, 5);
                    // Only the first intersection is annotated.
                    break;
                }
            }
        }

        protected void AddDimSurfaceDistance(esgLayer Layer, esgPolyline FirstBeam)
        {
            // Points[3] is read below, so at least four points are needed here.
            if (FirstBeam.Points.Count < 4)
                return;

            // On a curved piece pinned on the OD the surface distance is an arc about IDODCenter
            // from point 1 to point 3, with its handle on the negative side; the ID case flips the
            // handle and right-aligns the text.
            if ((Piece.PieceMode == PieceTypeEnum.IDOD) && (Probe.PinMode == ProbePinModes.PinOD))
            {
                esgArcDimension arcDim = new esgArcDimension(new Pen(Program.Options.DimensionLineColor), Piece.IDODCenter, FirstBeam.Points[1], FirstBeam.Points[3]);
                // Mirrored probes sweep the arc clockwise so it runs the same way as the beam.
                if (Probe.Mirrored)
                    arcDim.Direction = ArcDirections.Clockwise;
                arcDim.HandleHeight = -6;
                arcDim.Alignment = TextAlignmentEnum.Center;
                Layer.Add(arcDim);
                return;
            }
            if ((Piece.PieceMode == PieceTypeEnum.IDOD) && (Probe.PinMode == ProbePinModes.PinID))
            {
                esgArcDimension arcDim = new esgArcDimension(new Pen(Program.Options.DimensionLineColor), Piece.IDODCenter, FirstBeam.Points[1], FirstBeam.Points[3]);
                if (Probe.Mirrored)
                    arcDim.Direction = ArcDirections.Clockwise;
                arcDim.HandleHeight = 6;
                arcDim.Alignment = TextAlignmentEnum.RightMiddle;
                Layer.Add(arcDim);
                return;
            }

            // its a standard dimension line
            esgDimension dim = new esgDimension(FirstBeam.Points[1], FirstBeam.Points[3]);
            dim.TextScale = 0.8f;
            dim.Height = 3;

            if (!Probe.Mirrored)
                dim.Rotate(dim.Center, 180, ArcDirections.CounterClockwise);

            Layer.Add(dim);
        }

        protected void AddDimVPathDistance(esgLayer Layer, esgPolyline FirstBeam)
        {
            // Points[3] is read below, so at least four points are needed here.
            if (FirstBeam.Points.Count < 4)
                return;

            esgPoint center, p1;
            double textX;
            double textY;
            esgPoint startPoint = FirstBeam.Points[1];	// start of the extension line
            esgPoint miPoint = FirstBeam.Points[2];	// midpoint
            esgPoint endPoint = FirstBeam.Points[3];     // end point of the extension line
            // Offsets start positive and are negated below for every case except PinID, so by
            // default the extension lines end 7 units off the point and the dimension line sits 5
            // units off.
            int extOffset = 7;	// extension offset below surface
            int dimOffset = 5;	// distance from surface to dimension line
            int textOffset = dimOffset;	// textoffset from midpoint 

            if (Piece.PieceMode == PieceTypeEnum.IDOD)
            {
                if ((Probe.PinMode == ProbePinModes.PinOD) || (Probe.PinMode == ProbePinModes.PinID))
                {
                    // For a pinned curved piece the lines run radially. With radius 100, PinOD
                    // gives extension lines to radius 93 and a dimension at 95, while PinID gives
                    // 107 and 105 and moves the text 9 out.
                    if (Probe.PinMode == ProbePinModes.PinOD)
                    {
                        extOffset = -extOffset;
                        dimOffset = -dimOffset;
                        textOffset = -textOffset;
                    }
                    else if (Probe.PinMode == ProbePinModes.PinID)
                    {
                        textOffset = dimOffset + 4;
                    }
                    center = Program.Piece.IDODCenter;
                    // The radius is taken from the start point and reused for the end point; the
                    // midpoint's dimension vertex uses its own distance from the center.
                    double radius = center.Distance(startPoint);

                    esgLine startExtLine = new esgLine(Program.Options.DimensionLineColor, 1f, startPoint, center.Project(radius + extOffset, center.Angle(startPoint)));
                    esgLine endExtLine = new esgLine(Program.Options.DimensionLineColor, 1f, endPoint, center.Project(radius + extOffset, center.Angle(endPoint)));
                    Layer.Add(startExtLine);
                    Layer.Add(endExtLine);

                    // calc and add the dimension
                    esgPoint p = center.Project(radius + dimOffset, center.Angle(startPoint));
                    p1 = center.Project(center.Distance(miPoint) + dimOffset, center.Angle(miPoint));
                    esgPoint p2 = center.Project(radius + dimOffset, center.Angle(endPoint));

                    esgPolyDimension dim = new esgPolyDimension(Program.Options.DimensionLineColor, 1.0f, p, p1, p2);
                    // The polydimension's own text is hidden by scale 0 because a separate label
                    // is placed at the midpoint below.
                    dim.TextScale = 0;
                    Layer.Add(dim);
                }
                else
                {
                    // IDOD but not pinned: treated like a flat piece with vertical extension
                    // lines.
                    extOffset = -extOffset;
                    dimOffset = -dimOffset;
                    textOffset = -textOffset;

                    // calc the extension lines
                    esgLine startExtLine = new esgLine(Program.Options.DimensionLineColor, 1f, startPoint, new esgPoint(startPoint.X, startPoint.Y + extOffset));
                    esgLine endExtLine = new esgLine(Program.Options.DimensionLineColor, 1f, endPoint, new esgPoint(endPoint.X, endPoint.Y + extOffset));
                    Layer.Add(startExtLine);
                    Layer.Add(endExtLine);

                    esgPoint p = new esgPoint(startPoint.X, startPoint.Y + dimOffset);
                    p1 = new esgPoint(miPoint.X, miPoint.Y + dimOffset);
                    esgPoint p2 = new esgPoint(endPoint.X, endPoint.Y + dimOffset);

                    esgPolyDimension dim = new esgPolyDimension(Program.Options.DimensionLineColor, 1.0f, p, p1, p2);
                    dim.TextScale = 0;
                    Layer.Add(dim);
                }
            }
            else
            {
                extOffset = -extOffset;
                dimOffset = -dimOffset;
                textOffset = -textOffset;

                // calc the extension lines
                esgLine startExtLine = new esgLine(Program.Options.DimensionLineColor, 1f, startPoint, new esgPoint(startPoint.X, startPoint.Y + extOffset));
                esgLine endExtLine = new esgLine(Program.Options.DimensionLineColor, 1f, endPoint, new esgPoint(endPoint.X, endPoint.Y + extOffset));
                Layer.Add(startExtLine);
                Layer.Add(endExtLine);
                
                esgPoint p = new esgPoint(startPoint.X, startPoint.Y + dimOffset);
                p1 = new esgPoint(miPoint.X, miPoint.Y + dimOffset);
                esgPoint p2 = new esgPoint(endPoint.X, endPoint.Y + dimOffset);

                esgPolyDimension dim = new esgPolyDimension(Program.Options.DimensionLineColor, 1.0f, p, p1, p2);
                dim.TextScale = 0;
                Layer.Add(dim);
            }

            // calc the text
            string txtDistance = "Vpath Distance = " + Common.FormatMeasurement(CalcVPathDistance(FirstBeam));
            esgPoint ptTop = FirstBeam.Points[2];

            // position the text center bottom
            textX = ptTop.X;
            // The label sits textOffset from the midpoint's Y, on the same side as the dimension
            // line.
            textY = FirstBeam.Points[2].Y + textOffset;

            Layer.Add(new esgText(Program.Options.DimensionTextColor, textX, textY, txtDistance, TextAlignmentEnum.Center, 0, 0.8f));
        }

        /// <summary>
        /// Draws nothing without a wedge. On curved pieces it draws an arc from point 1 to the
        /// wedge's front-bottom point, with handle sides the reverse of AddDimSurfaceDistance. On
        /// flat pieces it draws a horizontal arrow dimension to Probe.FrontPosition.
        /// </summary>
        protected void AddDimBeamExitWedge(esgLayer Layer, esgPolyline FirstBeam)
        {
            if (!Probe.HasWedge)
                return;
            esgPoint center = Piece.IDODCenter;
            esgPoint startPoint = FirstBeam.Points[1];	// start of the extension line
            esgPoint wedheelPoint = new esgPoint(Probe.FrontPosition, startPoint.Y);

            if ((Piece.PieceMode == PieceTypeEnum.IDOD) && (Probe.PinMode == ProbePinModes.PinOD))
            {
                esgArcDimension arcDim = new esgArcDimension(new Pen(Program.Options.DimensionLineColor), center, startPoint, Probe.Wedge.PointFrontBottom);
                if (Probe.Mirrored)
                    arcDim.Direction = ArcDirections.Clockwise;
                arcDim.HandleHeight = 6;
                arcDim.Alignment = TextAlignmentEnum.RightMiddle;
                Layer.Add(arcDim);
                return;
            }
            if ((Piece.PieceMode == PieceTypeEnum.IDOD) && (Probe.PinMode == ProbePinModes.PinID))
            {
                esgArcDimension arcDim = new esgArcDimension(new Pen(Program.Options.DimensionLineColor), Piece.IDODCenter, FirstBeam.Points[1], Probe.Wedge.PointFrontBottom);
                if (Probe.Mirrored)
                    arcDim.Direction = ArcDirections.Clockwise;
                arcDim.HandleHeight = -6;
                arcDim.Alignment = TextAlignmentEnum.Center;
                Layer.Add(arcDim);
                return;
            }
            // The value is always shown as zero or negative; exit X 30 against front 22 gives -8.
            double distance = -Math.Abs(startPoint.X - wedheelPoint.X);

            // A vertical extension line from the exit point to Y = 9.
            Layer.Add(new esgLine(Program.Options.DimensionLineColor, 1f, startPoint, new esgPoint(startPoint.X, 9)));
            // Both ends are raised 6 so the arrowed line sits above the surface; the text goes at
            // that line's center.
            startPoint.Y = startPoint.Y + 6;
            wedheelPoint.Y = wedheelPoint.Y + 6;
            esgLine lineY = new esgLine(startPoint, wedheelPoint);
            lineY.LineStyle = new Pen(Program.Options.DimensionLineColor, 1f);
            lineY.LineStyle.EndCap = LineCap.ArrowAnchor;
            lineY.LineStyle.StartCap = LineCap.ArrowAnchor;
            Layer.Add(lineY);
            startPoint = lineY.Center;

            esgText text = new esgText(Program.Options.DimensionTextColor, startPoint.X, startPoint.Y, Common.FormatMeasurement(distance), TextAlignmentEnum.Center);
            text.Scale = 0.8f;
            Layer.Add(text);
        }

        /// <summary>
        /// Measures from the beam exit to the weld reference. On flat pieces that reference is
        /// (IndexOffset, 0). On curved pieces it is the point at 90° on half the OD or ID, so OD
        /// 200 puts it 100 from the center.
        /// </summary>
        protected void AddDimBeamExitWeld(esgLayer Layer, esgPolyline FirstBeam)
        {
            esgPoint startPoint = FirstBeam.Points[1];
            esgPoint weldPoint = new esgPoint(Program.Piece.IndexOffset, 0);
            esgPoint center = Piece.IDODCenter;
            double radius;
            if ((Piece.PieceMode == PieceTypeEnum.IDOD) && (Probe.PinMode == ProbePinModes.PinOD))
            {
                radius = Program.Piece.OD / 2;
                esgArcDimension arcDim = new esgArcDimension(new Pen(Program.Options.DimensionLineColor), center, FirstBeam.Points[1], center.Project(radius, 90));
                if (Probe.Mirrored)
                    arcDim.Direction = ArcDirections.Clockwise;
                arcDim.HandleHeight = -6;
                arcDim.Alignment = TextAlignmentEnum.Center;
                Layer.Add(arcDim);
                return;
            }
            if ((Piece.PieceMode == PieceTypeEnum.IDOD) && (Probe.PinMode == ProbePinModes.PinID))
            {
                radius = Program.Piece.ID / 2;
                esgArcDimension arcDim = new esgArcDimension(new Pen(Program.Options.DimensionLineColor), Piece.IDODCenter, FirstBeam.Points[1], center.Project(radius, 90));
                if (Probe.Mirrored)
                    arcDim.Direction = ArcDirections.Clockwise;
                arcDim.HandleHeight = 6;
                arcDim.Alignment = TextAlignmentEnum.RightMiddle;
                Layer.Add(arcDim);
                return;
            }
            double distance = Math.Abs(startPoint.X - weldPoint.X);
            // Flat case: a standard dimension offset 10 with text scale 0.8.
            Common.AddStandardDimension(Layer, startPoint, weldPoint, 10, 0.8f);

        }

        /// <summary>
        /// Reduces a beam tree to its first path and measures that.
        /// </summary>
        protected float CalcSurfaceDistance(BeamTree beamTree)
        {
            esgPolyline FirstBeam = beamTree.GetBeamPath();
            return (CalcSurfaceDistance(FirstBeam));
        }
        /// <summary>
        /// Returns the straight chord from point 1 to point 3, even on curved pieces where the
        /// drawing shows an arc, and returns 0 when the path has fewer than four points.
        /// </summary>
        protected float CalcSurfaceDistance(esgPolyline FirstBeam)
        {
            if (FirstBeam.Points.Count < 4)
            {
                return (0f);
            }
            esgPoint b = FirstBeam.Points[1];
            esgPoint end = FirstBeam.Points[3];
            return ((float)b.Distance(end));
        }

        protected float CalcVPathDistance(esgPolyline FirstBeam)
        {
            try
            {
                int i = 1;
                if (FirstBeam.NumSegments < 2)
                {
                    return (0f);
                }
                // Sums segments 1 and 2, for example 40 + 40 = 80; any exception from Segment is
                // turned into 0.
                return ((float)(FirstBeam.Segment(i).Length + FirstBeam.Segment((i + 1)).Length));
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement XMLThis = BuildXMLBaseNode(doc);
            // This type tag is what ParseXMLNode checks before reading anything.
            sytarexXML.AddAttribute(XMLThis, "BeamsetType", "utBeamsetReference");
            sytarexXML.AddAttribute(XMLThis, "RefractedAngle", this.RefractedAngle);
            sytarexXML.AddAttribute(XMLThis, "ShowSurfaceDistance", this.ShowSurfaceDistance);
            sytarexXML.AddAttribute(XMLThis, "ShowVPathDistance", this.ShowVPathDistance);
            sytarexXML.AddAttribute(XMLThis, "ShowBeamExitWedgeDim", this.ShowBeamExitWedgeDim);

            return (XMLThis);
        }

        public override void ParseXMLNode(XmlElement node)
        {
            // A node with a different type tag leaves this object unchanged, base fields included.
            if (string.Compare(sytarexXML.GetAttribute(node, "BeamsetType"), "utBeamsetReference") != 0)
                return;

            ParseXMLBaseNode(node);
            RefractedAngle = sytarexXML.GetAttributeFloat(node, "RefractedAngle");
            // Missing flags read as false.
            ShowSurfaceDistance = sytarexXML.GetAttributeBool(node, "ShowSurfaceDistance", false);
            ShowVPathDistance = sytarexXML.GetAttributeBool(node, "ShowVPathDistance", false);
            ShowBeamExitWedgeDim = sytarexXML.GetAttributeBool(node, "ShowBeamExitWedgeDim", false);
        }

        public override PABeamset Clone()
        {
            PABeamsetReference NewObj = new PABeamsetReference(Piece, Probe);
            // Copy runs after the constructor, so whatever it copies replaces the constructor
            // defaults; the subclass fields are set afterwards.
            NewObj.Copy(this);
            NewObj.RefractedAngle = RefractedAngle;
            NewObj.ShowBeamExitWedgeDim = ShowBeamExitWedgeDim;
            NewObj.ShowBeamExitWeldDim = ShowBeamExitWeldDim;
            NewObj.ShowSurfaceDistance = ShowSurfaceDistance;
            NewObj.ShowVPathDistance = ShowVPathDistance;
            return (NewObj);
        }

        public override string BuildVRML()
        {
            // Hidden beamsets export an empty string, so IgnoreRenderVisibility does not apply to
            // VRML export.
            if (!DisplayOnDrawing)
                return ("");

            esgLayer exportLayer = new esgLayer("");
            // A fresh layer keeps the export separate from any drawing layer.
            RenderToLayer(exportLayer);
            return (VRML.ExtrudeLayer(exportLayer, 1, false));
        }
    }
}
