/*
 * Interactive tool that places a two-point call out on the current redline layer. Init creates the
 * call out in edit mode and adds it to the layer at once, so it sits there while being drawn. A
 * left press followed by a release counts one point: the first fixes start and end, and the second
 * finalizes and selects it. Between the two clicks, mouse moves drag the end and show a readout.
 * Stop takes the call out off the layer unless _blnComplete is set.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Call out tool that draws a call out 
    /// </summary>
    internal class esgToolDrawCallOut : esgTool
    {
        #region class variables
        /// <summary>
        /// Set only by a left-button press, so OnMouseUp counts a click only when it follows such a
        /// press; a stray release is ignored.
        /// </summary>
        bool _blnMouseDown;
        /// <summary>
        /// Points placed so far: 0 before the first click, 1 while the end is dragged, 2 once
        /// finished; later clicks raise it past 2 and do nothing.
        /// </summary>
        int intPoints;
        esgCallOut theLine;
        #endregion

        //Cursors
        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawCallout.cur");
        }
        public override void Init(RenderSurface Surface)
        {
            // call the base class
            base.Init(Surface);

            Surface.ClearSelection();

            // initialize variables
            intPoints = 0;
            _blnMouseDown = false;

            // create a new line
            theLine = new esgCallOut();
            Surface.Redlines.CurrentLayer.Add(theLine);
            theLine.InEdit = true;
            // set prompt
            Surface.RaisePrompt("Select the start point of the call out.");

        }
        public override void Stop(RenderSurface Surface)
        {
            // _blnComplete is inherited; while it is false the half-drawn call out is removed so
            // no partial shape stays on the layer.
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }

        #region mouse events
        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            _blnMouseDown = true;
        }
        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            // Only after the start is placed does the end follow the cursor.
            if (intPoints == 1)
            {
                theLine.End = e.Snap;
                Surface.ToolTipText(theLine.Readout(Surface));
            }
        }
        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (!_blnMouseDown)
                return;
            _blnMouseDown = false;

            intPoints++;

            // add the points
            if (intPoints == 1)
            {
                theLine.Start = e.Snap;
                // End starts equal to Start, so the call out has zero length until the mouse
                // moves.
                theLine.End = e.Snap;
                Surface.RaisePrompt("Select the end point of the call out.");
            }
            else if (intPoints == 2)
            {
                this.Finalize(Surface);
                theLine.Selected = true;
                theLine.InEdit = false;
                Surface.RaiseRedlineChanged("Add Call Out");
            }
        }
        #endregion

        /// <summary>
        /// Gives the start point only while the end is being dragged, and EmptyPoint before the
        /// first click or after finishing.
        /// </summary>
        public override esgPoint  LastPoint()
        {
            if (intPoints == 1)
                return theLine.Start;
            else
                return esgPoint.EmptyPoint;
        }

    }
}
