/*
 * Places a symbol on the current redline layer with two clicks. Init copies the surface defaults
 * into a new symbol, marks it InEdit and adds it to the layer at once. The first counted release
 * sets Start and End to the snapped point, mouse moves then drag End, and the second release
 * finalizes, selects it and clears InEdit before raising the change. Stop takes the symbol back
 * off the layer unless _blnComplete is set.
 */
using System.Windows.Forms;

namespace MiraRa
{
    //
    // Draw symbol
    //

	internal class esgToolDrawSymbol : esgTool 
	{
        private bool _blnMouseDown;
        private int intPoints;
        private esgSymbol theSymbol;

        public override Cursor ToolCursor()
        {
            return new Cursor(this.GetType(), "Cursors.curDrawSymbol.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);
            Surface.ClearSelection();

            // Initialize
            intPoints = 0;
            _blnMouseDown = false;

            // Get Template
            theSymbol = new esgSymbol();
            theSymbol.Copy(Surface.DefaultGraphicProperties);

            theSymbol.InEdit = true;
            Surface.Redlines.CurrentLayer.Add(theSymbol);

            // Raise Messages;
            Surface.RaisePrompt("Select the start point of the symbol.");

        }

        //
        // Stop
        //

        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theSymbol);
                theSymbol = null;
            }
        }

        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _blnMouseDown = true;
        }
        //
        // Resize
        //
        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            if (intPoints == 1)
            {
                theSymbol.End = e.Snap;
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (!_blnMouseDown)
            {
                // Not the mouse down on the same Surface I guess..., hence the NOT
                return;
            }
            _blnMouseDown = false;
            // Points are counted only for releases after a left press on this tool; releases after
            // the second do nothing.
            intPoints++;

            if (intPoints == 1)
            {
                theSymbol.Start = e.Snap;
                theSymbol.End = e.Snap;
                Surface.RaisePrompt("Select the end point of the symbol to set scale and rotation.");
                return;
            }
            else if (intPoints == 2)
            {
                Finalize(Surface);
                theSymbol.Selected = true;
                theSymbol.InEdit = false;
                Surface.RaiseRedlineChanged("Add Symbol");
            }
        }

		public override esgPoint LastPoint()
		{
			// Start is returned only while the first point is placed and the second is pending.
			if (intPoints == 1)
			{
				return theSymbol.Start;
			}
			else
			{
				return esgPoint.EmptyPoint;
			}
		}
	}
}
