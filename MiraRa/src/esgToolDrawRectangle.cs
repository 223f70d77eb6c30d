/*
 * Interactive tool that draws a rectangle from two opposite corner points. Init creates the
 * rectangle with the surface's default graphic properties, marks it in edit, and adds it to the
 * current redline layer. The first completed left click sets both corners to the same point. Mouse
 * moves then drag the end corner with a readout. The second click finalizes and selects it. Stop
 * removes it again unless _blnComplete is set.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa
{
    internal class esgToolDrawRectangle : esgTool
    {
        #region class variables
        /// <summary>
        /// Set only by a left-button press, so OnMouseUp counts a click only when it follows one.
        /// </summary>
        bool _blnMouseDown;
        /// <summary>
        /// Counts clicks: 1 while the end corner is dragged, 2 when finished; later clicks do
        /// nothing.
        /// </summary>
        int intPoints;
        esgRectangle theRectangle;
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
            theRectangle = new esgRectangle();
            theRectangle.Copy(Surface.DefaultGraphicProperties);
            theRectangle.InEdit = true;
            Surface.Redlines.CurrentLayer.Add(theRectangle);

            // set prompt
            Surface.RaisePrompt("Select the start point of the rectangle.");

        }
        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                // If drawing was not completed, the partial rectangle is removed and the reference
                // dropped.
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
                // The start corner stays fixed and only the end corner follows the cursor.
                theRectangle.End = e.Snap;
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
                theRectangle.Start = e.Snap;
                // Both corners start at the click point, giving a zero-size rectangle until the
                // mouse moves.
                theRectangle.End = e.Snap;
                Surface.RaisePrompt("Select the end point of the rectangle.");
            }
            else if (intPoints == 2)
            {
                // Finalize runs before the rectangle is marked selected and leaves edit mode.
                this.Finalize(Surface);
                theRectangle.Selected = true;
                theRectangle.InEdit = false;
                Surface.RaiseRedlineChanged("Add Rectangle");
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Returns the start corner only during the drag step, otherwise EmptyPoint.
        /// </summary>
        public override esgPoint  LastPoint()
        {
            if (intPoints == 1)
                return theRectangle.Start;
            else
                return esgPoint.EmptyPoint;
        }
        #endregion
    }


}
