/*
 * Handles the context menus, toolbar commands and style pickers of the CAD surface control, all
 * acting on the redlines held by the inner surface. Menu Opening handlers look at the current
 * selection and at the position of the last tool event to show or enable commands. They also store
 * the first selected graphic and the handle under the cursor in objFirstSelected and
 * intHandleSelected, which the point-type handlers read later. Each command edits surface.Redlines
 * and then calls RaiseRedlineChanged and usually RefreshDrawing, while surface events are passed
 * on to this control's own events. UpdateToolbarState rebuilds check marks, enabled states and
 * displayed values from the selection, dividing world values by 25.4 when the scale mode is
 * imperial.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using SYTAREX.UI.Services;

namespace MiraRa
{
    public partial class CADSurface : IFormatReadout, ILocalize
    {
        #region redlineContext Menu

        /// <summary>
        /// Clones are collected in a temporary layer first, so the selection can be cleared before
        /// they are added to the current layer; the copies then become the selected items instead
        /// of the originals. The temporary layer is emptied at the end, leaving the clones held
        /// only by the current layer.
        /// </summary>
        private void cloneSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            esgLayer clones = new esgLayer("");

            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                clones.Add(redline.Clone());
            }
            // Unselecting before the clones are added keeps the originals from staying selected
            // alongside their copies.
            surface.Redlines.UnselectAll();

            foreach (esgGraphic redline in clones)
            {
                surface.Redlines.CurrentLayer.Add(redline);
                redline.Selected = true;
            }
            RaiseRedlineChanged("Clone");
            RefreshDrawing();

            clones.Clear();
        }
 
        /// <summary>
        /// Paste in the command menu follows the same PasteEnabled flag as the redline menu and the
        /// edit toolbar.
        /// </summary>
        private void menuCommands_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            cmdEditPaste2.Enabled = PasteEnabled;
        }

        /// <summary>
        /// Sets up the redline context menu just before it shows. Every selection-specific item is
        /// first hidden or disabled, and only a single selection turns those items back on, so a
        /// menu opened for several graphics does not keep state left over from an earlier single
        /// selection.
        /// </summary>
        private void menuRedlines_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int selCount = surface.Redlines.CountSelected;
            cmdEditCut.Enabled = selCount > 0;
            cmdEditCopy.Enabled = selCount > 0;
            cmdEditPaste.Enabled = PasteEnabled;

            mnuRedlinePolylineRemovePoint.Visible = false;
            mnuRedlineSplitSegment.Visible = false;
            cmdRedlineChangePicture.Visible = false;
            cmdPictureExport.Visible = false;
            cmdToggleDefect.Enabled = false;
            cmdToggleRefractive.Enabled = false;
            mnuRedlinePointType.Visible = false;

            if (selCount == 1)
            {
                // Stored in a field together with intHandleSelected, so SetSelectedPointType later
                // acts on the same graphic and handle the menu was opened for.
                objFirstSelected = surface.Redlines.FirstSelected;
                esgPolyline lr;

                if (objFirstSelected is esgPolyline)
                {
                    lr = (esgPolyline)objFirstSelected;
                    // A polyline needs at least three points before it can be closed into a
                    // polygon.
                    cmdRedlineClosePolyline.Visible = (lr.Points.Count > 2);
                    // get handle (if any) under current point

                    intHandleSelected = objFirstSelected.PointOnHandle(surface._LastToolEventArgs.World, surface);
                    // A positive result from PointOnHandle means a handle lies under the last tool
                    // position; the remove handler subtracts 1 from the same call to get a point
                    // index, so handles are numbered from 1.
                    if (intHandleSelected > 0)
                    {
                        // can delete point below cursor
                        if (objFirstSelected is esgPolygon)
                        {
                            // A polygon keeps its closing point as a copy of the first point, so
                            // four stored points make a triangle and no point may be removed from
                            // it.
                            if (lr.Points.Count <= 4) return;
                        }
                        else
                        {
                            // An open polyline must keep at least two points, which is one
                            // segment.
                            if (lr.Points.Count <= 2) return;
                        }

                        mnuRedlinePolylineRemovePoint.Visible = true;
                        if (objFirstSelected is esgCompositPolyline)
                        {
                            // enabled point type selection
                            mnuRedlinePointType.Visible = true;
                            // Arc is checked as the opposite of Vertex, so exactly one of the two
                            // items shows a mark.
                            mnuRedlinePointTypeVertex.Checked = objFirstSelected.GetHandle(intHandleSelected).PointType == PointTypes.Vertex;
                            mnuRedlinePointTypeArc.Checked = !mnuRedlinePointTypeVertex.Checked;
                        }
                    }
                    else
                    {
                        // can add point where the squiggly line is
                        mnuRedlineSplitSegment.Visible = true;
                    }
                }
                // Only closed shapes (polygon, both rectangle types, ellipse, circle) can take a
                // material, and this flag also gates the refractive toggle below.
                bool hasMaterial = (objFirstSelected is esgPolygon) || (objFirstSelected is esgRectangle) || (objFirstSelected is esgRectangle2) || (objFirstSelected is esgEllipse) || (objFirstSelected is esgCircle);
                mnuRedlinesMaterial.Visible = hasMaterial;

                cmdRedlineChangePicture.Visible = objFirstSelected is esgBitmap;
                cmdPictureExport.Visible = objFirstSelected is esgBitmap;

                cmdToggleDefect.Enabled = objFirstSelected.CanRayTrace;
                // Refraction needs both ray-trace support and a material-capable shape; for
                // example, a ray-traceable open polyline gets the defect toggle but not the
                // refractive one.
                cmdToggleRefractive.Enabled = objFirstSelected.CanRayTrace ? hasMaterial : false;
            }

            cmdRedlineGroup.Enabled = (selCount > 1);
            // Both check marks start cleared, and the loop below sets each one if any selected
            // graphic is reflective or refractive.
            cmdToggleDefect.Checked = false;
            cmdToggleRefractive.Checked = false;

            // Group and Ungroup operate on the selected redline.
            cmdRedlineUnGroup.Enabled = true;

            // Makes one pass over the whole selection: Close Polyline is hidden if any item is not
            // an open polyline, and Ungroup stays enabled only if every item is a group.
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                if (!(redline is esgPolyline) || redline is esgPolygon)
                {
                    cmdRedlineClosePolyline.Visible = false;
                }

                if (redline.Reflective)
                {
                    cmdToggleDefect.Checked = true;
                }

                if (redline.Refractive)
                {
                    cmdToggleRefractive.Checked = true;
                }

                if ((redline is esgGroup) == false)
                {
                    cmdRedlineUnGroup.Enabled = false;
                }
            }

            // Lines() is tried on the first selected graphic and any exception is swallowed; a
            // throw or a null result both leave Convert to Lines disabled.
            esgLine[] pLines = null;
            try
            {
                pLines = surface.Redlines.FirstSelected.Lines();
            }
            catch
            { }
            cmdRedlineToLines.Enabled = (pLines != null);

        }

        /// <summary>
        /// Sets the tooltip shown over the inner surface; the overload without arguments clears it.
        /// </summary>
        internal void ToolTipText(string TipText)
        {
            toolTips.SetToolTip(surface, TipText);
        }
        internal void ToolTipText()
        {
            toolTips.SetToolTip(surface, "");
        }
        /// <summary>
        /// Replaces the first selected graphic, or each member of a selected group, with the line
        /// segments returned by its Lines() method. Each new line takes the source's line style and
        /// reflective flag and is inserted at the source's index in the current layer, so it takes
        /// the source's place in drawing order before the source is removed.
        /// </summary>
        private void cmdRedlineToLines_Click(object sender, EventArgs e)
        {
            if (surface.Redlines.FirstSelected is esgGroup)
            {
                esgGroup gr = (esgGroup)surface.Redlines.FirstSelected;

                esgGroup newSelection = new esgGroup();

                int idx = 0;
                foreach (esgGraphic redline in gr._Graphics)
                {
                    esgLine[] lines = redline.Lines();
                    if (lines != null)
                    {
                        idx = surface.Redlines.CurrentLayer.IndexOf(redline);
                        // When the member is not found in the current layer, IndexOf returns -1
                        // and its lines are inserted at index 0 instead.
                        if (idx < 0) idx = 0;
                        foreach (esgLine line in lines)
                        {
                            line.LineStyle = redline.LineStyle;
                            line.Reflective = redline.Reflective;
                            // Every line of one source is inserted at the same index, so each new
                            // line pushes the earlier ones back and the segments end up in the
                            // layer in reverse order.
                            surface.Redlines.CurrentLayer.Insert(idx, line);
                            newSelection.AddRange(surface.Redlines.Selection);
                        }
                        surface.Redlines.CurrentLayer.Remove(redline);
                    }
                }

                // The group is emptied before it is removed from the layer.
                gr._Graphics.Clear();
                surface.Redlines.CurrentLayer.Remove(gr);

                if (newSelection.Graphics.Count == 0) return;
            }
            else
            {
                esgGraphic redline = surface.Redlines.FirstSelected;
                esgLine[] lines = redline.Lines();
                if (lines == null) return;

                int idx = surface.Redlines.CurrentLayer.IndexOf(redline);
                foreach (esgLine line in lines)
                {
                    line.LineStyle = redline.LineStyle;
                    line.Reflective = redline.Reflective;
                    surface.Redlines.CurrentLayer.Insert(idx, line);
                }
                surface.Redlines.CurrentLayer.Remove(redline);
            }
            RaiseRedlineChanged("Convert to Lines", false);
        }
        /// <summary>
        /// Inserts the last tool position as a new point into the first segment of the selected
        /// polyline whose Snap call with 1.0 succeeds. Only that first match is split, and if no
        /// segment snaps nothing changes and no change is raised.
        /// </summary>
        private void mnuRedlineSplitSegment_Click(object sender, EventArgs e)
        {
            if (surface.Redlines.SingleItemSelected)
            {
                esgPolyline LineToSplit = surface.Redlines.FirstSelected as esgPolyline;
                // A polyline with n points has n-1 segments; for example, 4 points give segments 0
                // to 2, and a hit on segment n puts the new point at index n+1, between that
                // segment's two end points.
                for (int n = 0; n < LineToSplit.Points.Count - 1; n++)
                {
                    esgLine line = LineToSplit.SegmentGraphic(n);
                    esgPoint intsect;
                    if (line.Snap(surface._LastToolEventArgs.World, 1.0, out intsect))
                    {
                        LineToSplit.Points.Insert(n + 1, surface._LastToolEventArgs.World);
                        LineToSplit.Invalidate();
                        RaiseRedlineChanged("Add Point");
                        break;
                    }
                }
            }
        }
        private void mnuRedlinePointTypeVertex_Click(object sender, EventArgs e)
        {
            SetSelectedPointType(PointTypes.Vertex);
        }
        private void mnuRedlinePointTypeArc_Click(object sender, EventArgs e)
        {
            SetSelectedPointType(PointTypes.Arc);
        }
        /// <summary>
        /// Acts only while the selection is still one polyline and a handle was found when the menu
        /// opened; the handle number is passed to SetHandleType as it is, without the -1 used to
        /// turn handles into point indexes.
        /// </summary>
        private void SetSelectedPointType(PointTypes PointType)
        {
            if (surface.Redlines.SingleItemSelected && objFirstSelected != null && intHandleSelected > 0 && objFirstSelected is esgPolyline)
            {
                esgPolyline graphic = (esgPolyline)objFirstSelected;
                graphic.SetHandleType(PointType, intHandleSelected);
                RefreshDrawing();
            }
        }
        /// <summary>
        /// Removes the point whose handle lies under the last tool position, turning the handle
        /// number into a point index by subtracting 1.
        /// </summary>
        private void mnuRedlinePolylineRemovePoint_Click(object sender, EventArgs e)
        {
            if (surface.Redlines.SingleItemSelected)
            {
                esgPolyline lr = (esgPolyline)surface.Redlines.FirstSelected;
                int intPointIndex = lr.PointOnHandle(surface._LastToolEventArgs.World, surface) - 1;

                // Delete the "first" point on the line to delete it. 
                if (lr is esgPolygon)
                {
                    // Removing the first point of a polygon leaves the last entry as a closing
                    // copy of the point that is now gone, so that entry is overwritten with the
                    // new first point to keep the outline closed.
                    if (0 == intPointIndex)
                    {
                        // For example, [A,B,C,D,A] becomes [B,C,D,A] after the removal and then
                        // [B,C,D,B].
                        lr.Points.RemoveAt(lr.PointOnHandle(surface._LastToolEventArgs.World, surface) - 1);

                        lr.Points[lr.Points.Count - 1] = lr.FirstPoint;
                    }
                    else
                    {
                        lr.Points.RemoveAt(lr.PointOnHandle(surface._LastToolEventArgs.World, surface) - 1);
                    }
                }
                else
                {
                    lr.Points.RemoveAt(lr.PointOnHandle(surface._LastToolEventArgs.World, surface) - 1);
                }
                RaiseRedlineChanged("Remove Point");
            }
        }
        /// <summary>
        /// Replaces each selected graphic in the current layer with a polygon built from it and
        /// then closed. The menu item stays visible only when every selected item is an open
        /// polyline, and the cast here relies on that.
        /// </summary>
        private void cmdRedlineClosePolyline_Click(object sender, EventArgs e)
        {
            esgGraphic redline;

            // This loop is bounded by the CurrentLayer count and indexes CurrentLayer.
            for (int iGraphic = 0; iGraphic < surface.Redlines.CurrentLayer.Count; iGraphic++)
            {
                redline = surface.Redlines.CurrentLayer[iGraphic];
                if (redline.Selected)
                {
                    esgPolygon newPolygon = new esgPolygon((esgPolyline)redline);
                    newPolygon.ClosePolygon();
                    // Assigning by index, instead of removing and inserting, keeps the polygon in
                    // the same drawing-order slot and leaves the layer count unchanged during the
                    // loop.
                    surface.Redlines.CurrentLayer[iGraphic] = newPolygon;
                }
            }
            RaiseRedlineChanged("Cut");
        }
        private void cmdRedlineFlipVertically_Click(object sender, EventArgs e)
        {
            surface.Redlines.FlipSelectedV();
            RaiseRedlineChanged("Flip Vertically");
        }
        private void cmdRedlineFlipHorizontally_Click(object sender, EventArgs e)
        {
            surface.Redlines.FlipSelectedH();
            RaiseRedlineChanged("Flip Horizontally");
        }
        /// <summary>
        /// Moves the members of the first selected group back into the current layer at the group's
        /// index and selects them, then empties and removes the group. Because every member is
        /// inserted at the same index, later members end up before earlier ones.
        /// </summary>
        private void cmdRedlineUnGroup_Click(object sender, System.EventArgs e)
        {
            if (surface.Redlines.FirstSelected is esgGroup)
            {
                esgGroup gr = (esgGroup)surface.Redlines.FirstSelected;
                int idx = surface.Redlines.CurrentLayer.IndexOf(gr);
                foreach (esgGraphic redline in gr._Graphics)
                {
                    redline.Selected = true;
                    surface.Redlines.CurrentLayer.Insert(idx, redline);
                }

                gr._Graphics.Clear();
                surface.Redlines.CurrentLayer.Remove(gr);

                RaiseRedlineChanged("Un-Group");
            }
        }
        /// <summary>
        /// Inserts an empty group at the index of the first selected graphic, copies the whole
        /// selection into it and deletes the selected originals from the layer, so the group takes
        /// the first member's place in drawing order.
        /// </summary>
        private void cmdRedlineGroup_Click(object sender, System.EventArgs e)
        {
            esgGroup group = new esgGroup();
            surface.Redlines.CurrentLayer.Insert(
                surface.Redlines.CurrentLayer.IndexOf(surface.Redlines.CurrentLayer.FirstSelected), group);
            group.AddRange(surface.Redlines.Selection);
            surface.Redlines.DeleteSelected();

            // The group is selected only after DeleteSelected, which keeps it out of that
            // deletion; its members are then unselected inside it so only the group shows as
            // selected.
            group.Selected = true;
            group._Graphics.UnselectAll();

            RaiseRedlineChanged("Group");
        }
        private void cmdRedlineChangePicture_Click(object sender, System.EventArgs e)
        {
            esgBitmap bitmap = (esgBitmap)surface.Redlines.FirstSelected;
            // PickPicture returns whether a new picture was chosen; when it returns false, nothing
            // is raised or redrawn.
            if (bitmap.PickPicture())
            {
                RaiseRedlineChanged("Bitmap Change", false);
                RefreshDrawing();
            }
        }
        /// <summary>
        /// Saves the selected bitmap's image to a file the user picks, with the image format taken
        /// from the chosen file name by RenderSurface.GetImageFormat. Any exception, from the cast
        /// to the save, is only written to debug output, so the user sees no error message.
        /// </summary>
        private void cmdPictureExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                esgBitmap bitmap = (esgBitmap)surface.Redlines.FirstSelected;
                Bitmap image = (Bitmap)bitmap.Bitmap.Image;
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Title = "Save Image As";
                    dlg.Filter = "JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|BMP (*.bmp)|*.bmp|PNG (*.png)|*.png";

                    if (dlg.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    System.Drawing.Imaging.ImageFormat format = RenderSurface.GetImageFormat(dlg.FileName);

                    image.Save(dlg.FileName, format);
                }
            }
            catch (System.Exception exc)
            {
                System.Diagnostics.Debug.WriteLine("Export Image: " + exc.Message);
            }
        }
        /// <summary>
        /// Called from the surface's selection event and after the rotate and reset commands.
        /// </summary>
        public void SelectionChanged()
        {
            UpdateToolbarState();
        }

        #endregion

        /// <summary>
        /// Localization loads the embedded ESGraphics locale XML for the language in the stored
        /// Locale setting, falling back to English, then applies it to the child controls, tooltips
        /// and components.
        /// </summary>
        private void RenderBox_Load(object sender, System.EventArgs e)
        {
            ConstructionValuesChanged();
            surface.Dock = DockStyle.Fill;
            try
            {
                srvLocale = new sytarexLocalization();
                srvLocale.LoadLocaleXML(global::MiraRa.Properties.Resources.ESGraphics, SYTAREX.Services.sytarexRegistry.AppSetting.Load("Locale", "English"));

                srvLocale.LocalizeControls(this, toolTips);
                srvLocale.LocalizeComponents(components);
            }
            catch (Exception exc)
            {
                // A localization failure is only written to debug output, so the control still
                // loads with its design-time text.
                System.Diagnostics.Debug.WriteLine("CADSurface:RenderBox_Load: " + exc.Message);
            }
            // Printing defaults to landscape pages.
            PrintDocument.PrinterSettings.DefaultPageSettings.Landscape = true;
        }

        private void surface_Click(object sender, EventArgs e)
        {
            this.Focus();
        }

        public void Clear()
        {
            surface.Clear();
            UpdateToolbarState();
        }

        public void RefreshDrawing()
        {
            surface.Invalidate();
        }

        private void lockSize_Changed(object sender, EventArgs e)
        {
            UpdateToolbarState();
        }

        /// <summary>
        /// Renders the drawing into the page's margin bounds with a background render surface that
        /// uses the current extents; FixAspectRatio is called after the size and extents are set,
        /// so it works on the page's margin box.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            RenderSurface rs = BackgroundRender();

            rs.Width = e.MarginBounds.Width;
            rs.Height = e.MarginBounds.Height;
            rs.Extents = Extents;
            rs.FixAspectRatio();
            rs.Render(e.Graphics, false, true);
            // Rulers are printed only when they are also shown on screen.
            if (surface._blnShowRulers)
            {
                rs.DrawRulers(e.Graphics);
            }
        }
        internal void SetCursor(Cursor theCursor)
        {
            surface.Cursor = theCursor;
        }

        private void Inspector_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            RefreshDrawing();
            _GeometryInspector.Properties.Refresh();
        }

        /// <summary>
        /// Within each layer separately, removes every graphic that IsGeometryDuplicate reports as
        /// a duplicate of an earlier graphic, so the first occurrence is kept. The inner loop runs
        /// from the end down to idx+1, so RemoveAt never shifts an index still to be checked. For
        /// example, [A,B,A',A''] with idx 0 checks 3 and then 2, removes both and leaves [A,B] with
        /// a count of 2.
        /// </summary>
        public void DeleteDuplicateGeometries(esgLayers Layers)
        {
            int idx = 0;
            int dupCount = 0;
            int icnt;
            foreach (esgLayer layr in Layers)
            {
                for (idx = 0; idx < layr.Count; idx++)
                {
                    if (ProgressChanged != null)
                    {
                        // Progress restarts for each layer and uses integer division, e.g. idx 3
                        // of 8 reports 37; it never reaches 100 inside the loop.
                        ProgressChanged(idx * 100 / layr.Count);
                    }
                    for (icnt = layr.Count - 1; icnt > idx; icnt--)
                    {
                        if (layr[icnt].IsGeometryDuplicate(layr[idx]))
                        {
                            layr.RemoveAt(icnt);
                            dupCount++;
                        }
                    }
                }
            }
            RaiseRedlineChanged("Removed Duplicate Geometries");
            RefreshDrawing();
            SelectionChanged();
            MessageBox.Show(String.Format("Removed {0} duplicate gemoetries.", dupCount), "Delete Duplicate Geometries", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Rotates every selected graphic 90 degrees clockwise about the point of the selection
        /// region chosen by the alignment control, so that anchor point stays fixed.
        /// </summary>
        public void RotateSelected90Clockwise()
        {
            esgRegion rgn = surface.Redlines.SelectionRegion;
            esgPoint center = rgn.GetLocation(alignSelected.Alignment);
            foreach (esgGraphic graphic in surface.Redlines.Selection)
            {
                graphic.Rotate(center, 90, ArcDirections.Clockwise);
            }
            RaiseRedlineChanged("Rotate Geometries Clockwise");
            RefreshDrawing();
            SelectionChanged();
        }
        /// <summary>
        /// Same as the clockwise rotation, but turning counter-clockwise about the same alignment
        /// anchor.
        /// </summary>
        public void RotateSelected90CounterClockwise()
        {
            esgRegion rgn = surface.Redlines.SelectionRegion;
            esgPoint center = rgn.GetLocation(alignSelected.Alignment);
            foreach (esgGraphic graphic in surface.Redlines.Selection)
            {
                graphic.Rotate(center, 90, ArcDirections.CounterClockwise);
            }
            RaiseRedlineChanged("Rotate Geometries Counter-clockwise");
            RefreshDrawing();
            SelectionChanged();
        }
        /// <summary>
        /// A half turn about the alignment anchor; the direction makes no difference at 180
        /// degrees.
        /// </summary>
        public void RotateSelected180()
        {
            esgRegion rgn = surface.Redlines.SelectionRegion;
            esgPoint center = rgn.GetLocation(alignSelected.Alignment);
            foreach (esgGraphic graphic in surface.Redlines.Selection)
            {
                graphic.Rotate(center, 180, ArcDirections.Clockwise);
            }
            RaiseRedlineChanged("Rotate 180 Degrees");
            RefreshDrawing();
            SelectionChanged();
        }

        private void cmdRedlineRotateClockwise_Click(object sender, EventArgs e)
        {
            RotateSelected90Clockwise();
        }

        private void cmdRedlineRotateCounterClockwise_Click(object sender, EventArgs e)
        {
            RotateSelected90CounterClockwise();
        }

        private void cmdRedlineRotate180_Click(object sender, EventArgs e)
        {
            RotateSelected180();
        }

        /// <summary>
        /// The settings are reloaded into the popup each time before it opens, so it shows the
        /// current values.
        /// </summary>
        private void cmdSnapSettings_Click(object sender, EventArgs e)
        {
            this._popupSnapSettingsControl.LoadSettings();
            this._popupSnapSettings.ShowAbove(this.cmdSnapSettings);
        }

        private void cmdDisplaySettings_Click(object sender, EventArgs e)
        {
            this._popupDisplaySettingsControl.LoadSettings();
            this._popupDisplaySettings.ShowAbove(this.cmdDisplaySettings);
        }
        /// <summary>
        /// Same popup as the toolbar button, shown at the mouse position over the surface instead
        /// of above a button.
        /// </summary>
        private void mnuDisplaySettings_Click(object sender, EventArgs e)
        {
            _popupDisplaySettingsControl.LoadSettings();
            _popupDisplaySettings.Show(surface, MousePosition);
        }
        private void mnuSnapSettings_Click(object sender, EventArgs e)
        {
            _popupSnapSettingsControl.LoadSettings();
            _popupSnapSettings.Show(surface, MousePosition);
        }
        private void cmdSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }
        public void SelectAll()
        {
            surface.SelectAll();
            UpdateToolbarState();
        }
        private void cmdAddGeometry_Click(object sender, EventArgs e)
        {
            _popupAddGeometry.ShowAbove(cmdAddGeometry);
        }
        internal void ClosePopupAddGeometry()
        {
            _popupAddGeometry.Close();
        }
        /// <summary>
        /// Rotates the selection clockwise by the angle from the rotate control, about the same
        /// alignment anchor as the fixed rotations.
        /// </summary>
        private void cmdRotateSelected_AngleChanged(float Angle)
        {
            esgRegion rgn = surface.Redlines.SelectionRegion;
            esgPoint center = rgn.GetLocation(alignSelected.Alignment);
            foreach (esgGraphic graphic in surface.Redlines.Selection)
            {
                graphic.Rotate(center, Angle, ArcDirections.Clockwise);
            }
            RaiseRedlineChanged("Rotate 180 Degrees");
            RefreshDrawing();
            SelectionChanged();
        }

        /// <summary>
        /// Only graphics that implement IGeometryReset are reset; if none in the selection does, no
        /// change is raised and nothing is redrawn.
        /// </summary>
        private void mnuRedlineResetGeometry_Click(object sender, EventArgs e)
        {
            bool redlineChanged = false;
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                if (redline is IGeometryReset)
                {
                    redlineChanged = true;
                    (redline as IGeometryReset).Reset();
                }
            }
            if (redlineChanged)
            {
                RaiseRedlineChanged("Reset Geometry");
                RefreshDrawing();
                SelectionChanged();
            }
        }

        private void drawPieceCircleGeometry_Click(object sender, EventArgs e)
        {
            surface.DrawPieceCircle();
        }

        private void drawCircleGeometry_Click(object sender, EventArgs e)
        {
            surface.DrawCircle();
        }

        private void cmdToolRotate_Click(object sender, EventArgs e)
        {
            ActiveTool = esgTools.Rotate;
        }

        private void cmdToolInteractiveRotate_Click(object sender, EventArgs e)
        {
            ActiveTool = esgTools.Rotate;
        }

        private void cmdToolInteractiveMove_Click(object sender, EventArgs e)
        {
            ActiveTool = esgTools.Move;
        }

        /// <summary>
        /// When a LayerVisibilityChanged handler is attached, the event is raised and this control
        /// does not redraw itself; with no handler it simply redraws.
        /// </summary>
        private void lstLayers_LayerVisibilityChanged(object sender, EventArgs e)
        {
            if (LayerVisibilityChanged != null)
            {
                LayerVisibilityChanged(this, null);
                return;
            }
            RefreshDrawing();
        }

        /// <summary>
        /// The layers control is given the redline layers each time before the popup is shown.
        /// </summary>
        private void cmdLayersPopup_Click(object sender, EventArgs e)
        {
            _popupLayersControl.Layers = Redlines;
            _popupLayerSettings.ShowAbove(cmdLayersPopup);
        }

        /// <summary>
        /// The first selected graphic is loaded into the material editor each time the menu opens.
        /// The material list is built only once from the embedded Material XML, one item per
        /// MATERIAL element labelled with its _Name attribute; the element is kept in the item's
        /// Tag for the click handler, and the count check stops later openings from adding the
        /// items again.
        /// </summary>
        private void menuMaterial_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            material.LoadGeometry(surface.Redlines.FirstSelected);
            if (mnuMaterialList.DropDownItems.Count == 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(global::MiraRa.Properties.Resources.Material);
                XmlNodeList nodes = doc.SelectNodes("//MATERIAL");
                ToolStripMenuItem mnu;

                foreach (XmlElement element in nodes)
                {
                    mnu = new ToolStripMenuItem(element.GetAttribute("_Name"));
                    mnu.Tag = element;
                    mnu.Click += new System.EventHandler(material.OnMaterialClicked);
                    mnuMaterialList.DropDownItems.Add(mnu);
                }
            }
        }

        private void menuMaterial_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Changes made in the material editor are written back to the geometry only when the
            // menu closes because the application lost focus.
            if (e.CloseReason == ToolStripDropDownCloseReason.AppFocusChange)
            {
                material.UpdateGeometry();
            }
        }

        private void mnuMaterialSameAsPart_Click(object sender, EventArgs e)
        {
            // This does nothing unless a GetPieceMaterialInfo handler is attached.
            if (GetPieceMaterialInfo != null)
            {
                // The piece info returned by the surface is loaded into the editor and then
                // written to the geometry, and this change passes true as the second argument.
                material.LoadInfo(surface.GetPieceInfo());
                material.UpdateGeometry();
                RaiseRedlineChanged("Material Properties", true);
            }
        }

        private void RenderBox_Enter(object sender, EventArgs e)
        {
            UpdateToolbarState();
        }

        /// <summary>
        /// Dimension text requested by the surface is formatted by this control's own dimension
        /// formats.
        /// </summary>
        private string surface_FormatDimension(object sender, float Measurement)
        {
            return GetDimensionFormat(Measurement);
        }
        private string surface_FormatPolyDimension(object sender, double Length)
        {
            return GetPolyDimensionFormat(Length);
        }

        /// <summary>
        /// Updates the alignment marker and the size boxes before passing the change on to this
        /// control's RedlineChanged listeners, then refreshes the toolbar.
        /// </summary>
        private void surface_RedlineChanged(object sender, string Caption, bool GeometryChanged)
        {
            UpdateSelectedConstructionHelper();
            if (RedlineChanged != null)
            {
                RedlineChanged(sender, Caption, GeometryChanged);
            }
            UpdateToolbarState();
        }
        /// <summary>
        /// Passes the surface event on when a handler is attached; with no handler it is dropped.
        /// The prompt, tool and position relays below follow the same pattern.
        /// </summary>
        private void surface_GraphicModified(esgGraphic Graphic)
        {
            if (GraphicModified != null)
            {
                GraphicModified(Graphic);
            }
        }

        private void surface_Prompt(string Message)
        {
            if (Prompt != null)
            {
                Prompt(Message);
            }
        }

        private void surface_ToolChanged(object sender, EventArgs e)
        {
            if (ToolChanged != null)
            {
                ToolChanged(sender, e);
            }
        }

        private void surface_PositionChanged(string Message)
        {
            if (PositionChanged != null)
            {
                PositionChanged(Message);
            }
        }

        private void surface_SelectionChanged(object Sender)
        {
            SelectionChanged();
        }

        /// <summary>
        /// Rebuilds the toolbar and edit menu state from the surface's snap flags and the current
        /// selection. Layout is suspended for the whole update, so the many property changes lead
        /// to one layout pass at ResumeLayout. The selection count drives the prompt text, the
        /// property inspector (which shows a graphic only when exactly one is selected) and the
        /// enabled edit commands, while the first fill and text items found supply the values shown
        /// in their pickers.
        /// </summary>
        public void UpdateToolbarState()
        {
            this.SuspendLayout();
            bool blnItemSelected = false;
            bool foundFillItem = false;
            bool foundTextItem = false;
            esgGraphic firstFillItem = null;
            esgGraphic firstTextItem = null;

            cmdSnapOrtho.Checked = surface._blnSnapOrtho;
            cmdRedlineSnapGrid.Checked = surface._blnSnapGrid;
            cmdRedlineSnapMidpoint.Checked = surface._blnSnapMidPoint;
            cmdRedlineSnapNearest.Checked = surface._blnSnapNearest;
            cmdRedlineSnapPoint.Checked = surface._blnSnapPoint;
            cmdRedlineSnapAlign.Checked = surface._blnSnapAlignment;

            int selCount = 0;
            System.Collections.IEnumerable selectedItems = surface.Redlines.Selection;
            if (surface.Redlines == null)
            {
                this._GeometryInspector.Select(null);
            }
            else
            {
                selCount = surface.Redlines.CountSelected;
                if (selCount == 0)
                {
                    RaisePrompt();
                }
                else
                {
                    RaisePrompt(string.Format("{0} geometries selected.", selCount));
                }

                if (selCount == 1)
                {
                    this._GeometryInspector.Select(surface.Redlines.FirstSelected);
                }
                else
                {
                    this._GeometryInspector.Select(null);
                }

                if (selCount > 0)
                {
                    blnItemSelected = true;
                    // The search stops at the first IGeometryFill graphic in the selection, and
                    // that graphic's fill is shown in the picker.
                    foreach (esgGraphic graphic in selectedItems)
                    {
                        if (graphic is IGeometryFill)
                        {
                            foundFillItem = true;
                            if(firstFillItem != null) break;
                            firstFillItem = graphic;
                            break;
                        }
                    }
                    
                    foreach (esgGraphic graphic in selectedItems)
                    {
                        if (graphic is IGeometryText)
                        {
                            foundTextItem = true;
                            if (firstTextItem != null) break;
                            firstTextItem = graphic;
                            break;
                        }
                    }
                }
             
            }

            fillColor.Enabled = foundFillItem;
            if (foundFillItem)
            {
                // A null fill is shown as Color.Empty, which fillColor_Changed turns back into a
                // null fill.
                if (firstFillItem.FillStyle == null)
                {
                    this.fillColor.Color = Color.Empty;
                }
                else
                {
                    // The fill is read as a SolidBrush, the brush type that fillColor_Changed
                    // creates.
                    SolidBrush brush = (SolidBrush)firstFillItem.FillStyle;

                    this.fillColor.Color = brush.Color;
                }
            }

            textColor.Enabled = foundTextItem;
            textSize.Enabled = foundTextItem;
            if (foundTextItem)
            {
                this.textColor.Color = GetTextColor(firstTextItem);
                // The text scale is shown multiplied by TEXT_SCALE_FACTOR and rounded to a whole
                // number; textSize_Changed divides by the same factor to convert back.
                this.textSize.FontScale = (int)Math.Round(GetTextScale(firstTextItem) * TEXT_SCALE_FACTOR);
            }
            

            lineColor.Enabled = blnItemSelected;
            lineStyle.Enabled = blnItemSelected;
            lineWeight.Enabled = blnItemSelected;
            lineCapStart.Enabled = blnItemSelected;
            lineCapEnd.Enabled = blnItemSelected;

            if (blnItemSelected)
            {
                if (surface.Redlines.FirstSelected != null)
                {
                    esgGraphic graphic = surface.Redlines.FirstSelected;
                    // The line pickers show the style of the first selected graphic only, even
                    // when several graphics are selected.
                    lineColor.Color = graphic.LineStyle.Color;
                    lineWeight.LineWeight = graphic.LineStyle.Width;
                    lineStyle.LineStyle = graphic.LineStyle.DashStyle;
                    lineCapStart.LineCapStyle = graphic.LineStyle.StartCap;
                    lineCapEnd.LineCapStyle = graphic.LineStyle.EndCap;
                }
            }
            cmdToolArrow.Checked = (ActiveTool == esgTools.Arrow);

            txtHeight.Enabled = !lockSize.Checked;

            // Selection dependent
            this.alignSelected.Enabled = blnItemSelected;
            this.txtLocationX.Enabled = blnItemSelected;
            this.txtLocationY.Enabled = blnItemSelected;
            this.txtWidth.Enabled = blnItemSelected;
            this.txtHeight.Enabled = blnItemSelected;
            this.lockSize.Enabled = blnItemSelected;

            // With nothing selected, the alignment marker is invalidated and the location and size
            // boxes are emptied; otherwise UpdateSelectedConstructionHelper fills them.
            if (!blnItemSelected)
            {
                this.surface.ptMarkerAlignment.Invalidate();

                txtWidth.Text = "";
                txtHeight.Text = "";
                txtLocationX.Text = "";
                txtLocationY.Text = "";
            }
            else
            {
                this.UpdateSelectedConstructionHelper();
            }

            // Edit menu && toolbar duplicates
            this.editRedlineClone.Enabled = selCount > 0;
            this.editRedlineDelete.Enabled = selCount > 0;
            this.editRedlineCut.Enabled = selCount > 0;
            this.editRedlineCopy.Enabled = selCount > 0;
            this.editRedlinePaste.Enabled = PasteEnabled;
            this.editRedlineFlipH.Enabled = selCount > 0;
            this.editRedlineFlipV.Enabled = selCount > 0;
            this.editRedlineToBack.Enabled = selCount > 0;
            this.editRedlineToFront.Enabled = selCount > 0;
            // Grouping needs at least two selected graphics.
            this.editRedlineGroup.Enabled = selCount > 1;

            // un-group is always enabled unless something not a group is selected
            this.editRedlineUnGroup.Enabled = selCount > 0;
            if (surface.Redlines != null)
            {
                foreach (esgGraphic graphic in surface.Redlines.Selection)
                {
                    if ((graphic is esgGroup) == false)
                    {
                        this.editRedlineUnGroup.Enabled = false;
                        break;
                    }
                }
            }

            // A locked layer disables the edit, piece, style and aids panels, whatever the
            // selection is.
            this.panelEdit.Enabled = !_layerLocked;
            this.panelPiece.Enabled = !_layerLocked;
            this.panelStyle.Enabled = !_layerLocked;
            this.panelAids.Enabled = !_layerLocked;
            this.ResumeLayout();
        }
        
        /// <summary>
        /// Invalidates the old alignment marker, then, when something is selected, moves the marker
        /// to the selection region's alignment point and shows that point and the region size in
        /// display units with at most two decimals. For example, a width of 50.8 world units shows
        /// as 2 in imperial mode.
        /// </summary>
        private void UpdateSelectedConstructionHelper()
        {
            this.surface.ptMarkerAlignment.Invalidate();

            if (surface.Redlines.ItemSelected)
            {
                // Update the alignment point location display
                esgRegion rgn = surface.Redlines.SelectionRegion;
                esgPoint alignment = rgn.GetLocation(alignSelected.Alignment);
                surface.ptMarkerAlignment = alignment;
                txtLocationX.Text = DisplayValue(alignment.X).ToString("0.##");
                txtLocationY.Text = DisplayValue(alignment.Y).ToString("0.##");

                txtWidth.Text = DisplayValue(rgn.Width).ToString("0.##");
                txtHeight.Text = DisplayValue(rgn.Height).ToString("0.##");
            }

        }

        /// <summary>
        /// Convert value to display unit.
        /// </summary>
        private double DisplayValue(double WorldValue)
        {
            // Imperial mode divides by 25.4, the number of millimetres in an inch, so 254 becomes
            // 10; every other mode returns the value unchanged.
            if (surface._ScaleMode == ScaleUnits.Imperial)
            {
                return WorldValue / 25.4;
            }
            else
            {
                return WorldValue;
            }
        }
        /// <summary>
        /// Convert value to world unit.
        /// </summary>
        private double WorldValue(double DisplayValue)
        {
            // The inverse of DisplayValue: in imperial mode 2 becomes 50.8.
            if (surface._ScaleMode == ScaleUnits.Imperial)
            {
                return DisplayValue * 25.4;
            }
            else
            {
                return DisplayValue;
            }

        }
        /// <summary>
        /// Graphics without text give Color.Empty.
        /// </summary>
        private System.Drawing.Color GetTextColor(esgGraphic graphic)
        {
            if (graphic is IGeometryText)
            {
                return (graphic as IGeometryText).TextColor;
            }
            else
            {
                return System.Drawing.Color.Empty;
            }
        }

        /// <summary>
        /// Graphics without text give a scale of 0.
        /// </summary>
        private float GetTextScale(esgGraphic graphic)
        {
            if (graphic is IGeometryText)
            {
                return (graphic as IGeometryText).TextScale;
            }
            return 0;
        }
        /// <summary>
        /// Applies the picked line colour to each selected graphic. An exception from any one
        /// graphic is swallowed so the rest still get the colour, and the change is raised once
        /// after the loop; the other style handlers below follow the same pattern.
        /// </summary>
        private void lineColor_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                try
                {
                    redline.LineColor = lineColor.Color;
                }
                catch
                { }
            }
            RaiseRedlineChanged("Edit Line Color", false);
            RefreshDrawing();
        }

        private void lineWeight_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                try
                {
                    redline.LineWidth = lineWeight.LineWeight;
                }
                catch
                { }
            }
            RaiseRedlineChanged("Edit Weight", false);
            RefreshDrawing();
        }
        private void lineStyle_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                try
                {
                    redline.LineDashStyle = lineStyle.LineStyle;
                }
                catch
                { }
            }
            RaiseRedlineChanged("Edit Weight", false);
            RefreshDrawing();
        }
        private void lineCapStart_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                try
                {
                    redline.LineStartCap = lineCapStart.LineCapStyle;
                }
                catch
                { }
            }
            RaiseRedlineChanged("Edit Cap Start", false);
            RefreshDrawing();
        }
        private void lineCapEnd_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                try
                {
                    redline.LineEndCap = lineCapEnd.LineCapStyle;
                }
                catch
                { }
            }
            RaiseRedlineChanged("Edit Weight", false);
            RefreshDrawing();
        }

        /// <summary>
        /// Color.Empty in the picker clears the fill to null; any other colour gives each selected
        /// graphic its own new SolidBrush.
        /// </summary>
        private void fillColor_Changed(object sender, EventArgs e)
        {
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                try
                {
                    if (fillColor.Color == Color.Empty)
                    {
                        redline.FillStyle = null;
                    }
                    else
                    {
                        redline.FillStyle = new SolidBrush(fillColor.Color);
                    }
                }
                catch
                { }
            }
            RaiseRedlineChanged("Edit Fill", false);
            RefreshDrawing();
        }

        private void textColor_Changed(object sender, EventArgs e)
        {
            // Only graphics that implement IGeometryText take the colour; the other selected items
            // are skipped.
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                try
                {
                    if (redline is IGeometryText)
                    {
                        (redline as IGeometryText).TextColor = textColor.Color;
                    }
                }
                catch
                { }
            }
            RaiseRedlineChanged("Edit Text Color", false);
            RefreshDrawing();
        }

        private void textSize_Changed(object sender, EventArgs e)
        {
            // The picker's FontScale is divided by TEXT_SCALE_FACTOR to get the stored scale, the
            // reverse of the display step in UpdateToolbarState; graphics without text are
            // skipped.
            foreach (esgGraphic redline in surface.Redlines.Selection)
            {
                try
                {
                    if (redline is IGeometryText)
                    {
                        (redline as IGeometryText).TextScale = textSize.FontScale / TEXT_SCALE_FACTOR;
                    }
                }
                catch
                { }
            }
            RaiseRedlineChanged("Edit Text Size", false);
            RefreshDrawing();
        }

        #region Drawing new geometries
        /// <summary>
        /// Each drawing button starts the matching interactive piece tool on the surface.
        /// </summary>
        private void drawPieceLine_Click(object sender, System.EventArgs e)
        {
            surface.DrawPieceLine();
        }

        private void drawPieceArc_Click(object sender, System.EventArgs e)
        {
            surface.DrawPieceArc();
        }

        private void drawPiecePolyline_Click(object sender, EventArgs e)
        {
            surface.DrawPiecePolyline();
        }

        private void drawPieceRectangle_Click(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
