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
        /// <summary>
        /// The caller reads these boxes after the dialog closes.
        /// </summary>
        public CheckBox ExportPiece;
        public CheckBox ExportProbes;
        public CheckBox SwapXY;
        public CheckBox SimplifiedGeometry;

        public frmExportDXF()
        {
            InitializeComponent();
            // Localizing runs after InitializeComponent, so the boxes and buttons it changes
            // already exist.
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

            Button cmdOK = DialogLayout.AddButton(this, "OK", 112, 116, DialogResult.OK);
            Button cmdCancel = DialogLayout.AddButton(this, "$2308 Cancel", 193, 116, DialogResult.Cancel);
            DialogLayout.SetupDialog(this, "$2309 Export DXF", 280, 151, cmdOK, cmdCancel);
            ResumeLayout(false);
        }
    }
}
