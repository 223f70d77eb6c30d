/*
 * Models a circular arc stored as a center, radius, start and end angle in degrees, and a
 * direction, and derives everything else from those five values. Endpoints, midpoint, chord, sweep
 * and length are computed on demand, so changing Center, Radius or an angle moves them all at
 * once. Editing works through three handles: center, start and end. Assigning a Start or End point
 * converts it back into an angle and radius measured from the current Center. Intersect finds
 * where a line segment crosses the arc: IntersectCandidates solves against the full circle, and
 * the results are then filtered by AngleOnSweep and the segment's ends.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
	public class esgArcCenter : esgGraphic
	{
		/// <summary>
		/// Circle center in world coordinates; the point setters, the handles and every derived
		/// point measure from it.
		/// </summary>
		public esgPoint Center;

		/// <summary>
		/// Angles use the convention of esgMath.Angle, degrees counter-clockwise from the positive
		/// x-axis in the range 0 up to 360; AngleStart defaults to 90.
		/// </summary>
		public float AngleStart = 90f;

		public float AngleEnd;

		/// <summary>
		/// Says which way the arc runs from AngleStart to AngleEnd; Sweep, ArcCenter, Draw and the
		/// intersection test all branch on it.
		/// </summary>
		public ArcDirections Direction = ArcDirections.Clockwise;

		public double Radius = 10.0;

		public esgArcCenter(Pen Line, esgPoint Center, double Radius, float AngleStart, float AngleEnd, ArcDirections Direction)
		{
			LineStyle = Line;
			this.Center = Center;
			this.Radius = Radius;
			this.AngleStart = AngleStart;
			this.AngleEnd = AngleEnd;
			this.Direction = Direction;
		}

		public esgArcCenter(esgPoint Center, double Radius, float AngleStart, float AngleEnd, ArcDirections Direction)
		{
			this.Center = Center;
			this.Radius = Radius;
			this.AngleStart = AngleStart;
			this.AngleEnd = AngleEnd;
			this.Direction = Direction;
		}

		/// <summary>
		/// Center is assigned before Start and End because their setters measure angle and radius
		/// from it; Radius ends up as the distance to End, the last point assigned.
		/// </summary>
		public esgArcCenter(esgPoint Center, esgPoint Start, esgPoint End)
		{
			this.Center = Center;
			this.Start = Start;
			this.End = End;
		}

		public esgArcCenter(Pen Line, esgPoint Center, esgPoint Start, esgPoint End)
		{
			LineStyle = Line;
			this.Center = Center;
			this.Start = Start;
			this.End = End;
		}

		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			esgPoint viewCenter = (esgPoint)Surface.TransWorldToView(Center);
			float viewRadius = (float)Surface.TransWorldToView(Radius);
			// Bounding square of the whole circle in view pixels, truncated to integers.
			Rectangle rect = new Rectangle((int)(viewCenter.X - viewRadius), (int)(viewCenter.Y - viewRadius), (int)(viewRadius * 2f), (int)(viewRadius * 2f));
			float startAngle;
			// DrawArc measures angles clockwise from the x-axis with a positive sweep, so drawing
			// starts at AngleStart for a clockwise arc and at AngleEnd otherwise, mirrored as 360
			// minus that angle; a clockwise arc from 30 to 300 starts at 330 and sweeps 90.
			if (Direction == ArcDirections.Clockwise)
			{
				startAngle = AngleStart;
			}
			else
			{
				startAngle = AngleEnd;
			}
			startAngle = (float)esgMath.FixAngle(360f - startAngle);
			dc.DrawArc(LineStyle, rect, startAngle, Sweep);
			// When selected, dashed lines from the center to each endpoint show the two radii.
			if (Selected)
			{
				using (Pen pen = new Pen(Color.DarkGray, 1f))
				{
					pen.DashStyle = DashStyle.Dash;
					esgPoint viewPoint = (esgPoint)Surface.TransWorldToView(Center.Project(Radius, AngleStart));
					dc.DrawLine(pen, (Point)viewCenter, (Point)viewPoint);
					viewPoint = (esgPoint)Surface.TransWorldToView(Center.Project(Radius, AngleEnd));
					dc.DrawLine(pen, (Point)viewCenter, (Point)viewPoint);
				}
			}
		}

		/// <summary>
		/// Angular extent in degrees walking from AngleStart to AngleEnd in Direction, adding 360
		/// when the walk crosses 0. Clockwise 30 to 300 gives 30 + 60 = 90, counter-clockwise 300
		/// to 30 gives the same 90, and equal angles give 0 rather than a full circle.
		/// </summary>
		public float Sweep
		{
			get
			{
				float result;
				if (Direction == ArcDirections.Clockwise)
				{
					if (AngleEnd > AngleStart)
					{
						result = AngleStart + (360f - AngleEnd);
					}
					else
					{
						result = AngleStart - AngleEnd;
					}
				}
				else if (AngleStart > AngleEnd)
				{
					result = AngleEnd + (360f - AngleStart);
				}
				else
				{
					result = AngleEnd - AngleStart;
				}
				return result;
			}
		}

		/// <summary>
		/// Arc length as the sweep's fraction of the circumference; radius 10 with a 90 degree
		/// sweep gives about 15.71.
		/// </summary>
		public float Length
		{
			get
			{
				return (float)(2.0 * Math.PI * Radius * (Sweep / 360f));
			}
		}

		/// <summary>
		/// Point halfway along the arc, reached by stepping half the sweep from AngleStart in
		/// Direction.
		/// </summary>
		public esgPoint ArcCenter
		{
			get
			{
				if (Direction == ArcDirections.Clockwise)
				{
					return Center.Project(Radius, AngleStart - Sweep / 2f);
				}
				return Center.Project(Radius, AngleStart + Sweep / 2f);
			}
		}

		/// <summary>
		/// Same angle that ArcCenter uses. It is not normalized, so a clockwise arc from 30 with
		/// sweep 90 yields -15.
		/// </summary>
		public float ArcCenterAngle
		{
			get
			{
				if (Direction == ArcDirections.Clockwise)
				{
					return AngleStart - Sweep / 2f;
				}
				return AngleStart + Sweep / 2f;
			}
		}

		/// <summary>
		/// Straight segment between the two endpoints.
		/// </summary>
		public esgLine Cord
		{
			get
			{
				return new esgLine(Center.Project(Radius, AngleStart), Center.Project(Radius, AngleEnd));
			}
		}

		public double ArcLength
		{
			get
			{
				return Length;
			}
		}

		public esgPoint Start
		{
			get
			{
				return Center.Project(Radius, AngleStart);
			}
			// Re-derives AngleStart and Radius from the current Center, so assigning Start and
			// then End leaves Radius at the End distance.
			set
			{
				AngleStart = (float)Center.Angle(ref value);
				Radius = Center.Distance(ref value);
			}
		}

		public esgPoint End
		{
			get
			{
				return Center.Project(Radius, AngleEnd);
			}
			set
			{
				AngleEnd = (float)Center.Angle(ref value);
				Radius = Center.Distance(ref value);
			}
		}

		public override string GeometryTypeName
		{
			get
			{
				return "ArcCenter";
			}
		}

		public override int HandleCount
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Handle 1 is the center, 2 the start point, and any other number the end point; Scale is
		/// not used.
		/// </summary>
		public override esgPoint GetHandle(int handleNumber, double Scale)
		{
			if (handleNumber == 1)
			{
				return Center;
			}
			if (handleNumber == 2)
			{
				return Center.Project(Radius, AngleStart);
			}
			return Center.Project(Radius, AngleEnd);
		}

		public override Cursor GetHandleCursor(int handleNumber)
		{
			switch (handleNumber)
			{
			case 1:
			case 2:
			case 3:
				return Cursors.SizeAll;
			default:
				return Cursors.Default;
			}
		}

		public override void MoveHandleTo(esgPoint point, int handleNumber)
		{
			// Moving handle 1 changes only Center, so the angles and radius carry over and the
			// whole arc translates; handles 2 and 3 go through the Start and End setters.
			if (handleNumber == 1)
			{
				Center = point;
			}
			else if (handleNumber == 2)
			{
				Start = point;
			}
			else
			{
				End = point;
			}
			Invalidate();
		}

		protected override void CreateInteractiveRegion(RenderSurface Surface)
		{
			esgPoint viewCenter = (esgPoint)Surface.TransWorldToView(Center);
			esgPoint viewStart = (esgPoint)Surface.TransWorldToView(Center.Project(Radius, AngleStart));
			esgPoint viewEnd = (esgPoint)Surface.TransWorldToView(Center.Project(Radius, AngleEnd));
			// The hit area is the two radii joined at the center, from start to center to end, not
			// the curve itself; it is widened by AreaPen into a clickable band.
			AreaPath = new GraphicsPath();
			AreaPath.AddLine((float)viewStart.X, (float)viewStart.Y, (float)viewCenter.X, (float)viewCenter.Y);
			AreaPath.AddLine((float)viewCenter.X, (float)viewCenter.Y, (float)viewEnd.X, (float)viewEnd.Y);
			// If Widen throws, the region is built from the unwidened path.
			try
			{
				AreaPath.Widen(AreaPen);
			}
			catch
			{
			}
			AreaRegion = new Region(AreaPath);
		}

		public override esgPoint[] BoundingPoints()
		{
			// Start, end and midpoint are returned; the circle's outermost points within the sweep
			// are not included.
			esgPoint[] array = new esgPoint[3];
			array[0] = Start;
			array[1] = End;
			array[2] = ArcCenter;
			return array;
		}

		public override void Move(double deltaX, double deltaY)
		{
			// Only Center shifts; the endpoints derive from it, so the whole arc moves.
			Center.X += deltaX;
			Center.Y += deltaY;
			Invalidate();
		}

		public bool Intersect(ref esgLine TheLine, ref esgPoint IntersectPoint, ref esgPoint IntersectPoint2)
		{
			esgPoint ptIntercept;
			esgPoint ptIntercept2;
			// Candidates lie on the full circle and the infinite line. Distances to the line start
			// are taken before filtering so that the nearer point can be ordered first.
			if (IntersectCandidates(TheLine, out ptIntercept, out ptIntercept2))
			{
				double distance1 = esgMath.Distance(TheLine.Start, ptIntercept);
				double distance2 = esgMath.Distance(TheLine.Start, ptIntercept2);
				// A candidate is discarded when its angle from Center falls outside the sweep or
				// when it lies beyond the segment's ends.
				if (!AngleOnSweep(esgMath.Angle(Center, ptIntercept), AngleStart, Sweep) || !TheLine.OnSegment(ref ptIntercept))
				{
					ptIntercept.Invalidate();
				}
				if (!AngleOnSweep(esgMath.Angle(Center, ptIntercept2), AngleStart, Sweep) || !TheLine.OnSegment(ref ptIntercept2))
				{
					ptIntercept2.Invalidate();
				}
				if (!ptIntercept.IsValid && !ptIntercept2.IsValid)
				{
					return false;
				}
				// The valid point nearer TheLine.Start goes into IntersectPoint; IntersectPoint2
				// may hold an invalidated point, so callers check IsValid.
				if (ptIntercept.IsValid && distance1 < distance2)
				{
					IntersectPoint = ptIntercept;
					IntersectPoint2 = ptIntercept2;
				}
				else if (ptIntercept2.IsValid)
				{
					IntersectPoint = ptIntercept2;
					IntersectPoint2 = ptIntercept;
				}
				else
				{
					IntersectPoint = ptIntercept;
					IntersectPoint2 = ptIntercept2;
				}
				return true;
			}
			return false;
		}

		public bool IntersectCandidates(esgLine TheLine, out esgPoint ptIntercept1, out esgPoint ptIntercept2)
		{
			ptIntercept1 = default(esgPoint);
			ptIntercept2 = default(esgPoint);
			// Substitutes y = slope*x + intercept into the circle equation, giving quadA*x^2 +
			// quadB*x + quadC = 0. Endpoints are rounded to 13 decimals, so X values that differ
			// only past that give a zero run and an infinite slope. Coincident endpoints give a
			// NaN slope, which makes root NaN and returns false further down.
			double slope = (Math.Round(TheLine.End.Y, 13) - Math.Round(TheLine.Start.Y, 13)) / (Math.Round(TheLine.End.X, 13) - Math.Round(TheLine.Start.X, 13));
			double intercept = TheLine.Start.Y - slope * TheLine.Start.X;
			double quadA = slope * slope + 1.0;
			double quadB = -2.0 * Center.X + slope * ((intercept - Center.Y) * 2.0);
			double quadC = Math.Pow(Center.X, 2.0) + Math.Pow(intercept - Center.Y, 2.0) - Math.Pow(Radius, 2.0);
			double root = Math.Sqrt(Math.Pow(quadB, 2.0) - 4.0 * quadA * quadC);
			// A vertical line fixes x at the line's X and solves for y instead. quadB holds
			// 2*Center.Y with the opposite sign to the usual form, and the negations in the root
			// formulas undo that, giving Center.Y minus and plus half the root.
			if (double.IsInfinity(slope))
			{
				quadA = 1.0;
				quadB = 2.0 * Center.Y;
				quadC = Math.Pow(TheLine.Start.X, 2.0) + TheLine.Start.X * (0.0 - Center.X) * 2.0 + Math.Pow(0.0 - Center.X, 2.0) + Math.Pow(0.0 - Center.Y, 2.0) - Math.Pow(Radius, 2.0);
				root = Math.Sqrt(Math.Pow(quadB, 2.0) - 4.0 * quadA * quadC);
				ptIntercept1.X = TheLine.Start.X;
				ptIntercept1.Y = (0.0 - (0.0 - quadB + root)) / (2.0 * quadA);
				// A negative discriminant makes root NaN, meaning the vertical line misses the
				// circle; a zero root (a tangent) still returns two equal points here.
				if (double.IsNaN(ptIntercept1.Y))
				{
					return false;
				}
				ptIntercept2.X = TheLine.Start.X;
				ptIntercept2.Y = (0.0 - (0.0 - quadB - root)) / (2.0 * quadA);
				return true;
			}
			// Non-vertical lines treat a miss (NaN root) and a tangent (zero root) alike as no
			// intersection.
			if (double.IsNaN(root) || root <= 0.0)
			{
				return false;
			}
			// With center (0,0), radius 5 and the line y = 0: quadA is 1, quadB is 0, quadC is -25
			// and root is 10, so the candidates are x = -5 and x = 5.
			ptIntercept1.X = (0.0 - quadB - root) / (2.0 * quadA);
			ptIntercept1.Y = slope * ptIntercept1.X + intercept;
			ptIntercept2.X = (0.0 - quadB + root) / (2.0 * quadA);
			ptIntercept2.Y = slope * ptIntercept2.X + intercept;
			return true;
		}

		/// <summary>
		/// Tests an angle from esgMath.Angle (0 up to 360) against the arc's range. Clockwise spans
		/// SweepStart - SweepDegrees up to SweepStart; counter-clockwise spans SweepStart up to
		/// SweepStart + SweepDegrees.
		/// </summary>
		private bool AngleOnSweep(double TheAngle, double SweepStart, double SweepDegrees)
		{
			if (Direction == ArcDirections.Clockwise)
			{
				// The range crosses 0: clockwise from 30 with sweep 90 spans -60 to 30, so angles
				// above FixAngle(-60) = 300 also count.
				if (SweepStart - SweepDegrees < 0.0)
				{
					return (TheAngle <= SweepStart && TheAngle >= SweepStart - SweepDegrees) || TheAngle > esgMath.FixAngle(SweepStart - SweepDegrees);
				}
				return TheAngle <= SweepStart && TheAngle >= SweepStart - SweepDegrees;
			}
			// The range crosses 360: counter-clockwise from 300 with sweep 90 reaches 390, so
			// angles below FixAngle(390) = 30 also count.
			if (SweepStart + SweepDegrees > 360.0)
			{
				return (TheAngle >= SweepStart && TheAngle <= SweepStart + SweepDegrees) || TheAngle < esgMath.FixAngle(SweepStart + SweepDegrees);
			}
			return TheAngle >= SweepStart && TheAngle <= SweepStart + SweepDegrees;
		}

		/// <summary>
		/// Tangent line through Intersect, perpendicular to the radius there and reaching Radius to
		/// each side.
		/// </summary>
		public esgLine AngleCord(esgPoint Intersect)
		{
			double angle = esgMath.Angle(Center, Intersect);
			return new esgLine(Intersect.Project(Radius, angle + 90.0), Intersect.Project(Radius, angle - 90.0));
		}

		public override void XMLNodeSave(XmlElement Node)
		{
			// Base attributes are written first, then the five defining values, with Direction
			// stored as its integer value.
			base.XMLNodeSave(Node);
			sytarexXML.AddAttribute(Node, "Center", Center.XMLString);
			sytarexXML.AddAttribute(Node, "Radius", Radius);
			sytarexXML.AddAttribute(Node, "AngleStart", AngleStart);
			sytarexXML.AddAttribute(Node, "AngleEnd", AngleEnd);
			sytarexXML.AddAttribute(Node, "Direction", (int)Direction);
		}

		public override void XMLNodeLoad(XmlElement Node)
		{
			LineStyle = new Pen(Color.Black);
			base.XMLNodeLoad(Node);
			Center.XMLString = sytarexXML.GetAttribute(Node, "Center");
			Radius = sytarexXML.GetAttributeFloat(Node, "Radius");
			AngleStart = sytarexXML.GetAttributeFloat(Node, "AngleStart");
			AngleEnd = sytarexXML.GetAttributeFloat(Node, "AngleEnd");
			Direction = (ArcDirections)sytarexXML.GetAttributeInt(Node, "Direction");
		}

		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			if (!(Compare is esgArcCenter))
			{
				return false;
			}
			esgArcCenter other = (esgArcCenter)Compare;
			// Uses exact equality on every defining value, so arcs that differ only by rounding
			// are not duplicates.
			return Center == other.Center && AngleStart == other.AngleStart && AngleEnd == other.AngleEnd && Direction == other.Direction && Radius == other.Radius;
		}

		public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
		{
			// The Direction parameter, not the field, picks the rotation sense. Clockwise
			// subtracts Degrees from each point's angle about RefPoint; counter-clockwise adds it.
			esgPoint startPoint;
			esgPoint endPoint;
			if (Direction == ArcDirections.Clockwise)
			{
				// Start and End are read before Center moves because both derive from Center. The
				// new Center must be in place before the endpoint angles are measured from it.
				startPoint = Start;
				startPoint = RefPoint.Project(RefPoint.Distance(startPoint), esgMath.FixAngle(RefPoint.Angle(startPoint) - Degrees));
				endPoint = End;
				endPoint = RefPoint.Project(RefPoint.Distance(endPoint), esgMath.FixAngle(RefPoint.Angle(endPoint) - Degrees));
				Center = RefPoint.Project(RefPoint.Distance(Center), esgMath.FixAngle(RefPoint.Angle(Center) - Degrees));
				// This branch keeps the existing Radius, while the other branch's setters
				// recompute Radius from the rotated points.
				AngleStart = (float)Center.Angle(ref startPoint);
				AngleEnd = (float)Center.Angle(ref endPoint);
			}
			else
			{
				startPoint = Start;
				startPoint = RefPoint.Project(RefPoint.Distance(startPoint), esgMath.FixAngle(RefPoint.Angle(startPoint) + Degrees));
				endPoint = End;
				endPoint = RefPoint.Project(RefPoint.Distance(endPoint), esgMath.FixAngle(RefPoint.Angle(endPoint) + Degrees));
				Center = RefPoint.Project(RefPoint.Distance(Center), esgMath.FixAngle(RefPoint.Angle(Center) + Degrees));
				Start = startPoint;
				End = endPoint;
			}
		}
	}
}
