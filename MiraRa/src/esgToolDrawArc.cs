/*
 * Interactive tool that draws a three-point arc with left clicks: first the start point, then the
 * end point, then the height. The arc is added to the current redline layer in edit mode when the
 * tool starts. Mouse moves reshape it according to how many points are fixed, and the third click
 * finalizes it and raises a redline change. If the tool stops before completion, the unfinished
 * arc is removed from the layer.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiraRa
{
    class esgToolDrawArc : esgTool
    {
        /// <summary>
        /// Counts the left clicks so far: 0 while picking the start, 1 while picking the end, 2
        /// while setting the height, and 3 when the arc is done.
        /// </summary>
        internal int intPoint = 0;
        internal esgArc3pt theArc;

        public override System.Windows.Forms.Cursor ToolCursor()
        {
            return new System.Windows.Forms.Cursor(GetType(), "Cursors.curDrawArc.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);

            Surface.ClearSelection();
            intPoint = 0;
            theArc = new esgArc3pt();
            theArc.Copy(Surface.DefaultGraphicProperties);
            theArc.InEdit = true;

            Surface.Redlines.CurrentLayer.Add(theArc);

            this.UpdatePrompt(Surface);
        }

        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theArc);
                theArc = null;
            }
        }

        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            if (intPoint == 0)
            {
                theArc.Start = e.Snap;
                theArc.End = e.Snap;
                theArc.Height = 0;
            }

            if (intPoint == 1)
            {
                theArc.End = e.Snap;
                // While the end follows the cursor, the height is a quarter of the chord, so the
                // preview is already curved. For example, a chord of 8 gives a height of 2.
                theArc.Height = esgMath.Distance(theArc.Start, theArc.End) / 4;
            }

            if (intPoint == 2)
            {
                // Dragging handle 2 to the cursor sets the height interactively.
                theArc.MoveHandleTo(e.Snap, 2);
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            intPoint++;

            if (intPoint == 3)
            {
                EndDraw(Surface);
                theArc.InEdit = false;
                theArc.Selected = true;
            }
            else
                UpdatePrompt(Surface);
        }

        private void UpdatePrompt(RenderSurface Surface)
        {
            if (intPoint == 0)
                Surface.RaisePrompt("Select the start point of the arc.");
            if (intPoint == 1)
                Surface.RaisePrompt("Select the end point of the arc.");
            if (intPoint == 2)
                Surface.RaisePrompt("Select the height of the arc.");
        }

        private void EndDraw(RenderSurface Surface)
        {
            if (intPoint < 3)
            {
                this.Stop(Surface);
                base.Finalize(Surface);
            }
            else
            {
                base.Finalize(Surface);
                theArc.Selected = true;
                Surface.RaiseRedlineChanged("Add Arc");
            }
        }

        public override esgPoint LastPoint()
        {
            // Returns the start only while the end is pending; otherwise it returns the empty
            // point.
            if (intPoint == 1)
                return theArc.Start;

            return esgPoint.EmptyPoint;
        }
    }
}
