using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Services;
using ZennoRia.PA;
using ZennoRia.Properties;

namespace ZennoRia.Controls.DropDown
{
    /// <summary>
    /// The drop-down of a phased-array probe's add-beamset button: one button per beamset kind.
    /// A click raises AddBeamset with the new beamset as sender (piece and probe are set by the
    /// receiver). The zonal beamset needs its licence module.
    /// </summary>
    public class BeamsetPicker : UserControl
    {
        private const int BUTTON_HEIGHT = 52;

        public event EventHandler AddBeamset;

        public BeamsetPicker()
        {
            SuspendLayout();
            // Added in reverse, as Top docking stacks the last added at the top.
            AddButton("cmdZonal", "$2156 Zonal", "$2157 Beams solved for each zone of the weld (zonal discrimination).", Resources.beamZonal, cmdZonal_Click);
            AddButton("cmdReference", "$2154 Reference", "$2155 One beam with its reference dimensions on the piece and the weld.", Resources.beamReference, cmdReference_Click);
            AddButton("cmdSingle", "$2158 Single", "$2159 One focused beam from one aperture.", Resources.beamSingle, cmdSingle_Click);
            AddButton("cmdSpread", "$2152 Linear Spread", "$2153 An aperture stepped along the probe while the angle sweeps.", Resources.beamLinearSpread, cmdSpread_Click);
            AddButton("cmdLinear", "$2150 Linear", "$2151 An aperture stepped along the probe at one angle.", Resources.beamLinearSpread, cmdLinear_Click);
            AddButton("cmdSectorial", "$2160 Sectorial", "$2161 One aperture swept through a range of angles.", Resources.beamSectorial, cmdSectorial_Click);
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            Margin = new Padding(0);
            Name = "BeamsetPicker";
            Size = new Size(307, BUTTON_HEIGHT * 6 + 2);
            ResumeLayout(false);
            StaticLocalization.LocalizeControls(this);
        }

        private void AddButton(string Name, string Caption, string Description, Bitmap Image, EventHandler Click)
        {
            DescriptionButton button = new DescriptionButton();
            button.Name = Name;
            button.BackColor = Color.Transparent;
            button.Caption = Caption;
            button.Text = Caption;
            button.Description = StaticLocalization.GetLocalizedString(Description);
            button.CaptionPosition = DescriptionButton.CaptionPositions.Left;
            button.HilightStyle = DescriptionButton.DescriptionButtonHilightStyle.Custom;
            button.ShowBackground = false;
            button.Dock = DockStyle.Top;
            button.Font = new Font("Tahoma", 8.25F);
            button.ForeColor = Color.FromArgb(64, 64, 64);
            button.Image = Image;
            button.Size = new Size(307, BUTTON_HEIGHT);
            button.Click += Click;
            Controls.Add(button);
        }

        private void OnAddBeamset(PABeamset Beamset, string Kind)
        {
            Beamset.Label = Kind + " " + Program.intBeamsetNum++;
            if (AddBeamset != null) AddBeamset(Beamset, EventArgs.Empty);
        }

        private void cmdSectorial_Click(object sender, EventArgs e)
        {
            OnAddBeamset(new PABeamsetSectorial(Program.Piece, null), "S");
        }

        private void cmdLinear_Click(object sender, EventArgs e)
        {
            OnAddBeamset(new PABeamsetLinear(Program.Piece, null), "L");
        }

        private void cmdSpread_Click(object sender, EventArgs e)
        {
            OnAddBeamset(new PABeamsetSpread(Program.Piece, null), "LS");
        }

        private void cmdSingle_Click(object sender, EventArgs e)
        {
            OnAddBeamset(new PABeamsetSingle(Program.Piece, null), "B");
        }

        private void cmdReference_Click(object sender, EventArgs e)
        {
            OnAddBeamset(new PABeamsetReference(Program.Piece, null), "R");
        }

        private void cmdZonal_Click(object sender, EventArgs e)
        {
            // Without the zonal module the licence notice is shown and nothing is added.
            if (!Program.ModuleZONALValid()) return;
            OnAddBeamset(new PABeamsetZonal(Program.Piece, null), "Z");
        }
    }
}
