/*
 * Places an angular dimension with three left clicks: the first fixes the vertex, the second the
 * first arm and the third the second arm. After the third click the dimension is finalized and
 * selected. Init adds it to the current redline layer so it is visible while being drawn. Mouse
 * moves drag its handles and update a readout tooltip, and Stop removes the dimension again if
 * drawing did not complete.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiraRa
{
    internal class esgToolDrawAngle : esgTool
    {
        /// <summary>
        /// Set by a left press and consumed by the next release, so a release with no preceding
        /// left press is ignored.
        /// </summary>
        private bool _blnMouseDown;
        /// <summary>
        /// Number of clicks completed so far; it decides what mouse moves and releases do.
        /// </summary>
        private int intPoints = 0;

        private esgAngle theDimension;

        public override Cursor ToolCursor()
        {
            return new Cursor(this.GetType(), "Cursors.curDrawAngle.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);
            Surface.ClearSelection();

            intPoints = 0;
            _blnMouseDown = false;
            theDimension = new esgAngle();
            // Takes the surface's default properties first, then overrides the pen, text scale and
            // fill for the dimension.
            theDimension.Copy(Surface.DefaultGraphicProperties);
            theDimension.LineStyle = new Pen(Color.Green);
            theDimension.TextScale = 0.75F;
            theDimension.FillStyle = new SolidBrush(Color.White);
            theDimension.InEdit = true;
            theDimension.Selected = false;
            Surface.Redlines.CurrentLayer.Add(theDimension);

            Surface.RaisePrompt("Select the start point of the angular dimension.");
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
                // Restores the layer to its state before Init when the tool is swapped
                // mid-drawing.
                Surface.Redlines.CurrentLayer.Remove(theDimension);
                theDimension = null;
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
                // After the vertex click both arms follow the cursor, so the angle stays zero
                // until the second click fixes handle 2.
                theDimension.MoveHandleTo(e.Snap, 2); //the tip
                theDimension.MoveHandleTo(e.Snap, 3); //2nd angle point
                Surface.ToolTipText(theDimension.Readout(Surface));
            }

            if (intPoints == 2)
            {
                theDimension.MoveHandleTo(e.Snap, 3);
                Surface.ToolTipText(theDimension.Readout(Surface));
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
                // Start, End and Center all begin at the first click; later moves pull handles 2
                // and 3 away from it.
                theDimension.Start = e.Snap;
                theDimension.End = e.Snap;
                theDimension.Center = e.Snap;
                Surface.RaisePrompt("Select the second angle of the angular dimension.");
            }
            else if (intPoints == 2)
            {
                Surface.RaisePrompt("Select the end angle of the angular dimension.");
            }
            else if (intPoints == 3)
            {
                Finalize(Surface);
                theDimension.Selected = true;
                theDimension.InEdit = false;
                Surface.RaiseRedlineChanged("Add Angle Dimension");
            }
        }
               
        /// <summary>
        /// Both intermediate stages report the vertex as the reference point; before the first
        /// click and after the third there is none.
        /// </summary>
        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
            {
                return theDimension.Center;
            }
            else if (intPoints == 2)
            {
                return theDimension.Center;
            }
            else
            {
                return esgPoint.EmptyPoint;
            }
        }
    }
}
