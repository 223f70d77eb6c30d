using System.ComponentModel;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A menu strip for the Plastic renderer: its top menus can show a button face at rest
    /// (ShowButtonAlways) or not light up under the mouse (SuppressHighlighting).
    /// </summary>
    public class PlasticMenuStrip : MenuStrip
    {
        private bool _showButtonAlways;
        private bool _suppressHighlighting;

        /// <summary>The first click on an inactive window also opens the menu under the mouse.</summary>
        [DefaultValue(false)]
        public bool ClickThrough { get; set; }

        /// <summary>The top menus show a button face at rest, not only under the mouse.</summary>
        [DefaultValue(false)]
        public bool ShowButtonAlways
        {
            get { return _showButtonAlways; }
            set { _showButtonAlways = value; Invalidate(); }
        }

        /// <summary>The top menus do not light up under the mouse.</summary>
        [DefaultValue(false)]
        public bool SuppressHighlighting
        {
            get { return _suppressHighlighting; }
            set { _suppressHighlighting = value; Invalidate(); }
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
