/*
 * Draws a circle with two left clicks: the first sets the center, and the second accepts the
 * radius. Init adds the circle to the current redline layer. Between the clicks the circle grows
 * with the mouse while a tooltip shows its readout, and Stop removes it if drawing was not
 * completed.
 */
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiraRa
{
    internal class esgToolDrawCircle : esgTool
    {
        /// <summary>
        /// Set on a left press and cleared by the next release, so only a release that follows a
        /// left press counts as a click.
        /// </summary>
        private bool _blnMouseDown;
        private int intPoints = 0;

        private esgCircle theCircle;

        public override Cursor ToolCursor()
        {
            return new Cursor(this.GetType(), "Cursors.curDrawCircle.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);
            Surface.ClearSelection();

            intPoints = 0;
            _blnMouseDown = false;
            theCircle = new esgCircle();
            theCircle.Copy(Surface.DefaultGraphicProperties);
            Surface.Redlines.CurrentLayer.Add(theCircle);
            theCircle.InEdit = true;
            Surface.RaisePrompt("Select the center point of the circle.");
        }

        /// <summary>
        /// Runs when tool is swapped by user.  Could add item to a layer, region, list etc.
        /// </summary>
        /// <param name="Surface"></param>
        public override void Stop(RenderSurface Surface)
        {
            //May or may not have been added to surface yet.
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theCircle);
                theCircle = null;
            }
        }

        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            _blnMouseDown = true;

        }

        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            if (intPoints == 1)
            {
                // The radius follows the snapped cursor only once the center is set; before the
                // first click, moves do nothing.
                theCircle.Radius = (float)theCircle.Center.Distance(e.Snap);
                Surface.ToolTipText(theCircle.Readout(Surface));
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (!_blnMouseDown)
                return;

            _blnMouseDown = false;

            intPoints++;

            if (intPoints == 1)
            {
                theCircle.Center = e.Snap;
                // The radius starts at zero until the next mouse move sets it.
                theCircle.Radius = 0;
                Surface.RaisePrompt("Select radius of the circle.");
            }
            else if (intPoints == 2)
            {
                // The second release keeps the radius from the last move; it does not recompute
                // the radius from this click's position.
                Finalize(Surface);
                theCircle.Selected = true;
                theCircle.InEdit = false;
                Surface.RaiseRedlineChanged("Add Circle");
            }
        }

        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
            {
                // Reports the center only while the radius is being chosen.
                return theCircle.Center;
            }
            else
            {
                return esgPoint.EmptyPoint;
            }
        }
    }
}
