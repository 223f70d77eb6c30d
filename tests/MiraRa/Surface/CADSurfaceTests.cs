/*
 * Checks two CAD surface edits on a selected geometry. The first turns a line a quarter turn
 * clockwise about the selection's centre and raises RedlineChanged with a caption. The second
 * closes a selected polyline into a polygon by clicking the private menu item.
 */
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

                // The line from 0,0 to 10,0 has its centre at 5,0, so a quarter turn clockwise
                // gives 5,5 to 5,-5.
                cad.RotateSelected90Clockwise();

                Assert.Equal("Rotate Geometries Clockwise", caption);
                Assert.Equal(5, line.Start.X, 6);
                Assert.Equal(5, line.Start.Y, 6);
                Assert.Equal(5, line.End.X, 6);
                Assert.Equal(-5, line.End.Y, 6);
            }
        }

        [Fact]
        public void ClosePolylineTurnsTheSelectedPolylineIntoAPolygon()
        {
            using (CADSurface cad = new CADSurface())
            {
                cad.Redlines.Add(new esgLayer("Drawing"));
                cad.Redlines.Add(new esgLayer("Notes"));
                esgPolyline path = new esgPolyline(new esgPoint(0, 0), new esgPoint(10, 0), new esgPoint(10, 10));
                path.Selected = true;
                cad.Redlines.CurrentLayer.Add(path);

                ((System.Windows.Forms.ToolStripMenuItem)typeof(CADSurface).GetField("cmdRedlineClosePolyline",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cad)).PerformClick();

                // The polyline is replaced within its layer, not joined by a polygon beside it.
                Assert.IsType<esgPolygon>(Assert.Single(cad.Redlines.CurrentLayer));
            }
        }
    }
}
