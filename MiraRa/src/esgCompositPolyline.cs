/*
 * Models a polyline whose point list mixes plain vertices with arc points. An Arc-typed point and
 * the point after it form a three-point arc that starts at the point before it. CompositeSegments
 * turns the list into line and arc objects, and most queries walk that list: Length,
 * PointAlongLine, BreakAtDistance, Intersect, DistanceAlongPath and OnSegment. ConstructPath walks
 * the raw points instead, building the GDI+ path used both for drawing and for the hit-test
 * region. SubPolyline combines DistanceAlongPath with two BreakAtDistance calls, and the XML save
 * adds a Composit flag on top of the base polyline data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using SYTAREX.Services;
using System.Xml;
using System.Linq;


namespace MiraRa
{
    /// <summary>
    /// Every constructor sets CanRayTrace. The single-point constructors that take an esgPoint call
    /// Validate on it before storing it, while the X,Y constructor without colour stores its new
    /// point unvalidated.
    /// </summary>
    public class esgCompositPolyline : esgPolyline
    {
        #region Construction
        public esgCompositPolyline() : base() { CanRayTrace = true; }
        public esgCompositPolyline(esgPoint StartPoint) : base() { StartPoint.Validate(); CanRayTrace = true; Points.Add(StartPoint); }
        /// <summary>
        /// Both ends of the line are stored as they are, so the polyline starts with exactly one
        /// straight segment.
        /// </summary>
        public esgCompositPolyline(esgLine StartLine) : base() { Points.Add(StartLine.Start); Points.Add(StartLine.End); CanRayTrace = true; }
        public esgCompositPolyline(Color Color, float Weight, esgPoint StartPoint) : base() { this.Color = Color; this.Weight = Weight; StartPoint.Validate(); Points.Add(StartPoint); CanRayTrace = true; }
        public esgCompositPolyline(double X, double Y) : base() { Points.Add(new esgPoint(X, Y, PointTypes.Vertex)); CanRayTrace = true; }
        public esgCompositPolyline(Color Color, float Weight, double X, double Y) : base() { this.Color = Color; this.Weight = Weight; esgPoint P1 = new esgPoint(X, Y, PointTypes.Vertex); P1.Validate(); Points.Add(P1); CanRayTrace = true; }
        public esgCompositPolyline(Color Color, float Weight, esgPoint[] ThePoints)
        {
            this.Color = Color;
            this.Weight = Weight;
            // VerifyPoints receives the array by ref, so it may replace the array before it is
            // appended to Points.
            VerifyPoints(ref ThePoints);
            Points.AddRange(ThePoints);
            CanRayTrace = true;
        }

        /// <summary>
        /// constructor with an array of connection points
        /// </summary>
        /// <param name="ThePoints"></param>
        public esgCompositPolyline(esgPoint[] ThePoints)
            : base()
        {
            VerifyPoints(ref ThePoints);
            Points.AddRange(ThePoints);
            CanRayTrace = true;
        }
        #endregion

        #region Geometry

        public override string GeometryTypeName { get { return "CompositPolyline"; } }

        /// <summary>
        /// numbr of segments in this polyline
        /// </summary>
        public int NumSegments
        {
            // Counts vertices minus one, because arc points are not counted and each segment ends
            // on a vertex. For V0,A1,V2,V3 it gives 3-1=2 (one arc, then one line). An empty list
            // gives -1.
            get
            {
                int Segs = -1;
                foreach (esgPoint P in Points)
                    if (P.PointType == PointTypes.Vertex)
                        Segs++;
                return Segs;
            }
        }

        /// <summary>
        /// returns the total length of the polyline
        /// </summary>
        public double Length
        {
            get
            {
                // Arc segments add their curved length, not the chord between their ends.
                double TotalLength = 0.0;
                foreach (var Segment in CompositeSegments)
                    if (Segment is esgArc3pt)
                        TotalLength += (Segment as esgArc3pt).ArcLength;
                    else if (Segment is esgLine)
                        TotalLength += (Segment as esgLine).Length;
                return TotalLength;
            }
        }

        /// <summary>
        /// draws itself using GDI+
        /// </summary>
        /// <param name="dc"></param>
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // The path is rebuilt from the current points in view coordinates on every draw and
            // stroked with LineStyle.
            dc.DrawPath(LineStyle, ConstructPath(Surface));
        }

        /// <summary>
        /// converts graphical path into an erea path defining the outside boundary of this polyline
        /// </summary>
        /// <returns></returns>
        protected internal virtual GraphicsPath ConstructPath(RenderSurface Surface)
        {
            // Points[0] is read without a count check, so the list must hold at least one point.
            esgPoint LastPoint = Points[0];
            GraphicsPath pth = new GraphicsPath();
            pth.StartFigure();
            for (int ePoint = 1; ePoint < Points.Count; ePoint++)
            {
                // A vertex adds a straight line from the previous point. An arc point consumes the
                // next point as well, as the arc's end.
                if (Points[ePoint].PointType == PointTypes.Vertex)
                    pth.AddLine(Surface.TransWorldToView(LastPoint), Surface.TransWorldToView(Points[ePoint]));
                else if (Points[ePoint].PointType == PointTypes.Arc)
                {
                    // The arc is built from the previous point, the point after the arc point, and
                    // the arc point itself, in that order, matching CompositeSegments.
                    esgArc3pt.AddArcToAreaPath(Surface, pth, new esgArc3pt(LastPoint, Points[ePoint + 1], Points[ePoint]));
                    ePoint++;
                }
                // After an arc ePoint has been advanced, so the next segment starts from the arc's
                // end point.
                LastPoint = Points[ePoint];
            }
            return pth;
        }
        #endregion

        #region Operations
        /// <summary>
        /// clones this polyline for splitting, etc
        /// </summary>
        /// <returns></returns>
        public virtual esgCompositPolyline CloneGeometry()
        {
            // ToArray gives the new polyline its own list. Only colour, weight, points and
            // Reflective are carried over, unlike Clone, which goes through Copy.
            esgCompositPolyline Clone = new esgCompositPolyline(this.Color, this.Weight, this.Points.ToArray());
            Clone.Reflective = this.Reflective;
            return Clone;
        }

        public override esgGraphic Clone()
        {
            esgCompositPolyline Clone = new esgCompositPolyline();
            Clone.Copy(this);
            return Clone;
        }

        public void Copy(esgCompositPolyline Source)
        {
            base.Copy(Source);
        }

        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // The interactive region comes from the same path that Draw strokes, widened by
            // AreaPen so clicks near the line count as hits.
            AreaPath = ConstructPath(Surface);
            try
            {
                // If Widen throws, the error is swallowed and the region is built from the
                // unwidened path.
                AreaPath.Widen(AreaPen);
            }
            catch { }
            AreaRegion = new Region(AreaPath);
        }

        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            // Handle numbers start at 1. An arc point stays an arc point when dragged, so the
            // segment layout does not change.
            if (Points[handleNumber - 1].PointType == PointTypes.Arc)
                point.PointType = PointTypes.Arc;
            Points[handleNumber - 1] = point;
            // CleanArcPoints runs after the replacement and before Invalidate, so the cached path
            // and region are rebuilt from the cleaned list.
            CleanArcPoints();
            Invalidate();
        }

        /// <summary>
        /// Adds a point of specified type
        /// </summary>
        /// <param name="ThePoint"></param>
        /// <param name="PointType"></param>
        public void AddPoint(esgPoint ThePoint, PointTypes PointType)
        {
            // The type is set on the caller's point before it is handed to the inherited
            // single-argument AddPoint.
            ThePoint.PointType = PointType;
            AddPoint(ThePoint);
        }

        public void AddPoint(esgPoint ThePoint, PointTypes PointType, bool Force = true)
        {
            ThePoint.PointType = PointType;
            // Force is passed through to the base AddPoint, which decides how it is used.
            base.AddPoint(ThePoint, Force);
        }

        /// <summary>
        /// Adds an absolute XY coordinate to the polyline end
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void AddPoint(double X, double Y, PointTypes PointType = PointTypes.Vertex)
        {
            AddPoint(new esgPoint(X, Y, PointType));
        }

        /// <summary>
        /// The new point is projected from the current last point by Distance at Angle, and then
        /// appended.
        /// </summary>
        public void AddRelativePoint(double Distance, float Angle, PointTypes PointType = PointTypes.Vertex)
        { AddPoint(LastPoint.Project(Distance, Angle, PointType)); }

        /// <summary>
        /// returns composite geometry object list
        /// </summary>
        public List<esgGraphic> CompositeSegments
        {
            get
            {
                // Walks the points pairwise. A following point of type Arc makes this index the
                // start of an arc.
                List<esgGraphic> Segments = new List<esgGraphic>();
                for (int i = 0; i < Points.Count - 1; i++)
                {
                    if (Points[i + 1].PointType == PointTypes.Arc)
                    {
                        // Arc from Points[i] to Points[i+2], with the arc point as the third
                        // argument. For V0,A1,V2,V3 this gives arc(V0,V2,A1) followed by
                        // line(V2,V3).
                        Segments.Add(new esgArc3pt(Points[i], Points[i + 2], Points[i + 1]));
                        // This extra increment, plus the loop's own, moves i to the arc's end
                        // point, which becomes the next segment's start.
                        i++;
                    }
                    else
                    {
                        Segments.Add(new esgLine(Points[i], Points[i + 1]));
                    }
                }
                return Segments;
            }
        }

        public override void Move(double deltaX, double deltaY)
        {
            // Each point is read, shifted and written back into the list, then Invalidate rebuilds
            // the cached geometry.
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint P = Points[i];
                P.X += deltaX;
                P.Y += deltaY;
                Points[i] = P;
            }
            this.Invalidate();
        }

        /// <summary>
        /// calculates the point along the line at the specified distance of travel
        /// </summary>
        /// <param name="Distance"></param>
        /// <returns></returns>
        public esgPoint PointAlongLine(double Distance)
        {
            // Distances past the total length return the empty point below.
            if (Distance <= Length)
            {
                esgGraphic TheSegment = null;
                double Len;
                // Subtracts each whole segment's length until the remainder fits in one. With
                // segments of length 3 and 4 and Distance 5, the first leaves 2, and the point is
                // found 2 units along the second.
                foreach (var Segment in CompositeSegments)
                {
                    TheSegment = Segment;
                    Len = 0.0;
                    if (Segment is esgArc3pt)
                        Len = (Segment as esgArc3pt).ArcLength;
                    else if (Segment is esgLine)
                        Len = (Segment as esgLine).Length;
                    if (Distance <= Len)
                        break;
                    Distance -= Len;
                }
                if (TheSegment is esgArc3pt)
                    return (TheSegment as esgArc3pt).PointAlongArc(Distance);
                return (TheSegment as esgLine).PointAlongLine(Distance);
            }
            // The esgPoint(true) constructor builds the empty point that callers test for.
            return new esgPoint(true); // returns an empty point
        }

        public esgPolyline ClipToLength(double ClipLength)
        {
            // A negative length gives null. A length of 0 gives a polyline holding only the first
            // point.
            if (ClipLength < 0)
                return null;
            esgPolyline Clone = new esgPolyline(Points[0]);
            // Points are copied into a plain esgPolyline until its Length reaches ClipLength or
            // the points run out.
            for (int i = 1; Clone.Length < ClipLength; i++)
                if (i >= Points.Count)
                    break;
                else
                    Clone.AddPoint(Points[i]);
            // The last point added overshot the target, so it is pulled back along the final
            // segment. For (0,0),(10,0),(10,10) clipped to 15, the length reaches 20, delta is 5,
            // and the end moves to 5 along the segment from (10,0), giving (10,5).
            if (Clone.Length > ClipLength)
            {
                double deltaLength = Clone.Length - ClipLength;
                esgLine Segment = Clone.LastSegment();
                Clone.Points[Clone.Points.Count - 1] = esgMath.OffsetDistanceDegrees(Segment.Start, Segment.Length - deltaLength, Segment.Angle);
            }
            return Clone;
        }

        public void BreakAtDistance(double Distance, out esgCompositPolyline Line1, out esgCompositPolyline Line2)
        {
            // A distance past the end leaves the whole polyline in Line1 and sets Line2 to null.
            if (Distance > Length)
            {
                Line1 = CloneGeometry();
                Line2 = null;
                return;
            }
            // Line1 collects the end points (and arc points) of every whole segment before the
            // break.
            Line1 = new esgCompositPolyline(Points[0]);

            List<esgGraphic> Segments = CompositeSegments;

            esgGraphic ThisSegment = null;
            int iSegment = 0;
            for (iSegment = 0; iSegment < Segments.Count(); iSegment++)
            {
                ThisSegment = Segments[iSegment];
                double Len = 0.0;
                List<esgPoint> SegmentPoints = new List<esgPoint>();
                if (ThisSegment is esgArc3pt)
                {
                    Len = (ThisSegment as esgArc3pt).ArcLength;
                    SegmentPoints.Add((ThisSegment as esgArc3pt).CenterArc);
                    SegmentPoints.Add((ThisSegment as esgArc3pt).EndPoint);
                }
                else if (ThisSegment is esgLine)
                {
                    Len = (ThisSegment as esgLine).Length;
                    SegmentPoints.Add((ThisSegment as esgLine).EndPoint);
                }
                // The segment holding the break stops the loop, and Distance is left as the offset
                // inside that segment.
                if (Distance <= Len)
                    break;
                Distance -= Len;
                Line1.Points.AddRange(SegmentPoints);
            }
            Line2 = new esgCompositPolyline();
            if (ThisSegment is esgArc3pt)
            {
                esgArc3pt Arc1 = null;
                esgArc3pt Arc2 = null;
                (ThisSegment as esgArc3pt).BreakAtDistance(Distance, out Arc1, out Arc2);
                Line1.AddPoint(Arc1.CenterArc);
                Line1.AddPoint(Arc1.End);
                Line2.AddPoint(Arc2.Start);
                Line2.AddPoint(Arc2.CenterArc);
                Line2.AddPoint(Arc2.End);
                // The split arc's end is already in Line2, so the tail loop skips this segment.
                iSegment++;
            }
            else if (ThisSegment is esgLine)
            {
                // For a line, the break point ends Line1 and starts Line2. iSegment is not
                // advanced, so the tail loop below adds this line's end point to Line2.
                esgPoint iPoint = (ThisSegment as esgLine).PointAlongLine(Distance);
                Line1.AddPoint(iPoint);
                Line2.AddPoint(iPoint);
            }

            // Copies the remaining segments into Line2 as arc point plus end, or as end only,
            // matching the point layout used by CompositeSegments.
            for (; iSegment < Segments.Count; iSegment++)
            {
                ThisSegment = Segments[iSegment];
                if (ThisSegment is esgArc3pt)
                {
                    Line2.Points.Add((ThisSegment as esgArc3pt).CenterArc);
                    Line2.Points.Add((ThisSegment as esgArc3pt).EndPoint);
                }
                else if (ThisSegment is esgLine)
                {
                    Line2.Points.Add((ThisSegment as esgLine).EndPoint);
                }
            }
        }

        public bool Intersect(ref esgLine TheLine, out esgPoint ThePoint, out int SegmentNum)
        {
            List<esgGraphic> Segments = CompositeSegments;
            // Returns the first segment, in path order, that meets TheLine. SegmentNum is that
            // segment's zero-based index in CompositeSegments.
            for (int i = 0; i < NumSegments; i++)
            {
                esgGraphic Segment = Segments[i];
                if (Segment is esgArc3pt)
                {
                    esgArc3pt Arc = Segment as esgArc3pt;
                    ThePoint = esgPoint.EmptyPoint;
                    esgPoint P2 = esgPoint.EmptyPoint;
                    // Arc.Intersect can report two points, but only the first is returned through
                    // ThePoint.
                    if (Arc.Intersect(ref TheLine, ref ThePoint, ref P2))
                    {
                        SegmentNum = i;
                        return true;
                    }
                }
                else
                {
                    esgLine Line = Segment as esgLine;
                    if (Line.Intersect(ref TheLine, out ThePoint))
                    {
                        // Line.Intersect alone is not used as the answer. The point must also lie
                        // within both this segment and TheLine.
                        bool P1inBounds = Line.OnSegment(ref ThePoint);
                        bool P2inBounds = TheLine.OnSegment(ref ThePoint);
                        if (P1inBounds && P2inBounds)
                        {
                            SegmentNum = i;
                            return true;
                        }
                    }
                }
            }
            // When nothing is found, the outputs are set to the empty point and -1.
            ThePoint = esgPoint.EmptyPoint;
            SegmentNum = -1;
            return false;
        }

        /// <summary>
        /// returns a polyline between point1 and point2 if they both fall along this polyline
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public esgCompositPolyline SubPolyline(esgPoint point1, esgPoint point2)
        {
            double dist1, dist2;
            // Either point not lying on the path makes the result null.
            if (!DistanceAlongPath(ref point1, out dist1) || !DistanceAlongPath(ref point2, out dist2))
                return null;
            double L1 = dist1;
            double L2 = dist2;
            // The distances are ordered so the result runs in path direction whatever order the
            // points were given in.
            if (dist1 > dist2)
            {
                L2 = dist1;
                L1 = dist2;
            }
            esgCompositPolyline Piece1, Piece2;
            BreakAtDistance(L1, out Piece1, out Piece2);
            esgCompositPolyline Piece3, Piece4;
            // Piece2 starts at L1, so the second break is at L2-L1. With distances 7 and 3, the
            // first break is at 3 and the second at 4 into Piece2, so Piece3 spans 3 to 7.
            Piece2.BreakAtDistance(L2 - L1, out Piece3, out Piece4);
            return Piece3;
        }

        public bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, bool ignoreFirstSegment = false)
        {
            TheDistance = 0.0;
            // OnSegment checks every segment first. A point off the path returns false with a
            // distance of 0.
            if (!OnSegment(ref ThePoint)) // reject points not on path
                return false;
            bool IgnoredFirstSegment = false;

            // With ignoreFirstSegment, the first segment is neither tested nor counted, so the
            // distance is measured from the start of the second segment.
            foreach (esgGraphic Segment in CompositeSegments)
                if (ignoreFirstSegment && !IgnoredFirstSegment)
                    IgnoredFirstSegment = true;
                else if (Segment is esgArc3pt)
                {
                    esgArc3pt Arc = Segment as esgArc3pt;
                    if (Arc.OnArc(ref ThePoint))
                    {
                        // Distance within the matching arc is added and the walk stops. A point
                        // shared by two segments is therefore measured on the earlier one.
                        TheDistance += Arc.Distance(ThePoint);
                        break;
                    }
                    else
                        TheDistance += Arc.ArcLength;
                }
                else if (Segment is esgLine)
                {
                    esgLine Line = Segment as esgLine;
                    if (Line.OnSegment(ref ThePoint))
                    {
                        // For a line, the partial distance is measured straight from the segment's
                        // start.
                        TheDistance += Line.Start.Distance(ThePoint);
                        break;
                    }
                    else
                        TheDistance += Line.Length;
                }
            return true;
        }

        public void ClosePolygon()
        {
            if (!IsValid())
                return;
            // Appends a copy of the first point unless the last point already equals it, so
            // calling this twice adds nothing more.
            if (Points[0] != LastPoint)
                AddPoint(Points[0]);
        }

        public override bool IsValid()
        { return Points != null && Points.Count > 1; }

        /// <summary>
        /// scales the x and y dimensions about the origin
        /// </summary>
        /// <param name="X">X Scale</param>
        /// <param name="Y">Y Scale</param>
        public void Scale(double X, double Y)
        {
            // Scales about the origin (0,0) by multiplying each coordinate. For example, (2,3)
            // with X=2, Y=0.5 becomes (4,1.5).
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint P = Points[i];
                P.X *= X;
                P.Y *= Y;
                Points[i] = P;
            }
        }

        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint P = Points[i];
                // Each point scales itself about RefPoint and is then written back into the list.
                P.Scale(RefPoint, ScaleX, ScaleY);
                Points[i] = P;
            }
        }

        public bool OnSegment(ref esgPoint ThePoint)
        {
            foreach (esgGraphic Segment in CompositeSegments)
                if (Segment is esgArc3pt && (Segment as esgArc3pt).OnArc(ref ThePoint))
                    return true;
                else if (Segment is esgLine && (Segment as esgLine).OnSegment(ref ThePoint))
                    return true;
            return false;
        }
        /// <summary>
        /// Same walk as OnSegment, but line segments use their own OnSegmentExclusive test while
        /// arcs still use OnArc.
        /// </summary>
        public bool OnSegmentExclusive(ref esgPoint ThePoint)
        {
            foreach (esgGraphic Segment in CompositeSegments)
                if (Segment is esgArc3pt && (Segment as esgArc3pt).OnArc(ref ThePoint))
                    return true;
                else if (Segment is esgLine && (Segment as esgLine).OnSegmentExclusive(ref ThePoint))
                    return true;
            return false;
        }

        public esgPolyline Invert()
        {
            // Returns a plain esgPolyline with the points in reverse order. Every point is reset
            // to Vertex, so arcs become straight runs through their defining points.
            esgPolyline Inverted = new esgPolyline();
            for (int i = Points.Count - 1; i >= 0; i--)
                Inverted.Points.Add(new esgPoint(Points[i].X, Points[i].Y, PointTypes.Vertex));
            return Inverted;
        }

        /// <summary>
        /// returns a simple string list of points
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder Txt = new System.Text.StringBuilder("{");
            for (int i = 0; i < Points.Count; i++)
            {
                if (i > 0)
                    Txt.Append("  ");
                // Coordinates are joined with a comma and points are separated by two spaces, e.g.
                // {0,0  10,0}. The doubles are formatted with the current culture.
                Txt.Append(Points[i].X + "," + Points[i].Y);
            }
            Txt.Append("}");
            return Txt.ToString();
        }
        #endregion

        #region XML Load/Save
        /// <summary>
        /// saves this polyline to an XML file
        /// </summary>
        /// <param name="Node"></param>
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // The base save writes the polyline data, and the Composit attribute set to true is
            // added on top. Loading only runs the base load and does not read this attribute.
            sytarexXML.AddAttribute(Node, "Composit", true);
        }

        /// <summary>
        /// loads this polyline from a specifid node in the xml file
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        public override void XMLNodeLoad(XmlElement Node)
        { base.XMLNodeLoad(Node); }
        #endregion
    }
}
