using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Mouse event data passed to drawing tools
    /// </summary>
    class ToolEventArgs
    {
        public MouseButtons Button;
        public int Clicks;
        public int Delta;
        /// <summary>
        /// Snap is the snapped world position, and World is the raw world position under the mouse.
        /// </summary>
        public esgPoint Snap;
        public esgPoint World;
        /// <summary>
        /// X and Y are the mouse position in screen pixels.
        /// </summary>
        public int X;
        public int Y;

        /// <summary>
        /// Constructor with mandatory parameters
        /// </summary>
        /// <param name="World">Mouse position in world coordinates</param>
        /// <param name="Snap">Snapped position in world coordinates</param>
        public ToolEventArgs(MouseButtons button, int clicks, int x, int y, int delta, esgPoint World, esgPoint Snap)
        {
            Button = button;
            Clicks = clicks;
            X = x;
            Y = y;
            Delta = delta;
            this.World = World;
            this.Snap = Snap;
        }
    }
}
