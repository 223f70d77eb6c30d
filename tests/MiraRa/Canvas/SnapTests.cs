/*
 * Checks the snapped point the surface hands its tool after a mouse move, for each snap and
 * constraint mode. Each test uses a new MouseSurface. The ortho and lock tests first click 20,20
 * with the line tool, so the constraint has a point to measure from.
 */
using MiraRa;
using Xunit;

namespace Tests.MiraRa.Canvas
{
    [Collection("Canvas")]
    public class SnapTests
    {
        [Fact]
        public void GridSnapRoundsToTheNearestGridPoint()
        {
            using (MouseSurface surface = new MouseSurface())
            {
                surface.GridX = 10;
                surface.GridY = 5;
                surface.SnapGrid = true;
                // Across, 33.5 is nearer 30 than 40; up, 26.9 is nearer 25 than 30.
                surface.Move(33.5, 26.9);
                Assert.Equal(30, surface.Snap.X, 6);
                Assert.Equal(25, surface.Snap.Y, 6);
            }
        }

        [Fact]
        public void PointSnapWinsOverTheGrid()
        {
            using (MouseSurface surface = new MouseSurface())
            {
                surface.SnapGrid = true;
                surface.SnapPoint = true;
                surface.SnapTolerance = 3;
                surface.Redlines.CurrentLayer.Add(new esgLine(41.3, 52.7, 90, 90));
                // The mouse is within 3 of the line's start, so point snap gives exactly 41.3,52.7
                // rather than a grid point.
                surface.Move(42, 52);
                Assert.Equal(41.3, surface.Snap.X, 6);
                Assert.Equal(52.7, surface.Snap.Y, 6);
            }
        }

        [Theory]
        [InlineData(60, 28, 60, 20)]  // within 15° of level: kept level with the last point
        [InlineData(28, 70, 20, 70)]  // within 15° of plumb: kept above it
        [InlineData(60, 50, 60, 50)]  // neither: left as it is
        public void OrthoSnapLevelsOrPlumbsFromTheLastPoint(double X, double Y, double SnapX, double SnapY)
        {
            using (MouseSurface surface = new MouseSurface())
            {
                surface.SnapGrid = true;
                surface.GridX = surface.GridY = 1;
                surface.SnapOrtho = true;
                surface.OrthoTolerance = 15;
                surface.DrawLine();
                surface.Click(20, 20);
                // From 20,20, the point 60,28 is about 11 degrees off level, 28,70 about 9 off
                // plumb, and 60,50 about 37 off level.
                surface.Move(X, Y);
                Assert.Equal(SnapX, surface.Snap.X, 6);
                Assert.Equal(SnapY, surface.Snap.Y, 6);
            }
        }

        [Fact]
        public void DistanceLockKeepsTheLockedDistanceInUserUnits()
        {
            using (MouseSurface surface = new MouseSurface())
            {
                surface.ScaleMode = ScaleUnits.Imperial;
                surface.ConstrainDistance = true;
                surface.ConstrainDistanceTo = 1; // inch
                surface.DrawLine();
                surface.Click(20, 20);
                // In imperial units the locked 1 is an inch of 25.4 mm, so the move along x stops
                // 25.4 from the first point.
                surface.Move(90, 20);
                Assert.Equal(20 + 25.4, surface.Snap.X, 6);
                Assert.Equal(20, surface.Snap.Y, 6);
            }
        }

        [Fact]
        public void AngleLockProjectsOntoTheLockedDirection()
        {
            using (MouseSurface surface = new MouseSurface())
            {
                surface.ConstrainAngle = true;
                surface.ConstrainAngleTo = 90;
                surface.DrawLine();
                surface.Click(20, 20);
                // A 90 degree lock keeps only the vertical part of the move from 20,20, so 30,60
                // projects to 20,60.
                surface.Move(30, 60);
                Assert.Equal(20, surface.Snap.X, 6);
                Assert.Equal(60, surface.Snap.Y, 1);
            }
        }
    }
}
