using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// Open path of straight segments through Points, in order. Every point is treated as a
    /// vertex here (esgCompositPolyline reads Arc points as arcs). Distances along the path are
    /// measured from the first point.
    /// </summary>
    public class esgPolyline : esgGraphic, IDXF, ISnapHelper, IAlignmentHelper, IPolyHelper
    {
        public List<esgPoint> Points = new List<esgPoint>();
        public float Weight = 1f;

        #region Constructors

        public esgPolyline()
        {
            CanRayTrace = true;
        }

        public esgPolyline(esgPoint StartPoint) : this()
        {
            StartPoint.Validate();
            Points.Add(StartPoint);
        }

        public esgPolyline(esgLine StartLine) : this()
        {
            Points.Add(StartLine.Start);
            Points.Add(StartLine.End);
        }

        public esgPolyline(double X, double Y) : this(new esgPoint(X, Y, PointTypes.Vertex)) { }

        public esgPolyline(Color Color, float Weight, esgPoint StartPoint) : this(StartPoint)
        {
            _Pen = new Pen(Color, Weight);
            this.Weight = Weight;
        }

        public esgPolyline(Color Color, float Weight, double X, double Y) : this(Color, Weight, new esgPoint(X, Y, PointTypes.Vertex)) { }

        public esgPolyline(params esgPoint[] ThePoints) : this()
        {
            VerifyPoints(ref ThePoints);
            Points.AddRange(ThePoints);
        }

        public esgPolyline(Color Color, float Weight, esgPoint[] ThePoints) : this(ThePoints)
        {
            _Pen = new Pen(Color, Weight);
            this.Weight = Weight;
        }

        #endregion

        #region Points and segments

        public override string GeometryTypeName { get { return "Polyline"; } }

        public virtual esgPoint FirstPoint
        {
            get { return Points[0]; }
            set { Points[0] = value; }
        }

        public esgPoint LastPoint
        {
            get { return Points[Points.Count - 1]; }
            set { Points[Points.Count - 1] = value; }
        }

        /// <summary>
        /// The first point under the name the line shapes use.
        /// </summary>
        public esgPoint Start
        {
            get { return FirstPoint; }
            set { FirstPoint = value; }
        }

        /// <summary>
        /// True when the path ends where it starts.
        /// </summary>
        public bool Closed
        {
            get { return Points.Count > 2 && Points[0] == Points[Points.Count - 1]; }
        }

        public int NumSegments
        {
            get { return Math.Max(Points.Count - 1, 0); }
        }

        /// <summary>
        /// Segment Index runs from Points[Index] to Points[Index + 1].
        /// </summary>
        public esgLine Segment(int Index)
        {
            return new esgLine(Points[Index], Points[Index + 1]);
        }

        /// <summary>
        /// Null when the path has no segment.
        /// </summary>
        public esgLine FirstSegment()
        {
            return NumSegments > 0 ? Segment(0) : null;
        }

        public esgLine LastSegment()
        {
            return NumSegments > 0 ? Segment(NumSegments - 1) : null;
        }

        public IEnumerable<esgLine> Segments
        {
            get
            {
                for (int i = 0; i < NumSegments; i++)
                    yield return Segment(i);
            }
        }

        public override esgLine[] Lines()
        {
            return new List<esgLine>(Segments).ToArray();
        }

        /// <summary>
        /// Segment Index as a graphic of its own, carrying this path's style, ray tracing
        /// properties and material.
        /// </summary>
        public esgLine SegmentGraphic(int Index)
        {
            esgLine rval = Segment(Index);
            rval.Copy((esgGraphic)this);
            rval.Weight = Weight;
            rval.MaterialName = MaterialName;
            rval.CanRayTrace = CanRayTrace;
            return rval;
        }

        public double Length
        {
            get
            {
                double rval = 0;
                foreach (esgLine l in Segments)
                    rval += l.Length;
                return rval;
            }
        }

        public override esgPolyline Polyline()
        {
            return this;
        }

        public override bool IsValid()
        {
            return Points.Count > 1;
        }

        /// <summary>
        /// Adds a point unless it repeats the last one.
        /// </summary>
        public void AddPoint(esgPoint ThePoint)
        {
            AddPoint(ThePoint, false);
        }

        /// <summary>
        /// Force adds the point even when it repeats the last one.
        /// </summary>
        public void AddPoint(esgPoint ThePoint, bool Force)
        {
            if (!Force && Points.Count > 0 && LastPoint == ThePoint)
                return;
            Points.Add(ThePoint);
            Invalidate();
        }

        /// <summary>
        /// Adds the point Distance away from the last point at Angle degrees.
        /// </summary>
        public void AddRelativePoint(double Distance, float Angle)
        {
            AddPoint(LastPoint.Project(Distance, Angle, PointTypes.Vertex));
        }

        /// <summary>
        /// Adds the point as it is, repeats and point type included.
        /// </summary>
        public void Append(esgPoint ThePoint)
        {
            Points.Add(ThePoint);
            Invalidate();
        }

        /// <summary>
        /// Closes the path by repeating the first point at the end.
        /// </summary>
        public void ClosePolygon()
        {
            if (IsValid() && FirstPoint != LastPoint)
                AddPoint(FirstPoint, true);
        }

        /// <summary>
        /// Replaces unset coordinates with 0 and turns Arc points that cannot start an arc (the
        /// first, the last, or one followed by another Arc point) into vertices.
        /// </summary>
        protected void VerifyPoints(ref esgPoint[] ThePoints)
        {
            for (int i = 0; i < ThePoints.Length; i++)
            {
                ThePoints[i].Validate();
                if (ThePoints[i].PointType == PointTypes.Arc
                    && (i == 0 || i == ThePoints.Length - 1 || ThePoints[i + 1].PointType == PointTypes.Arc))
                    ThePoints[i].PointType = PointTypes.Vertex;
            }
        }

        /// <summary>
        /// Applies the VerifyPoints rules to Points.
        /// </summary>
        protected void CleanArcPoints()
        {
            esgPoint[] thePoints = Points.ToArray();
            VerifyPoints(ref thePoints);
            Points.Clear();
            Points.AddRange(thePoints);
        }

        /// <summary>
        /// Sets the type (Vertex or Arc) of the point under handle handleNumber.
        /// </summary>
        public void SetHandleType(PointTypes PointType, int handleNumber)
        {
            esgPoint p = Points[handleNumber - 1];
            p.PointType = PointType;
            Points[handleNumber - 1] = p;
            CleanArcPoints();
            Invalidate();
        }

        /// <summary>
        /// IPolyHelper: extends the path by a copy of its last segment.
        /// </summary>
        public virtual void AppendPoint()
        {
            esgLine last = LastSegment();
            if (last != null)
                AddPoint(last.End.Project(last.Length, last.Angle, PointTypes.Vertex));
        }

        /// <summary>
        /// IPolyHelper: removes the last point, keeping at least one segment.
        /// </summary>
        public virtual void TruncatePoint()
        {
            if (Points.Count > 2)
                Points.RemoveAt(Points.Count - 1);
            CleanArcPoints();
        }

        #endregion

        #region Measuring along the path

        /// <summary>
        /// The point Distance along the path from its start, or an empty point when Distance is
        /// past the end.
        /// </summary>
        public esgPoint PointAlongLine(double Distance)
        {
            esgLine theSegment;
            return PointAlongLine(Distance, false, out theSegment);
        }

        /// <summary>
        /// The point Distance along the path and the segment it lies on. With IgnoreFirstSegment
        /// the distance is measured from the end of the first segment. Beyond the end the point is
        /// empty and Segment null.
        /// </summary>
        public esgPoint PointAlongLine(double Distance, bool IgnoreFirstSegment, out esgLine Segment)
        {
            Segment = null;
            for (int i = IgnoreFirstSegment ? 1 : 0; i < NumSegments; i++)
            {
                esgLine l = this.Segment(i);
                if (Distance <= l.Length)
                {
                    Segment = l;
                    return l.PointAlongLine(Distance);
                }
                Distance -= l.Length;
            }
            return esgPoint.EmptyPoint;
        }

        public bool OnSegment(ref esgPoint ThePoint)
        {
            foreach (esgLine l in Segments)
                if (l.OnSegment(ref ThePoint))
                    return true;
            return false;
        }

        public bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, bool ignoreFirstSegment = false)
        {
            esgLine theSegment;
            return DistanceAlongPath(ref ThePoint, out TheDistance, out theSegment, ignoreFirstSegment);
        }

        /// <summary>
        /// Distance along the path to a point on it, and the segment that holds the point. Points
        /// off the path give false. With ignoreFirstSegment the first segment is skipped and not
        /// counted.
        /// </summary>
        public bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, out esgLine TheSegment, bool ignoreFirstSegment = false)
        {
            TheDistance = 0.0;
            TheSegment = null;
            if (!OnSegment(ref ThePoint))
                return false;
            for (int i = ignoreFirstSegment ? 1 : 0; i < NumSegments; i++)
            {
                esgLine l = Segment(i);
                if (l.OnSegment(ref ThePoint))
                {
                    TheDistance += l.Start.Distance(ThePoint);
                    TheSegment = l;
                    break;
                }
                TheDistance += l.Length;
            }
            return true;
        }

        /// <summary>
        /// Splits the path Distance from its start. Line1 runs to the break point and Line2 from
        /// it. A distance past the end gives a copy in Line1 and null in Line2.
        /// </summary>
        public void BreakAtDistance(double Distance, out esgPolyline Line1, out esgPolyline Line2)
        {
            Line1 = CloneGeometry();
            if (Distance > Length)
            {
                Line2 = null;
                return;
            }
            Line1 = new esgPolyline(Color, Weight, FirstPoint);
            Line2 = new esgPolyline(Color, Weight, FirstPoint);
            Line1.Reflective = Line2.Reflective = Reflective;
            int i = 0;
            for (; i < NumSegments; i++)
            {
                esgLine l = Segment(i);
                if (Distance <= l.Length)
                {
                    esgPoint breakPoint = l.PointAlongLine(Distance);
                    Line1.AddPoint(breakPoint);
                    Line2.Points[0] = breakPoint;
                    Line2.AddPoint(l.End);
                    break;
                }
                Distance -= l.Length;
                Line1.AddPoint(l.End, true);
            }
            for (i++; i < NumSegments; i++)
                Line2.AddPoint(Points[i + 1], true);
        }

        /// <summary>
        /// The part of the path within ClipLength of its start; null for a negative length.
        /// </summary>
        public esgPolyline ClipToLength(double ClipLength)
        {
            if (ClipLength < 0)
                return null;
            esgPolyline Line1, Line2;
            BreakAtDistance(ClipLength, out Line1, out Line2);
            return Line1;
        }

        /// <summary>
        /// The first crossing, in path order, of a segment with TheLine, both taken as segments.
        /// SegmentNum is the index of the segment crossed, or -1.
        /// </summary>
        public bool Intersect(ref esgLine TheLine, out esgPoint ThePoint, out int SegmentNum)
        {
            for (int i = 0; i < NumSegments; i++)
            {
                esgLine l = Segment(i);
                if (l.Intersect(ref TheLine, out ThePoint) && l.OnSegment(ref ThePoint) && TheLine.OnSegment(ref ThePoint))
                {
                    SegmentNum = i;
                    return true;
                }
            }
            ThePoint = esgPoint.EmptyPoint;
            SegmentNum = -1;
            return false;
        }

        /// <summary>
        /// A copy running the other way.
        /// </summary>
        public esgPolyline Invert()
        {
            esgPolyline rval = CloneGeometry();
            rval.Points.Reverse();
            return rval;
        }

        #endregion

        #region esgGraphic

        public virtual esgPolyline CloneGeometry()
        {
            esgPolyline rval = new esgPolyline(Color, Weight, Points.ToArray());
            rval.Reflective = Reflective;
            return rval;
        }

        public override esgGraphic Clone()
        {
            esgPolyline rval = new esgPolyline();
            rval.Copy(this);
            return rval;
        }

        /// <summary>
        /// Copies the points, weight, style and material of Source.
        /// </summary>
        public void Copy(esgPolyline Source)
        {
            Points = new List<esgPoint>(Source.Points);
            Weight = Source.Weight;
            Refractive = Source.Refractive;
            VelocityLong = Source.VelocityLong;
            VelocityShear = Source.VelocityShear;
            MaterialName = Source.MaterialName;
            CanRayTrace = Source.CanRayTrace;
            base.Copy(Source);
            Invalidate();
        }

        public override esgPoint[] BoundingPoints()
        {
            return Points.ToArray();
        }

        public override esgPoint[] SnapPoints()
        {
            return Points.ToArray();
        }

        public override string Readout(IFormatReadout Formatter)
        {
            return Formatter.FormatDistance(Math.Round(Length, 1));
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            if (Points.Count > 1)
                dc.DrawLines(LineStyle, Surface.TransWorldToView(Points));
        }

        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = new GraphicsPath();
            if (Points.Count > 1)
                AreaPath.AddLines(Surface.TransWorldToView(Points));
            try
            {
                AreaPath.Widen(AreaPen);
            }
            catch
            {
            }
            AreaRegion = new Region(AreaPath);
        }

        public override int HandleCount
        {
            get { return Points.Count; }
        }

        /// <summary>
        /// Handle n is Points[n - 1].
        /// </summary>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            return Points[handleNumber - 1];
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            Points[handleNumber - 1] = point;
            Invalidate();
        }

        /// <summary>
        /// A dragged point is kept square to the point before it (the next one for the first).
        /// </summary>
        public override esgPoint OrthoRefPoint(int Handle)
        {
            if (Handle > 1)
                return Points[Handle - 2];
            return Points.Count > 1 ? Points[1] : esgPoint.EmptyPoint;
        }

        public override void Move(double deltaX, double deltaY)
        {
            for (int i = 0; i < Points.Count; i++)
                Points[i] = Points[i].Offset(deltaX, deltaY);
            Invalidate();
        }

        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint p = Points[i];
                p.Scale(RefPoint, ScaleX, ScaleY);
                Points[i] = p;
            }
            Invalidate();
        }

        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            if (Direction == ArcDirections.Clockwise)
                Degrees = -Degrees;
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint p = RefPoint.Project(RefPoint.Distance(Points[i]), esgMath.FixAngle(RefPoint.Angle(Points[i]) + Degrees));
                p.PointType = Points[i].PointType;
                Points[i] = p;
            }
            Invalidate();
        }

        /// <summary>
        /// Turns the path Degrees counterclockwise about RefPoint.
        /// </summary>
        public void Rotate(esgPoint RefPoint, double Degrees)
        {
            Rotate(RefPoint, Degrees, ArcDirections.CounterClockwise);
        }

        public override void FlipH(esgPoint Center)
        {
            for (int i = 0; i < Points.Count; i++)
                Points[i] = new esgPoint(2 * Center.X - Points[i].X, Points[i].Y, Points[i].PointType);
            Invalidate();
        }

        public override void FlipV(esgPoint Center)
        {
            for (int i = 0; i < Points.Count; i++)
                Points[i] = new esgPoint(Points[i].X, 2 * Center.Y - Points[i].Y, Points[i].PointType);
            Invalidate();
        }

        /// <summary>
        /// Same points in the same order; style is not compared.
        /// </summary>
        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            esgPolyline theCompare = Compare as esgPolyline;
            if (theCompare == null || theCompare.GetType() != GetType() || theCompare.Points.Count != Points.Count)
                return false;
            for (int i = 0; i < Points.Count; i++)
                if (Points[i] != theCompare.Points[i])
                    return false;
            return true;
        }

        #endregion

        #region Snapping

        public virtual bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            return SnapLines(Segments, PointRef, Tolerance, true, out PointSnap);
        }

        public virtual bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            return SnapLines(Segments, PointRef, Tolerance, false, out PointSnap);
        }

        /// <summary>
        /// The nearest snap (middle or nearest point) of Lines within Tolerance; esgRectangle
        /// snaps to its sides through it too.
        /// </summary>
        internal static bool SnapLines(IEnumerable<esgLine> Lines, esgPoint PointRef, double Tolerance, bool Middle, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            double best = Tolerance;
            esgPoint candidate;
            foreach (esgLine l in Lines)
            {
                bool found = Middle ? l.SnapMiddle(PointRef, Tolerance, out candidate) : l.SnapNearest(PointRef, Tolerance, out candidate);
                if (found && PointRef.Distance(candidate) <= best)
                {
                    best = PointRef.Distance(candidate);
                    PointSnap = candidate;
                }
            }
            return PointSnap.IsValid;
        }

        public void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign, ref double YAlign)
        {
            foreach (esgPoint p in Points)
                if (InEdit == false || p.Distance(PointRef) > ExcludeBuffer)
                    p.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
        }

        #endregion

        #region Export

        public virtual void DxfExport(StringBuilder Buffer)
        {
            foreach (esgLine l in Segments)
                l.DxfExport(Buffer);
        }

        /// <summary>
        /// The points as a VRML cross section: " [ x y, x y ] ".
        /// </summary>
        public string VRML()
        {
            StringBuilder f = new StringBuilder();
            foreach (esgPoint p in Points)
            {
                if (f.Length > 0) f.Append(", ");
                f.Append(p.X.ToString(esgMath.NeutralNumberFormat) + " " + p.Y.ToString(esgMath.NeutralNumberFormat));
            }
            return " [ " + f + " ] ";
        }

        public override string SVG(XmlDocument doc = null, RenderSurface Surface = null)
        {
            if (doc == null)
                doc = new XmlDocument();
            XmlElement node = doc.CreateElement("polyline");
            StringBuilder pts = new StringBuilder();
            foreach (esgPoint p in Points)
            {
                PointF v = Surface == null ? (PointF)p : Surface.TransWorldToView(p);
                pts.Append(v.X.ToString(esgMath.NeutralNumberFormat) + "," + v.Y.ToString(esgMath.NeutralNumberFormat) + " ");
            }
            sytarexXML.AddAttribute(node, "points", pts.ToString().Trim());
            SGVStyle(node);
            node.SetAttribute("fill", "none");
            return node.OuterXml;
        }

        /// <summary>
        /// Points are saved as one attribute, each point's XMLString separated by a space.
        /// </summary>
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            StringBuilder pts = new StringBuilder();
            foreach (esgPoint p in Points)
            {
                if (pts.Length > 0) pts.Append(' ');
                pts.Append(p.XMLString);
            }
            sytarexXML.AddAttribute(Node, "Points", pts.ToString());
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            LineStyle = new Pen(Color.Black);
            base.XMLNodeLoad(Node);
            Points.Clear();
            foreach (string pt in sytarexXML.GetAttribute(Node, "Points").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                esgPoint p = new esgPoint();
                p.XMLString = pt;
                Points.Add(p);
            }
            Invalidate();
        }

        public override string ToString()
        {
            return "{" + string.Join(" ", Points) + "}";
        }

        #endregion
    }
}
