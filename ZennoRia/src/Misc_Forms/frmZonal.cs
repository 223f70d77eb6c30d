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
            DialogLayout.SetupNotice(this, "$2303 ZennoRia ZONAL", "$2302 Zonal beamsets are part of the ZennoRia ZONAL module, which is not licensed on this computer's HASP key. Contact your supplier to add the module.");
            StaticLocalization.LocalizeControls(this);
        }
    }
}
