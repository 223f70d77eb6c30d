using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Two-click tool for the turnable rectangle (esgRectangle2), as esgToolDrawRectangle does for
    /// esgRectangle. The first click fixes one corner, moves drag the opposite corner, and the
    /// second click completes the shape with its sides level.
    /// </summary>
    internal class esgToolDrawRectangle2 : esgTool
    {
        bool _blnMouseDown;
        int intPoints;
        esgPoint ptStart;
        esgRectangle2 theRectangle;

        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawRectangle.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);
            Surface.ClearSelection();
            intPoints = 0;
            _blnMouseDown = false;

            // Added at once so it shows while being dragged; Stop takes it out if drawing never
            // completes.
            theRectangle = new esgRectangle2();
            theRectangle.Copy(Surface.DefaultGraphicProperties);
            theRectangle.InEdit = true;
            Surface.Redlines.CurrentLayer.Add(theRectangle);

            Surface.RaisePrompt("Select the start point of the rectangle.");
        }

        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theRectangle);
                theRectangle = null;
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
                // Rebuilt from the fixed corner on every move, level (angle 0).
                theRectangle.ConstructRectangle(ptStart, e.Snap, 0f);
                Surface.ToolTipText(theRectangle.Readout(Surface));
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
                ptStart = e.Snap;
                theRectangle.Start = e.Snap;
                theRectangle.End = e.Snap;
                Surface.RaisePrompt("Select the end point of the rectangle.");
            }
            else if (intPoints == 2)
            {
                theRectangle.ConstructRectangle(ptStart, e.Snap, 0f);
                Finalize(Surface);
                theRectangle.Selected = true;
                theRectangle.InEdit = false;
                Surface.RaiseRedlineChanged("Add Rectangle");
            }
        }

        /// <summary>
        /// The fixed corner, only while the opposite one is being dragged.
        /// </summary>
        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
                return ptStart;
            return esgPoint.EmptyPoint;
        }
    }
}
