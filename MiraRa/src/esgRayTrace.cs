using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// Ray Tracing:
// Start at source, trace beam inside Surface boundary.  When intersecting a
// reflective plane, terminate and spawn new reflected beam.  When intersecting
// a refractive plane, another beam spawns at the intercept.

namespace MiraRa
{
	/// <summary>
	/// Recursive beam tracer. Each hit can spawn a reflected child and a refracted child, so the
	/// tree can branch twice per level, down to _intMaxReflections levels.
	/// </summary>
	public class esgRayTrace
	{
		#region "Private Data members"

		/// <summary>
		/// Two hit distances closer than this count as the same intersection, which sets
		/// sharedIntersect in LocateClosestIntersectGeometry.
		/// </summary>
		private const float THRESHOLD_INTERSECT = 1 / 32.0f;
		private const int BEAM_LENGTH = 20000; // determines how long a beam gets traced after it hits nothing
		/// <summary>
		/// Hits nearer than this to the beam start are ignored, so a beam spawned on a surface does
		/// not re-hit the surface it just left.
		/// </summary>
		private const double BUFFER = 1 / 512.0;

		#endregion

		#region "Public Data member"
		public float DefaultVelocity = 1;
		public bool UseShearVelocity = true;

		public bool ForceRefraction;
		public bool _Debug;
		public int _intMaxReflections = 100;
		public esgLayer _layerScene = new esgLayer("");
		public esgGraphic _initialGeometry = null;
		public String _strExcludeGeometryTag = "";
		public List<esgGraphic> RayBlockers = null;
		#endregion

		#region "Ray Tracing"

		public BeamTree ProjectRay(esgPoint Start, double Angle, int Segments, esgLayer Reflectors, double adjustBeamSpread=0)
		{
			_intMaxReflections = Segments;
			_layerScene = Reflectors;

			// compute the first geometry that would stop the fist beam
			Stack<esgGraphic> geometryStack = new Stack<esgGraphic>();
			// The initial geometry is cached, so later calls reuse the first one found even when
			// Start or Reflectors change; clear it to re-detect.
			if (this._initialGeometry == null)
				this._initialGeometry = DetermineInitialGeometry(Start, Angle);
			if (this._initialGeometry != null)
				geometryStack.Push(this._initialGeometry);

			BeamTree Tree = new BeamTree(Start);

			// The traced tree hangs under the refract slot of the BeamTree's own root node; the
			// root's reflect slot stays empty.
			BeamNode RootNode = TraceRay(Start, Angle, 1, geometryStack, adjustBeamSpread);
			Tree.RootNode.RefractCompressNode = RootNode;

			return Tree;
		}

		/// <summary>
		/// Builds one node per straight segment. Stops on no hit, on an absorbing hit, or once
		/// depth reaches _intMaxReflections. The top of geometryStack is the medium the beam is
		/// travelling in.
		/// </summary>
		private BeamNode TraceRay(esgPoint startPoint, double rayAngle, int depth, Stack<esgGraphic> geometryStack, double adjustBeamSpread)
		{
			esgPoint	IntersectionPoint;
			esgLine		IntersectionLine = null;
			esgGraphic	IntersectionGeometry = null;
			BeamNode	StraightAheadNode;
	
			esgLine Beam = null;
			bool sharedIntersect=false;
			esgGraphic currentGeometry = geometryStack.Count>0?geometryStack.Peek():null;

			// Search the Scene for all other geometries that are beam stoppers and determine which Geometry the beam intersects first.
			LocateClosestIntersectGeometry(startPoint, rayAngle, out Beam,
				out IntersectionGeometry, out IntersectionPoint, out IntersectionLine, 
				out sharedIntersect, currentGeometry);
			// If the beam doesnt intersect anything launch it off into space
			if (IntersectionLine == null)
			{
				// A beam that hits nothing becomes a BEAM_LENGTH leaf with no geometry, angle or
				// length set.
				IntersectionPoint = startPoint.Project(BEAM_LENGTH, rayAngle);
				
				StraightAheadNode = new BeamNode(IntersectionPoint);	// add a leaf
				return StraightAheadNode;
			}
			// if the beam did intersect...
			StraightAheadNode = new BeamNode(IntersectionPoint);
			StraightAheadNode.Geometry = currentGeometry;
			// The reflection angle is computed before the absorb and depth checks but only used
			// when reflecting.
			rayAngle = ReflectionAngle(Beam, IntersectionPoint, IntersectionLine);
			esgLine tempLine = new esgLine(startPoint, IntersectionPoint);
			StraightAheadNode.AngleIntersect = IntersectionLine.RelativeAngle(ref tempLine);
			StraightAheadNode.Length = startPoint.Distance(StraightAheadNode.EndPoint);
			if (IntersectionGeometry.AbsorbRay)
			{
				return StraightAheadNode;
			}
			
			// Depth starts at 1, so Segments = 3 allows nodes at depths 1 to 3 and no deeper.
			if (depth >= _intMaxReflections) // check for max depth
			{
				return StraightAheadNode;
			}

			// Reflective
			if (IntersectionGeometry.Reflective)
			{
				// don't allow reflection in the wedge for first beam if refraction is requested
				if(!ForceRefraction || depth != 1)
					if (!Double.IsNaN(rayAngle))
						StraightAheadNode.ReflectCompressNode = TraceRay(IntersectionPoint, rayAngle, depth + 1, geometryStack, adjustBeamSpread);
			}
			// Refractive
			if (IntersectionGeometry.Refractive || (ForceRefraction && depth == 1))
			{
				esgGraphic ToGeometry = IntersectionGeometry;
				// Peek throws on an empty stack. That happens when no initial geometry was found
				// and the first hit is refractive or ForceRefraction is set.
				esgGraphic FromGeometry = (esgGraphic)geometryStack.Peek();	// not really, but the top geometry is the correct velocity when the stack is reverse commited to geometry bounces
				// we need to enter the next geometry we encounter (complements the reflection code above)
				if (!ToGeometry.Equals(FromGeometry) || geometryStack.Count>1)	// no refraction into the wedge
				{
					// Enumerating a Stack yields top-first, so one copy is reversed. Copying twice
					// restores the original order, and the child gets its own stack that the
					// sibling reflect branch never sees.
					Stack<esgGraphic> tempStack = new Stack<esgGraphic>(geometryStack);	//create copy to avoid circular refraction multiplying stack entries on every pass through
					tempStack = new Stack<esgGraphic>(tempStack);	// reverse the stack so that the top geometry can pop off correctly
					ModifyStack(tempStack, ToGeometry, FromGeometry, sharedIntersect);
					ToGeometry = (esgGraphic)tempStack.Peek();	// now the top of the stack becomes the current geometry
					float	FromVelocity = UseShearVelocity ? FromGeometry.VelocityShear : FromGeometry.VelocityLong;
					float	ToVelocity = UseShearVelocity ? ToGeometry.VelocityShear : ToGeometry.VelocityLong;
					// Velocity is checked rather than the chosen shear or long value; a zero
					// velocity falls back to DefaultVelocity.
					if (FromGeometry.Velocity == 0)
						FromVelocity = DefaultVelocity;
					if (ToGeometry.Velocity == 0)
						ToVelocity = DefaultVelocity;
					rayAngle = RefractionAngle(Beam, IntersectionPoint, IntersectionLine, FromVelocity, ToVelocity);
					// adjust beam spread
					if (depth == 1 && adjustBeamSpread != 0)
						rayAngle = adjustBeamSpread;
					// if no angle is possible then we would continue to generate echoes that dont exist
					// this check is attenuating for load because it is performed all throughout the recusion structure
					if (!double.IsNaN(rayAngle))
					{
						StraightAheadNode.RefractCompressNode = TraceRay(IntersectionPoint, rayAngle, depth + 1, tempStack, adjustBeamSpread);
					}
				}
			}
			return StraightAheadNode;
		}

		/// <summary>
		/// Tracks the nested media. Re-entering the current top means leaving it, so it is popped,
		/// but never the last entry. A shared-edge crossing replaces the top instead of nesting
		/// deeper.
		/// </summary>
		private void ModifyStack(Stack<esgGraphic> geometryStack, esgGraphic newGeometry, esgGraphic	oldGeometry, bool sharedIntersect)
		{
			if(newGeometry.Equals(oldGeometry))	// if the beam is entering the same geometry that it left
			{
				if(geometryStack.Count>1)
					geometryStack.Pop();	// remove the old geometry
			}
			else
			{
				if (sharedIntersect)	// if this is the same intersection that we came from then we need to swap out the
					// old geometry for the new geometry instead of adding a new geometry onto the stack
				{
					geometryStack.Pop();
					geometryStack.Push(newGeometry);
				}
				else
				{
					geometryStack.Push(newGeometry);
				}
			}
		}

		// determine if geometry encloses start point
		private esgGraphic DetermineInitialGeometry(esgPoint startPoint, double rayAngle)
		{
			
			esgLine		Beam = null;
			esgPoint	IntersectionPoint;
			esgLine		IntersectionLine = null;
			esgGraphic	IntersectionGeometry = null;
			bool sharedIntersect = false;
			// The start is backed off one unit against the ray direction so the first surface
			// found is the one the start point sits inside or on.
			double xdisp = -Math.Cos(rayAngle / 180 * Math.PI);
			double ydisp = -Math.Sin(rayAngle / 180 * Math.PI);
			startPoint = startPoint.Offset(xdisp, ydisp);	// avoid instant recalculation

			LocateClosestIntersectGeometry(startPoint, rayAngle, out Beam,
				out IntersectionGeometry, out IntersectionPoint, out IntersectionLine, out sharedIntersect);
			return IntersectionGeometry;
		}
		public bool LocateClosestIntersectGeometry(esgPoint Start, double Angle, out esgLine Beam, out esgGraphic IntersectGeometry, out esgPoint IntersectPoint, out esgLine IntersectLine, out bool sharedIntersect, esgGraphic currentGeometry=null)
		{
			Beam = new esgLine(Start, Start.Project(BEAM_LENGTH, Angle));
			bool status = LocateClosestIntersectGeometry(Beam, out IntersectGeometry, out IntersectPoint, out IntersectLine, out sharedIntersect, currentGeometry);
			return status;
		}
		public IEnumerable<esgGraphic> SceneGeometries
		{
			get
			{
				// first yield the special Beam stoppers that are particular to this instance
				if (this.RayBlockers != null)
					foreach (var gfx in this.RayBlockers)
						yield return gfx;
				// then yield every thing in the default container
				foreach (var gfx in this._layerScene)
					yield return gfx;
			}
		}
		/// <summary>
		/// Returns the nearest hit among reflective or refractive scene geometries, RayBlockers
		/// first. For ties within THRESHOLD_INTERSECT it prefers a geometry other than
		/// currentGeometry.
		/// </summary>
		public bool LocateClosestIntersectGeometry(esgLine Beam, out esgGraphic IntersectGeometry, out esgPoint IntersectPoint, out esgLine IntersectLine, out bool sharedIntersect, esgGraphic currentGeometry=null)
		{
			esgPoint	Pt;
			esgLine		Ln            = new esgLine();
			IntersectGeometry		= null;
			IntersectLine			= null;
			IntersectPoint			= new esgPoint();
			IntersectPoint.Invalidate();
			sharedIntersect = false;
			double Dist        = BEAM_LENGTH;

			// If the line doesnt impact anything then return false
			// first look in the scene
			foreach (esgGraphic Graphic in this.SceneGeometries)
			{
				if (Graphic.Reflective || Graphic.Refractive)	// dont check anything that cant enhance a ray
				{
					if (!ExcludeGeometryByTag(Graphic, ref _strExcludeGeometryTag))	// don't record intersects to bounce off
					{
						if (FindIntersection(Beam, Graphic, out Pt, out Ln))		// get the Geometry with the shortest intersect
						{
							double dist = esgMath.Distance(Beam.Start, Pt);
							// A tie keeps the earlier hit unless currentGeometry is known and
							// differs from this one. sharedIntersect still stays true either way.
							if (Math.Abs(dist - Dist) < THRESHOLD_INTERSECT)
							{
								sharedIntersect = true;
								if (currentGeometry != null && !currentGeometry.Equals(Graphic))	// if there is a previous geometry
								{																	// pick the new ageometry
									Dist = dist;
									IntersectLine = Ln;
									IntersectPoint = Pt;
									IntersectGeometry = Graphic;
								}
							}
							else if (dist < Dist)
							{
								Dist = dist;
								IntersectLine = Ln;
								IntersectPoint = Pt;
								IntersectGeometry = Graphic;
								// A strictly nearer hit clears a tie flagged by an earlier one.
								sharedIntersect = false;
							}
						}
					}
				}
			}
			return (IntersectLine != null);
		}

		public bool FindIntersection(esgPolyline Beam, esgGraphic Geometry, out esgPoint IntersectPoint, out esgLine IntersectLine)
		{
			IntersectLine = null;
			IntersectPoint = new esgPoint();
			IntersectPoint.Invalidate();

			foreach (esgLine l in Beam.Segments)
			{
				if (FindIntersection(l, Geometry, out IntersectPoint, out IntersectLine))
					return true;
			}
			return false;
		}
		public bool FindMultipleIntersection(esgPolyline Beam, esgGraphic Geometry)
		{
			esgLine		IntersectLine=null;
			esgPoint	IntersectPoint = new esgPoint();
			IntersectPoint.Invalidate();

			int intersectCount = 0;
			foreach (esgLine l in Beam.Segments)
			{
				if (FindIntersection(l, Geometry, out IntersectPoint, out IntersectLine))
					intersectCount++;
				// this is sufficient (no need to check all)
				if (intersectCount > 1)
					return true;
			}
			return false;
		}
		public bool FindIntersection(esgLine Beam, esgGraphic Geometry, out esgPoint IntersectPoint, out esgLine IntersectLine)
		{
			esgPoint	Pt1		    = new esgPoint();
			esgPoint	Pt2			= new esgPoint();
			IntersectLine		    = null;
			IntersectPoint		    = new esgPoint();
			IntersectPoint.Invalidate();

			if (Geometry is esgArc3pt)
			{
				esgArc3pt arc = (esgArc3pt)Geometry;
				if (arc.Intersect(ref Beam, ref Pt1, ref Pt2))
				{
					Pt1 = BestArcPoint(Beam, Pt1, Pt2);
					// Arc, circle and ellipse hits must lie inside the beam and at least BUFFER
					// from its start. The distance-to-end test rejects points behind the start.
					if (Pt1.IsValid && esgMath.Distance(Pt1, Beam.End) < Beam.Length && esgMath.Distance(Pt1, Beam.Start) >= BUFFER)
					{
						IntersectLine = arc.AngleCord(Pt1);
						IntersectPoint = Pt1;
						return true;
					}
				}
				return false;
			}
			else if (Geometry is esgArcCenter)
			{
				esgArcCenter arc = (esgArcCenter)Geometry;
				if (arc.Intersect(ref Beam, ref Pt1, ref Pt2))
				{
					Pt1 = BestArcPoint(Beam, Pt1, Pt2);
					if (Pt1.IsValid && esgMath.Distance(Pt1, Beam.End) < Beam.Length && esgMath.Distance(Pt1, Beam.Start) >= BUFFER)
					{
						IntersectLine = arc.AngleCord(Pt1);
						IntersectPoint = Pt1;
						return true;
					}
				}
				return false;
			}
			else if (Geometry is esgEllipse)
			{
				esgEllipse ellipse = (esgEllipse)Geometry;
				if (ellipse.Intersect(ref Beam, ref Pt1, ref Pt2))
				{
					Pt1 = BestArcPoint(Beam, Pt1, Pt2);
					if (esgMath.Distance(Pt1, Beam.Start) > BUFFER &&
						esgMath.Distance(Pt1, Beam.End) < Beam.Length && ellipse.OnSegment(ref Pt1, .1f) && Beam.OnSegment(ref Pt1, .1f))
					{
						IntersectLine = ellipse.AngleCord(Pt1);
						IntersectPoint = Pt1;
						return true;
					}
				}
				return false;
			}
            else if (Geometry is esgRectangle2)
			{
				esgRectangle2 rect = (esgRectangle2)Geometry;
				esgLine[] rlines = rect.Lines();
				double Length=BEAM_LENGTH;
				double LastLength=0;
				foreach (esgLine r in rlines)
				{
					if (r.Intersect(ref Beam, out Pt1))
					{
						if (esgMath.Distance(Pt1, Beam.Start) > BUFFER &&
							esgMath.Distance(Pt1, Beam.End) < Beam.Length && r.OnSegment(ref Pt1, .1f) && Beam.OnSegment(ref Pt1, .1f))
						{
							LastLength = esgMath.Distance(Beam.Start, Pt1);
							if (LastLength < Length)
							{
								Length = LastLength;
								IntersectLine = r;
								IntersectPoint = Pt1;
							}
						}
					}
				}
				// LastLength holds the last qualifying edge distance, so a positive value means
				// some edge qualified and the nearest one is what gets returned.
				if (LastLength>0)
					return true;
			}
			else if (Geometry is esgLine)
			{
				esgLine ln = (esgLine)Geometry;
				if (ln.Intersect(ref Beam, out Pt1))
				{
					if (esgMath.Distance(Pt1, Beam.Start) > BUFFER &&
						esgMath.Distance(Pt1, Beam.End) < Beam.Length && ln.OnSegment(ref Pt1, .1f)  && Beam.OnSegment(ref Pt1, .1f))
					{
						IntersectLine = ln;
						IntersectPoint = Pt1;
						return true;
					}
				}
			}
			else if (Geometry is esgCircle)
			{
				esgCircle circle = (esgCircle)Geometry;
				if (circle.Intersect(ref Beam, ref Pt1, ref Pt2))
				{
					Pt1 = BestArcPoint(Beam, Pt1, Pt2);
					if (Pt1.IsValid && esgMath.Distance(Pt1, Beam.End) < Beam.Length && esgMath.Distance(Pt1, Beam.Start) >= BUFFER)
					{
						IntersectLine = circle.AngleCord(Pt1);
						IntersectPoint = Pt1;
						return true;
					}
				}
				return false;
			}
			else if (Geometry is esgCompositPolyline)
			{
				esgCompositPolyline poly = (esgCompositPolyline)Geometry;
				double Length = BEAM_LENGTH;
				double LastLength = 0;
				foreach (esgLine ln in poly.CompositeSegments)
				{
                    if (ln is esgArc3pt)
					{
						esgArc3pt arc = (esgArc3pt)ln;
						if (arc.Intersect(ref Beam, ref Pt1, ref Pt2))
						{
							Pt1 = BestArcPoint(Beam, Pt1, Pt2);
							if (Pt1.IsValid)
							{
								LastLength = esgMath.Distance(Beam.Start, Pt1);
								if (LastLength < Length && esgMath.Distance(Pt1, Beam.End) < Beam.Length && esgMath.Distance(Pt1, Beam.Start) >= BUFFER)
								{
									Length = LastLength;
									IntersectLine = arc.AngleCord(Pt1);
									IntersectPoint = Pt1;
								}
							}
						}
					}
					else if (ln.Intersect(ref Beam, out Pt1))
					{
						if (esgMath.Distance(Pt1, Beam.Start) > BUFFER &&
							esgMath.Distance(Pt1, Beam.End) < Beam.Length && ln.OnSegment(ref Pt1, .1f) && Beam.OnSegment(ref Pt1, .1f))
						{
							LastLength = esgMath.Distance(Beam.Start, Pt1);
							if (LastLength < Length)
							{
								Length = LastLength;
								IntersectLine = ln;
								IntersectPoint = Pt1;
							}
						}
					}
				}
				if (LastLength > 0)
					return true;
			}
			else if (Geometry is esgPolyline)
			{
				esgPolyline poly = (esgPolyline)Geometry;
				esgLine[] lines = poly.Lines();
				double Length = BEAM_LENGTH;
				double LastLength = 0;
				foreach (esgLine ln in lines)
				{
					if (ln.Intersect(ref Beam, out Pt1))
					{
						if (esgMath.Distance(Pt1, Beam.Start) > BUFFER &&
							esgMath.Distance(Pt1, Beam.End) < Beam.Length && ln.OnSegment(ref Pt1, .1f) && Beam.OnSegment(ref Pt1, .1f))
						{
							LastLength = esgMath.Distance(Beam.Start, Pt1);
							if (LastLength < Length)
							{
								Length = LastLength;
								IntersectLine = ln;
								IntersectPoint = Pt1;
							}
						}
					}
				}
				if (LastLength>0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Takes the first candidate unless it is within BUFFER of the beam start, such as the
		/// surface just left. In that case the second candidate is used.
		/// </summary>
		private esgPoint BestArcPoint(esgLine Beam, esgPoint Candidate1, esgPoint Candidate2)
		{
			// If the intersection is the point that we just left then use the other intersection
			esgPoint Pt = Candidate1;
			if (esgMath.Distance(Beam.Start, Pt) < BUFFER)
				Pt = Candidate2;
			return Pt;
		}

		public esgLine Beam(esgPoint Start, double Angle)
		{
			esgLine Line = new esgLine(Start, Start.Project(BEAM_LENGTH, Angle));
			return Line;
		}

		public static double ReflectionAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection)
		{
			// Starts from the reversed beam direction, then rotates it by twice the deviation from
			// the surface normal. The side test picks the sign.
			double ReflectAngle = esgMath.FixAngle(lineBeam.Angle + 180);
			lineIntersection.Normalize();
			double OffsetAngle;
			esgLine ln = new esgLine(ptIntersection.Project(5, lineIntersection.Angle - 90), ptIntersection.Project(5, lineIntersection.Angle + 90));
			if (ln.Start.Distance(ref lineBeam.Start) < ln.End.Distance(ref lineBeam.Start))
			{
				OffsetAngle = (90-lineBeam.RelativeAngle(ref lineIntersection))*2;
			}	
			else
				OffsetAngle = (lineBeam.RelativeAngle(ref lineIntersection)-90)*2;
	
			ReflectAngle += OffsetAngle;
			return esgMath.FixAngle(ReflectAngle);
		}

		public static double RefractionAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection, float VelocityFrom, float VelocityTo)
		{
			esgPoint BeamStart = lineBeam.Start;
			esgLine linePlus = new esgLine(ptIntersection, ptIntersection.Project(.1, lineIntersection.Angle + 90));
			esgLine lineMinus = new esgLine(ptIntersection, ptIntersection.Project(.1, lineIntersection.Angle - 90));
			esgLine lineNormal;
			if (BeamStart.Distance(linePlus.End) < BeamStart.Distance(lineMinus.End))
				lineNormal = linePlus;
			else
				lineNormal = lineMinus;
			// The incident angle is measured from the normal on the beam-start side. Snell's law
			// is applied, and the change from incident to refracted is added to the beam heading.
			double incident = ptIntersection.Angle(ref BeamStart) - lineNormal.Angle;
			double refractangle = RefractedAngle(incident, VelocityFrom, VelocityTo);
			refractangle = lineBeam.Angle + (refractangle - incident);
			return esgMath.FixAngle(refractangle);
		}

		public double RelativeAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection)
		{
			double f = 90 - ReflectionAngle(lineBeam, ptIntersection, lineIntersection);
			return esgMath.FixAngle(f);
		}

		private static bool ExcludeGeometryByTag(esgGraphic Graphic, ref string Tag)
		{
			if (Tag.Length == 0) return false;

			if (String.Equals(Graphic.Tag, Tag, StringComparison.OrdinalIgnoreCase))
				return true;
			return false;
		}

		private static double RefractedAngle(double angle, double velocityFrom, double velocityTo)
		{
			if (velocityFrom == 0 || velocityTo == 0)
				return double.NaN;
			angle = angle * Math.PI / 180;
			// Snell's law: sin(out) = sin(in) * vTo / vFrom. For in = 30°, vFrom = 1, vTo = 2 this
			// gives 1.0, so out = 90°. A larger ratio makes Asin return NaN (total reflection),
			// and TraceRay then skips the branch.
			double sin = Math.Sin(angle) * velocityTo / velocityFrom;
			angle = Math.Asin(sin) * 180 / Math.PI;
			return angle;
		}
        #endregion
    }
}
