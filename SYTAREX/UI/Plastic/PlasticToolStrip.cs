using System.ComponentModel;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A tool strip drawn by the Plastic renderer in the look OfficeRendererStyle picks, whose
    /// buttons can show their face at rest (ShowButtonAlways, ShowDropButtonAlways) or not light
    /// up under the mouse (SuppressHighlighting).
    /// </summary>
    public class PlasticToolStrip : ToolStrip
    {
        private OfficeRendererStyles _officeRendererStyle = OfficeRendererStyles.Default;
        private bool _showButtonAlways;
        private bool _showDropButtonAlways;
        private bool _suppressHighlighting;

        /// <summary>The first click on an inactive window also clicks the item under the mouse.</summary>
        [DefaultValue(false)]
        public bool ClickThrough { get; set; }

        /// <summary>Buttons show their face at rest, not only under the mouse.</summary>
        [DefaultValue(false)]
        public bool ShowButtonAlways
        {
            get { return _showButtonAlways; }
            set { _showButtonAlways = value; Invalidate(); }
        }

        /// <summary>Drop-down and split buttons show their face at rest, not only under the mouse.</summary>
        [DefaultValue(false)]
        public bool ShowDropButtonAlways
        {
            get { return _showDropButtonAlways; }
            set { _showDropButtonAlways = value; Invalidate(); }
        }

        /// <summary>Items do not light up under the mouse (pressed and checked items still show).</summary>
        [DefaultValue(false)]
        public bool SuppressHighlighting
        {
            get { return _suppressHighlighting; }
            set { _suppressHighlighting = value; Invalidate(); }
        }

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

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (ClickThrough) PlasticToolStripRenderer.ClickThrough(ref m);
        }
    }
}
