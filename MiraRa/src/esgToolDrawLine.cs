/*
 * Interactive tool that draws a straight line from two left clicks. The line is added to the
 * current layer in edit mode when the tool starts. After the first click its end follows the
 * cursor with a readout. The second click finalizes and selects the line and raises a redline
 * change; stopping before that removes it.
 */
using MiraRa.Geometry;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiraRa
{
    internal class esgToolDrawLine : esgTool
    {
        /// <summary>
        /// Set only by a left-button press, so OnMouseUp ignores any release that had no matching
        /// left press in this tool, such as a right click.
        /// </summary>
        bool _blnMouseDown;
        int intPoints;
        esgLine theLine;

        public override Cursor ToolCursor()
        {
            return new Cursor(this.GetType(), "Cursors.curDrawLine.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);

            intPoints = 0;
            _blnMouseDown = false;
            Surface.ClearSelection();

            theLine = new esgLine();
            theLine.Copy(Surface.DefaultGraphicProperties);

            Surface.Redlines.CurrentLayer.Add(theLine);

            theLine.InEdit = true;

            Surface.RaisePrompt("Select the start point of the line.");
        }

        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }

        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            _blnMouseDown = true;
        }

        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            if (intPoints == 1)
            {
                theLine.End = e.Snap;
                Surface.ToolTipText(theLine.Readout(Surface));
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (!_blnMouseDown) return;

            _blnMouseDown = false;
            intPoints++;

            // The first click pins both ends to the same point, so the line starts with zero
            // length.
            if (intPoints == 1)
            {
                theLine.Start = e.Snap;
                theLine.End = e.Snap;
                Surface.RaisePrompt("Select the end point of the line.");
                return;
            }

            Finalize(Surface);

            theLine.Selected = true;
            theLine.InEdit = false;
            Surface.RaiseRedlineChanged("Add Line");
        }

        public override esgPoint LastPoint()
        {
            // Returns the start only while the end is still pending.
            if (intPoints == 1)
                return theLine.Start;

            return esgPoint.EmptyPoint;
        }
    }
}
