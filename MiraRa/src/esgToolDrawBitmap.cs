/*
 * Places an esgBitmap by two clicks. Init adds the bitmap to the current redline layer and asks
 * the user to pick an image; if the pick is cancelled, it removes the bitmap and finishes. The
 * first left release sets the start and a provisional end. Mouse moves then drag EndPoint while
 * showing the size. The second release selects the bitmap and finishes.
 */
using System.Windows.Forms;
using SYTAREX.UI;

namespace MiraRa
{
internal class esgToolDrawBitmap : esgTool
{
	private bool _blnMouseDown;

	private int intPoints;

	private esgBitmap theBitmap;

	public override void Stop(RenderSurface Surface)
	{
		// Fewer than two points means placement was left unfinished, so the half-built bitmap is
		// removed.
		if (this.theBitmap != null && this.intPoints < 2)
		{
			Surface.Redlines.CurrentLayer.Remove(this.theBitmap);
		}
	}

	public override Cursor ToolCursor()
	{
		return new Cursor(base.GetType(), "Cursors.curDrawPicture.cur");
	}

	public override void Init(RenderSurface Surface)
	{
		this.theBitmap = new esgBitmap();
		Surface.ClearSelection();
		this.intPoints = 0;
		this._blnMouseDown = false;
		// The bitmap is added before the image pick, which is why a cancelled pick has to remove
		// it again.
		Surface.Redlines.CurrentLayer.Add(this.theBitmap);
		Surface.RaisePrompt("Select the bitmap to be added.");
		if (!this.theBitmap.PickPicture())
		{
			Surface.Redlines.CurrentLayer.Remove(this.theBitmap);
			this.Finalize(Surface);
		}
		else
		{
			Surface.RaisePrompt("Select the start point of the bitmap.");
			Surface.Focus();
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
			this.theBitmap.EndPoint = e.Snap;
			// The size is rounded to one decimal place, then formatted with no decimals.
			Surface.ToolTipText($"w:{System.Math.Round(this.theBitmap.Width, 1):0}mm   h:{System.Math.Round(this.theBitmap.Height, 1):0}mm");
		}
	}

	public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
	{
		// A release counts only if a left press in this tool came before it.
		if (this._blnMouseDown)
		{
			this._blnMouseDown = false;
			this.intPoints++;
			if (this.intPoints == 1)
			{
				this.theBitmap.Start = e.Snap;
				// The end is offset by a tenth of the image's pixel size, using integer division.
				// Example: a 400×300 image clicked at (100,100) gives an end at (140,70).
				this.theBitmap.End = new esgPoint(e.Snap.X + this.theBitmap.Bitmap.Image.Width / 10, e.Snap.Y - this.theBitmap.Bitmap.Image.Height / 10);
				Surface.RaisePrompt("Select the end point of the bitmap.");
			}
			else if (this.intPoints == 2)
			{
				this.theBitmap.Selected = true;
				this.Finalize(Surface);
			}
		}
	}

	public override esgPoint LastPoint()
	{
		// While the second point is pending, this returns Start; otherwise it returns EmptyPoint.
		if (this.intPoints == 1)
		{
			return this.theBitmap.Start;
		}
		return esgPoint.EmptyPoint;
	}
}
}
