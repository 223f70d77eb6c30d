/*
 * Declares a drop-down container that adds nothing to the inherited ToolStripDropDown behaviour.
 */
using System.Windows.Forms;

namespace ZennoRia.Controls.DropDown
{
    public class ProbePickerDropDown : ToolStripDropDown
    {
        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        public ProbePickerDropDown()
        {
        }

        #endregion

    }
}
