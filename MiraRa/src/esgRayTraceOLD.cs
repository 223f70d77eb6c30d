/*
 * Traces a light ray through a layer of reflective and refractive graphics and returns its path as
 * a polyline of hit points. The ProjectRay overloads all end in the four-argument one, which
 * repeatedly asks LocateClosestIntersectGeometry for the nearest hit ahead; that method scans
 * _layerScene and uses FindIntersection for each supported shape to get the surface line at the
 * hit. The new heading comes from ReflectionAngle, or from RefractionAngle, which applies Snell's
 * law through RefractedAngle using the velocities of the media on each side. A stack of graphics,
 * seeded with _initialGeometry, tracks which medium the ray is inside. _layerScene, DebugScene and
 * _initialGeometry are shared fields and must be set before the four-argument overload is called
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace MiraRa
{
    public class esgRayTraceOLD
    {
        /// <summary>
        /// Every probe is a straight line this long from the current point; surfaces farther away
        /// are not found, and a ray that hits nothing ends with a segment of this length.
        /// </summary>
        const int BEAM_LENGTH = 20000;
        /// <summary>
        /// Hits closer than this to the probe's start are ignored, so the ray does not hit again
        /// the surface it has just left.
        /// </summary>
        const double BUFFER = 0.015625; //Fuzz for finding start point
        /// <summary>
        /// A hit whose distance differs from the best one so far by less than this counts as the
        /// same boundary point.
        /// </summary>
        const float THRESHOLD_INTERSECT = 0.03125f;
        /// <summary>
        /// Optional layer that receives construction lines; when it is null, none are added.
        /// </summary>
        public esgLayer DebugScene;
        public bool _Debug;
        /// <summary>
        /// Bottom entry of the media stack; null is allowed and counts as velocity 1 when a
        /// refraction is computed.
        /// </summary>
        public esgGraphic _initialGeometry;
        public int _intMaxReflections = 100;
        public esgLayer _layerScene = new esgLayer("");
        /// <summary>
        /// Graphics whose Tag equals this, ignoring case, are left out of the search; when it is
        /// empty, nothing is excluded.
        /// </summary>
        public string _strExcludeGeometryTag = "";
        /// <summary>
        /// Traces with at most 100 segments and no distance limit, then clips the path to
        /// BeamLength. The literal 100 is an int, so this calls the Segments overload rather than
        /// itself.
        /// </summary>
        public esgPolyline ProjectRay(esgPoint Start, double Angle, double BeamLength, esgLayer Reflectors, esgLayer layerAnnotation)
        {
            esgPolyline objAnswer = this.ProjectRay(Start, Angle, 100, Reflectors, layerAnnotation);
            return objAnswer.ClipToLength(BeamLength);
        }
        public esgPolyline ProjectRay(esgPoint Start, double Angle, int Segments, esgLayer Reflectors, esgLayer layerAnnotation)
        {
            // -1 disables the distance limit, because the core overload checks the limit only when
            // it is positive.
            return this.ProjectRay(Start, Angle, Segments, -1, Reflectors, layerAnnotation);
        }
        /// <summary>
        /// Stores the scene and annotation layers in the fields the rest of the class reads; the
        /// core overload takes segments before angle.
        /// </summary>
        public esgPolyline ProjectRay(esgPoint Start, double Angle, int Segments, double MaxDistance, esgLayer Reflectors, esgLayer layerAnnotation)
        {
            //Initializes _layerScene and DebugScene
            this._layerScene = Reflectors;
            DebugScene = layerAnnotation;
            return this.ProjectRay(Start, Segments, Angle, MaxDistance);
        }
        public esgPolyline ProjectRay(esgPoint ptStart, int intSegments, double fltAngle, double fltMaxBeamLength)
        {
            int i;
            int intReflections = 0;
            esgPoint ptBeamStart; esgLine lineBeam; esgPoint ptIntersectPoint; esgLine lineIntersect;
            //true if this is refracting across the same border
            bool sharedIntersect = false;
            esgGraphic objIntersectGeometry = null;
            float reflVelFrom = 1f, reflVelTo = 1f; //3/21/2014 - Refractive media now have a Velocity Coefficient (Speed of Light in that medium is (Target Velocity / v from) * SpeedOfLight)
            var objMappedGeometry = new System.Collections.Generic.Stack<esgGraphic>(); //Each encountered geometry is pushed onto this stack.On leaving a medium, pop it off
            // The starting medium is the bottom of the stack, and the stack never drops below one
            // entry, because it pops only when it holds more than one or when it pops and pushes
            // together.
            objMappedGeometry.Push(_initialGeometry);
            ptBeamStart = ptStart;
            var objAnswer = new esgPolyline(ptBeamStart);
            // Each pass adds one point, so intSegments caps the number of passes.
            for (i = 0; i <= intSegments - 1; i += 1)
            {
                var objCurrentGeometry = objMappedGeometry.Count > 0 ? objMappedGeometry.Peek() : null;
                //second is geometry intersecting the segment
                LocateClosestIntersectGeometry(ptBeamStart, fltAngle, out lineBeam, out objIntersectGeometry, out ptIntersectPoint, out lineIntersect, out sharedIntersect, objCurrentGeometry);
                // Nothing lies ahead, so the path ends with a full-length segment in the current
                // direction.
                if (lineIntersect == null)
                {
                    objAnswer.AddPoint(ptBeamStart.Project(BEAM_LENGTH, fltAngle, PointTypes.Vertex));
                    break;
                }
                // For a refractive surface, the media stack decides which medium the ray passes
                // into and whether it refracts at all.
                bool blnRefract = objIntersectGeometry.Refractive;
                if (blnRefract)
                {
                    var objCurrentGeometryLocal = objIntersectGeometry;
                    var objPreviousGeometry = objMappedGeometry.Peek();
                    // Hitting the medium the ray is already in means leaving it, and the entry
                    // below it on the stack becomes the new medium.
                    if (objCurrentGeometryLocal.Equals(objPreviousGeometry))
                    {
                        if (objMappedGeometry.Count > 1) //this is leaving the previous geometry
                        {
                            objMappedGeometry.Pop();
                            objCurrentGeometryLocal = objMappedGeometry.Peek(); //the geometry the ray is entering
                        }
                        else //the ray is leaving free space, entering an object
                        {
                            blnRefract = false;
                        }
                    }
                    else if (sharedIntersect)
                    {
                        // At a boundary shared by two touching objects, the ray passes straight
                        // from one into the other, so the top entry is replaced rather than
                        // stacked.
                        objMappedGeometry.Pop();
                        objMappedGeometry.Push(objCurrentGeometryLocal);
                    }
                    else //changing media
                    {
                        objMappedGeometry.Push(objCurrentGeometryLocal); //entering a new object
                    }
                    // Velocities come from the medium on top before this hit and from the one now
                    // entered; a null medium counts as 1, and equal velocities leave the direction
                    // unchanged.
                    reflVelFrom = objPreviousGeometry != null ? objPreviousGeometry.Velocity : 1f;
                    reflVelTo = objCurrentGeometryLocal != null ? objCurrentGeometryLocal.Velocity : 1f;
                }
                if (blnRefract)
                {
                    fltAngle = RefractionAngle(lineBeam, ptIntersectPoint, lineIntersect, reflVelFrom, reflVelTo);
                }
                else
                {
                    fltAngle = ReflectionAngle(lineBeam, ptIntersectPoint, lineIntersect);
                }
                ptBeamStart = ptIntersectPoint;
                objAnswer.AddPoint(ptBeamStart);
                // A NaN heading arises when Snell's law has no solution because the sine exceeds
                // 1, for example 60 degrees into a medium with 1.5 times the velocity; the trace
                // stops at the hit point.
                if (double.IsNaN(fltAngle))
                {
                    return objAnswer;
                }
                // Length is checked after the hit is added, so the path can pass the limit by up
                // to one segment.
                if (fltMaxBeamLength > 0 && objAnswer.Length > fltMaxBeamLength)
                {
                    return objAnswer;
                }
                // An absorbing surface ends the path at its hit point.
                if (objIntersectGeometry.AbsorbRay)
                {
                    return objAnswer;
                }
                // The counter is compared before it increments, so with the default of 100 the
                // trace stops after its 102nd hit point.
                if (intReflections++ > _intMaxReflections)
                {
                    return objAnswer;
                }
            }
            return objAnswer;
        }
        /// <summary>
        /// Builds a BEAM_LENGTH probe from Start along Angle and hands it to the line overload; the
        /// probe is also returned, because the caller computes the new heading from it.
        /// </summary>
        public bool LocateClosestIntersectGeometry(esgPoint Start, double Angle, out esgLine Beam, out esgGraphic IntersectGeometry, out esgPoint IntersectPoint, out esgLine IntersectLine, out bool sharedIntersect, esgGraphic currentGeometry = null)
        {
            Beam = new esgLine(Start, Start.Project(BEAM_LENGTH, Angle, PointTypes.Vertex));
            return this.LocateClosestIntersectGeometry(Beam, out IntersectGeometry, out IntersectPoint, out IntersectLine, out sharedIntersect, currentGeometry);
        }
        /// <summary>
        /// Returns true when some surface was hit, together with the nearest hit's graphic, point
        /// and surface line; currentGeometry is the medium the ray is inside and is used to skip a
        /// tie that belongs to it.
        /// </summary>
        public bool LocateClosestIntersectGeometry(esgLine Beam, out esgGraphic IntersectGeometry, out esgPoint IntersectPoint, out esgLine IntersectLine, out bool sharedIntersect, esgGraphic currentGeometry = null)
        {
            esgPoint ptIntersect;
            ptIntersect = new esgPoint();
            var lineTestIntersect = new esgLine();
            // Starting at BEAM_LENGTH means only hits nearer than the probe's length can win.
            double dblBestFound = BEAM_LENGTH;
            IntersectGeometry = null;
            IntersectLine = null;
            IntersectPoint = new esgPoint();
            IntersectPoint.Invalidate();
            sharedIntersect = false;
            foreach (esgGraphic objGeometry in _layerScene)
            {
                // Only graphics that are reflective or refractive take part.
                if (objGeometry.Reflective || objGeometry.Refractive)
                {
                    if (this.ExcludeGeometryByTag(objGeometry, ref _strExcludeGeometryTag))
                    {
                    }
                    else
                    {
                        if (this.FindIntersection(Beam, objGeometry, out ptIntersect, out lineTestIntersect))
                        {
                            var dblTestDistance = esgMath.Distance(Beam.Start, ptIntersect);
                            //check for invalid intersections, when the segment starts on an intersect line
                            if (Math.Abs(dblTestDistance - dblBestFound) < THRESHOLD_INTERSECT)
                            {
                                // A tie with the best hit so far marks the result as shared even
                                // when the tied graphic is the current medium and is skipped; a
                                // later, strictly nearer hit clears the flag.
                                sharedIntersect = true;
                                if (object.Equals(currentGeometry, objGeometry))
                                {
                                    continue; //This intersection is identical to the preceding, and is being ignored
                                }
                                dblBestFound = dblTestDistance;
                                IntersectLine = lineTestIntersect;
                                IntersectPoint = ptIntersect;
                                IntersectGeometry = objGeometry;
                            }
                            else if (dblTestDistance < dblBestFound)
                            {
                                dblBestFound = dblTestDistance;
                                IntersectLine = lineTestIntersect;
                                IntersectPoint = ptIntersect;
                                IntersectGeometry = objGeometry;
                                sharedIntersect = false;
                            }
                        }
                    }
                }
            }
            return !(IntersectLine == null);
        }
        public bool FindIntersection(esgLine Beam, esgGraphic Geometry, out esgPoint IntersectPoint, out esgLine IntersectLine)
        {
            //returns the first intersection, and the line that was intersected, feeding path back through
            esgPoint A;
            A = new esgPoint();
            esgPoint B;
            B = new esgPoint();
            IntersectLine = null;
            IntersectPoint = new esgPoint();
            IntersectPoint.Invalidate();
            // Curved shapes give two candidates, and BestArcPoint drops the one at the probe's
            // start. The hit is kept only if it lies nearer to the probe's end than the probe is
            // long, which rejects points behind the start; with a 20000-unit probe, a point 5
            // units behind the start is 20005 from the end and is refused.
            if (Geometry is esgArc3pt)
            {
                var objGeometry = (esgArc3pt)Geometry;
                if (objGeometry.Intersect(ref Beam, ref A, ref B))
                {
                    A = this.BestArcPoint(Beam, A, B);
                    if (A.IsValid)
                    {
                        if ((esgMath.Distance(A, Beam.End) < Beam.Length) && (!(esgMath.Distance(A, Beam.Start) < BUFFER)))
                        {
                            // The chord AngleCord returns at the hit serves as the surface line
                            // for the reflection and refraction angles.
                            IntersectLine = objGeometry.AngleCord(A);
                            IntersectPoint = A;
                            return true;
                        }
                    }
                }
            }
            else if (Geometry is esgArcCenter)
            {
                var objGeometry = (esgArcCenter)Geometry;
                if (objGeometry.Intersect(ref Beam, ref A, ref B))
                {
                    A = this.BestArcPoint(Beam, A, B);
                    if (A.IsValid)
                    {
                        if ((esgMath.Distance(A, Beam.End) < Beam.Length) && (!(esgMath.Distance(A, Beam.Start) < BUFFER)))
                        {
                            IntersectLine = objGeometry.AngleCord(A);
                            IntersectPoint = A;
                            return true;
                        }
                    }
                }
            }
            else if (Geometry is esgEllipse)
            {
                var objGeometry = (esgEllipse)Geometry;
                if ((objGeometry.Intersect(ref Beam, ref A, ref B)))
                {
                    A = this.BestArcPoint(Beam, A, B);
                    // Unlike the arcs, an ellipse hit must also lie within 0.1 of both the ellipse
                    // and the probe.
                    if ((esgMath.Distance(A, Beam.Start) > BUFFER) && (esgMath.Distance(A, Beam.End) < Beam.Length) && objGeometry.OnSegment(ref A, 0.1f) && Beam.OnSegment(ref A, 0.1f))
                    {
                        IntersectLine = objGeometry.AngleCord(A);
                        IntersectPoint = A;
                        return true;
                    }
                }
                return false;
            }
            else if (Geometry is esgRectangle2)
            {
                var objGeometry = (esgRectangle2)Geometry;
                // Each edge is tested as a line, and the nearest qualifying hit wins.
                double dblBestFound = BEAM_LENGTH;
                esgLine lineTestCord;
                esgPoint ptTestIntesect;
                double bestDistanceFound = 0f;
                foreach (esgLine lineTestCordLocal in objGeometry.Lines())
                {
                    lineTestCord = lineTestCordLocal;
                    if (lineTestCord.Intersect(ref Beam, out ptTestIntesect))
                    {
                        if ((esgMath.Distance(ptTestIntesect, Beam.Start) > BUFFER) && (esgMath.Distance(ptTestIntesect, Beam.End) < Beam.Length) && lineTestCord.OnSegment(ref ptTestIntesect, 0.1f) && Beam.OnSegment(ref ptTestIntesect, 0.1f))
                        {
                            bestDistanceFound = esgMath.Distance(Beam.Start, ptTestIntesect);
                            if ((bestDistanceFound < dblBestFound))
                            {
                                dblBestFound = bestDistanceFound;
                                IntersectLine = lineTestCord;
                                IntersectPoint = ptTestIntesect;
                            }
                        }
                    }
                }
                // Any qualifying edge hit leaves this distance above BUFFER, so the result is true
                // once any edge was hit.
                return bestDistanceFound > 0; //one of the cords intersected?
            }
            else
            {
                if (Geometry is esgLine)
                {
                    var objGeometry = (esgLine)Geometry;
                    // A plain line is its own surface line.
                    if ((objGeometry.Intersect(ref Beam, out A)))
                    {
                        if ((esgMath.Distance(A, Beam.Start) > BUFFER) && (esgMath.Distance(A, Beam.End) < Beam.Length) && objGeometry.OnSegment(ref A, 0.1f) && Beam.OnSegment(ref A, 0.1f))
                        {
                            IntersectLine = objGeometry;
                            IntersectPoint = A;
                            return true;
                        }
                    }
                }
                else if (Geometry is esgCircle)
                {
                    var objGeometry = (esgCircle)Geometry;
                    if (objGeometry.Intersect(ref Beam, ref A, ref B))
                    {
                        A = this.BestArcPoint(Beam, A, B);
                        if (A.IsValid)
                        {
                            if ((esgMath.Distance(A, Beam.End) < Beam.Length) && (!(esgMath.Distance(A, Beam.Start) < BUFFER)))
                            {
                                IntersectLine = objGeometry.AngleCord(A);
                                IntersectPoint = A;
                                return true;
                            }
                        }
                    }
                    return false;
                }
                else if (Geometry is esgPolyline)
                {
                    var objGeometry = (esgPolyline)Geometry;
                    double dblBestFound = BEAM_LENGTH;
                    esgLine lineTestCord;
                    esgPoint ptTestIntesect;
                    double dblTestDistance = 0f;
                    foreach (esgLine lineTestCordLocal in objGeometry.Lines())
                    {
                        lineTestCord = lineTestCordLocal;
                        if (lineTestCord.Intersect(ref Beam, out ptTestIntesect))
                        {
                            if ((esgMath.Distance(ptTestIntesect, Beam.Start) > BUFFER) && (esgMath.Distance(ptTestIntesect, Beam.End) < Beam.Length) && lineTestCord.OnSegment(ref ptTestIntesect, 0.1f) && Beam.OnSegment(ref ptTestIntesect, 0.1f))
                            {
                                dblTestDistance = esgMath.Distance(Beam.Start, ptTestIntesect);
                                if ((dblTestDistance < dblBestFound))
                                {
                                    dblBestFound = dblTestDistance;
                                    IntersectLine = lineTestCord;
                                    IntersectPoint = ptTestIntesect;
                                }
                            }
                        }
                    }
                    // As with the rectangle, this is true once any segment produced a qualifying
                    // hit.
                    return dblTestDistance > 0; //one of the cords intersected?
                }
            }
            return false;
        }
        /// <summary>
        /// Prefers the first candidate unless it lies within BUFFER of the probe start, the surface
        /// being left; in that case the second candidate is returned without any check.
        /// </summary>
        esgPoint BestArcPoint(esgLine Beam, esgPoint Candidate1, esgPoint Candidate2)
        {
            var objAnswer = Candidate1;
            if (esgMath.Distance(Beam.Start, objAnswer) < BUFFER)
            {
                objAnswer = Candidate2;
            }
            return objAnswer;
        }
        public esgLine Beam(esgPoint Start, float Angle)
        {
            return new esgLine(Start, Start.Project(BEAM_LENGTH, Angle, PointTypes.Vertex));
        }
        /// <summary>
        /// Turns the beam around by adding 180 degrees, then adds twice the difference between 90
        /// degrees and the beam's angle to the surface, with the sign chosen by which side of the
        /// surface the beam came from.
        /// </summary>
        public double ReflectionAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection)
        {
            var dblAnswer = esgMath.FixAngle(lineBeam.Angle + 180);
            lineIntersection.Normalize();
            double dblSubAngle;
            // A 10-unit normal centred on the hit; whichever end is nearer the beam start marks
            // the incoming side, and this same line is what gets drawn into DebugScene.
            var lineDebugAngle = new esgLine(ptIntersection.Project(5, lineIntersection.Angle - 90, PointTypes.Vertex), ptIntersection.Project(5, lineIntersection.Angle + 90, PointTypes.Vertex));
            if (lineDebugAngle.Start.Distance(ref lineBeam.Start) < lineDebugAngle.End.Distance(ref lineBeam.Start))
            {
                dblSubAngle = (90 - lineBeam.RelativeAngle(ref lineIntersection)) * 2;
            }
            else
            {
                dblSubAngle = (lineBeam.RelativeAngle(ref lineIntersection) - 90) * 2;
            }
            dblAnswer += dblSubAngle;
            if (DebugScene != null)
            {
                DebugScene.Add(lineDebugAngle);
            }
            return esgMath.FixAngle(dblAnswer);
        }
        public double RefractionAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection, float VelocityFrom, float VelocityTo)
        {
            //The light ray passes between two dissimilar transparent media. Depending on the speed of light in each media, the ray of light is diffracted away from or towards the perpendicular at the angle of diffraction. Snell's Law can be used to determine the angle of diffraction. If the source of light is in a transparent substance like air, then the Angle of Diffraction can be measured by the change in the ray of light as it passes from the one medium to another.
            //Start = Incident point. Angle is angle of incident ray
            //Snell's Law defines the relationship between 2 media and any ray
            esgPoint ptStart = lineBeam.Start;
            var lineA = new esgLine(ptIntersection, ptIntersection.Project(0.1, lineIntersection.Angle + 90, PointTypes.Vertex)); //Project the perpendicular to determine which side light is coming from
            var lineB = new esgLine(ptIntersection, ptIntersection.Project(0.1, lineIntersection.Angle - 90, PointTypes.Vertex));
            esgLine linePerpendicular;
            //Get the perpendicular which is pointing in the direction the ray is coming from
            if (ptStart.Distance(lineA.End) < ptStart.Distance(lineB.End))
            {
                linePerpendicular = lineA;
            }
            else
            {
                linePerpendicular = lineB;
            }
            // The incidence angle is measured from the normal on the incoming side to the
            // direction back toward the beam start.
            var fltAngle1 = (float)(ptIntersection.Angle(ref ptStart) - linePerpendicular.Angle);
            //Determine refracted angle: http://en.wikipedia.org/wiki/Snell%27s_law
            float fltAngle2 = RefractedAngle(fltAngle1, VelocityFrom, VelocityTo);
            //Get angle in absolute terms
            fltAngle2 = lineBeam.Angle + (fltAngle2 - fltAngle1);
            // The heading changes by the refracted angle minus the incident angle; with equal
            // velocities that difference is 0, and the beam goes straight on.
            return esgMath.FixAngle(fltAngle2);
        }
        /// <summary>
        /// Calls ReflectionAngle, so it also adds a debug line to DebugScene when that layer is
        /// set, and returns 90 minus the reflected heading wrapped by FixAngle.
        /// </summary>
        public double RelativeAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection)
        {
            return esgMath.FixAngle(90 - ReflectionAngle(lineBeam, ptIntersection, lineIntersection));
        }
        /// <summary>
        /// Draws four 2-unit lines through the point at 0, 45, 90 and 135 degrees, forming a star
        /// marker in the given colour.
        /// </summary>
        void MarkPoint(esgLayer Layer, esgPoint ThePoint, System.Drawing.Color colour)
        {
            var lineDebug = new esgLine(ThePoint.Project(1, 45, PointTypes.Vertex), ThePoint.Project(1, 225, PointTypes.Vertex));
            lineDebug.Color = colour;
            Layer.Add(lineDebug);

            lineDebug = new esgLine(ThePoint.Project(1, 135, PointTypes.Vertex), ThePoint.Project(1, 315, PointTypes.Vertex));
            lineDebug.Color = colour;
            Layer.Add(lineDebug);

            lineDebug = new esgLine(ThePoint.Project(1, 0, PointTypes.Vertex), ThePoint.Project(1, 180, PointTypes.Vertex));
            lineDebug.Color = colour;
            Layer.Add(lineDebug);

            lineDebug = new esgLine(ThePoint.Project(1, 90, PointTypes.Vertex), ThePoint.Project(1, 270, PointTypes.Vertex));
            lineDebug.Color = colour;
            Layer.Add(lineDebug);
        }
        /// <summary>
        /// Tag is passed by reference but is not changed.
        /// </summary>
        bool ExcludeGeometryByTag(esgGraphic Graphic, ref string Tag)
        {
            if (Tag.Length == 0)
            {
                return false;
            }

            if (!(string.Equals(Graphic.Tag, Tag, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// sin(out) = Velocity2 * sin(in) / Velocity1; for 30 degrees with Velocity1 1 and
        /// Velocity2 1.5, this gives a sine of 0.75 and about 48.6 degrees. When the ratio pushes
        /// the sine above 1, Asin returns NaN, which ProjectRay treats as the end of the trace.
        /// </summary>
        static float RefractedAngle(float Angle1, float Velocity1, float Velocity2)
        {
            //Returns the angle of a refracted beam, going from one medium to the other
            float fltPhi1 = (float)(Angle1 * System.Math.PI / 180);
            float fltSinPhi = (float)(Velocity2 * System.Math.Sin(fltPhi1));
            float fltSinTheta = fltSinPhi / Velocity1;
            float fltTheta = (float)System.Math.Asin(fltSinTheta);
            return (float)(180 / System.Math.PI * fltTheta);
        }
    }
}
