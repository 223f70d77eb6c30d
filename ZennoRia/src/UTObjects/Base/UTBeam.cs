using System;
using System.Drawing;
using MiraRa;

namespace ZennoRia.UTObjects.Base
{
    /// <summary>
    /// Projects an ultrasonic beam. With a CurrentWedge the beam starts at the transducer, crosses
    /// the wedge (or the water, or nothing for a contact probe) to the piece surface and is
    /// refracted there by Snell's law; without one it starts inside the piece. In the piece it is
    /// traced by esgRayTrace against Program.ReflectiveGeometries for Skips legs, reflecting off
    /// the piece's surfaces. Angles are degrees, counter-clockwise from the +X axis (270 points
    /// straight down); velocities are mm/µs.
    /// </summary>
    public class UTBeam
    {
        /// <summary>How far the start is backed off so a transducer lying on the surface still finds it.</summary>
        private const double CONTACT_BACKOFF = 0.5;
        private const double RAY_LENGTH = 20000;
        private static readonly object _sceneLock = new object();

        public esgPoint Origin;
        public float ProjectionAngle = 270;
        public float VelocityProbe = 2.33f;
        public float VelocityPiece = 3.24f;
        /// <summary>The wedge the beam starts in; null when the origin lies inside the piece.</summary>
        public Wedge CurrentWedge;
        /// <summary>Number of legs the beam travels in the piece.</summary>
        public int Skips = 2;

        private esgPolyline _beam;
        private PieceVelocityMode _velocityMode = PieceVelocityMode.Shear;

        /// <summary>The path of the beam last projected, origin first.</summary>
        public esgPolyline Beam
        {
            get { return _beam; }
        }

        /// <summary>
        /// Traces the beam. Returns null when the beam meets no surface or cannot enter the piece
        /// (past the critical angle).
        /// </summary>
        public BeamTree ProjectBeam(PieceVelocityMode VelocityMode)
        {
            _velocityMode = VelocityMode;
            BeamTree tree = Project(ProjectionAngle, double.NaN);
            _beam = tree == null ? null : tree.GetBeamPath();
            return tree;
        }

        /// <summary>
        /// An edge of the beam's spread: the beam from the same origin, turned by half the probe
        /// spread in the wedge and by half the piece spread in the piece (the offsets are full
        /// spread angles, signed to the side of the edge).
        /// </summary>
        public BeamTree BeamSpreadOffset(ref BeamTree Beam, float ProbeSpreadOffset, float PieceSpreadOffset)
        {
            esgPolyline path = Beam.GetBeamPath();
            if (path.Points.Count < 3) return null;
            esgLine firstLeg = new esgLine(path.Points[0], path.Points[1]);
            esgLine pieceLeg = new esgLine(path.Points[1], path.Points[2]);

            // A contact probe has no leg before the piece; its beam enters where it starts.
            double wedgeAngle = firstLeg.Length > 1e-6 ? firstLeg.Angle + ProbeSpreadOffset / 2.0 : pieceLeg.Angle;
            esgPoint origin = Origin;
            Origin = path.Points[0];
            BeamTree edge = Project(wedgeAngle, pieceLeg.Angle + PieceSpreadOffset / 2.0);
            Origin = origin;
            if (edge != null) edge.Color = Beam.Color;
            return edge;
        }

        /// <summary>
        /// Shades the band between two spread edges leg by leg in the colour of the first, at the
        /// given alpha (0-255).
        /// </summary>
        public void FillBeamBoundary(esgLayer Layer, BeamTree Beam1, BeamTree Beam2, int Alpha)
        {
            if (Beam1 == null || Beam2 == null) return;
            esgPolyline path1 = Beam1.GetBeamPath();
            esgPolyline path2 = Beam2.GetBeamPath();
            int count = Math.Min(path1.Points.Count, path2.Points.Count);
            Color fill = Color.FromArgb(Math.Max(0, Math.Min(255, Alpha)), Beam1.Color);
            for (int i = 1; i < count; i++)
            {
                esgPolygon band = new esgPolygon(new esgPoint[] { path1.Points[i - 1], path1.Points[i], path2.Points[i], path2.Points[i - 1], path1.Points[i - 1] });
                band.Color = Color.Transparent;
                band.FillStyle = new SolidBrush(fill);
                band._Name = "BeamSpread";
                Layer.Add(band);
            }
        }

        /// <summary>
        /// Follows the beam back to the scan surface and looks for a transducer face
        /// (Program.colTransducerFaces, each carrying its wedge velocity) that the beam reaches
        /// once refracted into that wedge. CatchPoint is the point on the face, invalid when none
        /// catches; CatchAngle is measured from the face normal. The catching leg is drawn with
        /// the beam and the catch point marked on Layer.
        /// </summary>
        public void CatchBeam(BeamTree Beam, esgLayer Layer, out float CatchAngle, out esgPoint CatchPoint)
        {
            CatchAngle = 0;
            CatchPoint = esgPoint.EmptyPoint;
            if (Beam == null || Program.colTransducerFaces == null) return;
            esgPolyline path = Beam.GetBeamPath();
            esgRayTrace tracer = NewTracer();
            esgLayer scene = ReflectiveScene();

            for (int i = 2; i < path.Points.Count; i++)
            {
                esgLine leg = new esgLine(path.Points[i - 1], path.Points[i]);
                esgLine probe = new esgLine(leg.Start, leg.Start.Project(leg.Length + 1, leg.Angle));
                esgGraphic surface;
                esgPoint arrival;
                esgLine surfaceLine;
                bool shared;
                tracer._layerScene = scene;
                if (!tracer.LocateClosestIntersectGeometry(probe, out surface, out arrival, out surfaceLine, out shared)) continue;

                foreach (esgLine face in Program.colTransducerFaces)
                {
                    double angle = esgRayTrace.RefractionAngle(leg, arrival, surfaceLine, VelocityPiece, face.Velocity);
                    if (double.IsNaN(angle)) continue;
                    esgLine ray = new esgLine(arrival, arrival.Project(RAY_LENGTH, angle));
                    esgLine target = face;
                    esgPoint hit;
                    if (target.Intersect(ref ray, out hit) && target.OnSegment(ref hit, 0.1f) && ray.OnSegment(ref hit, 0.1f))
                    {
                        // Angle between the two lines folded to 0-90, then taken from the normal.
                        double between = ((ray.Angle - face.Angle) % 180 + 180) % 180;
                        CatchAngle = (float)Math.Abs(90 - between);
                        CatchPoint = hit;
                        Beam.EnableCatch(new esgLine(arrival, hit));
                        esgEllipse marker = new esgEllipse(hit, 0.8f);
                        marker.FillStyle = new SolidBrush(Color.Yellow);
                        marker.Color = Color.Transparent;
                        Layer.Add(marker);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Near-field length in the piece (mm) of a rectangular aperture Aperture x PassiveWidth:
        /// N = k·L²·f / (4·v), L the longer side and k the aspect-ratio factor, less the share of
        /// the near field used up by BeamDistanceBeforePiece travelled in the wedge.
        /// </summary>
        public static double NearFieldLength(float Aperture, float PassiveWidth, float Frequency, float VelocityProbe, float VelocityPiece, float BeamDistanceBeforePiece)
        {
            if (VelocityPiece <= 0) return 0;
            double longSide = Math.Max(Aperture, PassiveWidth);
            double shortSide = Math.Min(Aperture, PassiveWidth);
            if (longSide <= 0) return 0;
            double nearField = AspectRatioFactor(shortSide / longSide) * longSide * longSide * Frequency / (4.0 * VelocityPiece);
            nearField -= BeamDistanceBeforePiece * VelocityProbe / VelocityPiece;
            return Math.Max(0, nearField);
        }

        /// <summary>
        /// The factor k for a rectangular element, from the ratio of its short to its long side
        /// (1.37 for a square, 0.99 for a long strip), interpolated linearly.
        /// </summary>
        private static double AspectRatioFactor(double Ratio)
        {
            double[] k = { 0.99, 0.99, 0.99, 0.99, 1.00, 1.01, 1.04, 1.09, 1.15, 1.25, 1.37 };
            double position = Math.Max(0, Math.Min(1, Ratio)) * 10;
            int index = (int)Math.Floor(position);
            if (index >= 10) return k[10];
            return k[index] + (k[index + 1] - k[index]) * (position - index);
        }

        /// <summary>
        /// Traces from Origin at WedgeAngle; PieceAngle, when a number, replaces the refracted
        /// angle in the piece (for the spread edges).
        /// </summary>
        private BeamTree Project(double WedgeAngle, double PieceAngle)
        {
            esgLayer scene = ReflectiveScene();
            esgRayTrace tracer = NewTracer();
            tracer.UseShearVelocity = _velocityMode == PieceVelocityMode.Shear;

            if (CurrentWedge == null)
            {
                // The origin is in the piece already: trace straight from it.
                return tracer.ProjectRay(Origin, WedgeAngle, Skips, scene);
            }

            // Leg in the wedge: find the surface under the probe; a beam that meets the wedge's
            // damper (a ray blocker) first is absorbed.
            tracer._layerScene = scene;
            esgPoint from = Origin.Project(CONTACT_BACKOFF, WedgeAngle + 180);
            esgLine wedgeLeg;
            esgGraphic surface;
            esgPoint entry;
            esgLine surfaceLine;
            bool shared;
            if (!tracer.LocateClosestIntersectGeometry(from, WedgeAngle, out wedgeLeg, out surface, out entry, out surfaceLine, out shared))
                return null;
            if (surface.AbsorbRay) return null;
            // A contact transducer lies on the surface: the beam enters where it starts.
            if (entry.Distance(from) <= CONTACT_BACKOFF + 1e-6) entry = Origin;

            // Snell's law at the wedge-piece interface.
            double refracted = double.IsNaN(PieceAngle)
                ? esgRayTrace.RefractionAngle(wedgeLeg, entry, surfaceLine, VelocityProbe, VelocityPiece)
                : PieceAngle;
            if (double.IsNaN(refracted)) return null;

            tracer._initialGeometry = surface;
            BeamTree inPiece = tracer.ProjectRay(entry, refracted, Skips, scene);

            BeamTree tree = new BeamTree(Origin);
            BeamNode entryNode = new BeamNode(entry);
            entryNode.Geometry = surface;
            entryNode.Length = Origin.Distance(entry);
            entryNode.RefractCompressNode = inPiece.RootNode.RefractCompressNode;
            tree.RootNode.RefractCompressNode = entryNode;
            return tree;
        }

        /// <summary>A tracer of its own, so beams traced in parallel do not share state.</summary>
        private static esgRayTrace NewTracer()
        {
            esgRayTrace tracer = new esgRayTrace();
            if (Program.srvRayTrace != null)
            {
                tracer._strExcludeGeometryTag = Program.srvRayTrace._strExcludeGeometryTag;
                tracer.RayBlockers = Program.srvRayTrace.RayBlockers;
            }
            return tracer;
        }

        /// <summary>
        /// The surfaces the beam meets; built from the piece when the drawing has not built them
        /// yet (Program.ReflectiveGeometries is cleared whenever the geometry changes).
        /// </summary>
        private static esgLayer ReflectiveScene()
        {
            lock (_sceneLock)
            {
                if (Program.ReflectiveGeometries == null)
                {
                    esgLayer scene = new esgLayer("Reflective");
                    Program.Piece.AddReflectiveGeometries(scene);
                    Program.ReflectiveGeometries = scene;
                }
                return Program.ReflectiveGeometries;
            }
        }
    }
}
