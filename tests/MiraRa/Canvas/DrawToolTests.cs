/*
 * Drives the canvas drawing tools with simulated mouse input on a MouseSurface and checks what
 * ends up in the current redline layer. One test draws a two-click line with grid snap, either
 * plain or as a piece line; the other starts a polygon and changes tool partway through.
 */
using System.Collections.Generic;
using MiraRa;
using Xunit;

namespace Tests.MiraRa.Canvas
{
    [Collection("Canvas")]
    public class DrawToolTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LineDrawnWithTheMouseLandsInTheRedlineLayer(bool Piece)
        {
            using (MouseSurface surface = new MouseSurface())
            {
                List<string> changes = new List<string>();
                surface.RedlineChanged += (sender, Caption, GeometryChanged) => changes.Add(Caption);
                surface.SnapGrid = true;
                // With a grid of 5, the click at 10.8,20.4 snaps to 10,20 and the click at
                // 71.2,89.1 snaps to 70,90, which are the ends asserted below.
                surface.GridX = surface.GridY = 5;
                if (Piece) surface.DrawPieceLine(); else surface.DrawLine();

                surface.Click(10.8, 20.4);
                surface.Move(60, 40);
                surface.Click(71.2, 89.1);

                esgLine line = Assert.IsType<esgLine>(Assert.Single(surface.Redlines.CurrentLayer));
                Assert.Equal(new esgPoint(10, 20), line.Start);
                Assert.Equal(new esgPoint(70, 90), line.End);
                // Only the piece line is reflective, and drawing it leaves the surface's default
                // graphic properties non-reflective.
                Assert.Equal(Piece, line.Reflective);
                Assert.False(line.InEdit);
                Assert.Equal(esgTools.Arrow, surface.ActiveTool);
                Assert.Equal(new[] { "Add Line" }, changes);
                Assert.False(surface.DefaultGraphicProperties.Reflective);
            }
        }

        [Fact]
        public void ChangingToolBeforeTheEndLeavesNothingBehind()
        {
            using (MouseSurface surface = new MouseSurface())
            {
                surface.DrawPolygon();
                surface.Click(10, 10);
                surface.Move(50, 10);
                // Switching to the arrow after a single click must drop the unfinished polygon.
                surface.ActiveTool = esgTools.Arrow;
                Assert.Empty(surface.Redlines.CurrentLayer);
            }
        }
    }
}
