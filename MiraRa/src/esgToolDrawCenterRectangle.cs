/*
 * Interactive tool that draws a rectangle defined by its center and a dragged handle point. Init
 * creates the rectangle with the surface's default graphic properties, marks it in edit, and adds
 * it to the current redline layer. The first completed left click sets the center. Mouse moves
 * then update the handle point and show a readout. The second click finalizes and selects it. Stop
 * removes the rectangle again unless _blnComplete is set.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiraRa
{
    internal class esgToolDrawCenterRectangle : esgTool
    {
        #region class variables
        /// <summary>
        /// Set only by a left-button press; OnMouseUp ignores releases that do not follow one.
        /// </summary>
        bool _blnMouseDown;
        /// <summary>
        /// Counts clicks: 1 means the center is placed and the size is being dragged, 2 means done.
        /// </summary>
        int intPoints;
        esgCenterRectangle theRectangle;
        #endregion


        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawRectangle.cur");
        }
        public override void Init(RenderSurface Surface)
        {
            // call the base class
            base.Init(Surface);

            // clear selection
            Surface.ClearSelection();

            // initialize variables
            intPoints = 0;
            _blnMouseDown = false;

            // create a new rectangle
            theRectangle = new esgCenterRectangle();
            // Copy is called before the rectangle is added, so it joins the layer already styled
            // with the defaults.
            theRectangle.Copy(Surface.DefaultGraphicProperties);
            theRectangle.InEdit = true;
            Surface.Redlines.CurrentLayer.Add(theRectangle);

            // set prompt
            Surface.RaisePrompt("Select the center point of the rectangle.");

        }
        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                // Unfinished rectangles are taken back off the layer when the tool stops early.
                Surface.Redlines.CurrentLayer.Remove(theRectangle);
                theRectangle = null;
            }
        }

        #region mouse events
        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
            // respond only to left button
            if (e.Button != MouseButtons.Left)
                return;

            _blnMouseDown = true;

        }
        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            if (intPoints == 1)
            {
                // The handle point, not a corner, follows the cursor, so the rectangle's size is
                // set relative to the fixed center.
                theRectangle.DrawHandlePoint = e.Snap;
                Surface.ToolTipText(theRectangle.Readout(Surface));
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
                // Only the center is set here; the handle point is set by the first mouse move.
                theRectangle.Center = e.Snap;
                Surface.RaisePrompt("Select the size of the rectangle.");
            }
            else if (intPoints == 2)
            {
                this.Finalize(Surface);
                theRectangle.Selected = true;
                theRectangle.InEdit = false;
                Surface.RaiseRedlineChanged("Add Rectangle");
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Returns the center only during the sizing step, otherwise EmptyPoint.
        /// </summary>
        public override esgPoint  LastPoint()
        {
            if (intPoints == 1)
                return theRectangle.Center;
            else
                return esgPoint.EmptyPoint;
        }
        #endregion
    }


}
