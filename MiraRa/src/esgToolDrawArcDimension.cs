using System.Drawing;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Arc dimension from three left clicks, as esgToolDrawArc draws an arc: start, end, then the
    /// height of the measured arc. The dimension is drawn in green like the other dimension tools.
    /// </summary>
    class esgToolDrawArcDimension : esgTool
    {
        internal int intPoint = 0;
        internal esgArc3ptDimension theArc;

        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawArc.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);

            Surface.ClearSelection();
            intPoint = 0;
            theArc = new esgArc3ptDimension();
            theArc.Copy(Surface.DefaultGraphicProperties);
            theArc.LineStyle = new Pen(Color.Green);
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
            // Until the first click the arc collapses onto the cursor with zero height.
            if (intPoint == 0)
            {
                theArc.Start = e.Snap;
                theArc.End = e.Snap;
                theArc.Height = 0;
            }

            if (intPoint == 1)
            {
                // Bowed by a quarter of the chord until the height is picked.
                theArc.End = e.Snap;
                theArc.Height = esgMath.Distance(theArc.Start, theArc.End) / 4;
                Surface.ToolTipText(theArc.Readout(Surface));
            }

            if (intPoint == 2)
            {
                theArc.MoveHandleTo(e.Snap, 2);
                Surface.ToolTipText(theArc.Readout(Surface));
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            intPoint++;

            if (intPoint == 3)
            {
                Finalize(Surface);
                theArc.InEdit = false;
                theArc.Selected = true;
                Surface.RaiseRedlineChanged("Add Arc Dimension");
            }
            else
                UpdatePrompt(Surface);
        }

        private void UpdatePrompt(RenderSurface Surface)
        {
            if (intPoint == 0)
                Surface.RaisePrompt("Select the start point of the arc dimension.");
            if (intPoint == 1)
                Surface.RaisePrompt("Select the end point of the arc dimension.");
            if (intPoint == 2)
                Surface.RaisePrompt("Select the height of the arc dimension.");
        }

        public override esgPoint LastPoint()
        {
            // The start point is the reference only while the end point is being picked.
            if (intPoint == 1)
                return theArc.Start;

            return esgPoint.EmptyPoint;
        }
    }
}
