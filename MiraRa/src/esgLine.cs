/*
 * Models a straight segment between two points as a drawable, editable graphic. Bounds, length,
 * angle and the center are worked out from the Start and End points each time they are read. The
 * class also supplies geometric edits (move, extend, rotate, flip, split, offset) and output as
 * XML, SVG and DXF. Point-on-line, side and intersection tests use the implicit form Ax + By = C
 * held in m_A, m_B and m_C. SetUpABC refreshes these only in the constructors, Move, OnLine,
 * LeftSide and Intersect; direct writes to Start or End, handle moves, Scale and Rotate leave them
 * as they were. Handle 1 edits Start, and any other handle number edits End.
 */
using System;
using System.Drawing;
using System.Text;
using System.Xml;
using SYTAREX.Services;
using Math = System.Math;

namespace MiraRa
{
   public class esgLine : esgGraphic, IDXF, ISnapHelper, IAlignmentHelper
    {
        /// <summary>
        /// Constant flag. It is separate from the CanRayTrace member, which each constructor sets
        /// and which is not declared in this class.
        /// </summary>
        public const bool CanRaytrace = true;
        public esgPoint Start = new esgPoint(0, 0, PointTypes.Vertex);
        public esgPoint End = new esgPoint(0, 0, PointTypes.Vertex);
        public float Weight = 1f;
        /// <summary>
        /// Cached coefficients of the line through Start and End: A = End.Y − Start.Y, B = Start.X
        /// − End.X, C = A·Start.X + B·Start.Y. They only match the endpoints as of the last
        /// SetUpABC call.
        /// </summary>
        protected double m_A;
        protected double m_B;
        protected double m_C;

        /// <summary>
        /// Leaves both endpoints at the origin and does not call SetUpABC, so the coefficients stay
        /// zero until a later refresh. Clone builds on this constructor.
        /// </summary>
        public esgLine()
        {
            CanRayTrace = true;
        }

        /// <summary>
        /// Every coordinate-taking constructor follows the same order: store the endpoints, compute
        /// A, B and C, then validate each endpoint.
        /// </summary>
        public esgLine(Color Color, float Weight, double StartX, double StartY, double EndX, double EndY)
        {
            CanRayTrace = true;
            this.Color = Color;
            this.Weight = Weight;
            Start = new esgPoint(StartX, StartY, PointTypes.Vertex);
            End = new esgPoint(EndX, EndY, PointTypes.Vertex);
            SetUpABC();
            ValidatePoints();
        }

        /// <summary>
        /// The pen becomes LineStyle, while Color and Weight keep their defaults.
        /// </summary>
        public esgLine(Pen Pen, double StartX, double StartY, double EndX, double EndY)
        {
            CanRayTrace = true;
            LineStyle = Pen;
            Start = new esgPoint(StartX, StartY, PointTypes.Vertex);
            End = new esgPoint(EndX, EndY, PointTypes.Vertex);
            SetUpABC();
            ValidatePoints();
        }

        public esgLine(double StartX, double StartY, double EndX, double EndY)
        {
            CanRayTrace = true;
            Start = new esgPoint(StartX, StartY, PointTypes.Vertex);
            End = new esgPoint(EndX, EndY, PointTypes.Vertex);
            SetUpABC();
            ValidatePoints();
        }

        public esgLine(esgPoint Start, esgPoint End)
        {
            CanRayTrace = true;
            this.Start = Start;
            this.End = End;
            SetUpABC();
            ValidatePoints();
        }

        public esgLine(Color Color, float Weight, esgPoint Start, esgPoint End)
        {
            CanRayTrace = true;
            this.Color = Color;
            this.Weight = Weight;
            this.Start = Start;
            this.End = End;
            SetUpABC();
            ValidatePoints();
        }

        public esgLine(Pen Pen, esgPoint Start, esgPoint End)
        {
            CanRayTrace = true;
            LineStyle = Pen;
            this.Start = Start;
            this.End = End;
            SetUpABC();
            ValidatePoints();
        }

        /// <summary>
        /// Property wrapper over the Start field that attaches a component-model type converter.
        /// Setting it does not refresh the line coefficients.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Geometry.PointPConverter))]
        public esgPoint StartPoint
        {
            get
            {
                return Start;
            }

            set
            {
                Start = value;
            }
        }

        [System.ComponentModel.TypeConverter(typeof(Geometry.PointPConverter))]
        public esgPoint EndPoint
        {
            get
            {
                return End;
            }

            set
            {
                End = value;
            }
        }

        /// <summary>
        /// With no pen stored in the base, the getter builds a fresh Pen from Color and Weight on
        /// every call, so changes made to that returned pen are not kept.
        /// </summary>
        public override Pen LineStyle
        {
            get
            {
                if (base.LineStyle == null)
                    return new Pen(Color, Weight);
                else
                    return base.LineStyle;
            }

            set
            {
                base.LineStyle = value;
            }
        }

        /// <summary>
        /// Top is the larger Y and Bottom the smaller one, so these bounds treat Y as growing
        /// upward.
        /// </summary>
        public double Top
        {
            get
            {
                if (Start.Y > End.Y)
                    return Start.Y;
                return End.Y;
            }
        }

        public double Left
        {
            get
            {
                if (Start.X < End.X)
                    return Start.X;
                return End.X;
            }
        }

        public double Bottom
        {
            get
            {
                if (Start.Y < End.Y)
                    return Start.Y;
                return End.Y;
            }
        }

        public double Right
        {
            get
            {
                if (Start.X > End.X)
                    return Start.X;
                return End.X;
            }
        }

        /// <summary>
        /// Corner points come from the extreme coordinates, so for a sloped line TopLeft and
        /// TopRight may match neither endpoint.
        /// </summary>
        public esgPoint TopLeft
        {
            get
            {
                return new esgPoint(Left, Top, PointTypes.Vertex);
            }
        }

        public esgPoint BottomRight
        {
            get
            {
                return new esgPoint(Right, Bottom, PointTypes.Vertex);
            }
        }

        public esgPoint TopRight
        {
            get
            {
                return new esgPoint(Right, Top, PointTypes.Vertex);
            }
        }

        public esgPoint BottomLeft
        {
            get
            {
                return new esgPoint(Left, Bottom, PointTypes.Vertex);
            }
        }

        public double Width
        {
            get
            {
                return Math.Abs(End.X - Start.X);
            }

            // The getter is an absolute difference, but the setter always puts End to the right of
            // Start. For example, Start.X 4 and Width 3 give End.X 7.
            set
            {
                End.X = Start.X + value;
            }
        }

        public double Height
        {
            get
            {
                return Math.Abs(End.Y - Start.Y);
            }

            // End is always placed below Start. For example, Start.Y 5 and Height 3 give End.Y 2.
            set
            {
                End.Y = Start.Y - value;
            }
        }

        public override esgPoint Center
        {
            get
            {
                return new esgPoint(Start.X + ((End.X - Start.X) / 2.0), Start.Y + ((End.Y - Start.Y) / 2.0), PointTypes.Vertex);
            }

            // Moves the whole line by the offset between the new and the current midpoint. For
            // example, center (2,2) set to (5,1) moves both ends by (3,−1).
            set
            {
                esgPoint CenterPoint = Center;
                double XDif = value.X - CenterPoint.X;
                double YDif = value.Y - CenterPoint.Y;
                Move(XDif, YDif);
            }
        }

        public virtual double Length
        {
            get
            {
                return esgMath.Distance(Start, End);
            }
        }

        public virtual float Angle
        {
            get
            {
                // Takes a 0–90° reference angle from the absolute deltas, then picks the quadrant
                // from End's position relative to Start. This gives degrees counterclockwise from
                // +X with Y up. For example, Start (0,0) and End (−1,−1) gives a reference of 45,
                // and the second branch makes it 225. A zero-length line falls into the first
                // branch and reports 180.
                double rval = 180d / Math.PI * Math.Atan2(Math.Abs(Start.Y - End.Y), Math.Abs(Start.X - End.X));
                if (End.X <= Start.X && End.Y >= Start.Y)
                    rval = 180d - rval;
                else if (End.X <= Start.X && End.Y <= Start.Y)
                    rval = 180d + rval;
                else if (End.X >= Start.X && End.Y <= Start.Y)
                    rval = 360d - rval;
                // A line pointing straight right takes the third branch as 360 − 0, and this folds
                // it to 0.
                if (rval == 360d)
                    rval = 0d;
                return (float)rval;
            }

            // Turns the line about its midpoint and keeps its length: End goes half the length out
            // at the new angle, and Start goes the same distance out at the opposite angle.
            set
            {
                esgPoint Center = this.Center;
                double halfLength = Length / 2.0;
                Start = Center.Project(halfLength, (value) + 180.0f, PointTypes.Vertex);
                End = Center.Project(halfLength, (value), PointTypes.Vertex);
                Invalidate();
            }
        }

        public override string GeometryTypeName
        {
            get
            {
                return "Line";
            }
        }

        public override esgPoint[] BoundingPoints()
        {
            esgPoint[] rval = new esgPoint[2];
            rval[0] = Start;
            rval[1] = End;
            return rval;
        }

        /// <summary>
        /// Returns one new line with the same endpoints, built without this line's color, weight or
        /// pen.
        /// </summary>
        public override esgLine[] Lines()
        {
            esgLine[] rval = new esgLine[1];
            rval[0] = new esgLine(Start, End);
            return rval;
        }

        public override esgRegion MBR()
        {
            return new esgRegion(this);
        }

        /// <summary>
        /// Start moves further away along the End-to-Start direction, and End moves along the
        /// Start-to-End direction. Both can apply in one call, and the End step reads the already
        /// moved Start, which lies on the same line.
        /// </summary>
        public void Extend(double Length, LineExtensions Side)
        {
            if ((Side & LineExtensions.Start) == LineExtensions.Start)
                Start = Start.Project(Length, End.Angle(Start), PointTypes.Vertex);
            if ((Side & LineExtensions.End) == LineExtensions.End)
                End = End.Project(Length, Start.Angle(End), PointTypes.Vertex);
        }

        /// <summary>
        /// Lengthens the line only at End, keeping its direction.
        /// </summary>
        public void Extend(double Length)
        {
            End = End.Project(Length, Start.Angle(End), PointTypes.Vertex);
        }

        /// <summary>
        /// Builds a 2·Tolerance test segment through PointRef, perpendicular to this line. Its
        /// intersection with this line is the perpendicular foot. The snap succeeds only if that
        /// foot lies within both segments, which means within Tolerance of PointRef and between
        /// Start and End.
        /// </summary>
        public bool Snap(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            double OrthoAngle = esgMath.FixAngle(Angle + 90f);
            esgLine OrthoLine = new esgLine(PointRef.Project(Tolerance, OrthoAngle, PointTypes.Vertex), PointRef.Project(Tolerance, esgMath.FixAngle(OrthoAngle + 180d), PointTypes.Vertex));
            if (Intersect(ref OrthoLine, out PointSnap) && OnSegment(ref PointSnap) && OrthoLine.OnSegment(ref PointSnap))
            {
                return true;
            }
            // Could not snap
            return false;
        }

        /// <summary>
        /// Returns the angle between the two direction vectors, from their dot product divided by
        /// the product of their lengths, in 0–180 degrees. Direction counts: (1,0) against (0,1)
        /// gives 90, and against (−1,0) it gives 180.
        /// </summary>
        public double RelativeAngle(ref esgLine RelativeLine)
        {
            double XDiff = End.X - Start.X;
            double YDiff = End.Y - Start.Y;
            double XDiff2 = RelativeLine.End.X - RelativeLine.Start.X;
            double YDiff2 = RelativeLine.End.Y - RelativeLine.Start.Y;
            double TheDotProduct = XDiff * XDiff2 + YDiff * YDiff2;
            double TheCross = Math.Sqrt(XDiff * XDiff + YDiff * YDiff) * Math.Sqrt(XDiff2 * XDiff2 + YDiff2 * YDiff2);
            return Math.Acos(TheDotProduct / TheCross) * 180.0 / Math.PI;
        }

        /// <summary>
        /// Each endpoint scales itself about RefPoint, and the coefficients are not refreshed.
        /// </summary>
        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            Start.Scale(RefPoint, ScaleX, ScaleY);
            End.Scale(RefPoint, ScaleX, ScaleY);
        }

        /// <summary>
        /// Each endpoint keeps its distance from RefPoint and has its bearing from RefPoint lowered
        /// by Degrees for clockwise or raised for counterclockwise. This matches angles measured
        /// counterclockwise.
        /// </summary>
        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            if (Direction == ArcDirections.Clockwise)
            {
                Start = RefPoint.Project(RefPoint.Distance(Start), esgMath.FixAngle(RefPoint.Angle(Start) - Degrees), PointTypes.Vertex);
                End = RefPoint.Project(RefPoint.Distance(End), esgMath.FixAngle(RefPoint.Angle(End) - Degrees), PointTypes.Vertex);
            }
            else
            {
                Start = RefPoint.Project(RefPoint.Distance(Start), esgMath.FixAngle(RefPoint.Angle(Start) + Degrees), PointTypes.Vertex);
                End = RefPoint.Project(RefPoint.Distance(End), esgMath.FixAngle(RefPoint.Angle(End) + Degrees), PointTypes.Vertex);
            }
        }

        public bool LeftSide(ref esgPoint thePoint)
        {
            // True for a point below the line (smaller Y). The slope is -A / B; a vertical line
            // has B = 0, which gives an infinite or NaN slope term.
            SetUpABC();
            // Example: Start (0,0), End (1,1) gives A 1 and B −1. The point (1,0) yields 0 +
            // (−1)(1) = −1, so the result is true.
            double lineFunccz = thePoint.Y - Start.Y + (m_A / m_B) * (thePoint.X - Start.X);
            return lineFunccz < 0;
        }

        /// <summary>
        /// Mirrors X across the vertical through the given center, whose parameter hides the Center
        /// property. For example, center X 10 sends X 7 to 13.
        /// </summary>
        public override void FlipH(esgPoint Center)
        {
            Start.X = Center.X + (Center.X - Start.X);
            End.X = Center.X + (Center.X - End.X);
            Invalidate();
        }

        /// <summary>
        /// Mirrors Y across the horizontal through the given center in the same way.
        /// </summary>
        public override void FlipV(esgPoint Center)
        {
            Start.Y = Center.Y + (Center.Y - Start.Y);
            End.Y = Center.Y + (Center.Y - End.Y);
            Invalidate();
        }

        public override esgPoint[] SnapPoints()
        {
            esgPoint[] rval = new esgPoint[2];
            rval[0] = Start;
            rval[1] = End;
            return rval;
        }

        public override string Readout(IFormatReadout Formatter)
        {
            // Length and angle are rounded to one decimal before the formatter turns them into
            // text.
            string rval = string.Format("{0} {1}", Formatter.FormatDistance(Math.Round(Length, 1)), Formatter.FormatAngle(Math.Round(Angle, 1)));
            return rval;
        }

        public override bool IsValid()
        {
            return true;
        }

        public void ValidatePoints()
        {
            Start.Validate();
            End.Validate();
        }

        public override string ToString()
        {
            return "{" + Start + " -> " + End + "}";
        }

        public void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign, ref double YAlign)
        {
            // While editing, an endpoint lying within ExcludeBuffer of the reference point is
            // skipped. Otherwise each endpoint passes the tolerances and alignment results through
            // AlignHelper by reference, so the second endpoint sees what the first left behind.
            if (InEdit == false || Start.Distance(PointRef) > ExcludeBuffer)
            {
                Start.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
            }
            if (InEdit == false || End.Distance(PointRef) > ExcludeBuffer)
            {
                End.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
            }
        }

        /// <summary>
        /// Returns a point alone the line at the passed percentage distance.  For example, if Percent is 50%, then the point
        /// returned is at the center of the line (at 50% of the line).
        /// </summary>
        public esgPoint PercentAlongLine(double Percent)
        {
            // Percent is a fraction, not a number out of 100: 0.5 gives the midpoint. For example,
            // on (0,0)–(10,4) a value of 0.25 gives (2.5,1). Values outside 0 to 1 land beyond the
            // endpoints.
            return new esgPoint(Start.X + ((End.X - Start.X) * Percent), Start.Y + ((End.Y - Start.Y) * Percent), PointTypes.Vertex);
        }

        /// <summary>
        /// Returns a point that is an accurate distance along the line from the Starting point
        /// </summary>
        public esgPoint PointAlongLine(double Distance)
        {
            // Projects from Start along the float Angle, so a Distance past Length lands beyond
            // End.
            return Start.Project(Distance, Angle, PointTypes.Vertex);
        }

        /// <summary>
        /// Inverts the line so that the ending point becomes the starting point, and the starting point becomes the end
        /// </summary>
        public esgLine Invert()
        {
            // Builds a new line with the points swapped and leaves this one unchanged. Color and
            // pen are not carried over.
            return new esgLine(End, Start);
        }

        /// <summary>
        /// Returns a new esgLine that is offset from the current line by the passed distance.
        /// </summary>
        public esgLine ParallelLine(double Offset)
        {
            // The offset direction is the unit right-hand normal (vy, −vx). For example,
            // (0,0)–(10,0) has normal (0,−1), and Offset 2 gives (0,−2)–(10,−2). A negative offset
            // moves to the other side. A zero-length line divides by zero here.
            double vx = End.X - Start.X;
            double vy = End.Y - Start.Y;
            double rx = vy;
            double ry = -vx;
            double vLength = Math.Sqrt(rx * rx + ry * ry);
            rx = rx / vLength;
            ry = ry / vLength;

            rx = rx * Offset;
            ry = ry * Offset;

            esgPoint aStart = new esgPoint(Start.X + rx, Start.Y + ry, PointTypes.Vertex);
            esgPoint aEnd = new esgPoint(End.X + rx, End.Y + ry, PointTypes.Vertex);
            // The new line keeps Color and Weight but not a pen assigned through LineStyle.
            return new esgLine(Color, Weight, aStart, aEnd);
        }

        /// <summary>
        /// Breaks the line into two new esgLine instances at the passed distance.
        /// </summary>
        public void BreakAtDistance(double Distance, out esgLine Line1, out esgLine Line2)
        {
            // The break point comes from PointAlongLine, so a Distance past Length puts it beyond
            // End. Neither piece keeps this line's style.
            esgPoint BreakPoint = PointAlongLine(Distance);
            Line1 = new esgLine(Start, BreakPoint);
            Line2 = new esgLine(BreakPoint, End);
        }

        /// <summary>
        /// Breaks the line into two new esgLine instances at the passed point
        /// </summary>
        public void BreakAtPoint(esgPoint BreakPoint, out esgLine Line1, out esgLine Line2)
        {
            // The break point is used as given, with no check that it lies on the line.
            Line1 = new esgLine(Start, BreakPoint);
            Line2 = new esgLine(BreakPoint, End);
        }

        /// <summary>
        /// Determines if the passed pooint is on the line
        /// </summary>
        public bool OnLine(ref esgPoint ThePoint, double Tolerance = 0.1f)
        {
            // Tolerance is compared against |Ax + By - C|, which grows with line length because A
            // and B are the coordinate deltas. On a 10 unit line a point 0.01 off the line gives a
            // difference of 0.1. Tolerance is therefore not a distance. A, B and C are refreshed
            // first, since Clone, XML load and handle moves change the endpoints without them.
            SetUpABC();
            double Difference = Math.Abs((m_A * ThePoint.X) + (m_B * ThePoint.Y) - m_C);
            // The comparison is strict, so a Difference exactly equal to Tolerance counts as off
            // the line.
            bool rval = Difference < Tolerance;
            return rval;
        }

        /// <summary>
        /// Determines if the passed point is on the line in terms of being within the start and
        /// end points.  This is slow because it takes the maf of finding out if it's already
        /// ON the line, then also calculating if it's within the start and end points.
        /// </summary>
        public bool OnSegment(ref esgPoint ThePoint, double Tolerance = 0.1f)
        {
            if (OnLine(ref ThePoint, Tolerance) == false)
                return false;
            // After the line test, this checks the point against the segment's bounding box with
            // every value rounded to three decimals. That way tiny float errors on horizontal or
            // vertical lines, such as X 5.0000004 against 5, still pass.
            return Math.Round(Math.Min(Start.X, End.X), 3) <= Math.Round(ThePoint.X, 3) & Math.Round(Math.Max(Start.X, End.X), 3) >= Math.Round(ThePoint.X, 3) & Math.Round(Math.Min(Start.Y, End.Y), 3) <= Math.Round(ThePoint.Y, 3) & Math.Round(Math.Max(Start.Y, End.Y), 3) >= Math.Round(ThePoint.Y, 3);
        }

        /// <summary>
        /// Determines if the passed points is on the line, but excludes the start and ending points themselves.
        /// </summary>
        public bool OnSegmentExclusive(ref esgPoint ThePoint, double Tolerance = 0.1f)
        {
            if (OnSegment(ref ThePoint, Tolerance) == false)
                return false;
            // The endpoint exclusion uses exact equality with no tolerance, so a point 0.0001 from
            // Start still counts as inside.
            return !(ThePoint.X == Start.X & ThePoint.Y == Start.Y | ThePoint.X == End.X & ThePoint.Y == End.Y);
        }

        /// <summary>
        /// Makes it so that if the line is dragged right to left, the start/end become swapped to
        /// be from the left to the right.
        /// </summary>
        public virtual void Normalize()
        {
            double tmp;
            // Swaps the whole endpoints only when Start is strictly right of End, and equal X
            // leaves them unchanged. The stale coefficients then describe the same line with every
            // sign flipped, so OnLine's absolute difference is not affected.
            if (Start.X > End.X)
            {
                tmp = Start.X;
                Start.X = End.X;
                End.X = tmp;
                tmp = Start.Y;
                Start.Y = End.Y;
                End.Y = tmp;
            }
        }

        /// <summary>
        /// Determines if a two lines intersect, and if so returns the intersect point.
        /// </summary>
        public bool Intersect(ref esgLine TheLine, out esgPoint ThePoint)
        {
            // Refreshes A, B and C from the current endpoints first, because direct writes to
            // Start or End leave them stale. TheLine's own coefficients are not refreshed here.
            SetUpABC();
            try
            {
                // Solves the two line equations by Cramer's rule for the intersection of the
                // infinite lines, not of the segments. For example, this (0,0)–(2,2) gives A 2, B
                // −2, C 0, and the other (0,2)–(2,0) gives A −2, B −2, C −4. Then det = 8 and the
                // point is (8/8, 8/8) = (1,1). Snap applies OnSegment afterwards for this reason.
                double det = TheLine.m_A * m_B - TheLine.m_B * m_A;
                esgPoint IntersectingPoint = new esgPoint((TheLine.m_C * m_B - TheLine.m_B * m_C) / det, (TheLine.m_A * m_C - m_A * TheLine.m_C) / det, PointTypes.Vertex);
                ThePoint = IntersectingPoint;
                return true;
            }
            catch
            {
                ThePoint = esgPoint.EmptyPoint;
                return false;
            }
        }

        /// <summary>
        /// Returns a clone of the line and checks it's length, if it is too long, it clips it so that
        /// it is no longer than ClipLength.
        /// </summary>
        public esgLine ClipToLength(double ClipLength)
        {
            // A line at or above ClipLength gets a new End at exactly ClipLength from Start along
            // Angle. A shorter line is copied unchanged, without its style.
            if (Length < ClipLength)
                return new esgLine(Start, End);
            return new esgLine(Start, esgMath.OffsetDistanceDegrees(Start, ClipLength, Angle));
        }

        /// <summary>
        /// Returns what side of the line a point is on
        /// </summary>
        public LineSides PointOnSide(esgPoint thePoint)
        {

            // Determine the position of the line
            esgPoint Center = this.Center;
            // The two ends of this 0.2-long cross segment mirror each other across the line, so
            // comparing distances to them tells which side of the infinite line the point is on.
            // The +90° end counts as Left. A point exactly on the line ties and gives Right.
            esgLine Side = new esgLine(Center.Project(0.1d, Angle + 90f, PointTypes.Vertex), Center.Project(0.1d, Angle - 90f, PointTypes.Vertex));

            // Determine Which side the move point is on
            if (thePoint.Distance(Side.Start) < thePoint.Distance(Side.End))
                return LineSides.Left;
            return LineSides.Right;
        }

        /// <summary>
        /// Shifts both endpoints by the same delta, then refreshes the coefficients so later tests
        /// see the new position.
        /// </summary>
        public override void Move(double deltaX, double deltaY)
        {
            Start.X += deltaX;
            Start.Y += deltaY;
            End.X += deltaX;
            End.Y += deltaY;
            SetUpABC();
            Invalidate();
        }

        /// <summary>
        /// Example: (0,0)–(4,2) gives A 2, B −4, C 0. The point (2,1) then gives 2·2 − 4·1 − 0 = 0,
        /// which is on the line.
        /// </summary>
        protected void SetUpABC()
        {
            m_A = End.Y - Start.Y;
            m_B = Start.X - End.X;
            m_C = m_A * Start.X + m_B * Start.Y;
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            // Base attributes are written first, followed by each endpoint's XMLString under
            // PointStart and PointEnd.
            base.XMLNodeSave(Node);
            sytarexXML.AddAttribute(Node, "PointStart", Start.XMLString);
            sytarexXML.AddAttribute(Node, "PointEnd", End.XMLString);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            // A default black pen is set before the base load, so any style stored in the node
            // replaces it.
            LineStyle = new Pen(Color.Black);
            base.XMLNodeLoad(Node);
            Start.XMLString = sytarexXML.GetAttribute(Node, "PointStart");
            End.XMLString = sytarexXML.GetAttribute(Node, "PointEnd");
        }

        public override string SVG(XmlDocument doc = null, RenderSurface Surface = null)
        {
            // Coordinates stay in world units unless a Surface is given, in which case they are
            // converted to view coordinates. The local Start and End hide the fields.
            if (doc == null)
                doc = new XmlDocument();
            XmlElement node = doc.CreateElement("line");
            PointF Start = (PointF)this.Start;
            PointF End = (PointF)this.End;

            if (Surface != null)
            {
                Start = Surface.TransWorldToView(this.Start);
                End = Surface.TransWorldToView(this.End);
            }

            sytarexXML.AddAttribute(node, "x1", Start.X);
            sytarexXML.AddAttribute(node, "y1", Start.Y);
            sytarexXML.AddAttribute(node, "x2", End.X);
            sytarexXML.AddAttribute(node, "y2", End.Y);
            SGVStyle(node);

            return node.OuterXml;
        }

        public static implicit operator esgLine(RectangleF Value)
        {
            // Treats the rectangle's diagonal as the line, from (Left,Top) to (Right,Bottom).
            return new esgLine(Value.Left, Value.Top, Value.Right, Value.Bottom);
        }

        /// <summary>
        /// Produces the axis-aligned box spanned by the endpoints, narrowing each value to float.
        /// </summary>
        public static implicit operator RectangleF(esgLine Value)
        {
            PointF pvar = default(PointF);
            if (Value.Start.X < Value.End.X)
                pvar.X = (float)Value.Start.X;
            else
                pvar.X = (float)Value.End.X;
            if (Value.Start.Y < Value.End.Y)
                pvar.Y = (float)Value.Start.Y;
            else
                pvar.Y = (float)Value.End.Y;
            SizeF svar = new SizeF((float)Math.Abs(Value.End.X - Value.Start.X), (float)Math.Abs(Value.End.Y - Value.Start.Y));
            RectangleF rval = new RectangleF(pvar, svar);
            return rval;
        }

        public virtual esgLine CloneGeometry()
        {
            // Copies only the endpoints and Reflective. Color, weight and pen are not copied.
            esgLine rval = new esgLine(Start, End);
            rval.Reflective = Reflective;
            return rval;
        }

        public override esgGraphic Clone()
        {
            // Builds an empty line and fills it through Copy, which also copies the base graphic
            // state.
            esgLine rval = new esgLine();
            rval.Copy(this);
            return rval;
        }

        public void Copy(esgLine Source)
        {
            // esgPoint is a struct, so the copy gets its own endpoints.
            Start = Source.Start;
            End = Source.End;
            base.Copy(Source);
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // Both endpoints are mapped to view coordinates before drawing with the current
            // LineStyle.
            dc.DrawLine(LineStyle, Surface.TransWorldToView(Start), Surface.TransWorldToView(End));
        }

        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // The hit-test area is built in view coordinates: a path along the line, widened by
            // the shared AreaPen. If Widen throws, the region is built from the unwidened path.
            esgPoint P0 = (esgPoint)Surface.TransWorldToView(Start);
            esgPoint P1 = (esgPoint)Surface.TransWorldToView(End);
            AreaPath = new System.Drawing.Drawing2D.GraphicsPath();
            AreaPath.AddLine((float)P0.X, (float)P0.Y, (float)P1.X, (float)P1.Y);
            try
            {
                AreaPath.Widen(esgGraphic.AreaPen);
            }
            catch
            {
            }
            AreaRegion = new Region((System.Drawing.Drawing2D.GraphicsPath)AreaPath);
        }

        public override int HandleCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Handle 1 is Start, and any other number is End. Scale is not used.
        /// </summary>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            if (handleNumber == 1)
                return Start;
            else
                return End;
        }

        public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                // Both endpoint handles show the move cursor, and any other number gets the
                // default cursor.
                case 1:
                case 2:
                    {
                        return System.Windows.Forms.Cursors.SizeAll;
                    }

                default:
                    {
                        return System.Windows.Forms.Cursors.Default;
                    }
            }
        }

        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            // Any handle number other than 1 moves End. The coefficients are not refreshed, and
            // only Invalidate runs.
            if (handleNumber == 1)
                Start = point;
            else
                End = point;
            Invalidate();
        }

        public override esgPoint OrthoRefPoint(int Handle)
        {
            // The point a handle is constrained against is the opposite endpoint.
            if (Handle == 1)
                return End;
            return Start;
        }

        // // File Format
        public virtual void DxfExport(StringBuilder Buffer)
        {
            // Writes a DXF LINE entity: group 0 with the type, a handle, group 8 naming layer "0",
            // then Start and End exported with point indexes 0 and 1.
            Buffer.AppendLine("0");
            Buffer.AppendLine("LINE");
            Buffer.AppendLine(DXF.DatabaseHandle());
            Buffer.AppendLine("8"); // layer
            Buffer.AppendLine("0");
            Buffer.AppendLine(DXF.ExportPoint(0, Start));
            Buffer.AppendLine(DXF.ExportPoint(1, End));
        }

        #region "Snapping"

        /// <summary>
        /// Finds the point that is at the midpoint
        /// </summary>
        public virtual bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            // The match is inclusive, so a reference exactly Tolerance from the midpoint still
            // snaps.
            if (Center.Distance(PointRef) <= Tolerance)
            {
                PointSnap = Center;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lines snap to the point on the line that is perpendicular to the reference point
        /// </summary>
        public virtual bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            // Uses the same perpendicular-foot test as Snap.
            return Snap(PointRef, Tolerance, out PointSnap);
        }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            if (!(Compare is esgLine))
                return false;
            esgLine Line = (esgLine)Compare;
            // Direction matters here: a line with the same endpoints reversed is not a duplicate.
            return (Start == Line.Start & End == Line.End);
        }

        #endregion
    }
}
