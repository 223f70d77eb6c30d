using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// A drop-down window that hosts one control. It closes when the user clicks outside it;
    /// the hosted control's Parent is the popup, so the control can close it too.
    /// The drop-down opens as a child of a borderless form of its own, owned by the form it opens from:
    /// under Mono a key typed into a text box whose top-level window is not a Form ends in an
    /// InvalidCastException (ToolStripMenuItem.ProcessCmdKey), and a top-level drop-down keeps the keyboard.
    /// </summary>
    public class Popup : ToolStripDropDown, IMessageFilter
    {
        private ToolStripControlHost _host;
        private Form _form;
        private Control _opener;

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
            PerformLayout(); // the content takes its place, and the size it is scaled to, before the first opening works out where it goes
            TopLevel = false;
            _form = new Form();
            _form.FormBorderStyle = FormBorderStyle.None;
            _form.ShowInTaskbar = false;
            _form.StartPosition = FormStartPosition.Manual;
            _form.Controls.Add(this);
            _form.Deactivate += new EventHandler(Form_Deactivate);
        }

        private void Content_SizeChanged(object sender, EventArgs e)
        {
            _host.Size = _host.Control.Size;
            if (_form != null) _form.ClientSize = Size;
        }

        /// <summary>A child window, not the drop-down's own top-level one.</summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style = 0x42000000; // WS_CHILD | WS_CLIPCHILDREN
                cp.ExStyle &= ~0x88; // not WS_EX_TOPMOST | WS_EX_TOOLWINDOW
                return cp;
            }
        }

        /// <summary>
        /// The drop-down has worked out its place on the screen (Location): the form opens there with it,
        /// and the drop-down's own top-level opening is cancelled.
        /// </summary>
        protected override void OnOpening(CancelEventArgs e)
        {
            base.OnOpening(e);
            if (e.Cancel) return;
            e.Cancel = true;
            Point screenLocation = Location;
            Location = Point.Empty;
            Visible = true;
            Control opener = _opener ?? (OwnerItem == null ? null : OwnerItem.Owner);
            if (opener != null && opener.FindForm() != _form) _form.Owner = opener.FindForm();
            _form.ClientSize = Size;
            _form.Location = screenLocation;
            _form.Show();
            _form.Activate();
            Application.AddMessageFilter(this);
        }

        /// <summary>A mouse press outside the popup, and outside any popup opened from it, closes it.</summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (m.Msg != 0x201 && m.Msg != 0x204 && m.Msg != 0x207 && m.Msg != 0xA1 && m.Msg != 0xA4) return false; // button down
            Control target = Control.FromHandle(m.HWnd);
            for (Form form = target == null ? null : target.FindForm(); form != null; form = form.Owner)
                if (form == _form) return false;
            Close(ToolStripDropDownCloseReason.AppClicked);
            return false;
        }

        /// <summary>Closes the popup once another window, other than a popup opened from it, becomes active.</summary>
        private void Form_Deactivate(object sender, EventArgs e)
        {
            _form.BeginInvoke(new MethodInvoker(delegate
            {
                for (Form active = Form.ActiveForm; active != null; active = active.Owner)
                    if (active == _form) return;
                Close(ToolStripDropDownCloseReason.AppFocusChange);
            }));
        }

        /// <summary>The form goes with the drop-down when it is closed or hidden.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible || _form == null || !_form.Visible) return;
            Application.RemoveMessageFilter(this);
            _form.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _form != null)
            {
                Application.RemoveMessageFilter(this);
                Form form = _form;
                _form = null;
                form.Controls.Remove(this);
                form.Dispose();
            }
            base.Dispose(disposing);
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
            _opener = Control;
            base.Show(Control, Control.PointToClient(ScreenLocation));
        }

        /// <summary>Shows the popup just above the control, left-aligned with it.</summary>
        public void ShowAbove(Control Control)
        {
            _opener = Control;
            base.Show(Control, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>Shows the popup just below the control, left-aligned with it.</summary>
        public void ShowBelow(Control Control)
        {
            _opener = Control;
            base.Show(Control, new Point(0, Control.Height), ToolStripDropDownDirection.BelowRight);
        }
    }
}
