/*
 * Pans the view by dragging with the left button. A press records the pointer position and shows
 * the pressed cursor. Each move with the button held turns the pixel offset since the last event
 * into drawing units, shifts Surface.Extents by it and makes the current position the new anchor.
 * Release restores the other cursor, and Escape ends the tool through Finalize.
 */
using System.Windows.Forms;
using System.Drawing;
using SYTAREX.UI;

namespace MiraRa {
    class esgToolPan : esgTool,ISelectSetTool {
        #region Private Variables
          private PointF ptMouseDown;
        #endregion

        #region Selection Tool Overrides
        public override void Stop(RenderSurface Surface) {
        }

        /// <summary>Set the cursor for the pan tool
    /// </summary>
    public override Cursor ToolCursor() {
            try {
                // Loads the cursor from a resource resolved against this type and falls back to
                // the default on failure; the mouse handlers load theirs with no fallback.
                return new Cursor(this.GetType(), "Cursors.curPanUp.cur");
            } catch {
                return Cursors.Default;
            }
        }

        public override void Init(RenderSurface Surface) {
            Surface.RaisePrompt("Click point you want to pan and drag the drawing.  Release button to end.");
        }

        public override bool ShowConstructionMarkers() {
            return false;
        }

        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e) {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            Surface.SetCursor(new Cursor(this.GetType(), "Cursors.curPanDown.cur"));
            ptMouseDown = new PointF(e.X, e.Y);
        }

        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e) {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            PointF deltas=new PointF(e.X-ptMouseDown.X,e.Y-ptMouseDown.Y);
            // The anchor moves on every event, so each delta is an increment.
            ptMouseDown = new PointF(e.X, e.Y);
            if (Surface != null) {
                // Pixels are scaled by extents per pixel, with X negated. With extents 100 wide on
                // a 500-pixel surface, a 10-pixel move right offsets X by -2, while a 10-pixel
                // move down offsets Y by +2.
                deltas.X *= (float)(-Surface.Extents.Width) / Surface.Width;
                deltas.Y *= (float)Surface.Extents.Height / Surface.Height;
                Surface.Extents.Offset(deltas.X, deltas.Y);
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e) {
            Surface.SetCursor(new Cursor(this.GetType(), "Cursors.curPanUp.cur"));
        }

        public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.Escape:
                    Finalize(Surface);
                    break;
            }
        }
        public override esgPoint LastPoint() {
            return esgPoint.EmptyPoint;
        }

        #endregion
    }
}
