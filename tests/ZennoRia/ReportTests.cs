/*
 * Tests that one workspace, built through the main window, yields a filled HTML report, a VRML
 * world and a probe setup export. The constructor starts the window and sets the plate thickness
 * and drawing title. It then adds a PA probe box holding a sectorial and a linear beamset, a TOFD
 * box and a UT box, so they become Probe 1, 2 and 3 in the window's probe collection. Each test
 * reads this shared state through the static Program members, form.mcolProbes and paBox. xUnit
 * builds a new instance for each test, so every test gets a fresh window, which Dispose closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;
using ZennoRia;
using ZennoRia.PA;
using ZennoRia.Reporting;
using ZennoRia.UTObjects;

namespace Tests.ZennoRia.Reports
{
    using Piece = global::ZennoRia.Piece;
    using Program = global::ZennoRia.Program;

    /// <summary>
    /// The report, the VRML world and the probe setup export of one workspace: a 22 mm plate, a
    /// PA probe with a sectorial and a linear beamset, a TOFD pair and a UT probe.
    /// </summary>
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// Main window from the main-window tests; its probe collection holds the three boxes in
        /// the order they were added.
        /// </summary>
        private readonly frmMain form;
        /// <summary>
        /// Kept so tests can reach the PA probe directly: beamset 0 is the sectorial one and
        /// beamset 1 the linear one.
        /// </summary>
        private readonly PAProbeUIBox paBox;

        public ReportTests()
        {
            // The window is started before Program.Piece and Program.DrawingInfo are written
            // below.
            form = Main.MainWindowTests.StartMainWindow();

            // Drives several expected values: the report's thickness cell reads 22, and the VRML
            // cross-section spans 12 × 22 = 264 either side of the weld.
            Program.Piece.Thickness = 22;
            Program.DrawingInfo.Title = "Weld 7 plan";
            paBox = new PAProbeUIBox();
            // The order of these AddProbe calls fixes the names "Probe 1", "Probe 2" and "Probe 3"
            // that the report and VRML assertions look for.
            form.AddProbe(paBox, null);
            paBox.AddBeamsetToProbe(new PABeamsetSectorial(Program.Piece, paBox.Probe), false);
            paBox.AddBeamsetToProbe(new PABeamsetLinear(Program.Piece, paBox.Probe), false);
            form.AddProbe(new TOFDProbeUIBox(), null);
            form.AddProbe(new UTProbeUIBox(), null);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Each section of the shipped template is filled from the object the report preview fills
        /// it with: no field is left but the pictures and the workspace file name, which the
        /// preview puts in itself.
        /// </summary>
        [Fact]
        public void ReportTemplateFillsFromTheWorkspaceObjects()
        {
            Piece piece = Program.Piece;
            PAProbe pa = paBox.Probe;
            // `as` gives null for a probe that is not a PAProbe; ut is dereferenced below for its
            // wedge and transducer, so both entries rely on this cast succeeding.
            PAProbe tofd = ((ProbeUIBox)form.mcolProbes[1]).Probe as PAProbe;
            PAProbe ut = ((ProbeUIBox)form.mcolProbes[2]).Probe as PAProbe;
            // Keyed by template section name; a section without an entry here would throw
            // KeyNotFoundException in the loop below.
            Dictionary<string, object[]> objects = new Dictionary<string, object[]>
            {
                { "Header", new object[] { Program.DrawingInfo, piece } },
                { "Footer", new object[] { Program.DrawingInfo, piece } },
                { "Piece", new object[] { piece } },
                { "PieceIDOD", new object[] { piece } },
                { "PieceCustom", new object[] { piece } },
                { "Weld", new object[] { piece.WeldGeometry } },
                { "Zones", new object[] { piece.WeldGeometry } },
                { "PAProbe", new object[] { pa } },
                { "PAWedge", new object[] { pa.Wedge } },
                { "PATransducer", new object[] { pa.Transducer } },
                { "BeamsetSectorial", new object[] { pa.Beamsets[0].BeamsetPA } },
                { "BeamsetLinear", new object[] { pa.Beamsets[1].BeamsetPA } },
                { "BeamsetSingle", new object[] { new PABeamsetSingle(piece, pa) } },
                { "BeamsetReference", new object[] { new PABeamsetReference(piece, pa) } },
                { "BeamsetSpread", new object[] { new PABeamsetSpread(piece, pa) } },
                { "BeamsetZonal", new object[] { new PABeamsetZonal(piece, pa) } },
                { "BeamZonal", new object[] { new PABeamZonal(piece, pa) } },
                { "TOFDProbe", new object[] { tofd } },
                { "UTProbe", new object[] { ut } },
                { "UTWedge", new object[] { ut.Wedge } },
                { "UTTransducer", new object[] { ut.Transducer } },
            };
            XmlDocument template = new XmlDocument();
            // The template is read from the "Report Templates" folder beside the test binaries.
            template.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report Templates", frmReport.TEMPLATE_FILE));

            string html = "";
            foreach (XmlNode section in template.DocumentElement.ChildNodes)
            {
                // Styles holds no fields and has no entry in the dictionary, so it is passed over.
                if (section.Name == "Styles") continue;
                string text = section.InnerText;
                // Each source fills the output of the one before, so Header is filled first from
                // the drawing info and then from the piece.
                foreach (object source in objects[section.Name]) text = ReportService.FillHTML(text, source);
                html += text;
            }

            // Collects the distinct names still marked with "[[" after filling, sorted so they can
            // be compared with the expected list.
            string[] left = Regex.Matches(html, "\\[\\[(\\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().OrderBy(t => t).ToArray();
            Assert.Equal(new[] { "BeamPreview", "DrawingSide", "Preview", "WorkspaceFileName" }, left);
            Assert.Contains("<h1>Weld 7 plan</h1>", html);
            Assert.Contains("<td class=\"name\">Thickness (mm)</td><td>22</td>", html);
            Assert.Contains("<td class=\"name\">Elements</td><td>64</td>", html);
            Assert.Contains("<td>45 - 75, step 0.97</td>", html);
            Assert.Contains("<td class=\"name\">Last element used</td><td>31</td>", html);
            Assert.Contains("TOFD Pair: Probe 2", html);
            Assert.Contains("UT Probe: Probe 3", html);
        }

        /// <summary>
        /// The plate's side view is extruded across half its length (12 times its thickness either
        /// side of the weld), followed by each probe with its parts and beams.
        /// </summary>
        [Fact]
        public void VRMLWorldHoldsThePieceAndEachProbe()
        {
            string vrml = frmMain.BuildVRML(Program.Piece, form.RedlinesSideView, Program.Probes);

            Assert.StartsWith("#VRML V2.0 utf8", vrml);
            // The cross-section runs from surface 0 down to -22, and its width is ±264, which is
            // 12 × 22. The spine spans ±132, which is half of that width.
            Assert.Contains("crossSection  [ -264 0, 264 0, 264 -22, -264 -22, -264 0 ]", vrml);
            Assert.Contains("spine [0 -132 0 , 0 132 0 ]", vrml);
            Assert.Contains("#esgPolyline esgAdvancedWeldBevel", vrml);
            Assert.Contains("# Probe Probe 1", vrml);
            Assert.Contains("#esgPolyline Linear Beamset", vrml);
            Assert.Contains("# Probe Probe 2 Rx", vrml);
            Assert.Contains("# Probe Probe 3", vrml);
        }

        /// <summary>
        /// Every probe is written with its beamsets, whose focal laws are traced for the export,
        /// a hidden beamset's too, under the instrument's channel counts.
        /// </summary>
        [Fact]
        public void ProbeSetupHoldsEveryProbeWithTheFocalLawsOfEachBeamset()
        {
            PABeamset linear = paBox.Probe.Beamsets[1].BeamsetPA;
            // A hidden beamset with no beams: the export has to trace its focal laws itself
            // instead of relying on what was drawn.
            linear.DisplayOnDrawing = false;
            linear.Beams = null;
            // Caps the laws per beamset. The linear beamset is expected to export 16 beams, while
            // the sectorial one still exports 32.
            Program.DrawingInfo.InstrumentLawChannels = 16;

            XmlElement root = frmMain.BuildProbeSetup("InstrumentConfiguration", Program.DrawingInfo, Program.Probes).DocumentElement;

            Assert.Equal("InstrumentConfiguration", root.Name);
            Assert.Equal("16", root.GetAttribute("InstrumentLawChannels"));
            Assert.Equal("128", root.GetAttribute("InstrumentPAChannels"));
            Assert.Equal(new[] { "PA", "TOFD", "UT" }, root.SelectNodes("Probe").Cast<XmlElement>().Select(p => p.GetAttribute("Type")));
            XmlNodeList beamsets = root.SelectNodes("Probe[@Type='PA']/Beamset");
            Assert.Equal(32, beamsets[0].SelectNodes("Beams/Beam").Count);
            XmlNodeList laws = beamsets[1].SelectNodes("Beams/Beam");
            Assert.Equal(16, laws.Count);
            // The 16th law starts on element 16, so each law's aperture is one element further
            // along than the previous one.
            Assert.Equal("16", ((XmlElement)laws[15]).GetAttribute("StartElement"));
            // The export must leave Program.IgnoreRenderVisibility false once it has finished.
            Assert.False(Program.IgnoreRenderVisibility);
        }
    }
}
