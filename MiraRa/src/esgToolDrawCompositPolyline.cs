/*
 * Interactive tool that draws a polyline with left clicks. It ends on a double click, on Escape,
 * or on Backspace when too few points remain. After the first click, the point list keeps a
 * trailing rubber-band point that follows the cursor. Each click adds a new trailing copy, so the
 * clicked position stays fixed. Ending the draw drops that trailing point and keeps the line only
 * if two or more points remain.
 */
using MiraRa.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MiraRa
{
    class esgToolDrawCompositPolyline : esgTool
    {
        internal esgCompositPolyline theLine;

        public override System.Windows.Forms.Cursor ToolCursor()
        {
            return new System.Windows.Forms.Cursor(this.GetType(), "Cursors.curDrawPolyline.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);

            Surface.ClearSelection();
            theLine = new esgCompositPolyline();
            theLine.Copy(Surface.DefaultGraphicProperties);
            theLine.InEdit = true;

            //Add the Polyline to the Layer. 
            Surface.Redlines.CurrentLayer.Add(theLine);

            Surface.RaisePrompt("Select the first point of the polyline.");
        }

        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }

        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            // Only the trailing point moves. The tooltip shows the segment count, the last
            // segment's length rounded to one decimal in millimetres, and its angle.
            if (theLine.Points.Count > 1)
            {
                theLine.Points[theLine.Points.Count - 1] = e.Snap;

                Surface.ToolTipText(String.Format("{0}:   {1}mm   {2:0.0}°", theLine.NumSegments, Math.Round(theLine.LastSegment().Length,1), Math.Round(theLine.LastSegment().Angle, 1)));
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // The first click adds the point twice. For example, clicking A gives [A, A], a move
            // gives [A, cursor], and clicking B gives [A, B, B].
            if (theLine.Points.Count == 0) theLine.Points.Add(e.Snap);
            Surface.RaisePrompt("Select the next point of the polyline. Double click to end.");
            theLine.Points.Add(e.Snap);
        }

        public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
        {
            Keys ke = e.KeyCode;

            if (ke == Keys.Back)
            {
                // Backspace drops the trailing point, and the next move puts it over the last
                // clicked vertex: [A, B, cursor] becomes [A, B] and then [A, cursor]. With fewer
                // than three points, Backspace ends the draw as Escape does.
                if (theLine.Points.Count < 3)
                    ke = Keys.Escape;
                else
                    theLine.Points.RemoveAt(theLine.Points.Count - 1);
            }

            if (ke == Keys.Escape)
            {
                EndDraw(Surface);
            }
        }

        public override void OnDoubleClick(RenderSurface Surface, EventArgs e)
        {
            EndDraw(Surface);  
        }

        /// <summary>
        /// Finishes a polyline draw and terminates the new Polyline
        /// </summary>
        private void EndDraw(RenderSurface Surface)
        {
            //The Polyline object was allocated and added to the shape list when the draw commands started
            //Change new Polyline's state to not drawing
            if (theLine.Points.Count > 0) theLine.Points.RemoveAt(theLine.Points.Count - 1);

            // If fewer than two real points remain, the draw is cancelled: Stop removes the line
            // from the layer before Finalize.
            if (theLine.Points.Count < 2)
            {
                Stop(Surface);
                Finalize(Surface);
                return;
            }

            Finalize(Surface);

            theLine.Selected = true;
            theLine.InEdit = false;            
            Surface.RaiseRedlineChanged("Add Polyline");
        }

        public override esgPoint LastPoint()
        {
            // The last clicked vertex sits second from the end, just before the rubber-band point.
            if (theLine.Points.Count > 1)
                return theLine.Points[theLine.Points.Count - 2];

            return esgPoint.EmptyPoint;
        }
    }
}
