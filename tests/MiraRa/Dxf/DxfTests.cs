/*
 * Tests for DXF import and export and for KXL import. Each test builds a file in the temp folder,
 * either from inline text or by exporting a layer built in code. It then reads the file into a
 * fresh esgLayer and checks the type, order and coordinates of each graphic that comes back. Small
 * helpers compare points to three decimal places and check that a graphic is a line or an arc with
 * the expected ends or centre and radius.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiraRa;
using Xunit;

namespace Tests.MiraRa.Dxf
{
    public class DxfTests
    {
        // Layer HIDDEN is frozen; block TICK is a line 10 long along X.
        private const string Drawing = @"
0 SECTION 2 TABLES 0 TABLE 2 LAYER 0 LAYER 2 HIDDEN 70 1 0 ENDTAB 0 ENDSEC
0 SECTION 2 BLOCKS 0 BLOCK 2 TICK 10 0 20 0 0 LINE 10 0 20 0 11 10 21 0 0 ENDBLK 0 ENDSEC
0 SECTION 2 ENTITIES
0 LINE 8 0 10 0 20 0 11 100 21 0
0 LINE 8 HIDDEN 10 5 20 5 11 6 21 6
0 ARC 10 50 20 0 40 10 50 0 51 90
0 CIRCLE 10 20 20 30 40 5
0 LWPOLYLINE 90 3 10 0 20 -25 10 100 20 -25 42 1 10 100 20 -45
0 INSERT 2 TICK 10 200 20 50 41 2 42 2 50 90
0 ENDSEC 0 EOF";

        /// <summary>Writes the words of Text one to a line, as DXF group codes and values are.</summary>
        private static string TempFile(string Text, string Extension)
        {
            string FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + Extension);
            // Splitting on spaces and newlines puts every group code and every value on its own
            // line, so the DXF reader sees them as alternating pairs. RemoveEmptyEntries drops the
            // blanks that the leading newline and the line breaks of the verbatim string would
            // leave.
            File.WriteAllLines(FileName, Text.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            return FileName;
        }

        private static void AssertPoint(esgPoint Point, double X, double Y)
        {
            // Precision 3 compares the rounded values, so a trig result such as 49.99999 still
            // matches 50.
            Assert.Equal(X, Point.X, 3);
            Assert.Equal(Y, Point.Y, 3);
        }

        private static void AssertLine(esgGraphic Graphic, double X1, double Y1, double X2, double Y2)
        {
            esgLine Line = Assert.IsType<esgLine>(Graphic);
            AssertPoint(Line.Start, X1, Y1);
            AssertPoint(Line.End, X2, Y2);
        }

        private static void AssertArc(esgGraphic Graphic, double CenterX, double CenterY, double Radius)
        {
            esgArc3pt Arc = Assert.IsType<esgArc3pt>(Graphic);
            AssertPoint(Arc.CenterCircle, CenterX, CenterY);
            Assert.Equal(Radius, Arc.Radius, 3);
        }

        private static esgLayer Import(string FileName)
        {
            esgLayer Layer = new esgLayer();
            // The import fills the layer passed in rather than returning a new one.
            new DXF().ImportDXF(Layer, FileName);
            return Layer;
        }

        private static esgLayer Shapes()
        {
            esgLayer Layer = new esgLayer();
            Layer.Add(new esgLine(new esgPoint(0, 0), new esgPoint(100, 0)));
            // A quarter circle about (50,0), counterclockwise from (60,0) to (50,10).
            Layer.Add(new esgArc3pt(new esgPoint(60, 0), new esgPoint(50, 10), new esgPoint(50 + 5 * Math.Sqrt(2), 5 * Math.Sqrt(2))));
            Layer.Add(new esgCircle(new esgPoint(20, 30), 5f));
            Layer.Add(new esgCompositPolyline(new[] { new esgPoint(0, -25), new esgPoint(100, -25), new esgPoint(90, -35, PointTypes.Arc), new esgPoint(100, -45) }));
            return Layer;
        }

        [Fact]
        public void ImportDXF_PlacesEntitiesInTheLayer()
        {
            esgLayer Layer = new esgLayer();
            int Progress = 0;
            DXF Dxf = new DXF();
            // The handler keeps the last percent reported, so the check at the end sees only the
            // final value.
            Dxf.ProgressChanged += Percent => Progress = Percent;
            Dxf.ImportDXF(Layer, TempFile(Drawing, ".dxf"));

            // The line on the frozen layer is left out.
            Assert.Equal(5, Layer.Count);
            AssertLine(Layer[0], 0, 0, 100, 0);
            // The ARC record gives centre (50,0), radius 10, start angle 0 and end angle 90, and
            // it comes back as a three-point arc with that centre and radius.
            AssertArc(Layer[1], 50, 0, 10);
            esgCircle Circle = Assert.IsType<esgCircle>(Layer[2]);
            AssertPoint(Circle.Center, 20, 30);
            Assert.Equal(5f, Circle.Radius);
            // The bulge of 1 is a half circle, counterclockwise, whose middle is an Arc point.
            esgCompositPolyline Polyline = Assert.IsType<esgCompositPolyline>(Layer[3]);
            // The three vertices become four points because an arc point is inserted. The chord
            // from (100,-25) to (100,-45) is 20 long, so the half circle has radius 10 about
            // (100,-35) and its middle lies at (90,-35).
            Assert.Equal(4, Polyline.Points.Count);
            AssertPoint(Polyline.Points[2], 90, -35);
            Assert.Equal(PointTypes.Arc, Polyline.Points[2].PointType);
            AssertPoint(Polyline.Points[3], 100, -45);
            // The block's line, doubled, turned a quarter and moved to (200,50).
            AssertLine(Layer[4], 200, 50, 200, 70);
            // Every imported graphic is expected to come back marked Reflective, although the DXF
            // text sets nothing of the kind.
            Assert.All(Layer, Graphic => Assert.True(Graphic.Reflective));
            Assert.Equal(100, Progress);
        }

        [Fact]
        public void Export_ThenImport_GivesTheSameGeometry()
        {
            string FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dxf");
            esgLayer Shapes = DxfTests.Shapes();
            // A dimension is a note, not geometry: it writes nothing; a beam writes its path.
            Shapes.Add(new esgDimension(new esgPoint(15, 0), new esgPoint(15, -18)));
            BeamTree Beam = new BeamTree(new esgPoint(-80, 10));
            Beam.RootNode.RefractCompressNode = new BeamNode(new esgPoint(-50, -18));
            Shapes.Add(Beam);
            // Both flags are off here; the next test turns both on and gets mirrored, split
            // output.
            DXF.Export(FileName, new List<esgLayer> { Shapes }, false, false);
            esgLayer Layer = Import(FileName);

            // Six graphics go out and five come back, because the dimension writes nothing.
            Assert.Equal(5, Layer.Count);
            AssertLine(Layer[0], 0, 0, 100, 0);
            AssertArc(Layer[1], 50, 0, 10);
            esgCircle Circle = Assert.IsType<esgCircle>(Layer[2]);
            AssertPoint(Circle.Center, 20, 30);
            Assert.Equal(5f, Circle.Radius);
            esgCompositPolyline Polyline = Assert.IsType<esgCompositPolyline>(Layer[3]);
            Assert.Equal(4, Polyline.Points.Count);
            AssertPoint(Polyline.Points[1], 100, -25);
            AssertPoint(Polyline.Points[2], 90, -35);
            Assert.Equal(PointTypes.Arc, Polyline.Points[2].PointType);
            // The beam runs from its root at (-80,10) to its child node, and it returns as a plain
            // esgPolyline whose second point is that node.
            AssertPoint(Assert.IsType<esgPolyline>(Layer[4]).Points[1], -50, -18);
        }

        [Fact]
        public void Export_SwapXYSimplified_MirrorsAboutXEqualsYAndSplitsPolylines()
        {
            esgLayer Shapes = new esgLayer();
            Shapes.Add(DxfTests.Shapes()[1]);
            Shapes.Add(DxfTests.Shapes()[3]);
            string FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dxf");
            // With both flags on, each point (x,y) is written as (y,x), and the composite polyline
            // is split into a line and an arc.
            DXF.Export(FileName, new List<esgLayer> { Shapes }, true, true);
            esgLayer Layer = Import(FileName);

            // The quarter arc plus the polyline's straight run and its half circle give three
            // entities.
            Assert.Equal(3, Layer.Count);
            AssertArc(Layer[0], 0, 50, 10);
            AssertLine(Layer[1], -25, 0, -25, 100);
            // The half circle about (100,-35) mirrors to a centre of (-35,100), with the radius
            // still 10.
            AssertArc(Layer[2], -35, 100, 10);
        }

        [Fact]
        public void KXLImport_AddsTheShapesOfTheFile()
        {
            string FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".kxl");
            File.WriteAllText(FileName,
                "<KXL><Line PenColor=\"-16777216\" PenWidth=\"1\" Reflective=\"true\" PointStart=\"0,0\" PointEnd=\"100,0\" />" +
                "<Circle PenColor=\"-16777216\" PenWidth=\"1\" Reflective=\"true\" Center=\"20,30\" Radius=\"5\" />" +
                "<Marker PenColor=\"-16777216\" PenWidth=\"1\" Center=\"200,200\" Radius=\"1\" /></KXL>");
            esgLayer Layer = new esgLayer();
            new KXL().Import(Layer, FileName);

            Assert.Equal(3, Layer.Count);
            // A marker has no bounding points, so the extents come from the other shapes.
            Assert.Equal(100, Layer.RefreshExtents().Right, 6);
            AssertLine(Layer[0], 0, 0, 100, 0);
            Assert.True(Layer[0].Reflective);
            AssertPoint(((esgCircle)Layer[1]).Center, 20, 30);
        }
    }
}
