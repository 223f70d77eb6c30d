using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
    /// <summary>
    /// What a DXF export holds: the piece (with the redlines), the probes, whether X and Y are
    /// swapped, and whether curves are written as simple lines and arcs.
    /// </summary>
    public class frmExportDXF : Form
    {
        public CheckBox ExportPiece;
        public CheckBox ExportProbes;
        public CheckBox SwapXY;
        public CheckBox SimplifiedGeometry;

        public frmExportDXF()
        {
            InitializeComponent();
            StaticLocalization.LocalizeControls(this);
        }

        private CheckBox NewCheckBox(string Text, int Top, bool Checked)
        {
            CheckBox box = new CheckBox();
            box.Text = Text;
            box.Checked = Checked;
            box.Location = new Point(12, Top);
            box.Size = new Size(256, 20);
            Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ExportPiece = NewCheckBox("$2304 Piece and redlines", 12, true);
            ExportProbes = NewCheckBox("$2305 Probes and beams", 36, true);
            SwapXY = NewCheckBox("$2306 Swap X and Y", 60, false);
            SimplifiedGeometry = NewCheckBox("$2307 Simplified geometry (lines and arcs)", 84, false);

            Button cmdOK = new Button();
            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new Point(112, 116);
            cmdOK.Size = new Size(75, 23);
            Button cmdCancel = new Button();
            cmdCancel.Text = "$2308 Cancel";
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(193, 116);
            cmdCancel.Size = new Size(75, 23);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            Text = "$2309 Export DXF";
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(280, 151);
            Name = "frmExportDXF";
            ResumeLayout(false);
        }
    }
}
