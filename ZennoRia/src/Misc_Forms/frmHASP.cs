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
            DialogLayout.SetupNotice(this, "$2301 HASP Key", "$2300 No ZennoRia HASP key was found. ZennoRia needs its HASP key attached to this computer: attach the key and start ZennoRia again.");
            StaticLocalization.LocalizeControls(this);
        }
    }
}
