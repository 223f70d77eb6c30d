using System.ComponentModel;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>A status strip drawn by the Plastic renderer in the look OfficeRendererStyle picks.</summary>
    public class PlasticStatusStrip : StatusStrip
    {
        private OfficeRendererStyles _officeRendererStyle = OfficeRendererStyles.Default;

        /// <summary>The look: Default follows ToolStripManager.Renderer, the others a Plastic renderer of their own.</summary>
        [DefaultValue(OfficeRendererStyles.Default)]
        public OfficeRendererStyles OfficeRendererStyle
        {
            get { return _officeRendererStyle; }
            set { _officeRendererStyle = value; PlasticToolStripRenderer.ApplyStyle(this, value); }
        }

        /// <summary>Switches the strip's font to the installed font with the widest Unicode coverage.</summary>
        public void SetBestUnicodeFont()
        {
            Font = PlasticToolStripRenderer.BestUnicodeFont(Font);
        }
    }
}
