/*
 * Places an esgBitmap2 by dragging out a rectangle. The image is picked first, and only if the
 * pick succeeds is the bitmap added to the current layer with InEdit set. The first left release
 * records the start point. Mouse moves rebuild the rectangle from that point to the snapped cursor
 * and show a readout. The second release finishes, selects the bitmap, clears InEdit and reports
 * an "Add Rectangle" change.
 */
using System.Windows.Forms;
using SYTAREX.UI;

namespace MiraRa
{
internal class esgToolDrawBitmap2 : esgTool
{
	private bool _blnMouseDown;

	private int intPoints;

	private esgBitmap2 theBitmap;

	private esgPoint ptStart;

	public override Cursor ToolCursor()
	{
		return new Cursor(base.GetType(), "Cursors.curDrawRectangle.cur");
	}

	public override void Init(RenderSurface Surface)
	{
		this.theBitmap = new esgBitmap2();
		Surface.ClearSelection();
		this.intPoints = 0;
		this._blnMouseDown = false;
		Surface.RaisePrompt("Select the bitmap to be added.");
		if (!this.theBitmap.PickPicture())
		{
			Surface.Redlines.CurrentLayer.Remove(this.theBitmap);
			this.Finalize(Surface);
			return;
		}
		// The counters are reset again after base.Init.
		base.Init(Surface);
		this.intPoints = 0;
		this._blnMouseDown = false;
		this.theBitmap.InEdit = true;
		Surface.Redlines.CurrentLayer.Add(this.theBitmap);
		Surface.RaisePrompt("Select the start point of the rectangle.");
	}

	public override void Stop(RenderSurface Surface)
	{
		// Unless the base flag _blnComplete is set, the bitmap is removed from the layer and the
		// reference is dropped.
		if (!this._blnComplete)
		{
			Surface.Redlines.CurrentLayer.Remove(this.theBitmap);
			this.theBitmap = null;
		}
	}

	public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			this._blnMouseDown = true;
		}
	}

	public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
	{
		if (this.intPoints == 1)
		{
			// Each move rebuilds the rectangle from the stored start point.
			this.theBitmap.ConstructRectangle(this.ptStart, e.Snap, 0f);
			Surface.ToolTipText(this.theBitmap.Readout(Surface));
		}
	}

	public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
	{
		if (this._blnMouseDown)
		{
			this._blnMouseDown = false;
			this.intPoints++;
			if (this.intPoints == 1)
			{
				// ptStart is stored here because ConstructRectangle needs it on every move.
				this.ptStart = e.Snap;
				Surface.RaisePrompt("Select the end point of the rectangle.");
			}
			else if (this.intPoints == 2)
			{
				this.Finalize(Surface);
				this.theBitmap.Selected = true;
				this.theBitmap.InEdit = false;
				// The change is reported only once placement is complete.
				Surface.RaiseRedlineChanged("Add Rectangle");
			}
		}
	}

	public override esgPoint LastPoint()
	{
		if (this.intPoints == 1)
		{
			// Returns the bitmap's Start while waiting for the second point, and EmptyPoint
			// otherwise.
			return this.theBitmap.Start;
		}
		return esgPoint.EmptyPoint;
	}
}
}
