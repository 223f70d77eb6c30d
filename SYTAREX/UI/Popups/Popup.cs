using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// A drop-down window that hosts one control. It closes when the user clicks outside it;
    /// the hosted control's Parent is the popup, so the control can close it too.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        private ToolStripControlHost _host;

        /// <summary>Hosts Content at its own size.</summary>
        public Popup(Control Content)
        {
            Padding = Padding.Empty;
            _host = new ToolStripControlHost(Content);
            _host.Margin = Padding.Empty;
            _host.Padding = Padding.Empty;
            _host.AutoSize = false;
            _host.ControlAlign = ContentAlignment.TopLeft;
            _host.Size = Content.Size;
            Content.SizeChanged += new EventHandler(Content_SizeChanged);
            Items.Add(_host);
        }

        private void Content_SizeChanged(object sender, EventArgs e)
        {
            _host.Size = _host.Control.Size;
        }

        /// <summary>Return goes to the hosted control (a text box being edited) instead of closing the popup.</summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return) return false;
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>Shows the popup with its top left corner at a point on the screen (e.g. MousePosition).</summary>
        public new void Show(Control Control, Point ScreenLocation)
        {
            base.Show(Control, Control.PointToClient(ScreenLocation));
        }

        /// <summary>Shows the popup just above the control, left-aligned with it.</summary>
        public void ShowAbove(Control Control)
        {
            base.Show(Control, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>Shows the popup just below the control, left-aligned with it.</summary>
        public void ShowBelow(Control Control)
        {
            base.Show(Control, new Point(0, Control.Height), ToolStripDropDownDirection.BelowRight);
        }
    }
}
