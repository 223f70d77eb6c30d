/*
 * Exports a one-line drawing to a temp file, then reads it back and checks two things: its pixel
 * size, and that its encoded format matches the one GetImageFormat picks from the extension.
 */
using System.Drawing;
using System.IO;
using MiraRa;
using Xunit;

namespace Tests.MiraRa.Canvas
{
    [Collection("Canvas")]
    public class PictureTests
    {
        [Theory]
        [InlineData("drawing.png", 400, 300, 400, 300)]
        [InlineData("drawing.jpg", 400, 0, 400, 200)]  // height follows the drawing's 2:1 shape
        public void ExportWritesAPictureOfTheAskedSizeAndFormat(string Name, int Width, int Height, int ExpectedWidth, int ExpectedHeight)
        {
            string file = Path.Combine(Path.GetTempPath(), "canvas-" + Name);
            using (MouseSurface surface = new MouseSurface())
            {
                surface.Redlines.CurrentLayer.Add(new esgLine(0, 0, 100, 50));
                // A height of 0 makes the height follow the drawing: the line spans 100 by 50, so
                // a width of 400 gives a height of 200.
                surface.ExportToFile(file, Width, Height, true);
            }
            using (Image image = Image.FromFile(file))
            {
                Assert.Equal(new Size(ExpectedWidth, ExpectedHeight), image.Size);
                Assert.Equal(RenderSurface.GetImageFormat(file).Guid, image.RawFormat.Guid);
            }
            File.Delete(file);
        }
    }
}
