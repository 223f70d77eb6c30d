/*
 * Zoom-window tool: a left-button drag marks a rectangle, and releasing the button over a
 * rectangle with positive width and height sets the surface's extents to it and corrects the
 * aspect ratio. The rectangle is kept in world coordinates and shared with the surface through
 * Surface.rectSelection during the drag. Escape ends the tool without zooming.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa
{
	internal class esgToolWindow : esgTool, ISelectSetTool
	{
		/// <summary>
		/// Corners in world coordinates; the same instance is handed to the surface, so the surface
		/// sees each update.
		/// </summary>
		private readonly esgLine rectSelection = new esgLine();
		public override void Stop(RenderSurface Surface)
		{
		}

		public override Cursor ToolCursor()
		{
			try
			{
				// Loads the cursor from an embedded resource and falls back to the default cursor
				// if that fails.
				return new Cursor(GetType(), "Cursors.curWindow.cur");
			}
			catch
			{
			}
			return Cursors.Default;
		}

		public override void Init(RenderSurface Surface)
		{
			Surface.RaisePrompt("Click first point to window on and drag to second point.  Release button to window.");
		}

		public override bool ShowConstructionMarkers()
		{
			return false;
		}

		public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			// Both corners start at the press point, set in pixels and then converted to world
			// coordinates.
			rectSelection.Start.X = e.X;
			rectSelection.Start.Y = e.Y;
			rectSelection.End.X = e.X;
			rectSelection.End.Y = e.Y;
			rectSelection.Start = Surface.TransViewToWorld((PointF)rectSelection.Start);
			rectSelection.End = Surface.TransViewToWorld((PointF)rectSelection.End);
			Surface.rectSelection = rectSelection;
			Surface.InvalidateDrawing();
		}

		public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			rectSelection.End.X = e.X;
			rectSelection.End.Y = e.Y;
			rectSelection.End = Surface.TransViewToWorld((PointF)rectSelection.End);
			Surface.InvalidateDrawing();
		}

		public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			// Only a rectangle with positive Width and Height zooms; otherwise the tool just
			// finishes.
			if (rectSelection.Width > 0.0 && rectSelection.Height > 0.0)
			{
				Surface.rectSelection = null;
				Surface.Extents = rectSelection.MBR();
				Surface.FixAspectRatio();
			}
			Finalize(Surface);
		}

		public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Finalize(Surface);
			}
		}

		/// <summary>
		/// The tool takes no point input, so it reports the empty point.
		/// </summary>
		public override esgPoint LastPoint()
		{
			return esgPoint.EmptyPoint;
		}
	}
}
