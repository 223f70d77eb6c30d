using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
    /// <summary>
    /// Lists how long each drawing of the main window took (RenderingTimes, in ms, oldest
    /// first), with their count and mean; the list is read again each time the form shows.
    /// Closing the form only hides it.
    /// </summary>
    public class frmRenderingTime : Form
    {
        /// <summary>The times listed, as the main window records them.</summary>
        public List<long> RenderingTimes = new List<long>();

        private ListBox lstTimes;
        private Label lblSummary;

        public frmRenderingTime()
        {
            InitializeComponent();
            StaticLocalization.LocalizeControls(this);
        }

        private void frmRenderingTime_Activated(object sender, EventArgs e)
        {
            lstTimes.BeginUpdate();
            lstTimes.Items.Clear();
            for (int i = 0; i < RenderingTimes.Count; i++)
            {
                lstTimes.Items.Add(string.Format("{0}: {1} ms", i + 1, RenderingTimes[i]));
            }
            lstTimes.EndUpdate();
            lblSummary.Text = string.Format("{0} renderings, mean {1:0.0} ms", RenderingTimes.Count, RenderingTimes.Count > 0 ? RenderingTimes.Average() : 0);
        }

        private void frmRenderingTime_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void InitializeComponent()
        {
            lstTimes = new ListBox();
            lblSummary = new Label();
            SuspendLayout();

            lstTimes.Dock = DockStyle.Fill;
            lstTimes.IntegralHeight = false;
            lblSummary.Dock = DockStyle.Bottom;
            lblSummary.Height = 20;
            lblSummary.TextAlign = ContentAlignment.MiddleLeft;

            Controls.Add(lstTimes);
            Controls.Add(lblSummary);
            Text = "$1611 Rendering Time";
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(240, 320);
            Name = "frmRenderingTime";
            Activated += frmRenderingTime_Activated;
            FormClosing += frmRenderingTime_FormClosing;
            ResumeLayout(false);
        }
    }
}
