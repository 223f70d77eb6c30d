using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia
{
    /// <summary>
    /// A panel filled top to bottom from ColorFrom to ColorTo (a plain Dock), with its background
    /// image, if any, stretched over the fill. It holds the beamset buttons of a probe box.
    /// </summary>
    public class GradientPanel : SYTAREX.UI.Plastic.Dock
    {
        public GradientPanel()
        {
            ColorFrom = Color.White;
            Plastic = false;
            ShowSeperator = false;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (BackgroundImage != null) e.Graphics.DrawImage(BackgroundImage, ClientRectangle);
        }
    }
}
