using global::MiraRa;
using Xunit;

namespace Tests.MiraRa.Surface
{
    public class CADSurfaceTests
    {
        [Fact]
        public void RotateClockwiseTurnsTheSelectionAboutItsCentre()
        {
            using (CADSurface cad = new CADSurface())
            {
                string caption = null;
                cad.RedlineChanged += (sender, Caption, GeometryChanged) => caption = Caption;
                esgLine line = new esgLine(0, 0, 10, 0);
                line.Selected = true;
                cad.Redlines.CurrentLayer.Add(line);

                cad.RotateSelected90Clockwise();

                Assert.Equal("Rotate Geometries Clockwise", caption);
                Assert.Equal(5, line.Start.X, 6);
                Assert.Equal(5, line.Start.Y, 6);
                Assert.Equal(5, line.End.X, 6);
                Assert.Equal(-5, line.End.Y, 6);
            }
        }
    }
}
