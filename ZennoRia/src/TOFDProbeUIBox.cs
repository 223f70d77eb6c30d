using System.Drawing;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using ZennoRia.PA;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia
{
    /// <summary>
    /// The box of a TOFD pair: the transmitter is placed and configured like a conventional probe,
    /// the receiver mirrors it about the weld centreline, and the probe centre separation (PCS)
    /// of the two beams is shown.
    /// </summary>
    public class TOFDProbeUIBox : UTProbeUIBox
    {
        private ValueLabel valPCS;

        public TOFDProbeUIBox() : base(new TOFDProbe())
        {
            valPCS = new ValueLabel();
            valPCS.Name = "valPCS";
            valPCS.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$2222 PCS");
            valPCS.Font = new Font("Tahoma", 8.25F);
            valPCS.EditBox = false;
            valPCS.ShowButtons = false;
            valPCS.Style = SpinLabel.Styles.Flat;
            valPCS.Format = "0.0";
            valPCS.Max = 1E+09F;
            valPCS.UnitMode = UnitModes.Length;
            valPCS.UnitLabel = "mm";
            valPCS.SpinWidth = 40;
            valPCS.UnitWidth = 24;
            valPCS.Location = new Point(200, 32);
            valPCS.Size = new Size(102, 15);
            Controls.Add(valPCS);
            valPCS.BringToFront();
            FillGradientStart = Color.FromArgb(246, 226, 206);
            FillGradientEnd = Color.FromArgb(240, 214, 190);
            valPCS.BackColor = valRefractedAngle.BackColor = FillGradientEnd;
            UpdateReadouts();
        }

        /// <summary>The transmitter of the pair; the receiver is Probe.Receiver.</summary>
        public new TOFDProbe Probe
        {
            get { return (TOFDProbe)base.Probe; }
        }

        protected override void UpdateReadouts()
        {
            base.UpdateReadouts();
            if (valPCS != null) valPCS.Value = Probe.PCS;
        }
    }
}
