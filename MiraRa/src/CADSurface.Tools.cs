/*
 * The CADSurface control's handlers for toolbar buttons, menus, keys and text boxes, each passing
 * the request to the inner RenderSurface held in `surface`. Most edits to redlines follow the same
 * order: change `surface.Redlines` or its selection, call RaiseRedlineChanged with an action name,
 * then RefreshDrawing, and sometimes UpdateToolbarState. The clipboard uses two custom formats: a
 * redlines format, which Redlines pastes itself, and a selection format, which holds the selection
 * as an XML string. The construction-helper text boxes push lock angle and lock distance values
 * into surface fields, and a button replays a mouse click on the active tool at a projected point.
 * OnResize hides toolbar panels as the control gets narrower.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using MiraRa.ExpressionEvaluator;
using SYTAREX.Services;
using SYTAREX.UI.Style;
using SYTAREX.UI.Plastic;
using MiraRa.Tools;
using SYTAREX.UI.Services;

namespace MiraRa
{
    public partial class CADSurface : UserControl , IFormatReadout , SYTAREX.UI.Services.ILocalize
    {
        #region TOOLBAR HANDLERS

        /// <summary>
        /// Each drawing handler here starts the matching drawing mode through a Draw method on the
        /// inner surface.
        /// </summary>
        private void drawPieceEllipse_Click(object sender, EventArgs e)
        {
            surface.DrawPieceEllipse();
        }

        private void drawPiecePolygon_Click(object sender, EventArgs e)
        {
            surface.DrawPiecePolygon();
        }

        private void drawLine_Click(object sender , EventArgs e)
        {
            surface.DrawLine();
        }

        private void drawArc_Click(object sender , EventArgs e)
        {
            surface.DrawArc();
        }

        private void drawPolyline_Click(object sender , EventArgs e)
        {
            surface.DrawPolyline();
        }

        private void drawRectangle_Click(object sender , EventArgs e)
        {
            surface.DrawRectangle();
        }

        private void drawEllipse_Click(object sender , EventArgs e)
        {
            surface.DrawEllipse();
        }

        private void drawPolygon_Click(object sender , EventArgs e)
        {
            surface.DrawPolygon();
        }

        private void drawText_Click(object sender , EventArgs e)
        {
            surface.DrawText();
        }

        private void drawSymbol_Click(object sender , EventArgs e)
        {
            surface.DrawSymbol();
        }

        private void drawBitmap_Click(object sender , EventArgs e)
        {
            surface.DrawBitmap();
        }

        private void drawDimLinear_Click(object sender , EventArgs e)
        {
            surface.DrawDimLinear();
        }

        private void mnuDimCallOut_Click(object sender , EventArgs e)
        {
            surface.DrawDimCallOut();
        }

        private void cmdDrawArcDim_Click(object sender , EventArgs e)
        {
            surface.DrawArcDim();
        }

        /// <summary>
        /// Unlike the handlers above, the angle and poly-dimension handlers and the arrow handler
        /// set this control's ActiveTool property rather than calling a surface Draw method.
        /// </summary>
        private void drawDimAngle_Click(object sender , EventArgs e)
        {
            ActiveTool = esgTools.DrawAngle;
        }

        private void drawDimPoly_Click(object sender , EventArgs e)
        {
            ActiveTool = esgTools.DrawPolyDimension;
        }

        private void cmdToolArrow_Click(object sender , EventArgs e)
        {
            ActiveTool = esgTools.Arrow;
        }
        #endregion

        #region KEYBOARD HANDLERS(Zoom)

        /// <summary>
        /// Public so a host form can pass keys in. base.OnKeyDown runs first, so KeyDown
        /// subscribers see the key before any shortcut acts. The checks are separate ifs, but only
        /// one KeyCode can match, so each call runs at most one action.
        /// </summary>
        public void DoKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Check for key combinations
            if (e.Control)
            {
                if (e.KeyCode == Keys.A) SelectAll();
                if (e.KeyCode == Keys.F) ZoomFit(FitAlignment.Center);
                if (e.KeyCode == Keys.X) DoClipboardCut();
                if (e.KeyCode == Keys.C) DoClipboardCopy();
                if (e.KeyCode == Keys.V) DoClipboardPaste();
            }
            else
            {
                // Prior is Page Up and Next is Page Down. Page Up passes 0.5 and Page Down passes
                // 2.0 to Zoom, whose factor is relative to the current scale.
                if (e.KeyCode == Keys.Prior) Zoom(0.5f);
                if (e.KeyCode == Keys.Next) Zoom(2.0f);
            }
        }

        #endregion

        #region CAD FORMATING
        //---------------------

        internal string GetDimensionFormat(float Measurement)
        {
            // An attached FormatDimension handler gets this control as sender and returns the
            // whole string. If several handlers are attached to the multicast delegate, only the
            // last one's result is returned.
            if (FormatDimension != null)
            {
                return FormatDimension(this, Measurement);
            }
            // With no FormatDimension set, the value uses two decimals and an "mm" suffix, for example 12.3
            // gives "12.30 mm". The decimal separator follows the current culture.
            return Measurement.ToString("0.00 mm");
        }

        /// <summary>
        /// This works the same way as GetDimensionFormat, but for double lengths and the separate
        /// FormatPolyDimension delegate.
        /// </summary>
        internal string GetPolyDimensionFormat(double Length)
        {
            if (FormatPolyDimension != null)
            {
                return FormatPolyDimension(this, Length);
            }
            // This is the same two-decimal "mm" fallback as GetDimensionFormat, used when FormatPolyDimension is
            // not set.
            return Length.ToString("0.00 mm");
        }

        #endregion

        #region IMAGE HANDLING
        //---------------------

        public void ZoomFit(FitAlignment Alignment = FitAlignment.Center)
        {
            // The second argument is always 0 here. BackgroundRender(int, int) passes the same
            // value.
            surface.ZoomFit(Alignment, 0);
        }
        public void Zoom(float Factor)
        {
            surface.Zoom(Factor);
        }

        /// <summary>
        /// Zooms in and out at the center indicated
        /// </summary>
        /// <param name="Factor">Zoom relative to current scale</param>
        /// <param name="Center">Center point for focus of the zoom operation</param>
        public void Zoom(float Factor , esgPoint Center)
        {
            surface.Zoom(Factor, Center);
        }
        public void ZoomIn(float Factor = 2f)
        {
            surface.ZoomIn(Factor);
        }
        public void ZoomOut(float Factor = 2f)
        {
            surface.Zoom(Factor);
        }

        #endregion

        #region IMAGE HANDLING

        /// <summary>
        /// Only reads and writes _blnEditRedlineMenu and runs no other code, so any effect depends
        /// on where that field is read.
        /// </summary>
        public bool EditRedlineMenu
        {
            get
            {
                return _blnEditRedlineMenu;
            }
            set
            {
                _blnEditRedlineMenu = value;
            }
        }

        private void cmdZoomFit_Click(object sender , EventArgs e)
        {
            ZoomFit(FitAlignment.Center);
        }

        /// <summary>
        /// Height defaults to 0 and the fourth argument is always true. How the surface treats
        /// those values is up to RenderSurface.ExportToFile.
        /// </summary>
        public void ExportToFile(string FileName, int Width, int Height = 0)
        {
            surface.ExportToFile(FileName, Width, Height, true);
        }
        public void ExportDXF(string FileName)
        {
            surface.ExportDXF(FileName);
        }
        public void ExportDXF(string FileName , List<esgLayer> Layers , bool SwapXY , bool SimpleGeometry)
        {
            surface.ExportDXF(FileName, Layers, SwapXY, SimpleGeometry);
        }
        public string GenerateImageHTML(int Width , int Height)
        {
            return surface.GenerateImageHTML(Width, Height);
        }
        public void ClearSelection()
        {
            // The toolbar state is refreshed after clearing so that buttons tied to the selection
            // match the now-empty selection.
            surface.ClearSelection();
            UpdateToolbarState();
        }

        private RenderSurface BackgroundRender()
        {
            return BackgroundRender(Width);
        }

        /// <summary>
        /// Builds a separate RenderSurface showing the same layers and redlines without rulers. As
        /// a side effect it clears this control's selection. Size is set first and then Width
        /// overrides it. Height keeps the aspect ratio of the layer extents: for a Width of 800 and
        /// extents of 200 by 100, Height is 800 / 200 * 100 = 400, and the int cast truncates any
        /// fraction.
        /// </summary>
        private RenderSurface BackgroundRender(int Width)
        {
            ClearSelection();
            esgRegion extents = surface.LayerExtents;
            RenderSurface s = new RenderSurface();
            s.FormatDimension += FormatDimension;
            s.Size = surface.Size;
            s.Width = Width;
            s.ShowRulers = false;
            s.Height = (int)(s.Width / extents.Width * extents.Height);
            s.Refresh();
            s.Layers = surface.Layers;
            s.Redlines = surface.Redlines;
            s.Dock = DockStyle.Fill;
            // This uses this control's Extents property, not surface.Extents.
            s.Extents = Extents;
            s.Pad = surface.Pad;
            s.RefreshDrawing();
            return s;
        }

        /// <summary>
        /// Unlike the one-argument overload, this one keeps the current selection, takes both
        /// dimensions from the caller, and fits the content with ZoomFit instead of copying extents
        /// and padding.
        /// </summary>
        private RenderSurface BackgroundRender(int Width, int Height)
        {
            esgRegion extents = surface.LayerExtents;

            RenderSurface s = new RenderSurface();
            s.FormatDimension += FormatDimension;
            s.Size = Size;
            s.Width = Width;
            s.Height = Height;
            s.Layers = surface.Layers;
            s.Redlines = surface.Redlines;
            s.ZoomFit(FitAlignment.Center, 0);
            return s;
        }


        public void CopyBitmapToClipboard()
        {
            surface.CopyBitmapToClipboard();
        }

        public Bitmap CopyBitmap(int Width , int Height , bool Fit = false)
        {
            return surface.CopyBitmap(Width, Height, Fit);
        }

        /// <summary>
        /// Writes the drawing to a file named ExportTemp.emf in the application base directory, at
        /// this control's current width and height, then puts that path on the clipboard as a file
        /// drop list. A paste target therefore receives a file rather than in-memory data, and each
        /// call overwrites the same file. Any exception shows an error box and stops.
        /// </summary>
        public void CopyMetafileToClipboard(EmfType MetafileType)
        {
            try
            {
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\ExportTemp.emf";
                ExportToFile( fileName, Width, Height );
                StringCollection s = new StringCollection();
                s.Add(fileName);
                Clipboard.SetFileDropList(s);
            }
            catch
            {
                MessageBox.Show("Unable to copy metafile.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        public void CopySVGToClipboard()
        {
            surface.CopySVGToClipboard();
        }


        #endregion


        #region REDLINE MANAGMENT

        #region MENU HANDLERS
        //-------------------

        private void cmdRedlineProperties_Click(object sender, EventArgs eventArgs)
        {
            // Apply is hooked before the dialog opens so the dialog can push changes to the
            // selection while it is still open.
            frmProperties fp = new frmProperties();
            fp.Apply += ApplyRedlineChanged;

            var obj = surface.Redlines.FirstSelected;
            // The dialog is loaded from the first selected redline only. With nothing selected,
            // the method returns before showing the dialog.
            if (obj != null)
            {
                fp.LoadGraphic(obj);
            }
            else
            {
                return;
            }

            try
            {
                // On OK every selected graphic gets the dialog values, not only the one the dialog
                // was loaded from. Focus returns to the control whatever the result, and any
                // exception is swallowed.
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    foreach (esgGraphic esGraphic in surface.Redlines.Selection)
                    {
                        fp.UpdateGraphic(esGraphic);
                    }
                    RaiseRedlineChanged("Edit Appearance");
                    RefreshDrawing();
                }
                Focus();
            }
            catch { }
        }

        /// <summary>
        /// Handles the dialog's Apply event. It updates the selection and redraws but raises no
        /// RedlineChanged; only the OK path in cmdRedlineProperties_Click raises it. The sender is
        /// taken to be the frmProperties instance.
        /// </summary>
        private void ApplyRedlineChanged(object sender, EventArgs e)
        {
            foreach (esgGraphic esGraphic in surface.Redlines.Selection)
            {
                (sender as frmProperties).UpdateGraphic(esGraphic);
            }
            RefreshDrawing();
        }

        private void cmdToggleDefect_Click(object sender, EventArgs e)
        {
            // The new value is the inverse of the first selected item's flag, and it is written to
            // every selected item, so a mixed selection becomes uniform. For example, if the first
            // item is true and the others are false, all become false. This handler calls no
            // RefreshDrawing itself.
            bool refl = !surface.Redlines.FirstSelected.Reflective;
            foreach (esgGraphic obj in surface.Redlines.Selection) obj.Reflective = refl;
            RaiseRedlineChanged("Toggle Reflective");
        }

        private void cmdToggleRefractive_Click(object sender, EventArgs e)
        {
            // This uses the same first-item rule as the reflective toggle, applied to Refractive.
            bool refl = !surface.Redlines.FirstSelected.Refractive;
            foreach (esgGraphic obj in surface.Redlines.Selection) obj.Refractive = refl;
            RaiseRedlineChanged("Toggle Refractive");
        }

        private void cmdRedlineMoveToFront_Click(object sender, EventArgs e)
        {
            surface.Redlines.MoveSelectedToFront();
            // The reorder handlers pass false as a second argument, while Delete, Cut and Paste
            // use the one-argument form.
            RaiseRedlineChanged("Move to Front", false);
            RefreshDrawing();
        }

        private void cmdRedlineMoveToBack_Click(object sender, EventArgs e)
        {
            surface.Redlines.MoveSelectionToBack();
            RaiseRedlineChanged("Move to Back", false);
            RefreshDrawing();
        }

        private void cmdRedlineDeleteSelected_Click(object sender, EventArgs e)
        {
            surface.Redlines.DeleteSelected();
            RaiseRedlineChanged("Delete");
            RefreshDrawing();
        }

        private void cmdEditPaste_Click(object sender, EventArgs e)
        {
            DoClipboardPaste();
        }

        private void DoClipboardPaste()
        {
            // Pasting does nothing while the current layer is locked. The lock is read from this
            // control's Redlines, but the selection format is appended to
            // surface.Redlines.CurrentLayer.
            if (Redlines.CurrentLayer.Locked) return;

            // The redlines format is checked first and wins when both formats are on the
            // clipboard. If neither format is present, nothing changes and no event is raised.
            if (Clipboard.ContainsData(CLIPBOARD_DATA_REDLINES))
            {
                Redlines.ClipboardPaste();
                RaiseRedlineChanged("Paste");

                RefreshDrawing();
                return;
            }

            // If the clipboard contains selection then paste it onto the current layer
            if (Clipboard.ContainsData(CLIPBOARD_DATA_SELECTION))
            {
                XmlDocument doc = new XmlDocument();
                // The stored data is cast to string and parsed as XML. Only the document's first
                // child is appended. Malformed XML throws here, and this method does not catch it.
                doc.LoadXml((string)Clipboard.GetData(CLIPBOARD_DATA_SELECTION));
                surface.Redlines.CurrentLayer.XMLAppend(doc.FirstChild);

                RaiseRedlineChanged("Paste");
                RefreshDrawing();
            }
        }

        private void cmdEditCut_Click(object sender, EventArgs e)
        {
            DoClipboardCut();
        }

        private void DoClipboardCut()
        {
            // Cut takes the same lock check as paste. It copies before deleting, because once the
            // selection is deleted SelectionXML would no longer hold it.
            if (Redlines.CurrentLayer.Locked) return;
            Clipboard.SetData(CLIPBOARD_DATA_SELECTION, surface.Redlines.SelectionXML);
            surface.Redlines.DeleteSelected();
            RaiseRedlineChanged("Cut");
            RefreshDrawing();
        }

        private void cmdEditCopy_Click(object sender, EventArgs e)
        {
            DoClipboardCopy();
        }

        private void DoClipboardCopy()
        {
            // Copy has no lock check and raises no event, because the drawing itself does not
            // change.
            Clipboard.SetData(CLIPBOARD_DATA_SELECTION, surface.Redlines.SelectionXML);
        }
        #endregion

        #region IFORMATREADOUT IMPLEMENTATION

        /// <summary>
        /// The IFormatReadout members and the distance-scaling helpers all forward to the inner
        /// surface.
        /// </summary>
        public string FormatDistance(double Value)
        {
            return surface.FormatDistance(Value);
        }
        public string FormatAngle(double Value)
        {
            return surface.FormatAngle(Value);
        }
        internal double ScaleDistanceValue(double Value)
        {
            return surface.ScaleDistanceValue(Value);
        }
        internal double ScaleDistanceWorldToUser(double Value)
        {
            return surface.ScaleDistanceWorldToUser(Value);
        }
        #endregion

        #region CONSTRAINTS

        #region WIDGET CONTROL

        private void txtWidth_TextChanged(object sender , EventArgs e)
        {
            // While lockSize is checked, typing in either size box copies the text into the other,
            // so width and height stay equal.
            if (lockSize.Checked) txtHeight.Text = txtWidth.Text;
        }

        private void txtHeight_TextChanged(object sender, EventArgs e)
        {
            if (lockSize.Checked) txtWidth.Text = txtHeight.Text;
        }

        private void txtLocationX_Enter(object sender, EventArgs e)
        {
            txtLocationX.SelectAll();
        }

        private void txtLocationY_Enter(object sender, EventArgs e)
        {
            txtLocationY.SelectAll();
        }
        private void txtWidth_Enter(object sender, EventArgs e)
        {
            txtWidth.SelectAll();
        }

        private void txtHeight_Enter(object sender, EventArgs e)
        {
            txtHeight.SelectAll();
        }

        /// <summary>
        /// Changing the alignment anchor refreshes the construction helper and redraws, so the
        /// anchor used by the Enter handlers below is shown.
        /// </summary>
        private void alignSelected_Changed(object sender, EventArgs e)
        {
            UpdateSelectedConstructionHelper();
            RefreshDrawing();
        }

        #endregion

        #region KEYPRESS

        private void txtLocationX_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter (character 13) acts. Handled stops the character from reaching the text
            // box. Both the X and Y boxes are evaluated as expressions by Calculator and converted
            // with WorldValue.
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;
                try
                {
                    Calculator calc = new Calculator();
                    esgPoint newLoc = new esgPoint(WorldValue(calc.Evaluate(txtLocationX.Text)), WorldValue(calc.Evaluate(txtLocationY.Text)), PointTypes.Vertex);
                    esgRegion extent = surface.Redlines.SelectionRegion;
                    // The anchor is the point of the selection's bounding region chosen by
                    // alignSelected. The move is the difference between the typed point and that
                    // anchor: an anchor at (5, 5) with input (12, 5) moves every selected graphic
                    // by (7, 0).
                    esgPoint pos = extent.GetLocation(alignSelected.Alignment);

                    double changeX = newLoc.X - pos.X;
                    double changeY = newLoc.Y - pos.Y;

                    foreach (esgGraphic obj in surface.Redlines.Selection)
                    {
                        obj.Move(changeX, changeY);
                    }
                }
                catch
                {
                }
                finally
                {
                    // The finally block raises "Edit" and redraws even when evaluation threw and
                    // nothing moved.
                    RaiseRedlineChanged("Edit");
                    RefreshDrawing();
                    UpdateToolbarState();
                }
            }
        }

        private void txtWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the typed width and height to the selection as a whole, scaling about
            // the alignment anchor, which stays fixed.
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;
                try
                {
                    Calculator calc = new Calculator();
                    esgPoint newSize = new esgPoint(WorldValue(calc.Evaluate(txtWidth.Text)), WorldValue(calc.Evaluate(txtHeight.Text)), PointTypes.Vertex);
                    esgRegion extent = surface.Redlines.SelectionRegion;
                    esgPoint pos = extent.GetLocation(alignSelected.Alignment);

                    // The factors are ratios of the new size to the current extent. A region 20
                    // wide with 30 typed gives 1.5. A zero-width or zero-height region gives a
                    // non-finite factor, because double division does not throw.
                    double changeX = newSize.X / extent.Width;
                    double changeY = newSize.Y / extent.Height;

                    foreach (esgGraphic obj in surface.Redlines.Selection)
                    {
                        obj.Scale(pos, changeX, changeY);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    RaiseRedlineChanged("Edit");
                    RefreshDrawing();
                    UpdateToolbarState();
                }
            }
        }

        private void ConstructionValuesChanged()
        {
            // The relative-point button needs both lock values to parse.
            cmdClickReletivePoint.Enabled = ValidLockAngle() && ValidLockDistance();

            // The assignment inside the condition sets Enabled to the validity and then tests it.
            // Only valid text reaches the surface; invalid text leaves the surface's previous
            // constraint flag and value in place.
            if (cmdLockAngle.Enabled = ValidLockAngle())
            {
                surface.ConstrainAngle = cmdLockAngle.Checked;
                surface._fltConstrainAngleTo = SafeDataCaster.ToFloat(txtLockAngle.Text);
            }

            if (cmdLockDistance.Enabled = ValidLockDistance())
            {
                surface.ConstrainDistance = cmdLockDistance.Checked;
                surface._fltConstrainDistanceTo = SafeDataCaster.ToFloat(txtLockDistance.Text);
            }
        }

        #endregion

        #region CONSTRUCTION HELPER

        private void cmdLockDistance_Click(object sender, EventArgs e)
        {
            // The distance and angle locks are mutually exclusive: checking one unchecks the
            // other.
            if (cmdLockDistance.Checked) cmdLockAngle.Checked = false;
            ConstructionValuesChanged();
        }

        private void cmdLockAngle_Click(object sender, EventArgs e)
        {
            if (cmdLockAngle.Checked) cmdLockDistance.Checked = false;
            ConstructionValuesChanged();
        }

        private bool ValidLockAngle()
        {
            try
            {
                // Validity means float.Parse succeeds under the current culture. Empty or
                // non-numeric text throws and returns false.
                float.Parse(txtLockAngle.Text);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private bool ValidLockDistance()
        {
            try
            {
                float.Parse(txtLockDistance.Text);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void txtLockDistance_Enter(object sender, EventArgs e)
        {
            txtLockDistance.SelectAll();
        }

        private void txtLockAngle_Enter(object sender, EventArgs e)
        {
            txtLockAngle.SelectAll();
        }

        private void txtLockDistance_TextChanged(object sender, EventArgs e)
        {
            // Editing the text turns its own lock on and, through the click handler, the other
            // lock off. As a result ConstructionValuesChanged runs twice: once inside the click
            // handler and once here.
            cmdLockDistance.Checked = true;
            cmdLockDistance_Click(sender, e);
            ConstructionValuesChanged();
        }

        private void txtLockAngle_TextChanged(object sender, EventArgs e)
        {
            // This is the same sequence as for the distance text, with the roles of the two locks
            // swapped.
            cmdLockAngle.Checked = true;
            cmdLockAngle_Click(sender, e);
            ConstructionValuesChanged();
        }

        private void cmdClickReletivePoint_Click(object sender, EventArgs e)
        {
            // Overwrites surface.ptLastClicked with the active tool's last point. If that point is
            // not valid, the method stops before any text is parsed.
            surface.ptLastClicked = surface.toolActive.LastPoint();
            if (!surface.ptLastClicked.IsValid) return;

            // The distance passes through ScaleDistanceValue, while the angle text is used as
            // parsed. Both are parsed with float.Parse, so this relies on the button being enabled
            // only when ConstructionValuesChanged found both values valid.
            esgPoint ptTo = surface.ptLastClicked.Project(
                ScaleDistanceValue(float.Parse(txtLockDistance.Text)),
                float.Parse(txtLockAngle.Text),
                PointTypes.Vertex
                );

            // Compose a reletive move event based on the current params
            ToolEventArgs p = new ToolEventArgs(
                MouseButtons.Left,
                1,
                0, 0, 0,
                ptTo,
                ptTo
                );

            // Simulate mouse events to attain reletive move
            surface.toolActive.OnMouseDown(surface, p);
            // Down, move and up all use the same ToolEventArgs, so the tool sees a click with no
            // drag at the projected point.
            surface.toolActive.OnMouseMove(surface, p);
            surface.toolActive.OnMouseUp(surface, p);
        }

        #endregion

        #endregion

        #region SCRATCH AREA

        private void cmdTest_Click(object sender, EventArgs e)
        {
            // Adds a composite polyline from (0,0) through (10,0), an Arc point at (15,5), (10,10)
            // and (0,10) to the current redline layer.
            esgCompositPolyline p = new esgCompositPolyline(0, 0);
            p.AddPoint(10, 0 , PointTypes.Vertex);
            p.AddPoint(15, 5 , PointTypes.Arc);
            p.AddPoint(10, 10 , PointTypes.Vertex);
            p.AddPoint(0, 10 , PointTypes.Vertex);
            RenderSurface.Redlines.CurrentLayer.Add(p);

            // Second geometry
            esgCompositPolygon p2 = new esgCompositPolygon(30, 10);
            p2.AddPoint(40, 10, PointTypes.Vertex);
            p2.AddPoint(45, 5, PointTypes.Arc);
            p2.AddPoint(40, 0, PointTypes.Vertex);
            p2.AddPoint(30, 0, PointTypes.Vertex);
            p2.FillStyle = Brushes.LightBlue;
            RenderSurface.Redlines.CurrentLayer.Add(p2);

            ZoomFit();
            RefreshDrawing();
        }

        private void cmdTest_Click_1(object sender, EventArgs e)
        {
            // Adds one marker at (10,10) with circle, center and cross style flags combined, then
            // fits and redraws.
            esgMarker p = new esgMarker(new esgPoint(10, 10, PointTypes.Vertex), 1f, false) {Style = MarkerDrawStyles.Circle | MarkerDrawStyles.Center | MarkerDrawStyles.Cross };
            RenderSurface.Redlines.CurrentLayer.Add(p);
            ZoomFit();
            RefreshDrawing();
        }

        #endregion

        #endregion

        /// <summary>
        /// Satisfies ILocalize and changes nothing when called.
        /// </summary>
        public void Localize( sytarexLocalization Service )
        {
        }

        private void surface_GeometryDoubleClick(esgGraphic Geometry)
        {
            // Nothing is raised unless GeometryDoubleClick is set.
            if (GeometryDoubleClick != null) GeometryDoubleClick(Geometry);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The panels sit left to right as tools, snap, edit, piece, style, aids. shw tests
            // whether all six fit, shw2 whether all but snap fit, and aids is tested without snap
            // or piece. For example, with widths of 100, 150, 120, 130, 110 and 90 in that order
            // and a control 650 wide: 700 does not fit so snap is hidden, 550 fits so piece stays,
            // and 420 fits so aids stays.
            bool shw = (panelSnap.Width + panelTools.Width + panelPiece.Width + panelAids.Width + panelEdit.Width + panelStyle.Width) < this.Width;
            bool shw2 = (panelTools.Width + panelPiece.Width + panelAids.Width + panelEdit.Width + panelStyle.Width) < this.Width;


            panelSnap.Visible = shw;

            // When snap is hidden, edit moves up against the tools panel. The position of
            // panelSnap itself is not set here.
            if (shw) panelEdit.Left = panelSnap.Right;
            else panelEdit.Left = panelTools.Right;

            // Piece is placed after edit even when hidden. Style is then placed after piece or, if
            // piece is hidden, after edit.
            panelPiece.Left = panelEdit.Right;
            panelPiece.Visible = shw2;

            if (shw2) panelStyle.Left = panelPiece.Right;
            else panelStyle.Left = panelEdit.Right;

            panelAids.Left = panelStyle.Right;
            panelAids.Visible = (panelTools.Width + panelAids.Width + panelEdit.Width + panelStyle.Width) < this.Width;
        }

        private void cmdRedlineSnapPoint_Click(object sender, EventArgs e)
        {
            // Each snap button copies its checked state straight into the matching surface field,
            // then refreshes the toolbar.
            surface._blnSnapPoint = cmdRedlineSnapPoint.Checked;
            UpdateToolbarState();
        }

        private void cmdRedlineSnapMidpoint_Click(object sender, EventArgs e)
        {
            surface._blnSnapMidPoint = cmdRedlineSnapMidpoint.Checked;
            UpdateToolbarState();
        }

        private void cmdRedlineSnapNearest_Click(object sender, EventArgs e)
        {
            surface._blnSnapNearest = cmdRedlineSnapNearest.Checked;
            UpdateToolbarState();
        }

        private void cmdSnapOrtho_Click(object sender, EventArgs e)
        {
            surface._blnSnapOrtho = cmdSnapOrtho.Checked;
            UpdateToolbarState();
        }

        private void cmdRedlineSnapAlign_Click(object sender, EventArgs e)
        {
            surface._blnSnapAlignment = cmdRedlineSnapAlign.Checked;
            UpdateToolbarState();
        }

        private void cmdRedlineSnapGrid_Click(object sender, EventArgs e)
        {
            surface._blnSnapGrid = cmdRedlineSnapGrid.Checked;
            UpdateToolbarState();
        }

        #region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
        {
            // The designer's components container is disposed only on an explicit Dispose and only
            // if it exists, before the base control disposes.
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion
    }
}
