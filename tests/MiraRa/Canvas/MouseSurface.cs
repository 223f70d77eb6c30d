using System.Drawing;
using System.Windows.Forms;
using MiraRa;

namespace Tests.MiraRa.Canvas
{
    /// <summary>
    /// A RenderSurface hosted in a shown Form, fed mouse events at world points the way Windows
    /// feeds them (view pixels, through the control's own handlers).
    /// </summary>
    internal class MouseSurface : RenderSurface
    {
        public readonly Form Host = new Form();

        public MouseSurface()
        {
            Host.ClientSize = new Size(400, 300);
            Dock = DockStyle.Fill;
            Host.Controls.Add(this);
            Host.Show();
            Extents = new esgRegion(new esgPoint(0, 0));
            Extents.UpdateExtents(new esgPoint(200, 150));
            FixAspectRatio();
        }

        private Point View(double X, double Y)
        {
            PointF p = TransWorldToView(new esgPoint(X, Y));
            return new Point((int)System.Math.Round(p.X), (int)System.Math.Round(p.Y));
        }

        public void Move(double X, double Y)
        {
            Point p = View(X, Y);
            OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
        }

        public void Click(double X, double Y)
        {
            Point p = View(X, Y);
            OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        /// <summary>The snapped point the last mouse event gave the tool.</summary>
        public esgPoint Snap
        {
            get { return _LastToolEventArgs.Snap; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && !Host.IsDisposed && !Host.Disposing) Host.Dispose();
        }
    }
}
