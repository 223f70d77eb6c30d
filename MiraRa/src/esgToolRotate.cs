/*
 * Rotates the current selection on a render surface through three left-button clicks. Init puts a
 * temporary angle dimension on the current redline layer. Each press followed by a release
 * advances a click counter, and mouse moves drag the dimension's handles to show a live readout.
 * On the third release the selection is rotated counterclockwise about the anchor. Stop, unless
 * the inherited completion flag is set, and Escape both remove the temporary dimension.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Drawing.Imaging;

using System.Xml.Serialization;
using System.Windows.Forms;


namespace MiraRa
{
	internal class esgToolRotate : esgTool, ISelectSetTool
	{
		private  int intPoints = default(int);
		/// <summary>
		/// Set only by a left-button press, so OnMouseUp ignores any release that has no matching
		/// left press.
		/// </summary>
		private  bool _blnMouseDown = false;
		private  esgAngle theDimension;
        				
		public override Cursor ToolCursor()
		{

            return new Cursor(this.GetType(), "Cursors.curDrawAngle.cur");
           
			
		} 

		public override void Init(RenderSurface Surface)
		{
		    Surface.AllowSnapSelected = true;
			base.Init(Surface);
			intPoints = 0;
			_blnMouseDown = false;
			
			
			theDimension = new esgAngle();
			theDimension.Copy(Surface.DefaultGraphicProperties);
			theDimension.LineStyle = new Pen(Color.Green);
			theDimension.TextScale = 0.75f;			
			theDimension.FillStyle = new SolidBrush(Color.White);

			theDimension.InEdit = true;
			Surface.Redlines.CurrentLayer.Add(theDimension);
			Surface.RaisePrompt("Select the rotation anchor point");
			
		}

		public override void Stop(RenderSurface Surface)
		{
			if (!_blnComplete) { 
				Surface.Redlines.CurrentLayer.Remove(theDimension);
				theDimension = null;
			}
		}

		public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
		{
			if (e.Button != MouseButtons.Left)  {
				return;
			}

			_blnMouseDown = true;
			
		}

		public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
		{
			
			// After the first click handles 2 and 3 both follow the snapped pointer. After the
			// second only handle 3 keeps moving, so handle 2 stays where that click left it.
			if (intPoints == 1) {
				theDimension.MoveHandleTo(e.Snap, 2);
				theDimension.MoveHandleTo(e.Snap, 3);
				Surface.ToolTipText(theDimension.Readout(Surface));
				
			}
			if (intPoints == 2) {
				theDimension.MoveHandleTo(e.Snap, 3);
				Surface.ToolTipText(theDimension.Readout(Surface));
				
			}
			
		}

		public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
		{
			
			if (!_blnMouseDown) {
				return;
			}

			_blnMouseDown = false;
		
			// The counter goes up before it is tested, so the first counted release sees 1.
			intPoints += 1;
			if (intPoints == 1) {
				// All three points start at the anchor, so the dimension has no extent until the
				// pointer moves.
				theDimension.Start = e.Snap;
				theDimension.End = e.Snap;
				theDimension.Center = e.Snap;
				Surface.RaisePrompt("Select the rotation reference point.");
			} else if (intPoints == 2) {
				Surface.RaisePrompt("Select the new angle.");
			} else if (intPoints == 3) {
				// The dimension is taken off the layer before rotating, so it does not remain as a
				// redline afterwards.
				Surface.Redlines.CurrentLayer.Remove(theDimension);
				float intStart = esgMath.Angle(theDimension.Center, theDimension.Start);
				float intEnd = esgMath.Angle(theDimension.Center, theDimension.End);
				// The amount is the counterclockwise sweep from the centre-to-start direction to
				// the centre-to-end direction, so swapping those two points changes the result.
				float intAngle = esgMath.Sweep(intStart, intEnd, ArcDirections.CounterClockwise);
				
				foreach(esgGraphic Part in  Surface.Redlines.Selection) {	
					
					Part.Rotate(theDimension.Center, intAngle, ArcDirections.CounterClockwise);
				}
				
				
				Finalize(Surface);
				Surface.RaiseRedlineChanged("Rotate Geometries");

			}
      	
		}

		public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.Escape:
					// Escape ends the tool at any click count without rotating anything.
					Surface.Redlines.CurrentLayer.Remove(theDimension);
					Finalize(Surface);
					break;
			}
		}
	
		public override esgPoint LastPoint() 
		{
			// Both partial states report the anchor. Before the first click and after the third,
			// the tool reports the empty point.
			if (intPoints == 1) {
				return theDimension.Center;
			} else if (intPoints == 2) {
				return theDimension.Center;				
			} else { 
				return esgPoint.EmptyPoint;
			}

		}
	}
}
