/*
 * Offers three buttons, one per probe kind. A click creates a new probe box of that kind and
 * passes it to AddProbe subscribers. It then closes the popup hosting this control and records an
 * undo snapshot named after the probe.
 */
using SYTAREX.UI.Services;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZennoRia.Controls.DropDown
{
    public partial class ProbePicker : UserControl
    {
        public ProbePicker()
        {
            InitializeComponent();
        }

        private void cmdPA_Click(object sender, EventArgs e)
        {
            PA.PAProbeUIBox probe = new PA.PAProbeUIBox();
            OnAddProbe(probe, null);
            ((this.Parent as SYTAREX.UI.Popups.Popup) as ToolStripDropDown).Close();
            // Subscribers have already run synchronously in OnAddProbe, so the snapshot is taken
            // after the new probe has been handed over.
            Program.UndoSnapshot("Add PA Probe");
        }

        private void cmdTOFD_Click(object sender, EventArgs e)
        {
            TOFDProbeUIBox probe = new TOFDProbeUIBox();
            OnAddProbe(probe, null);
            ((this.Parent as SYTAREX.UI.Popups.Popup) as ToolStripDropDown).Close();
            Program.UndoSnapshot("Add TOFD Probe");
        }

        private void cmdUT_Click(object sender, EventArgs e)
        {
            UTProbeUIBox probe = new UTProbeUIBox();
            OnAddProbe(probe, null);
            ((this.Parent as SYTAREX.UI.Popups.Popup) as ToolStripDropDown).Close();
            Program.UndoSnapshot("Add UT Probe");
        }

        private void ProbePicker_Load(object sender, EventArgs e)
        {
            // Localizes the controls once the control loads, after InitializeComponent has set the
            // designer captions and descriptions.
            StaticLocalization.LocalizeControls(this);
        }

        /// <summary>
        /// The new probe is passed as the event sender, not in the EventArgs, which every click
        /// sets to null, so subscribers read the probe from sender.
        /// </summary>
        private void OnAddProbe(object probe, EventArgs e)
        {
            // Copying to a local means an unsubscribe between the null check and the call cannot
            // leave a null delegate to invoke.
            EventHandler handler = this.AddProbeEvent;
            if (handler != null)
            {
                handler(probe, e);
            }
        }

        private EventHandler AddProbeEvent;
        public event EventHandler AddProbe
        {
            add
            {
                // Removing the last handler leaves the field null, which OnAddProbe checks before
                // raising.
                this.AddProbeEvent = (EventHandler)Delegate.Combine(this.AddProbeEvent, value);
            }
            remove
            {
                this.AddProbeEvent = (EventHandler)Delegate.Remove(this.AddProbeEvent, value);
            }
        }
    }
}
