/*
 * Traces one beam through two stacked refracting blocks and checks the bend against Snell's law.
 * Block builds a closed rectangle 200 wide between the two given heights, with a longitudinal
 * velocity twice the given shear velocity.
 */
using System;
using MiraRa;
using Xunit;

namespace Tests.MiraRa.Geometry
{
    public class RayTraceTests
    {
        private static esgPolygon Block(double Top, double Bottom, float VelocityShear)
        {
            esgPolygon block = new esgPolygon(new esgPoint(-100, Top), new esgPoint(100, Top), new esgPoint(100, Bottom), new esgPoint(-100, Bottom), new esgPoint(-100, Top));
            block.Refractive = true;
            block.VelocityShear = VelocityShear;
            block.VelocityLong = 2 * VelocityShear;
            return block;
        }

        [Fact]
        public void BeamBendsAtARefractingInterfaceBySnellsLaw()
        {
            // A wedge (shear velocity 2) on a piece (3) meeting at y = 0; the beam leaves
            // (0, 10) 30 degrees off the normal.
            esgLayer scene = new esgLayer(Block(20, 0, 2f), Block(0, -50, 3f));
            BeamTree tree = new esgRayTrace().ProjectRay(new esgPoint(0, 10), 300, 5, scene);

            BeamNode entry = tree.RootNode.RefractCompressNode;
            Assert.Equal(0, entry.EndPoint.Y, 6);
            // Starting at (0, 10) and 30 degrees off the normal, the beam meets y = 0 at x = 10
            // tan 30, about 5.77.
            Assert.Equal(10 * Math.Tan(Math.PI / 6), entry.EndPoint.X, 6);

            BeamNode refracted = entry.RefractCompressNode;
            Assert.Equal(-50, refracted.EndPoint.Y, 6);
            // The angle is measured from the downward vertical, which is the interface's normal.
            double angle = Math.Atan2(refracted.EndPoint.X - entry.EndPoint.X, entry.EndPoint.Y - refracted.EndPoint.Y);
            // sin(out) = sin(30) * 3 / 2 = 0.75
            Assert.Equal(0.75, Math.Sin(angle), 4);
        }
    }
}
