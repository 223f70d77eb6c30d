/*
 * Searches phased-array beam settings so that each weld zone on the probe's side of an advanced
 * bevel gets a beam that strikes the zone target, then adds those beams to the beamset with focus
 * and gate set. SolveBeams picks the zones and calls SolveBeam(zone) for each one. SolveBeam(zone)
 * picks angle ranges and skip counts by zone type and calls the six-argument overload, which
 * builds a candidate list and traces candidates until one passes every check. Results build up in
 * _solvedBeams and _unsolvedZones, and SolveBeams reads them once every zone has been tried.
 * IndexBeamNames then gives numbered labels to beams that share a label.
 */
#region Using Directives

using System.Text.RegularExpressions;
using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.LRUT;
using ZennoRia.Controls.DropDown;
using ZennoRia.UTObjects.Base;
using MiraRa;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

namespace ZennoRia.PA
{
    public class ZonalSolver
    {
        #region Events

        /// <summary>
        /// Raised after each zone attempt with a percentage capped at 100, based on how many zones
        /// are solved or unsolved out of _progressTotal.
        /// </summary>
        public event ProgressChangedHandler BeamsetProgressChanged;
        /// <summary>
        /// Raised before each candidate is traced with a percentage of the way through that zone's
        /// candidate list.
        /// </summary>
        public event ProgressChangedHandler BeamProgressChanged;

        #endregion

        #region Private Classes

        /// <summary>
        /// One candidate beam setting: first element of the aperture, refracted angle, pitch-catch
        /// mode and skip count.
        /// </summary>
        private class Inputs
        {
            private int _startElement;
            private float _angle;
            private bool _pitchCatch;
            private int _skips;

            public Inputs(int startElement, float angle, bool pitchCatch, int skips)
            {
                _startElement = startElement;
                _angle = angle;
                _pitchCatch = pitchCatch;
                _skips = skips;
            }
            public int StartElement
            {
                get
                {
                    return _startElement;
                }
                set
                {
                    _startElement = value;
                }
            }
            public float Angle
            {
                get
                {
                    return _angle;
                }
                set
                {
                    _angle = value;
                }
            }
            public bool PitchCatch
            {
                get
                {
                    return _pitchCatch;
                }
                set
                {
                    _pitchCatch = value;
                }
            }
            public int Skips
            {
                get
                {
                    return _skips;
                }
                set
                {
                    _skips = value;
                }
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// Step in degrees between tried refracted angles.
        /// </summary>
        private const float ANGLEINCREMENT = 0.1f;
        /// <summary>
        /// A beam counts as hitting the zone only if its intersection with the zone face is closer
        /// than this to the zone target.
        /// </summary>
        private const float TARGETTHRESHOLD = 0.1f;
        /// <summary>
        /// Elements fired per beam, which also limits the highest start element.
        /// </summary>
        private const int APERTURE = 12;
        /// <summary>
        /// Largest catch angle in degrees accepted for a pitch-catch solution.
        /// </summary>
        private const int MAXCATCHANGLE = 80;

        // gate margins before and after the weld
        private const float DISTANCEBEFOREWELD_FILL = 7f;
        private const float DISTANCEAFTERWELD_FILL = 2f;
        private const float DISTANCEBEFOREWELD_VOL = 5f;
        private const float DISTANCEAFTERWELD_VOL = 1f;

        #endregion

        #region Private Members

        /// <summary>
        /// Supplies the probe, piece, velocity mode and beam list used during solving, and receives
        /// the solved beams.
        /// </summary>
        private PABeamsetZonal _beamset;
        /// <summary>
        /// Zone count for the current solve, used as the denominator in beamset progress.
        /// </summary>
        private int _progressTotal = 0;

        /// <summary>
        /// Solved beams keyed by zone name; a zone can hold two beams when it is solved over two
        /// angle ranges.
        /// </summary>
        Dictionary<string, List<PABeamZonal>> _solvedBeams = new Dictionary<string, List<PABeamZonal>>();
        /// <summary>
        /// Zones that got no beam from any range tried; a zone is removed again if a later range
        /// solves it.
        /// </summary>
        List<WeldZone> _unsolvedZones = new List<WeldZone>();

        #endregion

        #region Constructor

        public ZonalSolver(PABeamsetZonal beamset)
        {
            _beamset = beamset;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only advanced bevels have zones, so any other weld geometry ends the solve with a
        /// warning.
        /// </summary>
        public void SolveBeams()
        {
            if (!(Program.Piece.WeldGeometry is esgAdvancedWeldBevel))
            {
                MessageBox.Show("Unable to solve for simple weld", "Zonal Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            esgAdvancedWeldBevel weld = (esgAdvancedWeldBevel)Program.Piece.WeldGeometry;

            // get zones for this probe side
            List<WeldZone> zones = new List<WeldZone>();
            // The probe must be left of the weld and not mirrored, or right of the weld and
            // mirrored; any other combination, including FrontPosition exactly 0, ends the solve.
            if (_beamset.Probe.FrontPosition < 0f && !_beamset.Probe.Mirrored)
            {
                // probe on left side
                zones.AddRange(weld.LeftZones);
                zones.AddRange(weld.VolumetricZones);
            }
            else if (_beamset.Probe.FrontPosition > 0f && _beamset.Probe.Mirrored)
            {
                // probe on right side
                zones.AddRange(weld.RightZones);
                zones.AddRange(weld.VolumetricZones);
            }
            else
            {
                MessageBox.Show("Unable to solve due to current probe position/orientation", "Zonal Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Damping stays off for every trace in the zone loop and is switched back on only
            // after the last zone.
            _beamset.Probe.ApplyDamper(true);           // disable wedge damping while computing beam intersections

            _progressTotal = zones.Count;               // for event reporting

            // iterate over zones
            foreach (WeldZone zone in zones)
            {
                // Any return value is ignored here, because results are read from _solvedBeams and
                // _unsolvedZones afterwards.
                SolveBeam(zone);
            }

            // restore damping
            _beamset.Probe.ApplyDamper(false);

            // add the beams to the beamset
            foreach (WeldZone zone in zones)
            {
                // Beams are added in zone-list order, not in the order they were solved.
                if (_solvedBeams.ContainsKey(zone.Name))
                {
                    foreach (PABeamZonal beam in _solvedBeams[zone.Name])
                    {
                        _beamset.AddBeam(beam);
                    }
                }
            }

            // display unresolved zones
            List<string> unsolved = new List<string>();
            foreach (WeldZone zone in _unsolvedZones)
            {
                unsolved.Add(zone.Name);
            }
            if (unsolved.Count > 0)
            {
                string unsolvedMsg = string.Format("Unable to solve for zone(s): {0}", string.Join(", ", unsolved));
                MessageBox.Show(unsolvedMsg, "Zonal Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Runs over the beamset's whole beam list, so labels are renumbered against beams that
            // were already there as well.
            IndexBeamNames(_beamset.Beams);

        }

        // start with default skip checks, will increase num skips if fails to solve in this range
        private bool SolveBeam(WeldZone zone)
        {
            // Starting values used only by the default branch: the centre angle lies 90° minus the
            // zone angle's size, with ±5° around it, so a zone angle of -30 gives 60 in 55–65.
            float angleToSolveFor = 90f - Math.Abs(zone.Angle);
            float angleMin = angleToSolveFor - 5f;
            float angleMax = angleToSolveFor + 5f;
            int preferredSkips = 2;
            bool pitchCatch = false;
            bool crossLeg = false;

            switch (zone.Type)
            {
                case WeldZone.ZoneTypes.Root:

                    // Both calls always run because |= on bool does not short-circuit, so a zone
                    // can get a beam in each range and succeeds if either range does.
                    crossLeg |= SolveBeam(zone, false, 55, 50, 60, 1);
                    crossLeg |= SolveBeam(zone, false, 65, 60, 70, 1);
                    return crossLeg;

                case WeldZone.ZoneTypes.UpperFill:

                    // Arguments are centre angle, lowest angle, highest angle and starting skip
                    // count.
                    return SolveBeam(zone, false, 55, 40, 60, 2);

                case WeldZone.ZoneTypes.HotPass:

                    // The centre equals the top of the range, so only angles at or below 50 are
                    // tried.
                    return SolveBeam(zone, false, 50, 45, 50, 2);

                case WeldZone.ZoneTypes.Volumetric:

                    if (zone.Name == "VR" || zone.Name == "VR1")
                    {
                        crossLeg |= SolveBeam(zone, false, 55, 50, 60, 1);
                        crossLeg |= SolveBeam(zone, false, 65, 60, 70, 1);
                        return crossLeg;
                    }
                    else if (zone.Name == "V" || zone.Name == "V1")
                    {
                        return SolveBeam(zone, false, 50, 45, 50, 2);
                    }
                    else
                    {
                        // Volumetric zones with any other name use a 45° centre in 40–50.
                        return SolveBeam(zone, false, 45, 40, 50, 2);
                    }

                default:

                    // A zero-angle face is handled in pitch-catch mode at 65° over 60–65 with
                    // three skips.
                    if (zone.Angle == 0)
                    {
                        pitchCatch = true;
                        angleToSolveFor = 65f;
                        angleMin = 60f;
                        angleMax = 65f;
                        preferredSkips = 3;
                    }
                    else if (Math.Abs(zone.Angle) < 25 || Math.Abs(zone.Angle) > 65)
                    {
                        pitchCatch = true;
                        angleToSolveFor = 45f;
                        angleMin = 40f;
                        angleMax = 55f;
                        preferredSkips = 3;
                    }

                    // if zone angle is negative and probe mirrored or vice versa, decrement preferred skips for 2nd leg
                    if (!pitchCatch && (zone.Angle < 0 ^ _beamset.Probe.Mirrored))
                    {
                        preferredSkips--;
                    }

                    return SolveBeam(zone, pitchCatch, angleToSolveFor, angleMin, angleMax, preferredSkips);
            }
        }

        private bool SolveBeam(WeldZone zone, bool pitchCatch, float angleToSolveFor, float angleMin, float angleMax, int preferredSkips)
        {
            esgLine focus = zone.Face;
            esgPoint targetZone = zone.Target;

            // For a hot pass, the face is swapped for a line of the same length and angle centred
            // on the target point, with half projected to each side.
            if (zone.Type == WeldZone.ZoneTypes.HotPass)
            {
                focus = new esgLine(
                    targetZone.Project(focus.Length / 2, focus.Angle - 180, PointTypes.Normal),
                    targetZone.Project(focus.Length / 2, focus.Angle, PointTypes.Normal)
                    );
            }

            List<Inputs> inputs = new List<Inputs>();

            int startElement = 1;
            // Keeps the 12-element aperture inside the array; 64 elements gives start elements 1
            // to 53, while fewer than 12 elements gives no candidates and the zone stays unsolved.
            int endElement = _beamset.Probe.Transducer.TotalElements - APERTURE + 1;

            // Skip counts run from preferredSkips up to 10, and pulse echo adds 1 more per pass so
            // it steps by two (2,4,…,10 or 1,3,…,9) while pitch catch steps by one.
            for (int thisSkip = 10, i = preferredSkips; i <= thisSkip; i++)
            {
                // Two cursors move outward from the centre in 0.1° steps, one down and one up,
                // until both leave the range; the low end is inclusive, the high end exclusive,
                // and the centre is listed twice when it is below angleMax.
                for (float thisAngle = angleToSolveFor, thisAngle2 = angleToSolveFor; thisAngle >= angleMin || thisAngle2 <= angleMax; thisAngle -= ANGLEINCREMENT, thisAngle2 += ANGLEINCREMENT)
                {
                    for (int thisStartElement = startElement; thisStartElement <= endElement; thisStartElement++)
                    {
                        if (thisAngle >= angleMin)
                        {
                            // Candidates are therefore ordered by fewest skips, then closeness to
                            // the centre angle, then lowest start element, and the first to pass
                            // wins.
                            inputs.Add(new Inputs(thisStartElement, thisAngle, pitchCatch, i));
                        }
                        if (thisAngle2 < angleMax)
                        {
                            inputs.Add(new Inputs(thisStartElement, thisAngle2, pitchCatch, i));
                        }
                    }
                }

                if (!pitchCatch)
                {
                    i += 1;
                }
            }

            // A placeholder beam whose BeamPath is checked after the loop; the code treats a
            // non-null BeamPath as a solved zone.
            PABeamZonal solvedBeam = new PABeamZonal(_beamset.Piece, _beamset.Probe);

            foreach (Inputs input in inputs)
            {
                // show progress
                if (BeamProgressChanged != null)
                {
                    // Integer arithmetic gives about index×100/count; index 50 of 200 gives
                    // 10001/400 = 25.
                    int progress = ((200 * inputs.IndexOf(input) + 1) / (inputs.Count * 2));
                    BeamProgressChanged(progress);
                }

                PABeamZonal thisBeam = new PABeamZonal(_beamset.Piece, _beamset.Probe);
                thisBeam.Label = zone.Name;
                thisBeam.ZoneName = zone.Name;
                thisBeam.VelocityMode = PieceVelocityMode.Shear;
                thisBeam.ApertureElements = APERTURE;
                if (zone.Type == ZennoRia.UTObjects.Weld.WeldZone.ZoneTypes.Volumetric)
                {
                    thisBeam.Usage = PABeamsetSingle.UsageType.Volumetric;
                }
                else
                {
                    thisBeam.Usage = PABeamsetSingle.UsageType.Fusion;
                }

                thisBeam.ShowCatch = input.PitchCatch;
                thisBeam.IgnoreWeld = !input.PitchCatch;
                thisBeam.NumSkips = input.Skips;
                thisBeam.RefractedAngle = input.Angle;
                thisBeam.StartElement = input.StartElement;
                esgLayer thisLayer = new esgLayer("solver");
                // BeamPath is read only after the beam has been rendered to this scratch layer.
                thisBeam.RenderToLayer(thisLayer);

                esgPoint intersection = esgPoint.EmptyPoint;
                int segmentIntersection = -1;
                // The intersection point is on the focus line, and the segment number is the leg
                // of the path that crossed it.
                if (thisBeam.BeamPath.Intersect(ref focus, out intersection, out segmentIntersection))
                {
                    // if pitch catch solution, require that the beam is received by the same probe at not more than 80 degs
                    if (pitchCatch && (!thisBeam.Receiving || thisBeam.CatchProbeID != thisBeam.Probe.ID || thisBeam.CatchAngle > MAXCATCHANGLE))
                    {
                        continue;
                    }

                    // for singles, make sure it doesn't bounce off weld before reaching axis
                    //  weld face computed as stepped face if sticky string is defined
                    //    if the bounce occurs weld face will register as a segment intersect and skip this solution
                    if (thisBeam.Usage != PABeamsetSingle.UsageType.Volumetric)
                    {
                        if (Program.srvRayTrace.FindMultipleIntersection(thisBeam.BeamPath, Program.Piece.WeldGeometry))
                        {
                            continue;
                        }
                    }

                    // enforce skip number for pulse echo
                    if (!pitchCatch && segmentIntersection != input.Skips)
                    {
                        continue;
                    }

                    // Meeting the face is not enough; the crossing must also lie within
                    // TARGETTHRESHOLD of the zone target.
                    double dist = targetZone.Distance((esgPoint)intersection);
                    if (dist >= TARGETTHRESHOLD)
                    {
                        continue;
                    }

                    // keep this beam as the solution for the zone
                    solvedBeam = thisBeam;
                    solvedBeam.ZoneIntersection = intersection;
                    solvedBeam.SegmentIntersectionNumber = segmentIntersection;

                    // exit loop
                    break;
                }
            }

            if (solvedBeam.BeamPath != null)
            {
                // Success appends to the zone's list and clears any earlier failure, so a root
                // zone that fails in 50–60 but passes in 60–70 ends up solved.
                if (!_solvedBeams.ContainsKey(zone.Name))
                {
                    _solvedBeams[zone.Name] = new List<PABeamZonal>();
                }

                _solvedBeams[zone.Name].Add(solvedBeam);
                _unsolvedZones.Remove(zone);
            }
            else
            {
                // A failure is logged only when the zone has no earlier success and is not already
                // listed, so each zone appears once.
                if (!_unsolvedZones.Contains(zone) && !_solvedBeams.ContainsKey(zone.Name))
                {
                    _unsolvedZones.Add(zone);
                }
            }

            // report progress
            if (BeamsetProgressChanged != null)
            {
                // Counts zone names, not beams; with 3 of 8 zones settled this gives 601/16 = 37.
                int progress = ((200 * (_solvedBeams.Count + _unsolvedZones.Count) + 1) / (_progressTotal * 2));
                if (progress > 100)
                {
                    progress = 100;
                }
                BeamsetProgressChanged(progress);
            }

            // check if no solution
            if (solvedBeam.BeamPath == null)
            {
                return false;
            }

            // compute the gate
            esgPoint intersectionPoint = solvedBeam.ZoneIntersection;
            double distance;
            esgLine segment;

            // apply the focus to the beam itself
            if (solvedBeam.BeamPath.DistanceAlongPath(ref intersectionPoint, out distance, out segment, true))
            {
                solvedBeam.FocusType = Focus.FocusTypes.HalfPath;
                solvedBeam.FocusLength = (float)distance;

                // the gate shows the gate but does not show the reflection off the gate
                solvedBeam.GateShow = true;
                solvedBeam.GateReflect = false;

                // turn around the projection angle
                float projectAngle = segment.Angle > 180 ? segment.Angle - 180 : segment.Angle + 180;

                // create a beam going the other way to the back wall
                UTBeam backProjection = new UTBeam();
                backProjection.Origin = intersectionPoint;
                backProjection.ProjectionAngle = projectAngle;
                backProjection.VelocityProbe = _beamset.Probe.Velocity;
                backProjection.VelocityPiece = _beamset.Piece.Velocity;
                // A second beam starts at the intersection and is traced backward along the
                // incoming direction, then forward, to find how far the weld extends each way.
                backProjection.Skips = 3;

                // project the beam (cannot use tofx because we're not dealing with a leg using  arrival angle
                BeamTree refractionTree = backProjection.ProjectBeam(_beamset.VelocityMode);
                esgPolyline backPath = refractionTree.GetBeamPath();

                // Set before the later FindIntersection calls, because they overwrite segment
                // through their out argument.
                backProjection.ProjectionAngle = segment.Angle;
                refractionTree = backProjection.ProjectBeam(_beamset.VelocityMode);
                esgPolyline frontPath = refractionTree.GetBeamPath();

                esgPoint intersection = esgPoint.EmptyPoint;
                
                esgCompositPolyline left = _beamset.Piece.WeldGeometry.ProfileLeft();
				esgCompositPolyline right = _beamset.Piece.WeldGeometry.ProfileRight();

                if (zone.Type == WeldZone.ZoneTypes.Volumetric)
                {
                    double frontSkip = 0;
                    // The probe-side fusion wall is the left profile unless FrontPosition is
                    // positive.
                    esgCompositPolyline wall = left;
                    if (_beamset.Probe.FrontPosition > 0)
                    {
						wall = right;
					}
                    if (Program.srvRayTrace.FindIntersection(backPath, wall, out intersection, out segment))
                    {
                        // frontSkip becomes the distance from the intersection back to the near
                        // wall, or stays 0 if the backward path never meets it.
                        backPath.DistanceAlongPath(ref intersection, out frontSkip, false);
                    }
                    // With distance 60 and frontSkip 4 the gate starts at 51.
                    solvedBeam.GateStart = (float)(distance - frontSkip - DISTANCEBEFOREWELD_VOL);


                    double backSkip = 0;
                    wall = right;
                    if (_beamset.Probe.FrontPosition > 0)
                    {
						wall = left;
					}
                    if (Program.srvRayTrace.FindIntersection(frontPath, wall, out intersection, out segment))
                    {
                        frontPath.DistanceAlongPath(ref intersection, out backSkip, false);
                    }
                    // Continuing that example with backSkip 6, the length is 5+4+6+1 = 16, so the
                    // gate ends at 67, 1 past the far wall.
                    solvedBeam.GateLength = (float)(DISTANCEBEFOREWELD_VOL + frontSkip + backSkip + DISTANCEAFTERWELD_VOL);
                }
                else
                {
                    solvedBeam.GateStart = (float)(distance - DISTANCEBEFOREWELD_FILL);
                    double backSkip = 0.0;
                    // The weld centreline at x = 0, long enough to span the piece for these paths.
                    esgLine verticalLine = new esgLine(0.0, 100.0, 0.0, -100.0);
                    if (Program.srvRayTrace.FindIntersection(frontPath, verticalLine, out intersection, out segment))
                    {
                        frontPath.DistanceAlongPath(ref intersection, out backSkip, false);
                    }
                    // With distance 40 and a 3 mm run to the centreline, the gate starts at 33 and
                    // is 12 long, ending 2 past the centreline.
                    solvedBeam.GateLength = (float)(DISTANCEBEFOREWELD_FILL + backSkip + DISTANCEAFTERWELD_FILL);
                }
            }

            return true;
        }

        private void IndexBeamNames(List<PABeamZonal> beams)
        {
            // Groups beams by their current label, keeping beamset order inside each group.
            Dictionary<string, List<PABeamZonal>> sorted = new Dictionary<string, List<PABeamZonal>>();
            foreach (PABeamZonal pb in beams)
            {
                if (!sorted.ContainsKey(pb.Label))
                {
                    sorted[pb.Label] = new List<PABeamZonal>();
                }

                sorted[pb.Label].Add(pb);
            }

            foreach (KeyValuePair<string, List<PABeamZonal>> dupes in sorted)
            {
                int i = 1;
                // A label used only once is left as is.
                if (dupes.Value.Count > 1)
                {
                    foreach (PABeamZonal pb in dupes.Value)
                    {
                        string delimiter = "";
                        // The pattern is unanchored, so any label that contains a digit gets a dot
                        // before the index: two "VR1" beams become "VR1.1" and "VR1.2", while two
                        // "R" beams become "R1" and "R2".
                        if (Regex.IsMatch(pb.Label, @".*\d+"))
                        {
                            delimiter = ".";
                        }

                        pb.Label = string.Format("{0}{1}{2}", pb.Label, delimiter, i);
                        i++;
                    }
                }
            }

        }


        #endregion
    }
}
