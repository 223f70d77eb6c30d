/*
 * Lets the user draw a polyline on a render surface by clicking points. Init adds an editable
 * polyline to the current redline layer. Each left click appends a point, and the list always ends
 * with a trailing point that mouse moves drag to the cursor. Backspace, Escape and double-click go
 * through EndDraw, which drops that trailing point and removes the line if fewer than two points
 * remain.
 */
using System;
using DXFImport;
using System.Windows.Forms;

namespace MiraRa
{
	/// <summary>
	/// Summary description for esgtoolDrawPolyline.
	/// </summary>
	internal class esgToolDrawPolyline : esgTool
	{
		internal esgPolyline theLine;

		public override Cursor  ToolCursor()
		{
			return new Cursor(this.GetType(), "Cursors.curDrawPolyline.cur");
		}

		public override  void  Init(RenderSurface Surface)
		{
			base.Init(Surface);

			Surface.ClearSelection();

			theLine = new esgPolyline();
			theLine.Copy(Surface.DefaultGraphicProperties);
			theLine.InEdit = true; 
			Surface.Redlines.CurrentLayer.Add(theLine);

			Surface.RaisePrompt("Select the first point of the polyline.");

		}

		public override  void  Stop(RenderSurface Surface)
		{
			if (!_blnComplete)
			{
				Surface.Redlines.CurrentLayer.Remove(theLine); 
				theLine = null;
			}
		}

		public override  void  OnMouseMove(RenderSurface Surface, ToolEventArgs e)
		{
			if (theLine.Points.Count > 1)
			{
				theLine.Points[theLine.Points.Count - 1] = e.Snap;
				Surface.ToolTipText(string.Format("{0}:   {1}mm   {2:0.0}°", theLine.NumSegments, Math.Round(theLine.LastSegment().Length, 1), Math.Round(theLine.LastSegment().Angle, 1)));
			}
		}

		public override  void  OnMouseUp(RenderSurface Surface, ToolEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return ;
            // The first click adds the point twice so the last entry can act as the moving point:
            // click A gives [A, A], a move gives [A, cursor], and clicking B gives [A, B, B].
            if (theLine.Points.Count == 0)
                theLine.Points.Add(e.Snap);

            Surface.RaisePrompt("Select the next point of the polyline. Double click to end.");

            theLine.Points.Add(e.Snap);
            
        }

		public override  void  OnKeyUp(RenderSurface Surface, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
                case Keys.Back:
                    // Removing the trailing point lets the next mouse move drag the previous click
                    // instead, undoing it; below three points there is no click to undo, so
                    // drawing ends.
                    if (theLine.Points.Count < 3)
                        goto case Keys.Escape;
                    else
                        theLine.Points.RemoveAt(theLine.Points.Count - 1);

					break;
				case Keys.Escape: 
                    EndDraw(Surface);
					break;
			}
		}

		public override  void  OnDoubleClick(RenderSurface Surface, EventArgs e)
		{
            EndDraw(Surface);
		}

        private void EndDraw(RenderSurface Surface)
        {
            if (theLine.Points.Count > 0)
                theLine.Points.RemoveAt(theLine.Points.Count - 1);
            if (theLine.Points.Count < 2)
            {
                this.Stop(Surface);
                Finalize(Surface);
                return;
            }
            Finalize(Surface);
            theLine.Selected = true;
            theLine.InEdit = false;
            Surface.RaiseRedlineChanged("Add Polyline");
        }

		public override  esgPoint LastPoint()
		{
            // The entry before the last is the most recent fixed click, because the last one
            // follows the mouse.
            if (theLine.Points.Count > 1)
                return theLine.Points[theLine.Points.Count - 2];
            return esgPoint.EmptyPoint;
		}
	}
}
