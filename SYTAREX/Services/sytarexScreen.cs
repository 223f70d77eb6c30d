using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    /// <summary>Keeps forms on the screens that are attached now.</summary>
    public static class sytarexScreen
    {
        /// <summary>The first screen that is not the primary one; the primary screen when there is only one.</summary>
        public static Screen SecondaryScreen
        {
            get
            {
                foreach (Screen screen in Screen.AllScreens)
                {
                    if (!screen.Primary) return screen;
                }
                return Screen.PrimaryScreen;
            }
        }

        /// <summary>
        /// Moves a form that lies on no screen's working area (say, one placed on a screen that has
        /// since gone) onto the primary screen, shrunk to fit it.
        /// </summary>
        public static void VerifyScreenBounds(Form Form)
        {
            if (Form.WindowState != FormWindowState.Normal) return;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(Form.Bounds)) return;
            }
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Form.Bounds = new Rectangle(area.Location, new Size(System.Math.Min(Form.Width, area.Width), System.Math.Min(Form.Height, area.Height)));
        }
    }
}
