/*
 * Shows a fixed modal dialog that confirms removing this machine's licence. Deactivate hands the
 * licence's software key, hashed as MD5 of its UTF-16 bytes, to RevokeLicense and closes with OK.
 * Cancel or Escape closes with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixreLor.DeActivate
{
    /// <summary>Confirms and carries out the removal of this machine's licence.</summary>
    public class frmDeactivate : Form
    {
        private readonly SoftLicense _license;

        public frmDeactivate(SoftLicense License)
        {
            _license = License;
            Text = "Deactivate " + License.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 110);
            Controls.Add(new Label
            {
                Text = "The licence of serial number " + License.SerialNumber + " is removed from this machine.",
                Location = new Point(12, 12),
                Size = new Size(356, 50)
            });
            Button cmdDeactivate = new Button { Text = "Deactivate", Location = new Point(208, 72), Size = new Size(75, 26) };
            // DialogResult on the button closes the dialog with Cancel without any click handler.
            Button cmdCancel = new Button { Text = "Cancel", Location = new Point(293, 72), Size = new Size(75, 26), DialogResult = DialogResult.Cancel };
            cmdDeactivate.Click += cmdDeactivate_Click;
            Controls.Add(cmdDeactivate);
            Controls.Add(cmdCancel);
            CancelButton = cmdCancel;
        }

        private void cmdDeactivate_Click(object sender, EventArgs e)
        {
            // RevokeLicense gets the hash of SoftwareKey, not the key itself, and OK is set only
            // once that call returns.
            _license.RevokeLicense(LicenseHelper.md5_ansi2unicode(_license.SoftwareKey));
            DialogResult = DialogResult.OK;
        }
    }
}
