namespace ixreLor
{
    /// <summary>
    /// Registers a serial number on this machine: the activation form with the serial number
    /// given and fixed, and no trial.
    /// </summary>
    public class frmRegister : frmActivate
    {
        public frmRegister(SoftLicense License)
            : base(License)
        {
            Text = "Register " + License.ProductName;
            txtSerialNumber.ReadOnly = true;
            cmdTrial.Visible = false;
            cmdActivate.Text = "Register";
            cmdActivate.Left = 252;
        }

        public string SerialNumber
        {
            get { return txtSerialNumber.Text; }
            set { txtSerialNumber.Text = value; }
        }
    }
}
