using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixreLor
{
    /// <summary>
    /// Registers a serial number on this machine: shows it with the machine code and takes the
    /// activation key that the vendor gives for the two.
    /// </summary>
    public class frmRegister : Form
    {
        private readonly SoftLicense _license;
        private readonly TextBox txtSerialNumber = new TextBox();
        private readonly TextBox txtMachineCode = new TextBox();
        private readonly TextBox txtActivationKey = new TextBox();
        private readonly Button cmdRegister = new Button();
        private readonly Button cmdCancel = new Button();

        public frmRegister(SoftLicense License)
        {
            _license = License;
            Text = "Register " + License.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);
            int top = 12;
            foreach (var row in new[] { Tuple.Create("Serial number", txtSerialNumber), Tuple.Create("Machine code", txtMachineCode), Tuple.Create("Activation key", txtActivationKey) })
            {
                Controls.Add(new Label { Text = row.Item1, Location = new Point(12, top + 3), AutoSize = true });
                row.Item2.SetBounds(120, top, 288, 22);
                Controls.Add(row.Item2);
                top += 32;
            }
            txtSerialNumber.ReadOnly = true;
            txtMachineCode.ReadOnly = true;
            txtMachineCode.Text = License.MachineUID;
            cmdRegister.Text = "Register";
            cmdRegister.SetBounds(252, 130, 75, 26);
            cmdRegister.Click += cmdRegister_Click;
            cmdCancel.Text = "Cancel";
            cmdCancel.SetBounds(336, 130, 75, 26);
            cmdCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(cmdRegister);
            Controls.Add(cmdCancel);
            AcceptButton = cmdRegister;
            CancelButton = cmdCancel;
        }

        public string SerialNumber
        {
            get { return txtSerialNumber.Text; }
            set { txtSerialNumber.Text = value; }
        }

        private void cmdRegister_Click(object sender, EventArgs e)
        {
            if (!_license.IsValidSerialNumber(SerialNumber))
            {
                MessageBox.Show(this, "The serial number is not one of " + _license.ProductName + ".", Text);
                return;
            }
            _license.SerialNumber = SerialNumber;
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
    }
}
