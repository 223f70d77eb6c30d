using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MiraRa;
using Xunit;
using ZennoRia;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Traditional;
using ZennoRia.UTObjects.Weld;

namespace Tests.ZennoRia.Probes
{
    using Piece = global::ZennoRia.Piece;
    using Program = global::ZennoRia.Program;

    /// <summary>
    /// Probes and beams on a 20 mm steel plate whose weld the beams pass through (the beamsets
    /// ignore the weld bevel by default).
    /// </summary>
    public class ProbeTests
    {
        private const double SHEAR = 3.24;
        private const double WEDGE = 2.33;

        public ProbeTests()
        {
            Program.Piece = new Piece();
            Program.Piece.Thickness = 20;
            Program.ReflectiveGeometries = null;
            Program.srvRayTrace = new esgRayTrace();
            Program.srvBeam = new UTBeam();
            Program.srvTableLookup = new utTableLookup();
            Program.colTransducerFaces = new List<esgLine>();
            Program.DrawingInfo = new WorkspaceInformation();
            if (Program.Options == null) Program.Options = new frmOptions();
        }

        /// <summary>Angle of a leg from the vertical, in degrees.</summary>
        private static double LegAngle(esgPoint From, esgPoint To)
        {
            return Math.Atan2(Math.Abs(To.X - From.X), Math.Abs(To.Y - From.Y)) * 180 / Math.PI;
        }

        private static PAProbe NewProbe()
        {
            PAProbe probe = new PAProbe();
            probe.FrontPosition = -40;
            return probe;
        }

        /// <summary>
        /// The beam crosses the wedge, bends at the surface by Snell's law, then bounces between
        /// the back wall and the surface, one leg per skip, each as long and as steep as the first.
        /// Past the critical angle no beam enters the piece.
        /// </summary>
        [Fact]
        public void BeamRefractsAtTheWedgeAndSkipsBetweenTheSurfaces()
        {
            Program.srvRayTrace._strExcludeGeometryTag = "WeldBevel";
            UTBeam beam = new UTBeam();
            beam.Origin = new esgPoint(-100, 10);
            beam.ProjectionAngle = 270 + 30;
            beam.VelocityProbe = (float)WEDGE;
            beam.VelocityPiece = (float)SHEAR;
            beam.CurrentWedge = new PAProbe().Wedge;
            beam.Skips = 3;
            BeamTree tree = beam.ProjectBeam(PieceVelocityMode.Shear);

            esgPolyline path = tree.GetBeamPath();
            Assert.Equal(5, path.Points.Count);
            double refracted = Math.Asin(SHEAR / WEDGE * Math.Sin(Math.PI / 6)) * 180 / Math.PI;
            Assert.Equal(-100 + 10 * Math.Tan(Math.PI / 6), path.Points[1].X, 3);
            Assert.Equal(0, path.Points[1].Y, 3);
            double[] depths = { -20, 0, -20 };
            for (int leg = 1; leg <= 3; leg++)
            {
                Assert.Equal(depths[leg - 1], path.Points[leg + 1].Y, 3);
                Assert.Equal(refracted, LegAngle(path.Points[leg], path.Points[leg + 1]), 2);
                Assert.True(path.Points[leg + 1].X > path.Points[leg].X);
            }
            Assert.Equal(10 / Math.Cos(Math.PI / 6), tree.FirstBeam().Length, 3);

            beam.ProjectionAngle = 270 + 50;
            Assert.Null(beam.ProjectBeam(PieceVelocityMode.Shear));
        }

        /// <summary>
        /// Renders a beamset and checks its beams: the angle of each in the piece and the
        /// distance between the origins of neighbouring beams on the transducer.
        /// </summary>
        private static void AssertBeams(PABeamset Beamset, double[] Angles, double Spacing)
        {
            esgLayer layer = new esgLayer("");
            Beamset.RenderToLayer(layer);
            BeamTree[] trees = layer.OfType<BeamTree>().ToArray();
            Assert.Equal(Angles.Length, trees.Length);
            for (int i = 0; i < trees.Length; i++)
            {
                esgPolyline path = trees[i].GetBeamPath();
                Assert.Equal(0, path.Points[1].Y, 3);
                Assert.Equal(Angles[i], LegAngle(path.Points[1], path.Points[2]), 1);
                if (i > 0) Assert.Equal(Spacing, trees[i].FirstPoint().Distance(trees[i - 1].FirstPoint()), 3);
            }
        }

        /// <summary>
        /// Sectorial: one aperture swept through its angles; linear: apertures stepped along the
        /// probe at one angle; spread: stepped and swept; single and reference: one beam; zonal:
        /// one beam per zonal beam.
        /// </summary>
        [Fact]
        public void EachBeamsetKindTracesItsBeams()
        {
            PAProbe probe = new PAProbe();
            probe.FrontPosition = -150;
            double pitch = probe.Transducer.ElementPitch;

            PABeamsetSectorial sectorial = new PABeamsetSectorial(Program.Piece, probe);
            sectorial.AngleMin = 45;
            sectorial.AngleMax = 70;
            sectorial.NumBeams = 6;
            AssertBeams(sectorial, new double[] { 45, 50, 55, 60, 65, 70 }, 0);

            PABeamsetLinear linear = new PABeamsetLinear(Program.Piece, probe);
            linear.RefractedAngle = 55;
            linear.NumBeams = 4;
            linear.ApertureElements = 8;
            linear.ElementStep = 4;
            AssertBeams(linear, new double[] { 55, 55, 55, 55 }, 4 * pitch);
            Assert.Equal(20, linear.LastElementUsed);
            Assert.Equal(Enumerable.Range(1, 64).Select(e => e <= 20), linear.TxElementUsage);
            linear.NumBeams = 60;
            Assert.False(linear.IsValid());
            linear.FitToTransducer();
            Assert.True(linear.IsValid());

            PABeamsetSpread spread = new PABeamsetSpread(Program.Piece, probe);
            spread.AngleMin = 40;
            spread.AngleMax = 60;
            spread.NumBeams = 3;
            spread.ElementStep = 8;
            AssertBeams(spread, new double[] { 40, 50, 60 }, 8 * pitch);

            PABeamsetSingle single = new PABeamsetSingle(Program.Piece, probe);
            single.RefractedAngle = 60;
            AssertBeams(single, new double[] { 60 }, 0);
            // Started on the last element, the aperture shrinks to 2 and runs past the end.
            single.StartElement = 64;
            single.FitToTransducer();
            Assert.Equal(Enumerable.Range(1, 64).Select(e => e == 64), single.TxElementUsage);

            PABeamsetReference reference = new PABeamsetReference(Program.Piece, probe);
            reference.RefractedAngle = 45;
            AssertBeams(reference, new double[] { 45 }, 0);

            PABeamsetZonal zonal = new PABeamsetZonal(Program.Piece, probe);
            zonal.AddBeam().RefractedAngle = 50;
            zonal.AddBeam().RefractedAngle = 65;
            AssertBeams(zonal, new double[] { 50, 65 }, 0);
        }

        /// <summary>
        /// A single beam with catch raises its readouts once the catch is worked out: with no probe
        /// to catch it, the previous redraw's catch elements are gone by then.
        /// </summary>
        [Fact]
        public void SingleBeamRaisesItsValuesAfterTheCatch()
        {
            PABeamsetSingle single = new PABeamsetSingle(Program.Piece, NewProbe());
            single.RefractedAngle = 60;
            single.ShowCatch = true;
            single.CatchElementStart = 13;
            single.CatchElementEnd = 20;
            int raised = -1;
            single.CalculatedValuesChanged += () => raised = single.CatchElementStart;
            single.RenderToLayer(new esgLayer(""));
            Assert.Equal(0, raised);
        }

        /// <summary>
        /// A phased-array probe box writes its probe, wedge, transducer and beamsets and a new box
        /// reads them back; a TOFD pair keeps its kind, crystal and beam.
        /// </summary>
        [Fact]
        public void ProbesAndBeamsetsSurviveXmlRoundTrip()
        {
            PAProbeUIBox box = new PAProbeUIBox();
            PABeamsetLinear linear = new PABeamsetLinear(Program.Piece, box.Probe);
            linear.RefractedAngle = 50;
            linear.ElementStep = 2;
            linear.NumSkips = 3;
            box.AppendBeamsetToProbe(linear);
            PABeamsetSingle single = new PABeamsetSingle(Program.Piece, box.Probe);
            single.Usage = PABeamsetSingle.UsageType.Fusion;
            single.FocusType = global::ZennoRia.Controls.DropDown.Focus.FocusTypes.HalfPath;
            single.GateShow = true;
            box.AppendBeamsetToProbe(single);
            PAProbe probe = box.Probe;
            probe.Name = "Left";
            probe.FrontPosition = -42.5f;
            probe.OffsetAngle = 2;
            probe.Mirrored = true;
            probe.WedgeMode = ProbeWedgeModes.Immersion;
            probe.Wedge.Angle = 31;
            probe.Wedge.Velocity = 1.48f;
            probe.Transducer.TotalElements = 32;
            probe.Transducer.ElementPitch = 1;

            XmlDocument doc = new XmlDocument();
            XmlElement node = box.BuildXMLNode(doc);
            PAProbeUIBox read = new PAProbeUIBox();
            read.ParseXMLNode(node);

            PAProbe copy = read.Probe;
            Assert.Equal(new object[] { "Left", probe.ID, -42.5f, 2f, true, ProbeWedgeModes.Immersion, 31f, 1.48f, 32, 1f },
                new object[] { copy.Name, copy.ID, copy.FrontPosition, copy.OffsetAngle, copy.Mirrored, copy.WedgeMode, copy.Wedge.Angle, copy.Wedge.Velocity, copy.Transducer.TotalElements, copy.Transducer.ElementPitch });
            Assert.Equal(2, copy.Beamsets.Count);
            PABeamsetLinear linearCopy = (PABeamsetLinear)copy.Beamsets[0].BeamsetPA;
            Assert.Equal(new object[] { 50f, 2, 3 }, new object[] { linearCopy.RefractedAngle, linearCopy.ElementStep, linearCopy.NumSkips });
            PABeamsetSingle singleCopy = (PABeamsetSingle)copy.Beamsets[1].BeamsetPA;
            Assert.Equal(PABeamsetSingle.UsageType.Fusion, singleCopy.Usage);
            Assert.Equal(global::ZennoRia.Controls.DropDown.Focus.FocusTypes.HalfPath, singleCopy.FocusType);
            Assert.True(singleCopy.GateShow);
            Assert.Same(copy, singleCopy.Probe);

            TOFDProbeUIBox tofd = new TOFDProbeUIBox();
            tofd.Probe.ElementSize = 3;
            tofd.Probe.Beam.NumSkips = 2;
            node = tofd.BuildXMLNode(doc);
            Assert.Equal("TOFD", node.GetAttribute("Type"));
            TOFDProbeUIBox tofdRead = new TOFDProbeUIBox();
            tofdRead.ParseXMLNode(node);
            Assert.Equal(3, tofdRead.Probe.ElementSize);
            Assert.Equal(2, tofdRead.Probe.Beam.NumSkips);
            Assert.Equal(PieceVelocityMode.Longitudinal, tofdRead.Probe.Beam.VelocityMode);
        }

        /// <summary>
        /// Behind the licence check the solver aims one beam at each zone the probe faces (the
        /// left faces and the weld volume for a probe left of the weld): a fusion or volumetric
        /// beam of 12 elements that meets its zone face at the target on its last leg, focused
        /// there, its gate opening 7 mm (fusion) or at least 5 mm (volumetric) before the focus.
        /// </summary>
        [Fact]
        public void ZonalSolverAimsABeamAtEachZoneOnItsLastLeg()
        {
            Program.Piece.Thickness = 10;
            Program.Piece.WeldGeometry = new esgAdvancedWeldBevel(10, new global::ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionUpperFill(30));
            esgAdvancedWeldBevel weld = (esgAdvancedWeldBevel)Program.Piece.WeldGeometry;
            PAProbe probe = new PAProbe();
            probe.FrontPosition = -20;
            probe.Transducer.TotalElements = 24;
            PABeamsetZonal beamset = new PABeamsetZonal(Program.Piece, probe);

            // An unsolved zone would stop on a message box: the solver runs aside.
            System.Threading.Thread solve = new System.Threading.Thread(() => new ZonalSolver(beamset).SolveBeams());
            solve.IsBackground = true;
            solve.Start();
            Assert.True(solve.Join(60000));

            List<WeldZone> zones = weld.LeftZones.Concat(weld.VolumetricZones).ToList();
            Assert.Equal(zones.Select(z => z.Name), beamset.Beams.Select(b => b.ZoneName));
            foreach (PABeamZonal beam in beamset.Beams)
            {
                WeldZone zone = zones.Single(z => z.Name == beam.ZoneName);
                bool volumetric = zone.Type == WeldZone.ZoneTypes.Volumetric;
                Assert.Equal(volumetric ? PABeamsetSingle.UsageType.Volumetric : PABeamsetSingle.UsageType.Fusion, beam.Usage);
                Assert.Equal(12, beam.ApertureElements);
                Assert.True(beam.LastElementUsed <= 24);
                Assert.Equal(beam.NumSkips, beam.SegmentIntersectionNumber);
                Assert.True(beam.ZoneIntersection.Distance(zone.Target) < 0.1);
                Assert.Equal(global::ZennoRia.Controls.DropDown.Focus.FocusTypes.HalfPath, beam.FocusType);
                Assert.False(beam.GateReflect);
                if (volumetric) Assert.True(beam.GateStart <= beam.FocusLength - 5 + 1e-3);
                else Assert.Equal(beam.FocusLength - 7, beam.GateStart, 3);
            }
        }

        /// <summary>
        /// A beamset button's menu shows its captions without their "$id" localization prefix
        /// (under Mono the menu is outside the designer's container).
        /// </summary>
        [Fact]
        public void BeamButtonMenuIsLocalized()
        {
            BeamButton button = new BeamButton();
            System.Windows.Forms.ContextMenuStrip menu = (System.Windows.Forms.ContextMenuStrip)typeof(BeamButton)
                .GetField("contextMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(button);
            Assert.Equal("Configure Beamset...", menu.Items[0].Text);
        }
    }
}
