/*
 * Models a circular arc by its chord (the inherited Start and End), a Height measured from the
 * chord midpoint out to the arc midpoint, and an ArcDirection that picks which side of the chord
 * the arc bulges toward. Radius, circle center, sweep and angles are derived on demand from these
 * values, so changing Start, End or Height reshapes the arc with no other state to keep in step.
 * Drawing, hit regions, polyline flattening, intersection, snapping, splitting and DXF export each
 * rebuild the circle from those values. ArcInfo and AngleOnSweep supply the shared
 * center-and-sweep test used by Intersect, OnArc and SnapNearest, and handles 1 to 3 let a user
 * drag the start, the arc midpoint and the end.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    //
    // Three point arc
    //
    // The arc is defined by a start and end point which is
    // the CORD created by the arc
    //
    // In order to avoid the complex perpendicular bisector equations
    // a height is maintained orthogonal from the LineCenter
    //

    public class esgArc3pt : esgLine, IDXF, IGeometryFill 
    {
		
        //
        // Drawing Attributes
        //

        public double Height;

        /// <summary>
        /// Its integer value multiplies the 90-degree offset from the chord angle, which puts the
        /// circle center and the arc midpoint on opposite perpendiculars from the chord midpoint;
        /// Height, declared above, is the distance out to the arc midpoint, and zero makes Draw
        /// render a plain line because every radius formula divides by 8 * Height.
        /// </summary>
        public ArcDirections ArcDirection = ArcDirections.Clockwise;

		//
		// Constructor(s)
		//

        public esgArc3pt() : base()
        {
        }

        public esgArc3pt(
            Color Color, float Weight,
            double StartX, double StartY,
            double EndX, double EndY,
            double Height)
			: base(Color, Weight, StartX, StartY, EndX, EndY)
        {
            this.Height = Height;
        }
		
        public esgArc3pt(
            double StartX, double StartY,
            double EndX, double EndY,
            double Height)
            : base(StartX, StartY, EndX, EndY)
        {
            this.Height = Height;
        }

        public esgArc3pt(esgPoint Start, esgPoint End, double Height)
            : base(Start, End)
        {
            this.Height = Height;
        }

        public esgArc3pt(Color Color, float Weight, esgPoint Start, esgPoint End, double Height)
            : base(Color, Weight, Start, End)
        {
            this.Height = Height;
        }

        /// <summary>
        /// MoveHandleTo on handle 2 sets Height to the straight distance from the chord midpoint to
        /// Arc and sets the direction from Arc's side, so the arc passes through Arc only when Arc
        /// lies on the chord's perpendicular bisector.
        /// </summary>
        public esgArc3pt(Color Color, float Weight, esgPoint Start, esgPoint End, esgPoint Arc)
            : base(Color, Weight, Start, End)
        {
            MoveHandleTo(Arc, 2);
        }

        public esgArc3pt(esgPoint Start, esgPoint End, esgPoint Arc)
            : base(Start, End)
        {
            MoveHandleTo(Arc, 2);
        }

        //
        // Create 2 point Arc
        //
        public esgArc3pt(esgPoint CircleCenter, double radius, double angle1, double angle2)
            : base()
        {
            // Start sits at angle2 and End at angle1, so with the clockwise direction set below,
            // the sweep runs from angle2 down to angle1.
            Start = CircleCenter.Project(radius, angle2);
            End = CircleCenter.Project(radius, angle1);
            // The Radius setter turns the radius into a Height from the chord length, and that
            // Height is at most the radius, so the arc built here is at most a half circle.
            // Example: radius 5 with a chord of 8 gives Height 5 - 0.5 * sqrt(100 - 64) = 2.
            Radius = radius;
            ArcDirection = ArcDirections.Clockwise;
        }

		//
		// Drawing
		//

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // This is the same as a line if the height is zero.  Prevent divide by zero
            if (Height == 0)
            {
                dc.DrawLine(LineStyle, Surface.TransWorldToView(Start), Surface.TransWorldToView(End));
                return;
            }

            esgPoint ptc = CenterCircle;
            float Sweep = this.Sweep;
            float StartAngle;
            // The sweep is a positive span in both directions, so a clockwise arc is drawn
            // starting from Start and a counterclockwise one starting from End.
            if (ArcDirection == ArcDirections.Clockwise)
            {
                StartAngle = ptc.Angle(Start);
            }
            else
            {
                StartAngle = ptc.Angle(End);
            }

            ptc = (esgPoint)Surface.TransWorldToView(ptc);
            double r = Surface.TransWorldToView(Radius);
            // r ends up as the view-space distance from the circle center to Start.
            r = Surface.TransWorldToView(CenterCircle.Distance(Start));

            // Square bounding box of the circle in view coordinates, the form DrawArc and AddArc
            // take.
            RectangleF rec = new RectangleF((float)(ptc.X - r), (float)(ptc.Y - r), (float)(r * 2), (float)(r * 2));

			// Trap exception thrown by Flatten if points are too close together

			if (Sweep < 360 && rec.Width > 0 && rec.Height > 0)
			{
				// The start angle is mirrored as 360 minus itself to suit the clockwise angle
				// convention of DrawArc; a start angle of 90 becomes 270.
				StartAngle = (float)esgMath.FixAngle(360 - StartAngle);
				dc.DrawArc(LineStyle, rec, StartAngle, Sweep);

                // Add Fill
                if (FillStyle != null)
				{
					esgPoint pt1 = (esgPoint)(Surface.TransWorldToView(Start));
					esgPoint pt2 = (esgPoint)(Surface.TransWorldToView(End));
					GraphicsPath GP1 = new GraphicsPath();
					GP1.AddArc(rec, StartAngle, Sweep);

                    //
					// Add Fill data for different modes
					//

                    if (FillMode == ArcFillMode.Cord)
                    {
                        // Cord mode closes the arc back along the chord from End to Start.
                        GP1.AddLine(pt2, pt1);
                    }
                    else
                    {
						// Add radius lines to bisector
						GP1.AddLine(pt2, ptc);
						GP1.AddLine(ptc, pt1);
                    }
					// FillPath closes the figure implicitly, so Cord mode fills the circular
					// segment and Radius mode fills the pie wedge running End, circle center,
					// Start.
					dc.FillPath(FillStyle, GP1);
                }
            }
        }
		
		/// <summary>
		/// Measures from the start angle toward the end angle in the arc's direction, adding a full
		/// turn when that crosses zero. Example: clockwise with Start at 30 and End at 300 degrees
		/// gives 30 + (360 - 300) = 90; with Start at 90 and End at 30 it gives 60.
		/// </summary>
		public virtual float Sweep
		{
			get
			{
				esgPoint ptc = CenterCircle;
				float AngleStart = ptc.Angle(Start);
				float AngleEnd = ptc.Angle(End);
				float Sweep;
				if (ArcDirection == ArcDirections.Clockwise)
				{
					if (AngleEnd > AngleStart)
					{
						Sweep = AngleStart + (360 - AngleEnd);
					}
					else
					{
						Sweep = AngleStart - AngleEnd;
					}
				}
				else
				{
					if (AngleStart > AngleEnd)
					{
						Sweep = AngleEnd + (360 - AngleStart);
					}
					else
					{
						Sweep = AngleEnd - AngleStart;
					}
				}
				return Sweep;
			}
		}

		//
		// Calculations for Arc
		//

		//
		// The RefPoint is a perpendicular distance from the line center
		// Positive RefPoints are to a point on one (1) side and
		// negative points are points on the other
		//
		// The side of the center depends on the direction of the arc

        public esgPoint CenterCircle
        {
            // Projects from the chord midpoint by Radius - Height, on the opposite perpendicular
            // from CenterArc. Example: chord 8 and Height 2 give Radius 5, so the center lies 3
            // from the chord midpoint; when Height exceeds Radius that distance turns negative.
            get
            {
                return Center.Project(
                    Radius - Height,
                    Angle - (90 * (int)ArcDirection));
            }
        }

        /// <summary>
        /// The getter marks the point as an arc point. The setter keeps only the point's distance
        /// from the chord midpoint as Height and leaves ArcDirection as it was.
        /// </summary>
        public esgPoint CenterArc
        {
            get
            {
                esgPoint pt;
                pt = Center.Project(
                    Height,
                    Angle + (90 * (int)ArcDirection));
                pt.PointType = PointTypes.Arc;
                return pt;
            }

            set
            {
                Height = Center.Distance(value);
            }
        }

        public double Radius
        {
            get
            {
                // Sagitta formula r = (L^2 + 4h^2) / (8h). Example: chord 8 and Height 2 give (64
                // + 16) / 16 = 5; a Height of zero divides by zero.
                return (Math.Pow(Length, 2) + 4 * Math.Pow(Height, 2)) / (8 * Height);
            }
            set
            {
                // Inverse of the getter, taking the root where Height is at most the radius. If
                // the radius is under half the chord, the square root of a negative number makes
                // Height NaN.
                Height = value - (0.5 * Math.Pow(4 * Math.Pow(value, 2) - Math.Pow(CordLength, 2), 0.5));
            }
        }
		

        /// <summary>
        /// Setting keeps the current distance from the circle center to Start, moves Start around
        /// that circle to the new angle, then reassigns Radius so Height is recomputed for the new
        /// chord length; EndAngle does the same with End.
        /// </summary>
        public float StartAngle
        {
            get
            {
                return CenterCircle.Angle(Start);
            }
            set
            {
                double rad;
                rad = CenterCircle.Distance(Start);
                Start = CenterCircle.Project(rad, value);
                Radius = rad;
            }
        }

        public float EndAngle
        {
            get
            {
                return CenterCircle.Angle(End);
            }
            set
            {
                double rad;
                rad = CenterCircle.Distance(End);
                End = CenterCircle.Project(rad, value);
                Radius = rad;
            }
        }

        public double CordLength
        {
            get
            {
                return Length;
            }
        }

        public double ArcLength
        {
            get
            {
                // The angle at a chord end between the chord and the arc midpoint is a quarter of
                // the central angle, so the central angle is 4 * atan(Height / half chord).
                // Example: chord 8, Height 2 and radius 5 give 4 * 5 * atan(0.5), about 9.27.
                return Math.Atan(Height / (Length / 2.0)) * 2.0 * Radius * 2.0;
            }
        }

        public override string GeometryTypeName
        {
            get { return "Arc3pt"; }
        }


        //
        // Given the current Three Points, determine the
        // parameters that define the Arc and the location
        // of the Center Point of the Arc
        //

        private void ArcInfo(out esgPoint ptCenter, out double Radius, out double AngleStart, out double AngleEnd, out double Sweep)
        {
            // Repeats the Radius, CenterCircle and Sweep calculations with double-precision
            // angles; the StartAngle and Sweep handed back are meant to be passed together to
            // AngleOnSweep.
            Radius = ((Math.Pow(Length, 2)) + 4 * Math.Pow(Height, 2)) / (8 * Height);
            ptCenter = esgMath.OffsetDistanceDegrees(Center, Radius - Height, Angle - (90 * (int)ArcDirection));
            AngleStart = ptCenter.Angle(Start);
            AngleEnd = ptCenter.Angle(End);
            if (ArcDirection == ArcDirections.Clockwise)
            {
                // AngleStart lines up with the orthogonal (Height) from the linecenter
                if (AngleEnd > AngleStart)
                {
                    // Check to See if need to add a circle
                    Sweep = AngleStart + (360 - AngleEnd);
                }
                else
                {
                    Sweep = AngleStart - AngleEnd;
                }
            }
            else
            {
                // AngleEnd lines up with the orthogonal (Height) from the linecenter
                if (AngleStart > AngleEnd)
                {
                    Sweep = AngleEnd + (360 - AngleStart);
                }
                else
                {
                    Sweep = AngleEnd - AngleStart;
                }
            }
        }

        //
        // Override Line to include rotation point (still use base line center for rotation point)
        //
        public override esgPoint[] BoundingPoints()
        {
            // The arc midpoint is added to the two chord ends so the bounds take in the bulge as
            // well as the chord.
            esgPoint[] ret = new esgPoint[3];
            ret[0] = Start;
            ret[1] = End;
            ret[2] = CenterArc;
            return ret;
        }

        //
        // ToString
        //
        public override string ToString()
        {
            return String.Format("[{0} -> {1}  H:{2}  D:{3}", Start, End, Height, ArcDirection);
        }

        //
        // Geometry Functions
        //

        public bool Intersect(ref esgLine TheLine, ref esgPoint IntersectPoint, ref esgPoint IntersectPoint2)
        {
            // Get intersections
            esgPoint ptC1, ptC2, ptCenter = new esgPoint();
            double Radius = 0;
            double StartAngle = 0;
            double EndAngle = 0;
            double Sweep = 0;

            // Finds where TheLine crosses the full circle, drops each crossing outside the arc's
            // sweep or off the segment, and returns false when neither remains. On true,
            // IntersectPoint always receives a valid point, the one nearer TheLine.Start when both
            // are valid; IntersectPoint2 may be an invalidated point.
            ArcInfo(out ptCenter, out Radius, out StartAngle, out EndAngle, out Sweep);
            if (IntersectCandidates(TheLine, out ptC1, out ptC2))
            {
                double dist1to1 = esgMath.Distance(TheLine.Start, ptC1);
                double dist1to2 = esgMath.Distance(TheLine.Start, ptC2);
                float Ang1 = esgMath.Angle(ptCenter, ptC1);

                if (!AngleOnSweep(Ang1, StartAngle, Sweep) || !TheLine.OnSegment(ref ptC1))
                    ptC1.Invalidate();
                if (!AngleOnSweep(esgMath.Angle(ptCenter, ptC2), StartAngle, Sweep) || !TheLine.OnSegment(ref ptC2)) ptC2.Invalidate();
                if (!ptC1.IsValid && !ptC2.IsValid)
                    return false;
                // Distances were measured before invalidation; ptC2 goes first when ptC1 is
                // invalid or not nearer, and ptC1 goes first when ptC2 is invalid.
                if (ptC1.IsValid && dist1to1 < dist1to2)
                {
                    IntersectPoint = ptC1;
                    IntersectPoint2 = ptC2;
                }
                else if (ptC2.IsValid)
                {
                    IntersectPoint = ptC2;
                    IntersectPoint2 = ptC1;
                }
                else
                {
                    IntersectPoint = ptC1;
                    IntersectPoint2 = ptC2;
                }
                return true;
            }
            return false;
        }

        public esgLine AngleCord(esgPoint Intersect)
        {
            // Builds the tangent at Intersect: a line through it perpendicular to the radius,
            // reaching Radius on each side for a total length of twice the radius.
            double Ang = esgMath.Angle(CenterCircle, Intersect);
            double Rad = Radius;
            esgPoint pt1 = Intersect.Project(Rad, Ang + 90);
            esgPoint pt2 = Intersect.Project(Rad, Ang - 90);
            return new esgLine(pt1, pt2);
        }

        public double Distance(esgPoint RefPoint)
        {
            // OnArc tests only the angle, so a point off the circle but inside the sweep passes
            // this check.
            if (!(OnArc(ref RefPoint)))
                throw new Exception("Attemping to get distance to point not on arc");
            // Arc length from Start to RefPoint: the angular gap from the start angle,
            // sign-flipped for counterclockwise arcs and wrapped by FixAngle, times the radius.
            // Example: radius 5, clockwise, start at 90 and point at 30 give 60 degrees, about
            // 5.24.
            double Angle = StartAngle - CenterCircle.Angle(RefPoint);
            if (ArcDirection != ArcDirections.Clockwise)
                Angle = -Angle;
            return Math.Abs(Radius * esgMath.Radians(esgMath.FixAngle(Angle)));
        }

        //
        // Return the point reflecting the total distance along the arc
        // from start
        //

        public esgPoint PointAlongArc(double Distance)
        {
            // Inverse of Distance: distance over radius is the swept angle in radians, converted
            // to degrees and stepped from the start angle, down for clockwise and up otherwise.
            // Example: radius 5 and distance 5.24 give about 60 degrees, so a clockwise arc
            // starting at 90 lands near 30. Distances are not clamped to the arc's length.
            double Angle = esgMath.Degrees(Distance / Radius);
            // The direction of travel comes from ArcDirection.
            if (this.ArcDirection != ArcDirections.Clockwise)
            {
                return CenterCircle.Project(Radius, StartAngle + Angle);
            }
            else
            {
                return CenterCircle.Project(Radius, StartAngle - Angle);
            }
        }

		
        public bool OnArc(ref esgPoint ThePoint)
        {
            // Get intersections
            esgPoint ptCenter = new esgPoint();
            double Radius = 0;
            double StartAngle = 0;
            double EndAngle = 0;
            double Sweep = 0;
            ArcInfo(out ptCenter, out Radius, out StartAngle, out EndAngle, out Sweep);
            // Only the angle from the circle center is tested, so any point inside the sweep's
            // wedge counts, whatever its distance from the center.
            return AngleOnSweep(esgMath.Angle(ptCenter, ThePoint), StartAngle, Sweep);
        }

        public void BreakAtDistance(double Distance, out esgArc3pt Arc1, out esgArc3pt Arc2)
        {
            // Splits at the point Distance along the arc. Each piece gets the midpoint of its own
            // span as its third point, which lies on the perpendicular bisector of that piece's
            // chord, so MoveHandleTo recovers the piece's Height and side. Example: arc length 10
            // broken at 4 uses midpoints at 2 and 7.
            esgPoint NewLinePoint = PointAlongArc(Distance);
            esgPoint ArcPoint1 = PointAlongArc(Distance / 2.0);
            esgPoint ArcPoint2 = PointAlongArc(((ArcLength - Distance) / 2) + Distance);
            Arc1 = new esgArc3pt(Start, NewLinePoint, ArcPoint1);
            Arc2 = new esgArc3pt(NewLinePoint, End, ArcPoint2);
        }

        public esgLine LineGeometry
        {
            get
            {
                // The chord as a plain line, carrying over only Reflective.
                esgLine l = new esgLine(Start, End);
                l.Reflective = this.Reflective;
                return l;
            }
        }

        public override void FlipH(esgPoint Center)
        {
            // Mirroring the ends flips the bulge to the other side of the chord direction;
            // swapping Start and End reverses that direction, so the unchanged ArcDirection still
            // points toward the mirrored bulge.
            Start.X = Center.X + (Center.X - Start.X);
            End.X = Center.X + (Center.X - End.X);
            esgPoint ptTemp = this.Start;
            this.Start = this.End;
            this.End = ptTemp;
            Invalidate();
        }

        public override void FlipV(esgPoint Center)
        {
            // Same mirroring and swap as FlipH, across Center.Y.
            Start.Y = Center.Y + (Center.Y - Start.Y);
            End.Y = Center.Y + (Center.Y - End.Y);
            esgPoint ptTemp = this.Start;
            this.Start = this.End;
            this.End = ptTemp;
            Invalidate();
        }

        public override esgPolyline Polyline()
        {
            esgLine l = new esgLine(Start, End);
            esgPoint c = l.Center;
            // The center is offset to the side given by ArcDirection.
            double Radius = (Math.Pow(l.Length, 2) + 4 * Math.Pow(this.Height, 2)) / (8 * this.Height);
            esgPoint ptCenter = esgMath.OffsetDistanceDegrees(c, Radius - Height, l.Angle - (90 * (int)ArcDirection));
            esgPolyline p = new esgPolyline(Start);
            p.LineStyle = Pens.LightBlue;
            double Ang = esgMath.Angle(ptCenter, this.Start);
            double Angle = esgMath.Angle(ptCenter, this.End);
            double Angle2 = esgMath.Angle(ptCenter, this.Start);
            double sweep;

            // Sweep is measured from Start's angle toward End's angle in the arc's direction,
            // adding a full turn when it crosses zero, as in the Sweep property.
            if (ArcDirection != ArcDirections.Clockwise)
            {
                sweep = (Angle > Ang) ? Angle - Ang : Angle + (360 - Ang);
            }
            else if (Ang > Angle)
            {
                sweep = Ang - Angle;
            }
            else
            {
                sweep = Ang + (360 - Angle);
            }
            // Step is the signed half-degree increment: angles fall for clockwise arcs and rise
            // otherwise. Angle2 is pre-offset by one step so the first pass through the loop lands
            // exactly on the start angle.
            double Step = (ArcDirection == ArcDirections.Clockwise) ? .5 : -.5;
            Angle2 = Angle2 + Step;     // Half degree resolution
            // Adds one point per half degree while sweep remains, then End's exact angle. Example:
            // a clockwise sweep of 1.2 adds points at start, start - 0.5 and start - 1.0, then the
            // end at start - 1.2.
            while (sweep > 0)
            {
                Angle2 = Angle2 - Step;
                sweep = sweep - .5;
                p.Points.Add(ptCenter.Project(Radius, Angle2));
            }
            p.Points.Add(ptCenter.Project(Radius, Angle));
            return p;
        }

        public override esgLine[] Lines()
        {
            // Each segment spans about half a degree of the arc, taken from the flattened
            // polyline.
            return Polyline().Lines();
        }

        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
			// The arc midpoint is scaled about the chord midpoint while Start and End are still in
			// place, because the CenterArc setter measures Height from the current chord midpoint;
			// only then are the ends scaled about RefPoint. ArcDirection is unchanged.
			esgPoint pt = CenterArc;
            pt.Scale(Center, ScaleX, ScaleY);
            CenterArc = pt;

			Start.Scale(RefPoint, ScaleX, ScaleY);
			End.Scale(RefPoint, ScaleX, ScaleY);
		}
		
        public override int HandleCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Handle 2 is the arc midpoint, the same point CenterArc returns; every number other than
        /// 1 and 2 returns End.
        /// </summary>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            if (handleNumber == 1)
            {
                return Start;
            }
            else if (handleNumber == 2)
            {
                esgPoint pt = Center.Project(
                    Height,
                    Angle + (90 * (int)ArcDirection));
                pt.PointType = PointTypes.Arc;
                return pt;
            }
            else
            {
                return End;
            }
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:	// Start
                case 2:	// Arc
                case 3: // End
                    return Cursors.SizeAll;
                default:
                    return Cursors.Default;
            }
        }

        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            // l is the chord before any change. For handle 2, its midpoint gives Height as the
            // straight distance to the dragged point, and the side the point falls on picks the
            // direction, with Left meaning Clockwise. Any number other than 1 or 2 moves End.
            esgLine l = new esgLine(Start, End);
            if (handleNumber == 1)
            {
                this.Start = point;
            }
            else if (handleNumber == 2)
            {
                this.Height = esgMath.Distance(l.Center, point);
                if (PointOnSide(point) == RelativeSide.Left)
                {
                    this.ArcDirection = ArcDirections.Clockwise;
                }
                else
                {
                    this.ArcDirection = ArcDirections.CounterClockwise;
                }
            }
            else
            {
                this.End = point;
            }
            Invalidate();
        }

        public override void Move(double deltaX, double deltaY)
        {
            // Translating both ends moves the chord rigidly, and Height and ArcDirection carry the
            // same arc shape along.
            this.Start.X += deltaX;
            this.Start.Y += deltaY;
            this.End.X += deltaX;
            this.End.Y += deltaY;
            Invalidate();
        }

        //
        // Region Create
        //

        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // Builds the hit-test region in view coordinates. Without a fill the path is widened
            // by AreaPen into a band around the stroke, so clicks near the line hit it; Widen
            // failures are swallowed, leaving the unwidened path.
            AreaPath = new GraphicsPath();
            AddArcToAreaPath(Surface, AreaPath, this);
            if (FillStyle == null)
            {
                try
                {
                    AreaPath.Widen(AreaPen);
                }
                catch
                {
                    // eat any errors here
                }
            }
            AreaRegion = new Region(AreaPath);
        }

        internal static void AddArcToAreaPath(RenderSurface Surface, GraphicsPath Path, esgArc3pt Arc)
		{
		    // Unlike Draw, the start angle always comes from Start and the sweep sign carries the
		    // direction: a clockwise arc with Sweep 60 calls AddArc with +60 and a
		    // counterclockwise one with -60, both from the mirrored start angle. The circle size
		    // comes from the Radius property, and nothing is added when the box is empty.
		    esgPoint ptc = Arc.CenterCircle;
		    float Sweep = Arc.Sweep;
		    float StartAngle = ptc.Angle(Arc.Start);
		    if (Arc.ArcDirection == ArcDirections.Clockwise)
		    {
		        Sweep = -Sweep;
		    }
		    ptc = (esgPoint)Surface.TransWorldToView(ptc);
		    double r = Surface.TransWorldToView(Arc.Radius);
		    RectangleF rec = new RectangleF((float)(ptc.X - r), (float)(ptc.Y - r), (float)(r * 2), (float)(r * 2));

		    // Trap exception thrown by Flatten if points are too close together
		    // and for arc bouding to work

            if (Sweep < 360 && rec.Width > 0 && rec.Height > 0)
		    {
		        StartAngle = (float)esgMath.FixAngle(360 - StartAngle);
		        // Negative widens, positive shrinks
		        Path.AddArc(rec, StartAngle, -Sweep);
		    }
		}

        //
        // Clone
        //

		public esgArc3pt CloneGeometry()
		{
		   // Copies only Start, End, Height, ArcDirection and Reflective; pen, fill and FillMode
		   // are not copied.
		   esgArc3pt aNew = new esgArc3pt(Start, End, Height);
		   aNew.Reflective = this.Reflective;
           aNew.ArcDirection = this.ArcDirection;
           return aNew;
		}

        public override esgGraphic Clone()
        {
            // Copy carries Height, direction and FillMode before handing the rest to base.Copy.
            esgArc3pt aNew = new esgArc3pt();
            aNew.Copy(this);
            return aNew;        
		}

        public void Copy(esgArc3pt Source)
        {
            this.Height = Source.Height;
            this.ArcDirection = Source.ArcDirection;
            this.FillMode = Source.FillMode;
            base.Copy(Source);
        }

        //
        // Serialization Routines
        //

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // Height and the integer value of ArcDirection are this arc's own state, added to what
            // base.XMLNodeSave writes.
            sytarexXML.AddAttribute(Node, "Height", Height);
            sytarexXML.AddAttribute(Node, "ArcDirection", (int)ArcDirection);
            // Just for the API, ignored during data load
            sytarexXML.AddAttribute(Node, "CenterCircle", CenterCircle.XMLString);
        }
		
        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // Reads back the attributes written by XMLNodeSave; CenterCircle is recomputed from
            // them rather than read.
            Height = sytarexXML.GetAttributeDouble(Node, "Height");
            this.ArcDirection = (ArcDirections)sytarexXML.GetAttributeInt(Node, "ArcDirection");
            if (this.ArcDirection == ArcDirections.None)
            {
                this.ArcDirection = ArcDirections.Clockwise;	// Back compat
            }
        }

        public override void DxfExport(StringBuilder Buffer)
        {
            // Writes a DXF ARC entity: group 0 names the entity type, 8 the layer (here 0), 40 the
            // radius, and 50 and 51 the start and end angles.
            Buffer.AppendLine("0");
            Buffer.AppendLine("ARC");
            Buffer.AppendLine(DXF.DatabaseHandle());
            Buffer.AppendLine("8");
            Buffer.AppendLine("0");
			
			// Docs imply the angles are from 45 -> 120
			// The arcs come in counterclockwise, and the angles are 120 -> 45
			// Just flip the angles and it works...

            Buffer.AppendLine(DXF.ExportPoint(0, CenterCircle));
            Buffer.AppendLine("40");
            Buffer.AppendLine(Radius.ToString());
            // DXF arcs run counterclockwise from group 50 to group 51, so a clockwise arc lists
            // End's angle first and Start's second.
            if (this.ArcDirection == ArcDirections.Clockwise)
            {
                Buffer.AppendLine("50");
                Buffer.AppendLine(CenterCircle.Angle(End).ToString());
                Buffer.AppendLine("51");
                Buffer.AppendLine(CenterCircle.Angle(Start).ToString());
            }
            else
            {
                Buffer.AppendLine("50");
                Buffer.AppendLine(CenterCircle.Angle(Start).ToString());
                Buffer.AppendLine("51");
                Buffer.AppendLine(CenterCircle.Angle(End).ToString());
            }
        }

        //
        // Snapping
        //

        public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            // Snaps only to the arc midpoint, and only within Tolerance of PointRef.
            PointSnap = esgPoint.EmptyPoint;
            esgPoint ptArc = CenterArc;
            if (ptArc.Distance(PointRef) <= Tolerance)
            {
                PointSnap = ptArc;
                return true;
            }
            else
            {
				return false;
			}
        }
		
        public override bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            esgPoint ptArcCenter = new esgPoint();
            double Radius = 0;
            double StartAngle = 0;
            double EndAngle = 0;
            double Sweep = 0;
            ArcInfo(out ptArcCenter, out Radius, out StartAngle, out EndAngle, out Sweep);
            // A point snaps when its angle from the circle center is inside the sweep and its
            // distance from the center is within Tolerance of the radius; it is then projected
            // onto the circle along that angle. Example: radius 5 and tolerance 0.5 accept a point
            // 5.3 from the center and move it to 5.
            double Ang = ptArcCenter.Angle(PointRef);
            if (AngleOnSweep(Ang, StartAngle, Sweep) && (Math.Abs(Radius - ptArcCenter.Distance(PointRef)) <= Tolerance))
            {
                PointSnap = ptArcCenter.Project(Radius, Ang);
                return true;
            }
            return false;
        }

        //
        // Return the two points that intercept a circle
        // as if there was no arc and line, then call the
        // routine to see if the intercept points are on the arc
        // and line
        //

        public bool IntersectCandidates(
            esgLine TheLine,
            out esgPoint ptIntercept1,
            out esgPoint ptIntercept2)
        {
            //
            // Circle intercepts.  Solving by substitution of y
            // from the linear equation into the circle equation.
            // This turns into a quadratic of the form...
            // ax^2 + bx + c = 0 where y = mx + b
            // The values for a, b and c are calculated below.  Then
            // just plug and chug using quadratic equation
            //

            ptIntercept1 = new esgPoint();
            ptIntercept2 = new esgPoint();


            // Circle radius and center are computed inline, as in Radius and CenterCircle.
            double rad = (Math.Pow(Length, 2) + 4 * Math.Pow(this.Height, 2)) / (8 * this.Height);   // Curve Radius
            esgPoint ptc = esgMath.OffsetDistanceDegrees(Center, rad - this.Height, Angle - (90 * (int)ArcDirection));  // Arc Center Point
            // Rounding to 13 decimals makes X values that differ only past that point equal,
            // giving an infinite slope for the vertical branch; identical ends give 0/0, a NaN
            // slope, and the method returns false.
            double m = (Math.Round(TheLine.End.Y, 13) - Math.Round(TheLine.Start.Y, 13)) / (Math.Round(TheLine.End.X, 13) - Math.Round(TheLine.Start.X, 13));
            double [] q = new double[5];
            q[0] = m;
            q[1] = TheLine.Start.Y - (q[0] * TheLine.Start.X); // b
            q[2] = ((q[0]*q[0]) + 1.0);                // a
            // q[0] is the slope and q[1] the line's y intercept; q[2] to q[4] are a, b and c of (1
            // + m^2)x^2 + (2m(b - cy) - 2cx)x + cx^2 + (b - cy)^2 - r^2 = 0.
            q[3] = (-2.0 * ptc.X) + (q[0] * ((q[1] - (ptc.Y)) * 2));                  // b
            q[4] = Math.Pow(ptc.X, 2.0) + Math.Pow(q[1] - (ptc.Y), 2.0) - Math.Pow(rad, 2.0);                     // c
            // A negative value under the root gives NaN, which the sloped branch below rejects
            // along with a zero discriminant.
            double Discriminant = Math.Sqrt(Math.Pow(q[3], 2.0) - (4.0 * q[2] * q[4]));
            if (Double.IsInfinity(q[0]))
            {
                // Vertical line
                q[2] = 1;
                // For x = Start.X the equation is y^2 - 2cy*y + C = 0; q[3] holds +2cy, and the
                // results below are negated to compensate, giving y = cy minus or plus half the
                // discriminant.
                q[3] = 2.0 * ptc.Y;
                q[4] = Math.Pow(TheLine.Start.X, 2.0) + (TheLine.Start.X * -ptc.X * 2.0) + Math.Pow(-ptc.X, 2)
                    + Math.Pow(-ptc.Y, 2.0) - Math.Pow(rad, 2.0);
                Discriminant = Math.Sqrt(Math.Pow(q[3], 2.0) - (4.0 * q[2] * q[4]));
                ptIntercept1.X = TheLine.Start.X;
                ptIntercept1.Y = -(-q[3] + Discriminant) / (2.0 * q[2]);
                if (Double.IsNaN(ptIntercept1.Y))
                    return false;
                // Unlike the sloped branch, a zero discriminant here returns true with both points
                // equal.
                ptIntercept2.X = TheLine.Start.X;
                ptIntercept2.Y = -(-q[3] - Discriminant) / (2.0 * q[2]);
                return true;
            }
            else if (!Double.IsNaN(Discriminant) && Discriminant > 0)
            {
                // Example: a circle at the origin with radius 5 and the line y = x give a = 2, b =
                // 0, c = -25 and discriminant sqrt(200), so x is about -3.54 and 3.54.
                ptIntercept1.X = (-q[3] - Discriminant) / (2.0 * q[2]);      // X
                ptIntercept1.Y = (m * ptIntercept1.X) + q[1];               // Y = mx + b  (Y-Intercept)

                ptIntercept2.X = (-q[3] + Discriminant) / (2.0 * q[2]);      // X
                ptIntercept2.Y = (m * ptIntercept2.X) + q[1];               // Y = mx + b  (Y-Intercept)
                return true;
            }
            else
                return false;
        }

        //
        // Is a specified angle within the sweep angles
        //

        private bool AngleOnSweep(double TheAngle, double SweepStart, double SweepDegrees)
        {
            // Clockwise arcs cover SweepStart down to SweepStart - SweepDegrees; when that bound
            // is below zero the range wraps, taking angles from 0 up to the start plus those above
            // the wrapped bound. Example: start 30, sweep 90 accepts 0 to 30 and above 300.
            // Counterclockwise arcs mirror this upward, wrapping past 360.
            if (ArcDirection == ArcDirections.Clockwise)
            {
                if (SweepStart - SweepDegrees < 0)
                {
                    return (TheAngle <= SweepStart && TheAngle >= SweepStart - SweepDegrees)
                        || TheAngle > esgMath.FixAngle(SweepStart - SweepDegrees);
                }
                else
                {
                    return (TheAngle <= SweepStart && TheAngle >= SweepStart - SweepDegrees);
                }
            }
            else
            {
                if (SweepStart + SweepDegrees > 360)
                {
                    return (TheAngle >= SweepStart && TheAngle <= SweepStart + SweepDegrees)
                        || TheAngle < esgMath.FixAngle(SweepStart + SweepDegrees);
                }
                else
                {
                    return (TheAngle >= SweepStart && TheAngle <= SweepStart + SweepDegrees);
                }
            }
        }

		//
		// Geometry Compare
		//

        public override Boolean IsGeometryDuplicate(esgGraphic Compare)
        {
            // Height is compared exactly, so arcs differing only by rounding do not match;
            // FillMode and styles are not compared.
            if (!(Compare is esgArc3pt))
                return false;
            esgArc3pt Arc = (esgArc3pt)Compare;
            return (this.Start == Arc.Start && this.End == Arc.End && this.Height == Arc.Height
                ? this.ArcDirection == Arc.ArcDirection  // Don't mix Boolean operators
				: false);

        }
		
        
        //
        // Arc 3pt Fill
		//

        public ArcFillMode FillMode;
		
		/// <summary>
		/// Chooses how Draw closes a filled arc: Cord along the chord, Radius through the circle
		/// center.
		/// </summary>
		public enum ArcFillMode
        {
            Cord = 0,
            Radius = 1,
        }
    }
}
