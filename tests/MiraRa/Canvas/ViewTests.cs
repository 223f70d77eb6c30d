/*
 * Checks the surface's world-to-view transform and its fit zoom. A world point must survive the
 * round trip, map with Y pointing up, and scale lengths by ScaleFactor. After ZoomFit with a 10
 * pixel pad, both ends of a line must lie inside the padded view for each alignment.
 */
using System.Drawing;
using MiraRa;
using Xunit;

namespace Tests.MiraRa.Canvas
{
    [Collection("Canvas")]
    public class ViewTests
    {
        [Fact]
        public void WorldPointMapsToTheViewAndBackWithYUp()
        {
            using (MouseSurface surface = new MouseSurface())
            {
                esgPoint world = new esgPoint(37.5, 120.25);
                PointF view = surface.TransWorldToView(world);
                esgPoint back = surface.TransViewToWorld(view);
                Assert.Equal(world.X, back.X, 3);
                Assert.Equal(world.Y, back.Y, 3);
                // A higher world point is nearer the top of the view.
                Assert.True(surface.TransWorldToView(new esgPoint(37.5, 130)).Y < view.Y);
                Assert.Equal(surface.ScaleFactor * 10, surface.TransWorldToView(10.0), 3);
            }
        }

        [Theory]
        [InlineData(FitAlignment.Center)]
        [InlineData(FitAlignment.Top)]
        [InlineData(FitAlignment.Beam_Index)]
        public void ZoomFitPutsTheDrawingInsideThePaddedView(FitAlignment Alignment)
        {
            using (MouseSurface surface = new MouseSurface())
            {
                surface.Pad = 10;
                // The line spans 500 by 250, which is 2:1 against a view of about 4:3, so the
                // width is what limits the fit.
                surface.Redlines.CurrentLayer.Add(new esgLine(20, -5, 520, 245));
                surface.ZoomFit(Alignment, 0);

                PointF a = surface.TransWorldToView(new esgPoint(20, -5));
                PointF b = surface.TransWorldToView(new esgPoint(520, 245));
                foreach (PointF p in new[] { a, b })
                {
                    Assert.InRange(p.X, 9.9f, surface.Width - 9.9f);
                    Assert.InRange(p.Y, 9.9f, surface.Height - 9.9f);
                }
                // Beam_Index centres world x 0 in the view. The other alignments stretch the line
                // across the padded width, and Top puts its upper end 10 pixels below the top.
                if (Alignment == FitAlignment.Beam_Index)
                    Assert.Equal(surface.Width / 2f, surface.TransWorldToView(new esgPoint(0, 0)).X, 1);
                else // the drawing fills the padded width
                    Assert.Equal(surface.Width - 20f, b.X - a.X, 1);
                if (Alignment == FitAlignment.Top)
                    Assert.Equal(10f, b.Y, 1);
            }
        }
    }
}
