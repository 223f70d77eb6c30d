/*
 * Interactive tool that builds a multi-segment dimension line point by point. The Points list
 * holds the placed points plus one trailing point that follows the cursor. Each left click fixes
 * that trailing point and appends a new one. A double click or Escape ends drawing by dropping the
 * trailing point and keeping the line only if at least two points remain. Backspace removes the
 * last placed point. LastPoint reports the last fixed point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MiraRa
{
    internal class esgToolDrawPolyDimension : esgTool
    {
        #region class variables
        /// <summary>
        /// Its Points list is the tool's only state; its count tells which step drawing is in.
        /// </summary>
        internal esgPolyDimension theLine;
        #endregion

        #region public stuff
        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawDimPoly.cur");
        }
        public override void Init(RenderSurface Surface)
        {
            // call the base class
            base.Init(Surface);

            // clear selection
            Surface.ClearSelection();

            // create a new dimension
            theLine = new esgPolyDimension();
            theLine.Copy(Surface.DefaultGraphicProperties);
            // Overrides the pen copied from the defaults with a green one.
            theLine.LineStyle = new Pen(Color.Green);
            theLine.TextScale = 1.75f;
            theLine.InEdit = true;
            Surface.Redlines.CurrentLayer.Add(theLine);

            // set prompt
            Surface.RaisePrompt("Select the first point of the linear dimenstion.");

        }
        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }
        #endregion

        #region mouse events
        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            // With at least two points, the last one is the cursor-following point and is replaced
            // on each move.
            if (theLine.Points.Count > 1)
            {
                theLine.Points[theLine.Points.Count - 1] =  e.Snap;
                // The tooltip shows the segment count, the last segment's length rounded to 0.1
                // and suffixed "mm", and its angle.
                Surface.ToolTipText(String.Format("{0}:   {1}mm   {2:0.0}°",
                    theLine.NumSegments,
                    System.Math.Round(theLine.LastSegment().Length, 1),
                    System.Math.Round(theLine.LastSegment().Angle, 1)
                    ));
            }
        }
        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // add the very first point
            if (theLine.Points.Count == 0)
                theLine.Points.Add(e.Snap);

            //add the point the dimension is being dragged too because
            // this allows it to become the last point added in draw mode
            Surface.RaisePrompt("Select the next point of the linear dimenstion. Double click to end.");
            // Moving to B gives [A, B]; clicking there gives [A, B, B], fixing B and starting a
            // new trailing point.
            theLine.Points.Add(e.Snap);
        }
        public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
        {
            Keys k = e.KeyCode;
            // With [A, B, C], where C follows the cursor, removing C lets the next move drag B,
            // which undoes placing B.
            if (k == Keys.Back)
            {
                // remover action point
                if (theLine.Points.Count < 3)
                    k = Keys.Escape;
                else
                    theLine.Points.RemoveAt(theLine.Points.Count - 1);
            }
            if (k == Keys.Escape)
            {
                EndDraw(Surface);
            }
        }
        public override void OnDoubleClick(RenderSurface Surface, EventArgs e)
        {
            EndDraw(Surface);
        }

        #endregion

        #region private methods
        /// <summary>
        /// Ends drawing, for example turning [A, B, C] into [A, B] and keeping it, or [A, A] into
        /// [A] and discarding it.
        /// </summary>
        private void EndDraw(RenderSurface Surface)
        {
            // stop it from adding
            _blnComplete = true;

            // turn off tooltips
            Surface.ToolTipText("");
            // Clears the prompt and hands control back to the surface's default tool.
            Surface.RaisePrompt();
            Surface.ActiveTool = Surface.DefaultTool;

            // remove last action point
            if (theLine.Points.Count > 0)
                theLine.Points.RemoveAt(theLine.Points.Count - 1);

            // see if a line was drawn
            if (theLine.Points.Count < 2)
            {
                // delete the line
                _blnComplete = false;
                // _blnComplete is reset first, so Stop removes the too-short line from the layer
                // and nulls theLine.
                Stop(Surface);
                Finalize(Surface);
                return;
            }

            // finish and finalize
            Finalize(Surface);
            // The kept line is left selected and out of edit mode, then reported as a redline
            // change.
            theLine.Selected = true;
            theLine.InEdit = false;
            Surface.RaiseRedlineChanged("Add Polyline");
        }
        /// <summary>
        /// Returns the second-to-last point because the last one is the cursor-following point.
        /// </summary>
        public override esgPoint  LastPoint()
        {
            if (theLine.Points.Count > 1)
                return theLine.Points[theLine.Points.Count - 2];
            else
                return esgPoint.EmptyPoint;
        }
        #endregion

    }
}
