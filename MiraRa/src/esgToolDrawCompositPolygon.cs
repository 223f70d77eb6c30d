/*
 * Draws a composite polygon click by click. Init adds a polygon in edit mode to the current layer;
 * each left release inserts the clicked point, mouse moves drag a rubber-band point, and a
 * double-click or Escape ends drawing. The point list keeps two trailing entries, the rubber-band
 * point at Count−2 and the first click as the last entry, and clicks are inserted just before
 * them.
 */
using System;
using System.Windows.Forms;

namespace MiraRa
{
    internal class esgToolDrawCompositPolygon : esgTool
    {
        internal esgCompositPolygon theLine;

        public override Cursor ToolCursor()
        {
            // Loads the cursor from a resource found relative to this tool's type.
            return new Cursor(GetType(), "Cursors.curDrawPolygon.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);

            MaterialInfo Info = Surface.GetPieceInfo();

            Surface.ClearSelection();

            theLine = new esgCompositPolygon(Info);
            theLine.Copy(Surface.DefaultGraphicProperties);
            theLine.InEdit = true;

            Surface.Redlines.CurrentLayer.Add(theLine);

            Surface.RaisePrompt("Select the first point of the polygon.");
        }

        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                // Stop discards a polygon that was not completed.
                Surface.Redlines.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }

        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            if (theLine.Points.Count > 2)
            {
                theLine.Points[theLine.Points.Count - 2] = e.Snap;
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            if (theLine.Points.Count == 0)
            {
                theLine.Points.Add(e.Snap);
                theLine.Points.Add(e.Snap);
            }

            Surface.RaisePrompt("Select the next point of the polygon. Double click to end. ");
            // A first click at A gives [A, A], then [A, A, A]. After a move to M, the list is [A,
            // M, A]. A click at B then gives [A, B, M, A].
            theLine.Points.Insert(theLine.Points.Count - 2, e.Snap);
        }

        public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
        {
            Keys oKey = e.KeyCode;
            if (oKey == Keys.Back)
            {
                // Under four entries no point beyond the first remains, so Backspace cancels;
                // otherwise Count−3, the last placed point, is removed.
                if (theLine.Points.Count < 4)
                    oKey = Keys.Escape; // cancel operation
                else
                    theLine.Points.RemoveAt(theLine.Points.Count - 3);
            }
            if (oKey == Keys.Escape)
            {
                EndDraw(Surface);
            }
        }

        public override void OnDoubleClick(RenderSurface Surface, EventArgs e)
        {
            EndDraw(Surface);
        }

        private void EndDraw(RenderSurface Surface)
        {
            if (theLine != null)
            {
                // Drops the rubber-band point; a result under four entries is too short, so Stop
                // removes it before Finalize.
                if (theLine.Points.Count > 1) theLine.Points.RemoveAt(theLine.Points.Count - 2);
            }
            if (theLine != null && theLine.Points.Count < 4)
            {
                Stop(Surface);
                Finalize(Surface);
            }
            else
            {
                Finalize(Surface);
                theLine.Selected = true;
                theLine.InEdit = false;
                Surface.RaiseRedlineChanged("Add Polygon");
            }
        }

        public override esgPoint LastPoint()
        {
            if (theLine != null)
                if (theLine.Points.Count > 2)
                    return (esgPoint)theLine.Points[theLine.Points.Count - 3];

            return esgPoint.EmptyPoint;
        }
    }
}
