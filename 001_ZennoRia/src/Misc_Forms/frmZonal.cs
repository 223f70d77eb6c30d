using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
    /// <summary>
    /// The notice shown when a zonal beamset is asked for and the ZONAL module is not licensed
    /// (Program.ModuleZONALValid).
    /// </summary>
    public class frmZonal : Form
    {
        public frmZonal()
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
            lblMessage.Text = "$2302 Zonal beamsets are part of the ZennoRia ZONAL module, which is not licensed on this computer's HASP key. Contact your supplier to add the module.";

            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new Point(313, 96);
            cmdOK.Size = new Size(75, 23);

            Controls.Add(lblMessage);
            Controls.Add(cmdOK);
            AcceptButton = cmdOK;
            CancelButton = cmdOK;
            Text = "$2303 ZennoRia ZONAL";
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 131);
            Name = "frmZonal";
            ResumeLayout(false);
        }
    }
}
