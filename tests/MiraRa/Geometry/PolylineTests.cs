/*
 * Tests for path geometry: lengths and positions along polylines, breaking and clipping,
 * intersection order, and hit testing on a render surface. They also check arcs built from three
 * points or bent by an arc point, line sides, and how groups and rectangles behave when moved or
 * flipped. Most cases use the same L-shaped polyline, so each expected number can be traced by
 * hand along its two 10-unit legs.
 */
using MiraRa;
using Xunit;

namespace Tests.MiraRa.Geometry
{
    public class PolylineTests
    {
        // An L: 10 along X, then 10 up.
        private static esgPolyline L()
        {
            return new esgPolyline(new esgPoint(0, 0), new esgPoint(10, 0), new esgPoint(10, 10));
        }

        [Fact]
        public void DistancesAlongThePath()
        {
            esgPolyline path = L();
            // The length is the sum of the legs, 10 + 10.
            Assert.Equal(20, path.Length, 6);

            // At 15, the first leg uses up 10 and the remaining 5 run up the second leg, which
            // gives (10,5).
            esgPoint p = path.PointAlongLine(15);
            Assert.Equal(10, p.X, 6);
            Assert.Equal(5, p.Y, 6);
            // A distance past the path's length of 20 gives an invalid point, not a clamped one.
            Assert.False(path.PointAlongLine(25).IsValid);

            double distance;
            Assert.True(path.DistanceAlongPath(ref p, out distance));
            Assert.Equal(15, distance, 6);
            // With the third argument true, the same point measures 5 instead of 15.
            Assert.True(path.DistanceAlongPath(ref p, out distance, true));
            Assert.Equal(5, distance, 6);
            esgPoint off = new esgPoint(3, 3);
            // (3,3) lies on neither leg, so the call fails.
            Assert.False(path.DistanceAlongPath(ref off, out distance));
        }

        [Fact]
        public void BreakAndClip()
        {
            esgPolyline first, second;
            // Both halves share the break point (10,5).
            L().BreakAtDistance(15, out first, out second);
            Assert.Equal(new[] { new esgPoint(0, 0), new esgPoint(10, 0), new esgPoint(10, 5) }, first.Points);
            Assert.Equal(new[] { new esgPoint(10, 5), new esgPoint(10, 10) }, second.Points);

            L().BreakAtDistance(30, out first, out second);
            // A break beyond the end leaves the whole path in the first half and null in the
            // second.
            Assert.Null(second);
            Assert.Equal(20, first.Length, 6);

            esgPolyline clipped = L().ClipToLength(12);
            Assert.Equal(12, clipped.Length, 6);
            // 12 is the first leg's 10 plus 2 up the second leg.
            Assert.Equal(new esgPoint(10, 2), clipped.LastPoint);
        }

        [Fact]
        public void IntersectFindsTheFirstCrossingInPathOrder()
        {
            esgLine across = new esgLine(5, 5, 15, 5);
            esgPoint hit;
            int segment;
            Assert.True(L().Intersect(ref across, out hit, out segment));
            // The horizontal line at y = 5 misses the first leg and crosses the second, which is
            // index 1, at (10,5).
            Assert.Equal(1, segment);
            Assert.Equal(10, hit.X, 6);
            Assert.Equal(5, hit.Y, 6);

            esgLine beside = new esgLine(20, 5, 30, 5);
            Assert.False(L().Intersect(ref beside, out hit, out segment));
            // When nothing is hit, the segment index is set to -1.
            Assert.Equal(-1, segment);
        }

        [Fact]
        public void AClickNearTheLineHitsIt()
        {
            using (RenderSurface surface = new RenderSurface { Width = 200, Height = 200 })
            {
                // The points are converted to view coordinates, so the offset of 2 below is in
                // view units and the hit test is done in that space.
                esgPoint near = (esgPoint)surface.TransWorldToView(new esgPoint(10, 5));
                esgPoint away = (esgPoint)surface.TransWorldToView(new esgPoint(5, -5));
                Assert.True(L().PointInInteractiveRegion(near.Offset(2, 0), surface));
                Assert.False(L().PointInInteractiveRegion(away, surface));
            }
        }

        [Fact]
        public void ArcPointBendsTheCompositePathThroughIt()
        {
            // A 10 wide arc rising 2 above its chord: radius 7.25 about (5, 4.75).
            esgCompositPolyline path = new esgCompositPolyline(10, 10);
            path.AddPoint(5, 12, PointTypes.Arc);
            path.AddPoint(0, 10);
            // The arc is symmetric about x = 5, so half the path's length lands on its top point
            // (5,12).
            esgPoint middle = path.PointAlongLine(path.Length / 2);
            Assert.Equal(5, middle.X, 6);
            Assert.Equal(12, middle.Y, 6);
        }

        [Fact]
        public void ArcsRunTheirOwnWay()
        {
            // Clockwise from (0, 10) through (2, 5) to (0, 0), across 0 degrees about its centre.
            esgArc3pt arc = new esgArc3pt(new esgPoint(0, 10), new esgPoint(0, 0), new esgPoint(2, 5));
            // Half the arc length reaches the third point, which lies on the far side of 0 degrees
            // from both ends.
            esgPoint middle = arc.PointAlongArc(arc.ArcLength / 2);
            Assert.Equal(2, middle.X, 6);
            Assert.Equal(5, middle.Y, 6);
            // Distance on an arc is expected to give back the arc length at which PointAlongArc
            // placed the point.
            Assert.Equal(arc.ArcLength * 3 / 4, arc.Distance(arc.PointAlongArc(arc.ArcLength * 3 / 4)), 3);

            // Counterclockwise, bulging below its chord.
            arc = new esgArc3pt(new esgPoint(0, 0), new esgPoint(10, 0), new esgPoint(5, -2));
            foreach (esgPoint p in arc.Polyline().Points)
                Assert.Equal(arc.Radius, arc.CenterCircle.Distance(p), 6);
        }

        [Fact]
        public void LineSidesAndTestsFollowItsPresentEnds()
        {
            esgLine line = new esgLine(0, 0, 10, 10);
            esgPoint above = new esgPoint(0, 10), below = new esgPoint(10, 0);
            // The line runs at 45 degrees, so (0,10) lies on the Angle + 90 side, which is Left.
            Assert.Equal(LineSides.Left, line.PointOnSide(above));
            Assert.Equal(LineSides.Right, line.PointOnSide(below));
            Assert.NotEqual(line.LeftSide(ref above), line.LeftSide(ref below));
            esgArc3pt arc = new esgArc3pt(new esgPoint(0, 0), new esgPoint(10, 0), 3.0);
            // (5,3) lies to the left of the chord from (0,0) to (10,0), so the arc is expected to
            // turn Clockwise.
            arc.MoveHandleTo(new esgPoint(5, 3), 2);
            Assert.Equal(ArcDirections.Clockwise, arc.ArcDirection);

            esgLine copy = (esgLine)new esgLine(0, 0, 5, 5).Clone();
            // The cloned line runs from (0,0) to (5,5); (0,10) is not on it.
            Assert.False(copy.OnLine(ref above));
            copy.Center = new esgPoint(5, 5);
            // Moving the centre from (2.5,2.5) to (5,5) shifts both ends by (2.5,2.5) and keeps
            // the length.
            Assert.Equal(new esgPoint(2.5, 2.5), copy.Start);
        }

        [Fact]
        public void GroupOfLevelLinesScalesByItsWidthAndKeepsItsBoundsOnAFlip()
        {
            esgGroup group = new esgGroup();
            group.Add(new esgLine(0, 0, 10, 0));
            group.Add(new esgLine(0, 0, 5, 0));
            group.MoveHandleTo(new esgPoint(20, 0), 5);
            // The group is 10 wide and the handle drags its right edge to 20, so every x doubles
            // and the 5-long line ends at 10.
            Assert.Equal(new esgPoint(20, 0), ((esgLine)group.Graphics[0]).End);
            group.FlipH(new esgPoint(30, 0));
            Assert.Equal(40, group.Start.X, 6);
            // Mirroring about x = 30 maps x to 60 - x, so 0..20 becomes 60..40. Start stays the
            // smaller value, 40.
            Assert.Equal(60, group.End.X, 6);
        }

        [Fact]
        public void RectangleCornersFollowAFlip()
        {
            esgRectangle box = new esgRectangle(new esgPoint(0, 5), new esgPoint(10, 0));
            box.FlipH(new esgPoint(20, 0));
            // Mirroring about x = 20 sends the left edge 0 to 40 and the right edge 10 to 30, and
            // the corners are reassigned so TopLeft keeps the smaller X.
            Assert.Equal(new esgPoint(30, 5), box.TopLeft);
            Assert.Equal(new esgPoint(40, 0), box.BottomRight);
            box.FlipV(new esgPoint(0, 0));
            // Mirroring about y = 0 sends y = 5 to -5, so the top corner now has y = 0, the larger
            // value.
            Assert.Equal(new esgPoint(30, 0), box.TopLeft);
            Assert.Equal(new esgPoint(40, -5), box.BottomRight);
            Assert.Equal(10, box.Width, 6);
            // The width and height stay positive after both flips.
            Assert.Equal(5, box.Height, 6);
        }
    }
}
