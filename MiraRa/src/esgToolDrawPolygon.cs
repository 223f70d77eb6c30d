using System;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Draws a polygon one click at a time, like the polyline tool; a double click closes it.
    /// The last entry in Points trails the cursor until then.
    /// </summary>
    internal class esgToolDrawPolygon : esgTool
    {
        internal esgPolygon theLine;

        public override Cursor ToolCursor()
        {
            return new Cursor(this.GetType(), "Cursors.curDrawPolygon.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);

            Surface.ClearSelection();

            // The polygon is an area, so it takes the piece's material as the composite polygon
            // does.
            theLine = new esgPolygon(Surface.GetPieceInfo());
            theLine.Copy(Surface.DefaultGraphicProperties);
            theLine.InEdit = true;
            Surface.Redlines.CurrentLayer.Add(theLine);

            Surface.RaisePrompt("Select the first point of the polygon.");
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
            if (theLine.Points.Count > 1)
            {
                theLine.Points[theLine.Points.Count - 1] = e.Snap;
                theLine.Invalidate();
                Surface.ToolTipText(string.Format("{0}:   {1}mm   {2:0.0}°", theLine.NumSegments, Math.Round(theLine.LastSegment().Length, 1), Math.Round(theLine.LastSegment().Angle, 1)));
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // The first click adds the point twice; the second copy becomes the trailing point.
            if (theLine.Points.Count == 0)
                theLine.Points.Add(e.Snap);

            Surface.RaisePrompt("Select the next point of the polygon. Double click to end.");
            theLine.Points.Add(e.Snap);
            theLine.Invalidate();
        }

        public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                    // With only the first point and the trailing point left, Backspace ends the
                    // drawing instead.
                    if (theLine.Points.Count < 3)
                        goto case Keys.Escape;
                    theLine.Points.RemoveAt(theLine.Points.Count - 1);
                    break;
                case Keys.Escape:
                    EndDraw(Surface);
                    break;
            }
        }

        public override void OnDoubleClick(RenderSurface Surface, EventArgs e)
        {
            EndDraw(Surface);
        }

        /// <summary>
        /// Drops the trailing point and closes the polygon; with fewer than three corners left it
        /// is discarded.
        /// </summary>
        private void EndDraw(RenderSurface Surface)
        {
            if (theLine.Points.Count > 0)
                theLine.Points.RemoveAt(theLine.Points.Count - 1);
            if (theLine.Points.Count < 3)
            {
                this.Stop(Surface);
                Finalize(Surface);
                return;
            }
            theLine.ClosePolygon();
            Finalize(Surface);
            theLine.Selected = true;
            theLine.InEdit = false;
            Surface.RaiseRedlineChanged("Add Polygon");
        }

        public override esgPoint LastPoint()
        {
            // The last point trails the cursor, so the one before it is the last fixed one.
            if (theLine != null && theLine.Points.Count > 1)
                return theLine.Points[theLine.Points.Count - 2];
            return esgPoint.EmptyPoint;
        }
    }
}
