using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
    /// <summary>
    /// The licence notice shown while no ZennoRia HASP key is attached: at start and at each of
    /// the main window's key checks that finds none.
    /// </summary>
    public class frmHASP : Form
    {
        public frmHASP()
        {
            InitializeComponent();
            StaticLocalization.LocalizeControls(this);
        }

        private void InitializeComponent()
        {
            Label lblMessage = new Label();
            Button cmdOK = new Button();
            SuspendLayout();

            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(376, 76);
            lblMessage.Text = "$2300 No ZennoRia HASP key was found. ZennoRia needs its HASP key attached to this computer: attach the key and start ZennoRia again.";

            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new Point(313, 96);
            cmdOK.Size = new Size(75, 23);

            Controls.Add(lblMessage);
            Controls.Add(cmdOK);
            AcceptButton = cmdOK;
            CancelButton = cmdOK;
            Text = "$2301 HASP Key";
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 131);
            Name = "frmHASP";
            ResumeLayout(false);
        }
    }
}
