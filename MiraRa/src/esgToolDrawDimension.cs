/*
 * Places a linear dimension on the current redline layer with two clicks. Init builds the
 * dimension from the surface defaults with its own green pen, white fill and smaller text, and
 * adds it to the layer at once so it shows while being placed. The first counted release sets
 * Start and End; mouse moves then drag End and show the readout; the second release calls
 * Finalize, selects it and raises a change. Stop removes the dimension unless _blnComplete is set.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MiraRa
{
	internal class esgToolDrawDimension : esgTool
	{
	    private bool _blnMouseDown;

	    private int intPoints;

	    private esgDimension theDimension;

		public override Cursor ToolCursor()
		{
			return new Cursor(GetType(), "Cursors.curDrawDimLinear.cur");
		}

		public override void Init(RenderSurface Surface)
		{
			base.Init(Surface);
			Surface.ClearSelection();

			// Initialize
			intPoints = 0;
			_blnMouseDown = false;

			// Get_Template
			theDimension = new esgDimension();
			theDimension.Copy(Surface.DefaultGraphicProperties);
			theDimension.LineStyle = new Pen(Color.Green);
			theDimension.TextScale = .75f;
			theDimension.FillStyle = new SolidBrush(Color.White);

			// Add to current Layer
			Surface.Redlines.CurrentLayer.Add(theDimension);

			// Raise Messages;
			Surface.RaisePrompt("Select the start point of the dimension.");
		}

        //
        // Stop
        //

		public override void Stop(RenderSurface Surface)
		{
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theDimension);
                theDimension = null;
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
		
		public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
		{
			if (intPoints == 1)
			{
				theDimension.End = e.Snap;
				Surface.ToolTipText(theDimension.Readout(Surface));
			}
		}

		public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
		{
			// A release without a left press on this tool is ignored, so right clicks and presses
			// made elsewhere add no point.
			if (!_blnMouseDown)
			{
				// Not the mouse down on the same Surface I guess..., hence the NOT
				return;
			}
			_blnMouseDown = false;
			intPoints = intPoints + 1;

			if (intPoints == 1)
			{
				theDimension.Start = e.Snap;
				theDimension.End = e.Snap;
				Surface.RaisePrompt("Select the end point of the dimension.");
				return ;
			}
			else if (intPoints == 2)
			{
				Finalize(Surface);
				theDimension.Selected = true;
				Surface.RaiseRedlineChanged("Add Dimension");
			}
		}

		public override esgPoint LastPoint()
		{
			if (intPoints == 1)
			{
				return theDimension.Start;
			}
			else
			{
				return esgPoint.EmptyPoint;
			}
		}
	}
}
