/*
 * Shows a modal dialog that activates a SoftLicense on this machine. The constructor lays out
 * three captioned text boxes and three buttons, fills in the serial number and the read-only
 * machine code from the licence, and maps Enter and Escape to Activate and Cancel. Activate checks
 * the serial number first and then the key against it. Only when both checks pass does it record
 * the product key and serial in the registry cache and save the key. Subclasses reach the serial
 * box and Activate button through protected fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixreLor
{
    /// <summary>
    /// Asks for the serial number and the activation key given for this machine's code. OK when
    /// the key activates the serial number, Retry when the user starts a trial that the licence
    /// service grants. A key that fits is saved, and the serial number kept in the licence cache.
    /// </summary>
    public class frmActivate : Form
    {
        private readonly SoftLicense _license;
        protected readonly TextBox txtSerialNumber = new TextBox();
        private readonly TextBox txtMachineCode = new TextBox();
        private readonly TextBox txtActivationKey = new TextBox();
        protected readonly Button cmdActivate = new Button();
        public Button cmdTrial = new Button();
        private readonly Button cmdCancel = new Button();

        public frmActivate(SoftLicense License)
        {
            _license = License;
            Text = "Activate " + License.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);

            AddRow("Serial number", txtSerialNumber, 12);
            AddRow("Machine code", txtMachineCode, 44);
            AddRow("Activation key", txtActivationKey, 76);
            txtSerialNumber.Text = License.SerialNumber;
            txtMachineCode.Text = License.MachineUID;
            txtMachineCode.ReadOnly = true;

            AddButton(cmdActivate, "Activate", 168);
            AddButton(cmdTrial, "Trial", 252);
            AddButton(cmdCancel, "Cancel", 336);
            cmdActivate.Click += cmdActivate_Click;
            cmdTrial.Click += cmdTrial_Click;
            cmdCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = cmdActivate;
            CancelButton = cmdCancel;
        }

        private void AddRow(string Caption, TextBox Box, int Top)
        {
            Controls.Add(new Label { Text = Caption, Location = new Point(12, Top + 3), AutoSize = true });
            // Rows start 32 pixels apart (12, 44, 76), and each label sits 3 pixels lower so its
            // text lines up with the box.
            Box.SetBounds(120, Top, 288, 22);
            Controls.Add(Box);
        }

        private void AddButton(Button Button, string Caption, int Left)
        {
            Button.Text = Caption;
            Button.SetBounds(Left, 130, 75, 26);
            Controls.Add(Button);
        }

        private void cmdActivate_Click(object sender, EventArgs e)
        {
            if (!_license.IsValidSerialNumber(txtSerialNumber.Text))
            {
                MessageBox.Show(this, "The serial number is not one of " + _license.ProductName + ".", Text);
                return;
            }
            // The licence takes the typed serial before IsValidLicense runs, so the key is checked
            // against it, and the serial stays set even when the key is then rejected.
            _license.SerialNumber = txtSerialNumber.Text;
            // Trimming and upper-casing let padded or lowercase input match.
            string key = txtActivationKey.Text.Trim().ToUpper();
            if (!_license.IsValidLicense(key))
            {
                MessageBox.Show(this, "The activation key does not fit the serial number.", Text);
                return;
            }
            new LicenseStore().AddLicenseToCache(_license.ProductKey, _license.SerialNumber);
            _license.SaveProductKey(key);
            DialogResult = DialogResult.OK;
        }

        private void cmdTrial_Click(object sender, EventArgs e)
        {
            DateTime expiary;
            int daysRemaining;
            // Retry rather than OK tells the caller that a trial was granted. The expiry date and
            // days left are not used here.
            if (_license.FullTrialPeriodActive(out expiary, out daysRemaining))
            {
                DialogResult = DialogResult.Retry;
            }
            else
            {
                MessageBox.Show(this, "No trial period could be started.", Text);
            }
        }
    }
}
