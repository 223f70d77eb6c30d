/*
 * An interactive tool that places an ellipse with two left clicks and shows the shape live while
 * the mouse moves. Init adds an in-edit ellipse to the current redline layer. Mouse moves after
 * the first click update its end point. The second click finalizes it and raises a redline change.
 * Stop removes the unfinished ellipse unless the tool is complete.
 */
using System.Collections.Generic;

namespace MiraRa
{
	class esgToolDrawEllipse : esgTool
	{
		private bool _blnMouseDown = false;
		/// <summary>
		/// Counts completed left clicks: 0 before the start point is placed, 1 while the end point
		/// is being chosen, 2 once the ellipse is finished.
		/// </summary>
		private int intPoints = 0;
		private esgEllipse theEllipse;

		public override System.Windows.Forms.Cursor ToolCursor()
		{
			return new System.Windows.Forms.Cursor(this.GetType(), "Cursors.curDrawEllipse.cur");
		}

		public override void Init(RenderSurface Surface)
		{
			base.Init(Surface);
			Surface.ClearSelection();
			intPoints = 0;
			_blnMouseDown = false;
			theEllipse = new esgEllipse();
			theEllipse.Copy(Surface.DefaultGraphicProperties);
			theEllipse.InEdit = true;
			Surface.Redlines.CurrentLayer.Add(theEllipse);
			Surface.RaisePrompt("Select the start point of the ellipse.");
		}

		public override void Stop(RenderSurface Surface)
		{
			if (!_blnComplete)
			{
				Surface.Redlines.CurrentLayer.Remove(theEllipse);
				theEllipse = null;
			}
		}

		public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
				return;
				
			_blnMouseDown = true;
		}

		public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
		{
			if (intPoints == 1)
			{
				theEllipse.End = e.Snap;
				Surface.ToolTipText(theEllipse.Readout(Surface));
			}
		}

		public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
		{
			// A release counts only after a left press has been seen, so right clicks or a release
			// without a press add no point.
			if (!_blnMouseDown)
				return;

			_blnMouseDown = false;
			intPoints++;
			if (intPoints == 1)
			{
				theEllipse.Start = e.Snap;
				theEllipse.End = e.Snap;
				Surface.RaisePrompt("Select the end point of the ellipse.");
			}
			else if (intPoints == 2)
			{
				Finalize(Surface);
				theEllipse.Selected = true;
				theEllipse.InEdit = false;
				Surface.RaiseRedlineChanged("Add Ellipse");
			}
		}

		/// <summary>
		/// Gives the placed start point only while the second point is pending; otherwise it
		/// returns the empty point.
		/// </summary>
		public override esgPoint LastPoint()
		{
			if (intPoints == 1)
				return theEllipse.Start;
			else
				return esgPoint.EmptyPoint;
		}
	}
}
