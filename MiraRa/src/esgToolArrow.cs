/*
 * Selection and editing tool driven by mouse and keyboard events on a RenderSurface. A press
 * chooses a mode. Hitting a handle of the selection group or of a selected graphic resizes.
 * Hitting a graphic's handle or body moves. Hitting nothing starts rubber-band selection if the
 * surface allows a selection box. Drag events apply the mode, using rectSelection's End as the
 * previous pointer position. The release commits the mode, raises a change event named after it
 * and shows a context menu on the right button. Keys delete, nudge, edit polyline points and
 * select all.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa
{

    internal class esgToolArrow : esgTool, ISelectSetTool
    {
        enum SelectionMode
        {
            None,
            NetSelection,
            Move,
            Size
        }

        /// <summary>
        /// Set during a drag when geometry actually changed; the release raises a redline-changed
        /// event only when it is true.
        /// </summary>
        private bool _blnGraphicChanged;
        private int resizedObjectHandle;
        /// <summary>
        /// Chosen at each mouse press and reset to None at the end of each release.
        /// </summary>
        private SelectionMode selectMode;
        /// <summary>
        /// Graphic grabbed by the last press; it stays set after release, and CurrentPoint and
        /// LastPoint read handles from it.
        /// </summary>
        private esgGraphic selectedObject;

        #region "Overrides"

        public override void Init(RenderSurface Surface)
        {
            Surface.RaisePrompt("");
        }

        public override void Stop(RenderSurface Surface)
        {
        }

        public override bool ShowConstructionMarkers()
        {
            // Construction markers show only while a handle is being dragged; CurrentHandle is −1
            // otherwise.
            return (CurrentHandle > -1);
        }

        public override esgPoint CurrentPoint()
        {
            return selectedObject.GetHandle(CurrentHandle);
        }

        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
            _blnGraphicChanged = false;

            selectMode = SelectionMode.None;

            esgGroup G = Surface.Redlines.SelectionGroup;

            int handle;

            if (G != null)
            {
                // Group handles are checked first; a hit resizes the whole group without changing
                // the selection or setting CurrentHandle.
                handle = PointOnHandle(e.World, G, Surface);
                if (handle > 0)
                {
                    selectMode = SelectionMode.Size;
                    selectedObject = G;
                    resizedObjectHandle = handle;
                    return;
                }
            }

            // Next, selected graphics are scanned top-down. Only a numbered handle, a result above
            // 0, starts a resize, and the hit graphic becomes the sole selection.
            foreach (esgGraphic Graphic in Surface.Redlines.SelectionTopDown(Surface))
            {
                handle = PointOnHandle(e.World, Graphic, Surface);
                if (handle > 0)
                {
                    selectMode = SelectionMode.Size;
                    selectedObject = Graphic;
                    resizedObjectHandle = handle;
                    CurrentHandle = handle;
                    Surface.Redlines.UnselectAll();
                    Graphic.Selected = true;
                    // A bitmap keeps the selection only while bitmaps are not locked.
                    if ((Graphic is esgBitmap) || (Graphic is esgBitmap2))
                    {
                        Graphic.Selected = !Surface.Redlines.LockBitmaps;
                    }
                    return;
                }
            }

            if (selectMode == SelectionMode.None)
            {
                esgGraphic Current = null;
                // A body or handle hit (0 or above) starts a move. Selected graphics are searched
                // before all graphics, so a selected item lying under others is grabbed first.
                // Bitmaps are skipped while LockBitmaps is on.
                foreach (esgGraphic Graphic in Surface.Redlines.SelectionTopDown(Surface))
                {
                    if (!((Graphic is esgBitmap) || (Graphic is esgBitmap2)) | (!Surface.Redlines.LockBitmaps))
                    {
                        if (PointOnHandle(e.World, Graphic, Surface) > -1)
                        {
                            Current = Graphic;
                            break;
                        }
                    }
                }

                if (Current == null)
                {
                    foreach (esgGraphic Graphic in Surface.Redlines.TopDown(Surface))
                    {
                        if (!((Graphic is esgBitmap) || (Graphic is esgBitmap2)) | (!Surface.Redlines.LockBitmaps))
                        {
                            if (PointOnHandle(e.World, Graphic, Surface) > -1)
                            {
                                Current = Graphic;
                                break;
                            }
                        }
                    }
                }

                if (Current != null)
                {
                    selectMode = SelectionMode.Move;
                    // Without Ctrl, clicking an unselected graphic replaces the selection.
                    // Clicking one already selected keeps the whole selection so it can be dragged
                    // together.
                    if (((Control.ModifierKeys & Keys.Control) == 0)
                        & !Current.Selected)
                        Surface.Redlines.UnselectAll();
                    Current.Selected = true;
                    if ((Current is esgBitmap) || (Current is esgBitmap2))
                    {
                        Current.Selected = !Surface.Redlines.LockBitmaps;
                    }
                    selectedObject = Current;
                    Surface.SetCursor(Cursors.SizeAll);
                };
            }

            // A press on empty space clears the selection unless Ctrl is held, and starts a rubber
            // band only if the surface's selection box is enabled.
            if (selectMode == SelectionMode.None)
            {
                if (((Control.ModifierKeys & Keys.Control) == 0))
                    Surface.Redlines.UnselectAll();

                if (Surface._blnSelectionBox)
                    selectMode = SelectionMode.NetSelection;
            }

            // Every mode anchors rectSelection at the snapped press point; the surface displays it
            // only in rubber-band mode.
            rectSelection = new esgLine(e.Snap, e.Snap);
            if (selectMode == SelectionMode.NetSelection)
                Surface.rectSelection = rectSelection;

            Surface.RefreshDrawing();
        }

        /// <summary>
        /// Returns the 1-based number of the first handle whose 6×6 pixel square, centred on the
        /// handle in view coordinates, contains the point. Returns 0 if no handle is hit but the
        /// point lies in the graphic's interactive region, and −1 otherwise. For a handle at view
        /// (100, 50) the square spans x 97 to 103 and y 47 to 53, so (102, 52) hits it.
        /// </summary>
        private int PointOnHandle(esgPoint PointWorld, esgGraphic Graphic, RenderSurface Surface)
        {
            RectangleF r = new RectangleF(0f, 0f, 6f, 6f);

            esgPoint p;
            esgPoint p2 = (esgPoint)Surface.TransWorldToView(PointWorld);
            for (int i = 1; i <= Graphic.HandleCount; i++)
            {
                p = (esgPoint)Surface.TransWorldToView(Graphic.GetHandle(i, Surface.TransformScale));

                r.X = (float)p.X - 3f;
                r.Y = (float)p.Y - 3f;

                if (r.Contains((PointF)p2))
                {
                    return i;
                }
           }

            if (Graphic.PointInInteractiveRegion(p2, Surface))
            {
                return 0;
            }

            return -1; // Not on a handle
        }

        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            // Hover feedback uses the raw pointer position, not the snapped one.
            esgPoint PointWorld = (esgPoint)Surface.TransViewToWorld(e.X, e.Y);

            if (e.Button == MouseButtons.None)
            {
                Cursor cc = null;
                esgGroup G = Surface.Redlines.SelectionGroup;
                int handle;

                // With no button held, only the cursor changes. Over a group handle, or else over
                // a handle of the first selected graphic with one under the pointer, that
                // graphic's handle cursor shows; elsewhere the default cursor.
                if (G != null)
                {
                    handle = PointOnHandle(PointWorld, G, Surface);
                    if (handle > 0) cc = G.GetHandleCursor(handle);
                    if (cc == (Cursor)null) cc = Cursors.Default;
                    Surface.SetCursor(cc);
                }
                else
                {
                    foreach (esgGraphic Graphic in Surface.Redlines.SelectionTopDown(Surface))
                    {
                        handle = PointOnHandle(PointWorld, Graphic, Surface);
                        if (handle > 0)
                        {
                            cc = Graphic.GetHandleCursor(handle);
                            break;
                        }
                    }

                    if (cc == (Cursor)null) cc = Cursors.Default;
                    Surface.SetCursor(cc);
                }
                return;
            }

            if (e.Button != MouseButtons.Left) return;

            // Offset from the previous pointer position, so each event adds only the increment.
            // End at (10, 10) and a snap at (12, 9) move the selection by (2, −1). End is updated
            // at the bottom of this method in every mode.
            double deltaX = e.Snap.X - rectSelection.End.X;
            double deltaY = e.Snap.Y - rectSelection.End.Y;
            // Cleared so construction markers vanish unless this event resizes a handle.
            CurrentHandle = -1;

            if (selectMode == SelectionMode.Size)
            {
                if (selectedObject != null)
                {
                    selectedObject.MoveHandleTo(e.Snap, resizedObjectHandle);
                    CurrentHandle = resizedObjectHandle;
                    selectedObject.InEdit = true;
                    Surface.RaiseGraphicModified(selectedObject);
                    // The surface itself is passed as the readout formatter for the tooltip.
                    Surface.ToolTipText(selectedObject.Readout(Surface));
                    _blnGraphicChanged = true;
                }

            }

            if (selectMode == SelectionMode.Move)
            {
                // Every selected graphic moves, not only the one grabbed.
                foreach (esgGraphic graphic in Surface.Redlines.Selection)
                {
                    graphic.Move(deltaX, deltaY);
                    _blnGraphicChanged = true;
                }
                Surface.SetCursor(Cursors.SizeAll);
                Surface.RefreshDrawing();
            }

            if (selectMode == SelectionMode.NetSelection)
            {                
                rectSelection.End = e.Snap;
                Surface.InvalidateDrawing();
                Surface.RaisePrompt("Drag left to right to select objects completely contained or right to left to select objects that touch the selection rectangle");
			}
			else
			{
				rectSelection.End = e.Snap;
			}
        }


        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            Surface.ToolTipText("");

            if (selectMode == SelectionMode.NetSelection)
            {
                Surface.rectSelection = null;
                // On a locked current layer the rubber band selects nothing.
                if (Surface.Redlines.CurrentLayer.Locked) // Layer is locked
                {
                    Surface.RefreshDrawing();
                    selectMode = SelectionMode.None;
                    return;
                }
                Surface.Redlines.SelectInRectangle(rectSelection, Surface);
                selectMode = SelectionMode.None;
            }

            if (selectedObject != null)
            {
                selectedObject.InEdit = false;
            }

            CurrentHandle = -1;

            if (_blnGraphicChanged)
            {
                // A release after resizing reports "Edit", after moving "Move"; selectMode still
                // holds the drag's mode here and is reset at the end.
                string CommandName = "Edit";
                if (selectMode == SelectionMode.Move)
                    CommandName = "Move";
                Surface.RaiseRedlineChanged(CommandName);
            }

            Surface.Capture = false;

            // A right-button release opens the redline menu at the pointer's screen position when
            // anything is selected, otherwise the commands menu.
            if (e.Button == MouseButtons.Right)
            {
                Point p = Surface.PointToScreen(new Point(e.X, e.Y));

                if (Surface.Redlines.CountSelected > 0)
                {
                    if (Surface._menuRedlines != null)
                    {
                        this.UpdateRedlineMenuState(Surface);
                        Surface._menuRedlines.Show(p);
                    }
                }
                else
                {
                    if (Surface._menuCommands != null)
                        Surface._menuCommands.Show(p);
                }
            }
            Surface.RaiseSelectionChanged();
            Surface.RefreshDrawing();
            selectMode = SelectionMode.None;
        }

        /// <summary>
        /// Enables or disables all redline menu items together, according to whether a first
        /// selected graphic exists.
        /// </summary>
        private void UpdateRedlineMenuState(RenderSurface Surface)
        {
            if (Surface._menuCommands == null)
                return;
            bool b = !(Surface.Redlines.FirstSelected == null);
            foreach (ToolStripItem item in Surface._menuRedlines.Items)
            {
                item.Enabled = b;
            }
        }

        public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
        {
            Keys KeyCode = e.KeyCode;

            switch (KeyCode)
            {

                case Keys.Delete:
                    Surface.Redlines.DeleteSelected();
                    Surface.RaiseRedlineChanged("Delete");
                    Surface.RefreshDrawing();
                    Surface.RaiseSelectionChanged();
                    break;

                case Keys.Up:
                    // Arrow keys nudge the selection by one grid step; Up passes +GridY and Down
                    // −GridY.
                    Surface.Redlines.MoveSelected(0, Surface.GridY);
                    Surface.RaiseRedlineChanged("Move Up");
                    Surface.RefreshDrawing();
                    break;

                case Keys.Down:
                    Surface.Redlines.MoveSelected(0, -Surface.GridY);
                    Surface.RaiseRedlineChanged("Move Down");
                    Surface.RefreshDrawing();
                    break;

                case Keys.Left:
                    Surface.Redlines.MoveSelected(-Surface.GridX, 0);
                    Surface.RaiseRedlineChanged("Move Left");
                    Surface.RefreshDrawing();
                    break;

                case Keys.Right:
                    Surface.Redlines.MoveSelected(Surface.GridX, 0);
                    Surface.RaiseRedlineChanged("Move Right");
                    break;

                case Keys.Insert:
                    // Only selected graphics implementing IPolyHelper gain a point; the change
                    // event is raised even when none do.
                    foreach (esgGraphic graphic in	Surface.Redlines.Selection)
                    {
                        if (graphic is IPolyHelper)
                        {
                            ((IPolyHelper)graphic).AppendPoint();
                        }
                    }
                    Surface.RaiseRedlineChanged("Append Point");
                    Surface.RefreshDrawing();
                    break;

                case Keys.Back:
                    // As with Insert, only IPolyHelper graphics lose their last point, and the
                    // event is raised regardless.
                    foreach (esgGraphic graphic in Surface.Redlines.Selection)
                    {
                        if (graphic is IPolyHelper)
                        {
                            ((IPolyHelper)graphic).TruncatePoint();
                        }
                    }
                    Surface.RaiseRedlineChanged("Truncate Point");
                    Surface.RefreshDrawing();
                    break;

                case Keys.A:
                    // Ctrl+A selects all; a plain A only re-raises the selection-changed event and
                    // redraws.
                    if (e.Control)
                    {
                        Surface.Redlines.SelectAll();
                    }
                    Surface.RaiseSelectionChanged();
                    Surface.RefreshDrawing();
                    break;
            }
        }

        public override void OnDoubleClick(RenderSurface Surface, System.EventArgs e)
        {
            // Text editing opens only when exactly one text box, dimension or callout is selected.
            if (Surface.Redlines.SingleItemSelected)
            {
                esgGraphic Graphic = Surface.Redlines.FirstSelected;
                if ((Graphic is esgTextBox) | (Graphic is esgDimension) | (Graphic is esgCallOut))
                {
                    Surface.EditRedlineText(Graphic);
                }
            }
        }

        #endregion

        #region "Additional Routines"

        /// <summary>
        /// Reference point for orthogonal snapping while a handle is dragged, taken from the
        /// grabbed graphic's OrthoRefPoint; EmptyPoint when no handle is active.
        /// </summary>
        public override esgPoint LastPoint()
        {
            if (CurrentHandle == -1)
                return esgPoint.EmptyPoint;

            return selectedObject.OrthoRefPoint(CurrentHandle);
        }

        private esgLine rectSelection = new esgLine();
        /// <summary>
        /// −1 means no active handle. The press sets it only for a selected graphic's handle, and
        /// each drag event clears it and sets it again while resizing.
        /// </summary>
        private int CurrentHandle = -1;

        #endregion
    }
}
