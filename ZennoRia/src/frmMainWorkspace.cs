using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using ixreLor;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Popups;
using ZennoRia.Controls.DropDown;
using ZennoRia.Misc_Forms;
using ZennoRia.PA;
using ZennoRia.Properties;

namespace ZennoRia
{
    /// <summary>
    /// The main window's workspace (open, save, new, undo), its drawing of the piece and probes
    /// in the active view, and the commands of its menus and tool bar.
    /// </summary>
    public partial class frmMain
    {
        /// <summary>The workspace has changes that are not saved.</summary>
        public bool _blnChanged = false;

        private sytarexRecentFileList srvRecentFileList;
        private ProbePicker objProbePicker;
        private Popup mPopup;
        private frmRenderingTime _renderingTimeForm;

        /// <summary>
        /// Set while a workspace is loaded or a probe box taken down: the beamset forms that
        /// close then take no undo snapshots.
        /// </summary>
        private bool _blnUndoSuspended = false;

        /// <summary>Set once the window has saved its settings on closing and the program exits.</summary>
        private bool _blnExiting = false;

        /// <summary>The piece and the probes as last drawn in the main window's view.</summary>
        private esgLayer layerPiece = new esgLayer("Piece");
        private esgLayer layerProbe = new esgLayer("Probes");

        #region "Workspace"

        /// <summary>
        /// The workspace as XML: the document information, the piece with its weld, every probe
        /// with its beamsets, and the redlines of both views.
        /// </summary>
        private XmlDocument WorkspaceXML()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Workspace");
            doc.AppendChild(root);
            sytarexXML.AddAttribute(root, "SchemaVersion", Program.SchemaVersion);
            sytarexXML.AddAttribute(root, "SoftwareVersion", Program.SoftwareVersion);
            root.AppendChild(Program.DrawingInfo.BuildXMLNode(doc));
            root.AppendChild(Program.Piece.BuildXMLNode(doc));
            XmlElement probes = sytarexXML.AddElement(root, "Probes");
            foreach (ProbeUIBox box in mcolProbes)
            {
                probes.AppendChild(box.BuildXMLNode(doc));
            }
            RedlinesSideView.XMLSave(sytarexXML.AddElement(root, "RedlinesSideView"));
            RedlinesTopView.XMLSave(sytarexXML.AddElement(root, "RedlinesTopView"));
            return doc;
        }

        /// <summary>
        /// Replaces the workspace shown with the one in the XML and draws it.
        /// </summary>
        private void LoadWorkspaceXML(XmlDocument doc)
        {
            _blnUndoSuspended = true;
            try
            {
                LoadWorkspaceNodes(doc.DocumentElement);
            }
            finally
            {
                _blnUndoSuspended = false;
            }
        }

        private void LoadWorkspaceNodes(XmlElement root)
        {
            CloseParameterForms();
            while (mcolProbes.Count > 0)
            {
                RemoveProbe(mcolProbes[0]);
            }

            Program.DrawingInfo = new WorkspaceInformation();
            XmlElement info = sytarexXML.FindNode(root, "DrawingInfo");
            if (info != null)
            {
                Program.DrawingInfo.ParseXMLNode(info);
            }
            Program.Piece = new Piece();
            XmlElement piece = sytarexXML.FindNode(root, "Piece");
            if (piece != null)
            {
                Program.Piece.ParseXMLNode(piece);
            }
            LoadPieceParameters();
            LoadRedlines(RedlinesSideView, sytarexXML.FindNode(root, "RedlinesSideView"));
            LoadRedlines(RedlinesTopView, sytarexXML.FindNode(root, "RedlinesTopView"));

            XmlElement probes = sytarexXML.FindNode(root, "Probes");
            if (probes != null)
            {
                foreach (XmlNode node in probes.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    ProbeUIBox box = element == null ? null : NewProbeBox(element);
                    if (box != null)
                    {
                        AddProbeBox(box);
                    }
                }
            }

            Program.ReflectiveGeometries = null;
            UpdatePieceControls();
        }

        private static void LoadRedlines(esgLayers Redlines, XmlElement Node)
        {
            if (Node == null)
            {
                Redlines.Clear();
                return;
            }
            Redlines.XMLLoad(Node);
        }

        /// <summary>
        /// Opens a workspace file; false, after telling the user why, when it cannot be read.
        /// </summary>
        public bool WorkspaceOpen(string FileName)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.XmlResolver = null;
                doc.Load(FileName);
                Cursor = Cursors.WaitCursor;
                LoadWorkspaceXML(doc);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Open Workspace", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            WorkspaceFileNamed(FileName);
            UndoInit();
            _blnChanged = false;
            return true;
        }

        public void WorkspaceSave(string FileName)
        {
            WorkspaceXML().Save(FileName);
            WorkspaceFileNamed(FileName);
            _blnChanged = false;
        }

        /// <summary>
        /// The workspace now lives in FileName: it is the last one opened and heads the recent
        /// files.
        /// </summary>
        private void WorkspaceFileNamed(string FileName)
        {
            mstrFileName = FileName;
            sytarexRegistry.AppSetting.Save("LastOpenWorkspace", FileName);
            sytarexRegistry.AppSetting.Save("LastOpenFolder", sytarexFileSpec.ExtractPath(FileName));
            srvRecentFileList.AddFile(FileName);
            Text = Application.ProductName + " - " + sytarexFileSpec.ExtractFullName(FileName);
        }

        /// <summary>
        /// Asks whether to save a changed workspace; false when the user cancels (or cancels the
        /// save), so that what was about to replace the workspace does not happen.
        /// </summary>
        private bool SaveChanges()
        {
            if (!_blnChanged)
            {
                return true;
            }
            switch (MessageBox.Show(this, "The workspace has changed. Do you want to save the changes?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    mnuFileSaveWorkspace_Click(null, null);
                    return !_blnChanged;
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        public void cmdFileNewWorkspace_Click(object sender, EventArgs e)
        {
            if (!SaveChanges())
            {
                return;
            }
            CloseParameterForms();
            while (mcolProbes.Count > 0)
            {
                RemoveProbe(mcolProbes[0]);
            }
            Program.DrawingInfo = new WorkspaceInformation();
            Program.Piece = new Piece();
            UpdatePieceParameters();
            RedlinesSideView.Clear();
            RedlinesTopView.Clear();
            Program.intProbeNum = 1;
            Program.intBeamsetNum = 1;
            Program.ReflectiveGeometries = null;
            mstrFileName = "";
            Text = Application.ProductName;
            UpdatePieceControls();
            UndoInit();
            _blnChanged = false;
        }

        private void mnuFileOpenWorkspace_Click(object sender, EventArgs e)
        {
            if (!SaveChanges())
            {
                return;
            }
            using (OpenFileDialog theDialog = new OpenFileDialog())
            {
                theDialog.Title = "Open Workspace";
                theDialog.Filter = dlgFileSave.Filter;
                theDialog.DefaultExt = dlgFileSave.DefaultExt;
                theDialog.InitialDirectory = sytarexRegistry.AppSetting.Load("LastOpenFolder", Program.DataPath);
                if (theDialog.ShowDialog(this) == DialogResult.OK)
                {
                    WorkspaceOpen(theDialog.FileName);
                }
            }
        }

        private void cmdWorkspaceLoad_Click(object sender, EventArgs e)
        {
            mnuFileOpenWorkspace_Click(sender, e);
        }

        /// <summary>
        /// Saves to the workspace's file; a workspace without one asks for it (Save As).
        /// </summary>
        private void mnuFileSaveWorkspace_Click(object sender, EventArgs e)
        {
            if (mstrFileName.Length == 0)
            {
                cmdFileSaveAs_Click(sender, e);
                return;
            }
            WorkspaceSave(mstrFileName);
        }

        private void cmdWorkspaceSave_Click(object sender, EventArgs e)
        {
            mnuFileSaveWorkspace_Click(sender, e);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region "Undo"

        /// <summary>
        /// Starts a new undo history whose first entry is the workspace as it is now.
        /// </summary>
        public void UndoInit()
        {
            Program.srvUndo = new UndoManager();
            Program.srvUndo.Add("", WorkspaceXML().OuterXml);
            UpdateToolbarState();
        }

        /// <summary>
        /// Records the workspace after a change, under the caption of the change.
        /// </summary>
        public void UndoSnapshot(string Caption)
        {
            if (_blnUndoSuspended)
            {
                return;
            }
            Program.srvUndo.Add(Caption, WorkspaceXML().OuterXml);
            _blnChanged = true;
            UpdateToolbarState();
        }

        public void PerformUndo(int Steps)
        {
            LoadUndoState(Program.srvUndo.Undo(Steps));
        }

        public void PerformRedo(int Steps)
        {
            LoadUndoState(Program.srvUndo.Redo(Steps));
        }

        private void LoadUndoState(string XML)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XML);
            LoadWorkspaceXML(doc);
            _blnChanged = true;
            UpdateToolbarState();
        }

        private void mnuEditRedo_Click(object sender, EventArgs e)
        {
            PerformRedo(1);
        }

        #endregion

        #region "Probes"

        /// <summary>
        /// A probe chosen in the probe picker (the sender): it is named and added to the probe
        /// strip, and the drawing shows it.
        /// </summary>
        public void AddProbe(object sender, EventArgs e)
        {
            ProbeUIBox box = (ProbeUIBox)sender;
            box.Text = "Probe " + Program.intProbeNum++;
            AddProbeBox(box);
            Render(null, null);
        }

        /// <summary>
        /// The probe box of a probe's XML (its Type names the kind of probe), or null for a kind
        /// not known.
        /// </summary>
        private static ProbeUIBox NewProbeBox(XmlElement Node)
        {
            ProbeUIBox box;
            switch (sytarexXML.GetAttribute(Node, "Type"))
            {
                case "PA":
                    box = new PAProbeUIBox();
                    break;
                case "UT":
                    box = new UTProbeUIBox();
                    break;
                case "TOFD":
                    box = new TOFDProbeUIBox();
                    break;
                default:
                    return null;
            }
            box.ParseXMLNode(Node);
            return box;
        }

        private void AddProbeBox(ProbeUIBox Box)
        {
            Box.Update += Render;
            Box.LayoutChanged += ProbeLayoutChanged;
            Box.DeleteProbe += ProbeDelete;
            Box.CloneProbe += ProbeClone;
            Box.ViewMode = cmdViewTop.Checked ? ViewModes.Top : ViewModes.Side;
            mcolProbes.Add(Box);
            ProbeScrollContainer.Controls.Add(Box);
            LayoutProbes();
        }

        private void RemoveProbe(ProbeUIBox Box)
        {
            bool suspended = _blnUndoSuspended;
            _blnUndoSuspended = true;
            Box.CloseParameterForms();
            mcolProbes.Remove(Box);
            ProbeScrollContainer.Controls.Remove(Box);
            Box.Dispose();
            _blnUndoSuspended = suspended;
            LayoutProbes();
        }

        /// <summary>
        /// Puts the probe boxes side by side in the strip, which scrolls when they are wider
        /// than the window.
        /// </summary>
        private void LayoutProbes()
        {
            int x = 0;
            int height = ProbeScrollContainer.Height;
            foreach (ProbeUIBox box in mcolProbes)
            {
                box.Location = new Point(x, 0);
                x += box.Width + 3;
                height = Math.Max(height, box.Height);
            }
            ProbeScrollContainer.Size = new Size(Math.Max(x, 1), height);
        }

        private void ProbeLayoutChanged(object sender, EventArgs e)
        {
            LayoutProbes();
        }

        private void ProbeDelete(object sender, EventArgs e)
        {
            RemoveProbe((ProbeUIBox)sender);
            Render(null, null);
            UndoSnapshot("Delete Probe");
        }

        private void ProbeClone(object sender, EventArgs e)
        {
            ProbeUIBox box = ((ProbeUIBox)sender).Clone();
            box.Text = "Probe " + Program.intProbeNum++;
            AddProbeBox(box);
            Render(null, null);
            UndoSnapshot("Clone Probe");
        }

        /// <summary>
        /// Adds a probe saved alone (the probe box's Save Probe) to the workspace.
        /// </summary>
        private void probeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog theDialog = new OpenFileDialog())
            {
                theDialog.Title = "Import Probe";
                theDialog.Filter = "Probe (*.ebpr)|*.ebpr";
                if (theDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(theDialog.FileName);
                ProbeUIBox box = NewProbeBox(doc.DocumentElement);
                if (box == null)
                {
                    MessageBox.Show(this, "The file holds no probe.", "Import Probe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                AddProbeBox(box);
                Render(null, null);
                UndoSnapshot("Import Probe");
            }
        }

        #endregion

        #region "Drawing"

        /// <summary>
        /// Draws the piece and the probes again in the view shown (side or top), and records
        /// how long it took.
        /// </summary>
        public void Render(object sender, EventArgs e)
        {
            _watch.Restart();
            UpdatePieceParameters();
            if (cmdViewTop.Checked)
            {
                RenderTopView(CadSurface.RenderSurface);
            }
            else
            {
                RenderSideView(CadSurface.RenderSurface);
            }
            CadSurface.RefreshDrawing();
            _watch.Stop();
            _renderingTimes.Add(_watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Puts the side view on Surface: the piece, the side view redlines, and the probes with
        /// their beams traced through the piece's and the redlines' reflective geometry.
        /// </summary>
        public void RenderSideView(RenderSurface Surface)
        {
            esgLayer piece = new esgLayer("Piece");
            Program.Piece.RenderSideView(piece);
            esgLayer probes = new esgLayer("Probes");
            foreach (ProbeUIBox box in mcolProbes)
            {
                box.RenderSideView(probes);
            }

            esgLayer scene = new esgLayer("Reflective");
            foreach (esgGraphic graphic in piece)
            {
                if (graphic.Reflective)
                {
                    scene.Add(graphic);
                }
            }
            scene.AddRange(RedlinesSideView.Reflective);
            Program.ReflectiveGeometries = scene;
            Program.colTransducerFaces = new List<esgLine>();
            foreach (ProbeUIBox box in mcolProbes)
            {
                if (box.DisplayOnDrawing)
                {
                    Program.colTransducerFaces.Add(box.TransducerBaseLine());
                }
            }
            foreach (ProbeUIBox box in mcolProbes)
            {
                box.AddBeamsetsToDrawing(probes);
            }
            ShowLayers(Surface, piece, probes, RedlinesSideView);
        }

        /// <summary>
        /// Puts the top view on Surface: the piece seen from above, the top view redlines and
        /// the probes.
        /// </summary>
        public void RenderTopView(RenderSurface Surface)
        {
            esgLayer piece = new esgLayer("Piece");
            Program.Piece.RenderTopView(piece);
            esgLayer probes = new esgLayer("Probes");
            foreach (ProbeUIBox box in mcolProbes)
            {
                box.RenderTopView(probes);
            }
            ShowLayers(Surface, piece, probes, RedlinesTopView);
        }

        private void ShowLayers(RenderSurface Surface, esgLayer Piece, esgLayer Probes, esgLayers Redlines)
        {
            Surface.Layers.Clear();
            Surface.Layers.Add(Piece);
            Surface.Layers.Add(Probes);
            Surface.Redlines = Redlines;
            if (Surface == CadSurface.RenderSurface)
            {
                layerPiece = Piece;
                layerProbe = Probes;
            }
        }

        private void renderBox_GetPieceMaterialInfo(object Sender, MaterialInfo Info)
        {
            Info.MaterialName = Program.Piece.MaterialName;
            Info.VelocityLong = Program.Piece.VelocityLong;
            Info.VelocityShear = Program.Piece.VelocityShear;
        }

        /// <summary>
        /// A redline layer was shown or hidden: its reflective geometry joins or leaves the ray
        /// trace.
        /// </summary>
        private void renderBox_LayerVisibilityChanged(object sender, EventArgs e)
        {
            _blnChanged = true;
            Render(sender, e);
        }

        private void renderBox_ProgressChanged(int PercentComplete)
        {
            Progress.Value = Math.Max(0, Math.Min(100, PercentComplete));
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
            {
                LayoutProbes();
            }
        }

        /// <summary>
        /// The first time the window is active, the update check is started.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            if (_blnAutoUpdateCheck)
            {
                _blnAutoUpdateCheck = false;
                timerAutoUpdateCheck.Enabled = true;
            }
        }

        private void cmdZoomIn_Click(object sender, EventArgs e)
        {
            CadSurface.ZoomIn();
        }

        private void cmdZoomOut_Click(object sender, EventArgs e)
        {
            CadSurface.ZoomOut();
        }

        private void cmdZoomFit_Click(object sender, EventArgs e)
        {
            CadSurface.ZoomFit(cmdViewTop.Checked ? FitAlignment.Beam_Index : FitAlignment.Screen_Center);
        }

        private void cmdPropertiesPiece_Click(object sender, EventArgs e)
        {
            UpdatePieceForm();
            ShowEditor(objPieceEditor);
        }

        private void cmdWeldProperties_Click(object sender, EventArgs e)
        {
            UpdateWeldForm();
            ShowEditor(objWeldEditor);
        }

        private void ShowEditor(Form Editor)
        {
            if (!Editor.Visible)
            {
                Editor.Show(this);
            }
            Editor.Activate();
        }

        /// <summary>
        /// The options dialog; after OK the drawing, the sliders and the mouse wheel follow the
        /// options.
        /// </summary>
        private void cmdOptions_Click(object sender, EventArgs e)
        {
            if (Program.Options.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            CadSurface.ScaleMode = Program.Options.DrawingScaleUnits();
            lblUnit.Image = CadSurface.ScaleMode == ScaleUnits.Metric ? Resources.unit_mm : Resources.unit_in;
            InitFormOptions();
            Common.InitValueScale(objPieceEditor);
            Common.InitValueScale(objWeldEditor);
            foreach (ProbeUIBox box in mcolProbes)
            {
                Common.InitValueScale(box);
            }
            BroadcastUpdateAllParameterBounds();
            Render(null, null);
        }

        private void cmdToolsDeleteDuplicateGeometries_Click(object sender, EventArgs e)
        {
            Progress.Visible = true;
            CadSurface.DeleteDuplicateGeometries(CadSurface.Redlines);
            Progress.Visible = false;
        }

        private void cmdEditCopyBitmap_Click(object sender, EventArgs e)
        {
            CadSurface.CopyBitmapToClipboard();
        }

        private void cmdEditCopyMetafile_Click(object sender, EventArgs e)
        {
            CadSurface.CopyMetafileToClipboard(EmfType.EmfPlusDual);
        }

        private void cmdScapshot_Click(object sender, EventArgs e)
        {
            CadSurface.CopyBitmapToClipboard();
        }

        private void cmdSnapshotSVG_Click(object sender, EventArgs e)
        {
            CadSurface.CopySVGToClipboard();
        }

        private void mnuFileExportRedlines_Click(object sender, EventArgs e)
        {
            CadSurface.Redlines.Export();
        }

        private void buttonShowRenderingTime_Click(object sender, EventArgs e)
        {
            if (!_renderingTimeForm.Visible)
            {
                _renderingTimeForm.Show(this);
            }
            _renderingTimeForm.Activate();
        }

        private void cmdAdminScreen1024x768_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
            Size = new Size(1024, 768);
        }

        private void cmdAdminScreen1280x1024_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
            Size = new Size(1280, 1024);
        }

        #endregion

        #region "Help and licences"

        private void mhuHelpContents_Click(object sender, EventArgs e)
        {
            OpenBesideProgram("ZennoRia.html");
        }

        private void mnuHelpIndex_Click(object sender, EventArgs e)
        {
            OpenBesideProgram("ZennoRia.html");
        }

        private void cmdHelpReleaseHistory_Click(object sender, EventArgs e)
        {
            OpenBesideProgram("ReleaseHistory.txt");
        }

        /// <summary>
        /// Opens a file shipped beside the program with its usual viewer.
        /// </summary>
        private static void OpenBesideProgram(string FileName)
        {
            var p = new Process();
            p.StartInfo.FileName = sytarexFileSpec.ExtractPath(Application.ExecutablePath) + FileName;
            p.StartInfo.UseShellExecute = true;
            p.Start();
        }

        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, Application.ProductName + "\nVersion " + Application.ProductVersion + "\n\n" + Application.CompanyName, "About " + Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void cmdHelpUpdate_Click(object sender, EventArgs e)
        {
            CheckForUpdate(false);
        }

        private void AutoUpdateCheck()
        {
            CheckForUpdate(true);
        }

        /// <summary>
        /// Compares this version with the one named by the file or page of the UpdateURL
        /// setting, and tells the user when it is newer; unless Silent, also when it is not, or
        /// when it cannot be read. Nothing happens without the setting.
        /// </summary>
        private void CheckForUpdate(bool Silent)
        {
            string url = sytarexRegistry.AppSetting.Load("UpdateURL");
            if (url.Length == 0)
            {
                return;
            }
            Version current = new Version(Application.ProductVersion);
            Version latest;
            try
            {
                using (WebClient client = new WebClient())
                {
                    latest = new Version(client.DownloadString(url).Trim());
                }
            }
            catch (Exception ex)
            {
                if (!Silent)
                {
                    MessageBox.Show(this, "The update information could not be read: " + ex.Message, "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            if (latest > current)
            {
                MessageBox.Show(this, string.Format("{0} {1} is available; this is version {2}.", Application.ProductName, latest, current), "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!Silent)
            {
                MessageBox.Show(this, string.Format("This version ({0}) is the latest.", current), "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The add-on modules and whether the key licenses each.
        /// </summary>
        private void mnuToolsAddOnManager_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "ZONAL: " + (Program.MODULE_Zonal ? "licensed" : "not licensed"), "Add-on Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void mnuZONALLicenseActivate_Click(object sender, EventArgs e)
        {
            if (Program.GetZonalLicenseManager().ActivationPrompt() == SoftLicense.ActivationLevels.Full)
            {
                Program.MODULE_Zonal = true;
            }
        }

        private void mnuZONALLicenseDeactivate_Click(object sender, EventArgs e)
        {
            if (Program.GetZonalLicenseManager().DeActivate())
            {
                Program.MODULE_Zonal = false;
            }
        }

        /// <summary>
        /// The workspace information at its instrument settings.
        /// </summary>
        private void cmdInstrument_Click(object sender, EventArgs e)
        {
            frmWorkspaceInfo objForm = new frmWorkspaceInfo();
            objForm.DrawingInfo = Program.DrawingInfo;
            objForm.ShowInstrument();
            objForm.ShowDialog(this);
            if (objForm.Changed)
            {
                _blnChanged = true;
            }
        }

        #endregion
    }
}
