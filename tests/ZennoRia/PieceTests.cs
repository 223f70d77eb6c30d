using System;
using System.Linq;
using System.Xml;
using MiraRa;
using Xunit;
using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.Weld.Regions;

namespace Tests.ZennoRia.Piece
{
    using Piece = global::ZennoRia.Piece;
    using PieceTypeEnum = global::ZennoRia.PieceTypeEnum;
    using esgWeldBevel = global::ZennoRia.esgWeldBevel;
    using esgWeldCap = global::ZennoRia.esgWeldCap;

    public class PieceTests
    {
        private static void AssertPoint(double x, double y, esgPoint p)
        {
            Assert.Equal(x, p.X, 3);
            Assert.Equal(y, p.Y, 3);
        }

        /// <summary>
        /// A plate is a reflective outline from the surface down to its thickness, with its weld
        /// centred on the index offset, reaching the back wall, under a cap and over a root bead.
        /// </summary>
        [Fact]
        public void PlateSideViewPlacesTheWeldOnTheIndexOffset()
        {
            Piece piece = new Piece();
            piece.Thickness = 20;
            piece.IndexOffset = 15;
            esgLayer layer = new esgLayer("");
            piece.RenderSideViewSimple(layer);

            esgCompositPolygon plate = (esgCompositPolygon)layer[0];
            Assert.True(plate.Reflective);
            Assert.Equal(0, plate.Points.Max(p => p.Y), 6);
            Assert.Equal(-20, plate.Points.Min(p => p.Y), 6);
            Assert.True(plate.Closed);

            esgWeldBevel bevel = layer.OfType<esgWeldBevel>().Single();
            Assert.Equal(15, (bevel.TopLeftPoint.X + bevel.TopRightPoint.X) / 2, 6);
            Assert.Equal(-20, bevel.BottomLeftPoint.Y, 6);
            Assert.Equal(0, piece.WeldGeometry.TopLeftPoint.X + piece.WeldGeometry.TopRightPoint.X, 6);
            Assert.Equal(2, layer.OfType<esgWeldCap>().Count());
        }

        /// <summary>
        /// A pipe wall lies between the OD and ID circles about IDODCenter, its top on the origin;
        /// its thickness is half their difference and the weld is bent onto both circles.
        /// </summary>
        [Fact]
        public void PipeSideViewLiesBetweenTheCircles()
        {
            Piece piece = new Piece();
            piece.PieceMode = PieceTypeEnum.IDOD;
            piece.OD = 300;
            piece.ID = 260;
            Assert.Equal(20, piece.Thickness, 6);
            AssertPoint(0, -150, piece.IDODCenter);
            esgLayer layer = new esgLayer("");
            piece.RenderSideViewSimple(layer);

            esgCompositPolygon wall = (esgCompositPolygon)layer[0];
            Assert.True(wall.Reflective);
            foreach (esgPoint p in wall.Points)
            {
                double r = p.Distance(piece.IDODCenter);
                Assert.True(Math.Abs(r - 150) < 1e-6 || Math.Abs(r - 130) < 1e-6, p.ToString());
            }
            esgWeldBevel bevel = layer.OfType<esgWeldBevel>().Single();
            Assert.Equal(150, bevel.TopLeftPoint.Distance(piece.IDODCenter), 6);
            Assert.Equal(130, bevel.Points[bevel.BottomLeftIndex].Distance(piece.IDODCenter), 6);
        }

        /// <summary>
        /// The regions stack up from the back wall: the root's walls at half its gap, each region
        /// above widening by the tangent of its angle, the upper fill reaching the surface. Each
        /// face is cut into zones of 3 mm at most, named from the bottom, leaning one way on the
        /// left and the other on the right.
        /// </summary>
        [Fact]
        public void RegionsBuildTheBevelAndItsZones()
        {
            esgAdvancedWeldBevel bevel = new esgAdvancedWeldBevel(18,
                new WeldBevelRegionUpperFill(30), new WeldBevelRegionFill(10, 5), new WeldBevelRegionRoot(2, 2));
            double fill = 1 + Math.Tan(10 * Math.PI / 180) * 5;
            double cap = fill + Math.Tan(30 * Math.PI / 180) * 11;
            double[,] expected = { { -cap, 0 }, { -fill, -11 }, { -1, -16 }, { -1, -18 }, { 1, -18 }, { 1, -16 }, { fill, -11 }, { cap, 0 }, { -cap, 0 } };
            Assert.Equal(expected.GetLength(0), bevel.Points.Count);
            for (int i = 0; i < bevel.Points.Count; i++)
                AssertPoint(expected[i, 0], expected[i, 1], bevel.Points[i]);

            Assert.Equal(new[] { "R1", "F1", "F2", "F3", "F4", "F5", "F6", "F7" }, bevel.LeftZones.Select(z => z.Name));
            Assert.Equal(new[] { 0f, 10f, 10f, 30f, 30f, 30f, 30f, 30f }, bevel.LeftZones.Select(z => (float)Math.Round(z.Angle, 3)));
            Assert.Equal(new[] { 0f, -10f, -10f, -30f, -30f, -30f, -30f, -30f }, bevel.RightZones.Select(z => (float)Math.Round(z.Angle, 3)));
            Assert.Equal(WeldZone.ZoneTypes.UpperFill, bevel.LeftZones.Last().Type);
            AssertPoint(-1, -17, bevel.LeftZones[0].Target);
            Assert.Equal(new[] { "VR1", "VF1", "VF2" }, bevel.VolumetricZones.Select(z => z.Name));
        }

        /// <summary>
        /// An auto-height J curve rises until it runs on at the angle of the region above, R (1 -
        /// sin a), after its landing; its zone is aimed at the middle of the curve.
        /// </summary>
        [Fact]
        public void JHotPassRisesToTheAngleAbove()
        {
            WeldBevelRegionHotPassJType j = new WeldBevelRegionHotPassJType(3, 1, 0, true);
            esgAdvancedWeldBevel bevel = new esgAdvancedWeldBevel(18, new WeldBevelRegionUpperFill(10), j, new WeldBevelRegionRoot(1.5f, 0));
            double rise = 3 * (1 - Math.Sin(10 * Math.PI / 180));
            Assert.Equal(rise, j.Height, 4);
            esgPoint top = bevel.Points[bevel.TopRightIndex - 1];
            AssertPoint(1 + 3 * Math.Cos(10 * Math.PI / 180), -16.5 + rise, top);
            WeldZone hotPass = bevel.RightZones.Single(z => z.Type == WeldZone.ZoneTypes.HotPass);
            Assert.Equal(PointTypes.Arc, bevel.Points[bevel.TopRightIndex - 2].PointType);
            AssertPoint(bevel.Points[bevel.TopRightIndex - 2].X, bevel.Points[bevel.TopRightIndex - 2].Y, hotPass.Target);
        }

        /// <summary>
        /// A workspace keeps the piece and every region of its weld.
        /// </summary>
        [Fact]
        public void PieceXmlRoundTrip()
        {
            Piece piece = new Piece();
            piece.PieceMode = PieceTypeEnum.IDOD;
            piece.OD = 400;
            piece.ID = 360;
            piece.IndexOffset = 12;
            piece.MaterialName = "Inconel";
            piece.VelocityShear = 3.02f;
            piece.ShowWeldAngles = true;
            esgAdvancedWeldBevel weld = new esgAdvancedWeldBevel(20, new WeldBevelRegionUpperFill(5),
                new WeldBevelRegionKFill(40, 4, 20, 3, true), new WeldBevelRegionOffsetFill(15, 35, 2, false),
                new WeldBevelRegionHotPassJType(2.5f, 0.5f, 1, false), new WeldBevelRegionRoot(1, 1.5f), new WeldBevelRegionRootFill(35, 2));
            weld.ShowZones = true;
            piece.WeldGeometry = weld;

            XmlDocument doc = new XmlDocument();
            doc.AppendChild(piece.BuildXMLNode(doc));
            Piece loaded = new Piece();
            loaded.ParseXMLNode(doc.DocumentElement);

            Assert.Equal(PieceTypeEnum.IDOD, loaded.PieceMode);
            Assert.Equal(400, loaded.OD);
            Assert.Equal(360, loaded.ID);
            Assert.Equal(12, loaded.IndexOffset);
            Assert.Equal("Inconel", loaded.MaterialName);
            Assert.Equal(3.02f, loaded.VelocityShear);
            Assert.True(loaded.ShowWeldAngles);
            esgAdvancedWeldBevel loadedWeld = Assert.IsType<esgAdvancedWeldBevel>(loaded.WeldGeometry);
            Assert.True(loadedWeld.ShowZones);
            Assert.Equal(weld.Regions.Select(r => r.GetType()), loadedWeld.Regions.Select(r => r.GetType()));
            Assert.Equal(weld.Points, loadedWeld.Points);
            Assert.Equal(weld.LeftZones.Select(z => z.Name), loadedWeld.LeftZones.Select(z => z.Name));
        }
    }
}
