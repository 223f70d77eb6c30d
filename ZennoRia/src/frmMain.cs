/*
 * Main drawing window that ties the CAD surface, the piece and weld editor windows, the probe
 * boxes and the file, print and undo commands to the shared Program.Piece. The constructor and
 * Load read saved view and snap settings, and FormClosing writes them back. Most piece or view
 * changes follow the same path: change Program.Piece or the active redline set, reset
 * Program.ReflectiveGeometries, refresh the dependent controls, call Render and often ZoomFit.
 * Edits set _blnChanged and usually call UndoSnapshot, and SaveChanges guards closing and opening
 * another workspace. The probe boxes in mcolProbes get updates by broadcast loops over the whole
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZennoRia.Controls.DropDown;
using ZennoRia.Misc_Forms;
using ZennoRia.Properties;
using ZennoRia.Reporting;
using ZennoRia.Utilities;
using MiraRa;
using MiraRa.Utilities;
using ixreLor;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Forms;
using SYTAREX.UI.Misc_Forms;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;
using Microsoft.VisualBasic;

namespace ZennoRia
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Two separate redline sets, one for the side view and one for the top view;
		/// CadSurface.Redlines points at exactly one of them, and that choice decides which view is
		/// shown and where imports go.
		/// </summary>
		public esgLayers RedlinesSideView = new esgLayers();
		public esgLayers RedlinesTopView = new esgLayers();
		
		private bool _blnAutoUpdateCheck = true;

		/// <summary>
		/// Probe boxes shown in the window; the broadcast methods below walk this list, so a probe
		/// box only gets bound, view-mode and toolbar updates while it is in it.
		/// </summary>
		public List<ProbeUIBox> mcolProbes = new List<ProbeUIBox>();
		public string mstrFileName = "";
		public frmPieceEditor objPieceEditor = new frmPieceEditor();

		public frmAdvancedWeldEditor objWeldEditor = new frmAdvancedWeldEditor();

		#region "Timing Added Feb 2020"
        /// <summary>
        /// Filled elsewhere and handed by reference to the rendering-time form in frmMain_Load.
        /// </summary>
        private List<long> _renderingTimes = new List<long>();
        private System.Diagnostics.Stopwatch _watch = new System.Diagnostics.Stopwatch();
        #endregion
		public frmMain()
		{
			
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			
			// The recent-files service fills cmdFilesRecentWorkspaces and raises OpenRecentFile
			// when an entry is picked.
			srvRecentFileList = new sytarexRecentFileList(cmdFilesRecentWorkspaces);
			srvRecentFileList.OpenRecentFile += OpenRecentFile;

			// Set globally first, then copied onto the status bar, so all tool strips share the
			// same renderer.
			ToolStripManager.Renderer = new PlasticToolStripRenderer();
			((ToolStrip)theSatusBar).Renderer = ToolStripManager.Renderer;
			
			// Add any initialization after the InitializeComponent() call
			sytarexRegistry.FormSetting.Load(this);
			StaticLocalization.LocalizeControls(this, toolTips);
			StaticLocalization.LocalizeComponents(components);
			
			// Both editors edit the same Program.Piece object and call Render through their Update
			// events, so every slider change redraws the surface.
			objPieceEditor.thePiece = Program.Piece;
			objPieceEditor.Update += Render;
			objPieceEditor.ParameterChanged += PieceParameterChanged;
			
			objWeldEditor.thePiece = Program.Piece;
			objWeldEditor.Update += Render;
			objWeldEditor.ShowZones = false;
			
			// ShowAlignmentMarker, ShowRulers and SnapGrid default to on; the other flags use
			// LoadBool's own default. FormClosing saves the same keys.
			CadSurface.ShowAlignmentMarker = sytarexRegistry.AppSetting.LoadBool("ShowAlignmentMarker", true);
			CadSurface.ShowCrossHair = sytarexRegistry.AppSetting.LoadBool("ShowCrossHair");
			CadSurface.ShowGrid = sytarexRegistry.AppSetting.LoadBool("ShowGrid");
			CadSurface.ShowGridAxis = sytarexRegistry.AppSetting.LoadBool("ShowGridAxis");
			CadSurface.ShowRulers = sytarexRegistry.AppSetting.LoadBool("ShowRulers", true);
			CadSurface.SnapGrid = sytarexRegistry.AppSetting.LoadBool("SnapGrid", true);
			CadSurface.SnapOrtho = sytarexRegistry.AppSetting.LoadBool("SnapOrtho");
			CadSurface.SnapPoint = sytarexRegistry.AppSetting.LoadBool("SnapPoint");
			CadSurface.SnapAlign = sytarexRegistry.AppSetting.LoadBool("SnapAlign");
			
			CadSurface.ScaleMode = Program.Options.DrawingScaleUnits();
			// The unit icon follows the drawing scale: mm for Metric and inches for anything else.
			if (CadSurface.ScaleMode == ScaleUnits.Metric)
			{
				lblUnit.Image = Resources.unit_mm;
			}
			else
			{
				lblUnit.Image = Resources.unit_in;
			}
			
			CadSurface.ActiveTool = esgTools.None;
			
			
			CadSurface.BringToFront();
			CadSurface.Dock = DockStyle.Fill;
			// Starts in the side view, so RedlinesSideView is the active redline set until
			// cmdViewTop is clicked.
			CadSurface.Redlines = this.RedlinesSideView;
			
			sytarexRegistry.FormSetting.InitMainForm(this, true);
			
			objProbePicker = new ProbePicker();
			objProbePicker.AddProbe += AddProbe;
			
			// The probe picker sits in a popup hung on the add-probe button; ProbePickerClosed
			// drops both references when the popup closes.
			mPopup = new Popup(objProbePicker);
			mPopup.Closed += ProbePickerClosed;
			cmdAddProbe.DropDown = mPopup;
			
			// Runs last, after the editors are bound to Program.Piece.
			UndoInit();
		}

		private void frmMain_Load(object sender, EventArgs e)
		{
			// Ensure fonts
			menuMain.SetBestUnicodeFont();
			theSatusBar.SetBestUnicodeFont();
			toolBar.SetBestUnicodeFont();
			
			// The VRML export command shows only when the "VRML" app setting is on.
			cmdFileVRML.Visible = sytarexRegistry.AppSetting.LoadBool("VRML");
			
			ProbeContainer.HorizontalScroll.Visible = true;
			
			
			dlgFileSave.InitialDirectory = sytarexRegistry.AppSetting.Load("LastOpenFolder", Program.DataPath);
			
			InitFormOptions();
			
			// Max out window
			frmMain_Resize(sender, e);
			
			// With a debugger attached the window moves to the left edge of the second screen.
			if (Debugger.IsAttached)
			{
				this.Left = sytarexScreen.SecondaryScreen.Bounds.Left;
			}
			
			timerHASPCheck.Enabled = true;
			cmdHelpDeactivate.Visible = false;
			
			// The admin menu shows with a debugger attached or when the ShowAdminMenu setting is
			// on.
			mnuAdmin.Visible = Debugger.IsAttached || sytarexRegistry.AppSetting.LoadBool("ShowAdminMenu");
			cmdFileImportDXF.Visible = sytarexRegistry.AppSetting.SettingExists("UpdateURL");
			
			Application.DoEvents();
			// Created after DoEvents has let the window finish showing, and given the shared list
			// of rendering times.
			_renderingTimeForm = new frmRenderingTime();
			_renderingTimeForm.RenderingTimes = _renderingTimes;
		}
		
		

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Mono's Application.Exit (below) raises FormClosing again: that second call has nothing to do.
			if (_blnExiting) return;
			// Save any existing unsaved data
			if (!SaveChanges())
			{
				// Cancelling the close keeps the window open when SaveChanges reports that the
				// user backed out.
				e.Cancel = true;
				return;
			}
			
			timerHASPCheck.Enabled = false; // Stop HASP polling key
			
			sytarexRegistry.FormSetting.Save(this);
			sytarexRegistry.AppSetting.SaveBool("ShowAlignmentMarker", CadSurface.ShowAlignmentMarker);
			sytarexRegistry.AppSetting.SaveBool("ShowCrossHair", CadSurface.ShowCrossHair);
			sytarexRegistry.AppSetting.SaveBool("ShowGrid", CadSurface.ShowGrid);
			sytarexRegistry.AppSetting.SaveBool("ShowGridAxis", CadSurface.ShowGridAxis);
			sytarexRegistry.AppSetting.SaveBool("ShowRulers", CadSurface.ShowRulers);
			sytarexRegistry.AppSetting.SaveBool("SnapGrid", CadSurface.SnapGrid);
			sytarexRegistry.AppSetting.SaveBool("SnapOrtho", CadSurface.SnapOrtho);
			sytarexRegistry.AppSetting.SaveBool("SnapAlign", CadSurface.SnapAlign);
			sytarexRegistry.AppSetting.SaveBool("SnapPoint", CadSurface.SnapPoint);
			// The flag has to be set before Application.Exit so that the FormClosing raised again
			// by Exit returns at the guard above and does not ask to save a second time.
			_blnExiting = true;
			Application.Exit();
		}

		/// <summary>
		/// Forwards to Program.Piece.PieceMode and keeps no state of its own.
		/// </summary>
		private PieceTypeEnum _PieceMode
		{
			get
			{
				return Program.Piece.PieceMode;
			}
			set
			{
				Program.Piece.PieceMode = value;
			}
		}
		
		public void RenderDrawing()
		{
			Render(null, null);
		}

		/// <summary>
		/// Order matters: the weld editor first takes its slider values, then its height bound is
		/// set to the piece thickness, then every probe box updates its parameter bounds.
		/// </summary>
		private void PieceParameterChanged(object sender, EventArgs e)
		{
			// Update weld objects associated with cap dimension UI
			objWeldEditor.CopySlidersToObject();
			objWeldEditor.MaxParamHeightValue = Program.Piece.Thickness;
			
			BroadcastUpdateAllParameterBounds();
		}
		
		/// <summary>
		/// Send Broadcast to update track bars across all probes for new parameter bounds
		/// </summary>
		/// <remarks></remarks>
		public void BroadcastUpdateAllParameterBounds()
		{
			foreach (ProbeUIBox the_ProbeUIBox in mcolProbes)
			{
				the_ProbeUIBox.UpdateAllParameterBounds();
			}
		}
		
		private void OpenRecentFile(string FileName)
		{
			// Opening a recent file is abandoned if the user cancels the save prompt for the
			// current workspace.
			if (!SaveChanges()) return;
			WorkspaceOpen(FileName);
		}

		/// <summary>
		/// Copies the four display check boxes into the piece; LoadPieceParameters below copies
		/// them back the other way.
		/// </summary>
		private void UpdatePieceParameters()
		{
			Piece mxPiece = Program.Piece;
			mxPiece.ShowWeldAngles = cmdWeldDisplayAngles.Checked;
			mxPiece.ShowCapDimensions = cmdWeldDisplayCapWidth.Checked;
			mxPiece.ShowPieceThickness = cmdPieceThickness.Checked;
			mxPiece.ShowIndexOffset = cmdPieceIndexOffset.Checked;
		}

		private void LoadPieceParameters()
		{
			Piece mxPiece = Program.Piece;
			cmdWeldDisplayAngles.Checked = mxPiece.ShowWeldAngles;
			cmdWeldDisplayCapWidth.Checked = mxPiece.ShowCapDimensions;
			cmdPieceThickness.Checked = mxPiece.ShowPieceThickness;
			cmdPieceIndexOffset.Checked = mxPiece.ShowIndexOffset;
		}
		
		public void UpdatePieceForm()
		{
			objPieceEditor.thePiece = Program.Piece;
			objPieceEditor.CopyObjectToSliders();
		}
		
		/// <summary>
		/// Rebinds the weld editor to the current Program.Piece, needed after Program.Piece is
		/// replaced, then redraws its preview and reloads its sliders.
		/// </summary>
		public void UpdateWeldForm()
		{
			objWeldEditor.thePiece = Program.Piece;
			objWeldEditor.InitializeDrawing();
			objWeldEditor.CopyObjectToSliders();
		}
		
		private void UpdatePieceMode()
		{
			PieceTypeEnum selectedType = Program.Piece.PieceMode;
			// Weld and thickness options apply only to Plate and IDOD pieces; index offset applies
			// only to Plate. For a Custom piece all of these are disabled and the weld editor
			// window is hidden.
			bool enableW = (selectedType == PieceTypeEnum.Plate) || (selectedType == PieceTypeEnum.IDOD);
			
			cmdPieceType.PieceType = selectedType;
			cmdPieceThickness.Enabled = enableW;
			cmdPieceIndexOffset.Enabled = (selectedType == PieceTypeEnum.Plate);
			cmdWeldDisplayCapWidth.Enabled = enableW;
			cmdWeldDisplayAngles.Enabled = enableW;
			cmdWeldProperties.Enabled = enableW;
			if (!enableW)
			{
				objWeldEditor.Hide();
			}
			
			// Reset before UpdateLayerStatus and Render, the same reset used by redline edits and
			// imports.
			Program.ReflectiveGeometries = null;
			UpdateLayerStatus();
			Render(null, null);
			CadSurface.ZoomFit(FitAlignment.Screen_Center);
		}
		
		/// <summary>
		/// Refreshes the piece form, then the weld form, then the mode controls; UpdatePieceMode
		/// comes last because it renders and zooms to fit.
		/// </summary>
		public void UpdatePieceControls()
		{
			UpdatePieceForm();
			UpdateWeldForm();
			UpdatePieceMode();
		}

		private void InitFormOptions()
		{
			CadSurface.MouseWheelMode = Program.Options.MouseZoomMode;
		}
		
		public void CloseParameterForms()
		{
			// Used when a large drawing operation is about to be performed
			foreach (ProbeUIBox the_ProbeUIBox in mcolProbes)
			{
				the_ProbeUIBox.CloseParameterForms();
			}
		}

		private void cmdFileExportDXF_Click(object sender, EventArgs e)
		{
			if (dlgExportDXF.ShowDialog() == DialogResult.OK)
			{
				ZennoRia.Misc_Forms.frmExportDXF theForm = new ZennoRia.Misc_Forms.frmExportDXF();
				if (theForm.ShowDialog() == DialogResult.OK)
				{
					List<esgLayer> theLayers = new List<esgLayer>();
					
					if (theForm.ExportPiece.Checked)
					{
						var tempLayer = new esgLayer();
						// The piece layer and the reflective redline graphics are merged into one
						// exported layer.
						tempLayer.AddRange(layerPiece);
						tempLayer.AddRange(CadSurface.Redlines.Reflective);
						theLayers.Add(tempLayer);
					}
					
					if (theForm.ExportPiece.Checked)
					{
						var tempLayer = new esgLayer();
						tempLayer.AddRange(CadSurface.Redlines.Annotations);
						theLayers.Add(tempLayer);
					}

					
					// The probe layer is exported as is, with no copy.
					if (theForm.ExportProbes.Checked)
					{
						theLayers.Add(layerProbe);
					}
					
					CadSurface.ExportDXF(dlgExportDXF.FileName, theLayers, theForm.SwapXY.Checked, theForm.SimplifiedGeometry.Checked);
				}
			}
		}

		private void cmdFileExportDrawing_Click(object sender, EventArgs e)
		{
			// The file-type filter chosen last time is restored from the "ExportFilter" setting
			// and saved again after a confirmed choice.
			dlgExportDrawing.FilterIndex = int.Parse(sytarexRegistry.AppSetting.Load("ExportFilter", "0"));
			if (dlgExportDrawing.ShowDialog() == DialogResult.OK)
			{
				sytarexRegistry.AppSetting.Save("ExportFilter", dlgExportDrawing.FilterIndex.ToString());
				MiraRa.Utilities.frmExportDrawing theForm = new MiraRa.Utilities.frmExportDrawing();
				try
				{
					theForm.ShowDialog(this);
					if (theForm.DialogResult != DialogResult.OK)
					{
						return;
					}
					
					// Width and height come from the size dialog; cancelling that dialog returns
					// early, and the finally block still disposes it.
					CadSurface.ExportToFile(dlgExportDrawing.FileName, theForm.ExportWidth, theForm.ExportHeight);
				}
				finally
				{
					if (theForm != null)
						theForm.Dispose();
				}
				
			}
		}

		private void cmdReport_Click(object sender, EventArgs e)
		{
			// The wait cursor covers only the creation and showing of the report window; DoEvents
			// lets it appear before that work starts.
			Application.UseWaitCursor = true;
			Application.DoEvents();
			frmReport frmTemp = new frmReport();
			frmTemp.Show(this);
			frmTemp.Focus();
			Application.UseWaitCursor = false;
		}
		
		private void cmdFileDocInfo_Click(object sender, EventArgs e)
		{
			frmWorkspaceInfo objForm = new frmWorkspaceInfo();
			objForm.DrawingInfo = Program.DrawingInfo;
			objForm.ShowDialog(this);
			// Only a change reported by the info dialog marks the workspace as changed; no undo
			// snapshot is taken.
			if (objForm.Changed)
			{
				_blnChanged = true;
			}
		}
		
		private void cmdFileSaveAs_Click(object sender, EventArgs e)
		{
			// The start folder is read again from "LastOpenFolder" on every Save As.
			dlgFileSave.InitialDirectory = sytarexRegistry.AppSetting.Load("LastOpenFolder", Program.DataPath);
			if (dlgFileSave.ShowDialog() == DialogResult.OK)
			{
				WorkspaceSave(dlgFileSave.FileName);
			}
		}
		
		private void renderBox_ToolChanged(object sender, EventArgs e)
		{
			// Both tool buttons are cleared first, so with any tool other than Pan or Zoom neither
			// button stays checked.
			cmdToolWindow.Checked = false;
			cmdToolPan.Checked = false;
			
			switch (CadSurface.ActiveTool)
			{
				case esgTools.Pan:
				{
					cmdToolPan.Checked = true;
					break;
				}
					
				case esgTools.Zoom:
				{
					cmdToolWindow.Checked = true;
					break;
				}
			}
		}
		
		private void cmdToolPan_Click(object sender, EventArgs e)
		{
			CadSurface.ActiveTool = esgTools.Pan;
		}

		private void cmdToolWindow_Click(object sender, EventArgs e)
		{
			CadSurface.ActiveTool = esgTools.Zoom;
		}
		
		public string renderBox_FormatDimension(object sender, float Measurement)
		{
			return Common.FormatMeasurement(Measurement);
		}
		
		public string renderBox_FormatPolyDimension(object sender, double Length)
		{
			string Message = Common.FormatMeasurement(Length);
			// Adds two travel times to the length by dividing it by the piece's shear and
			// longitudinal velocities, with two decimals; for example, a length of 10 with shear
			// velocity 3 and longitudinal velocity 6 gives "S:3.33µs  C:1.67µs" under the
			// formatted length.
			Message = string.Format("{0}\nS:{1:0.00}µs  C:{2:0.00}µs", Common.FormatMeasurement((Length)), (Length) / Program.Piece.VelocityShear, (Length) / Program.Piece.VelocityLong);
			return Message;
		}

		private void cmdProbeAdd_MouseDown(object sender, MouseEventArgs e)
		{

		}

		private void ProbePickerClosed(object sender, EventArgs e)
		{
			objProbePicker = null;
			mPopup = null;
		}

		private void cmdHelpSupport_Click(object sender, EventArgs e)
		{
			string SupportLink = "http://www.support.example/Software/softwaresupport.asp";
			var p = new Process();
			// With UseShellExecute set, the operating system opens the support address with its
			// default handler.
			p.StartInfo.FileName = SupportLink;
			p.StartInfo.UseShellExecute = true;
			p.StartInfo.RedirectStandardOutput = false;
			p.Start();
		}
		
		#region "Redlines"
		
		private void renderBox_RedlineChanged(object sender, string Caption, bool GeometryChanged)
		{
			// Every redline change marks the workspace as changed and takes an undo snapshot named
			// after the caption; only changes that alter geometry also reset the reflective
			// geometries and redraw.
			_blnChanged = true;
			UndoSnapshot("Redline " + Caption);
			if (GeometryChanged)
			{
				Program.ReflectiveGeometries = null;
				Render(null, null);
			}
		}
		
		#endregion
		
		#region "View Menu"
		
		private void cmdViewSide_Click(object sender, EventArgs e)
		{
			// Clicking the view that is already active does nothing.
			if (CadSurface.Redlines == RedlinesSideView)
			{
				return;
			}
			
			// The visibility and bitmap lock of the view being left are carried over to the side
			// view before it becomes active.
			RedlinesSideView.Visible = RedlinesTopView.Visible;
			RedlinesSideView.LockBitmaps = RedlinesTopView.LockBitmaps;
			cmdViewSide.Checked = true;
			cmdViewTop.Checked = !cmdViewSide.Checked;
			CadSurface.Redlines = this.RedlinesSideView;
			UpdateLayerStatus();
			Render(sender, e);
			CadSurface.ZoomFit(FitAlignment.Screen_Center);
		}
		
		private void cmdViewTop_Click(object sender, EventArgs e)
		{
			if (CadSurface.Redlines == RedlinesTopView)
			{
				return;
			}
			
			RedlinesTopView.Visible = RedlinesSideView.Visible;
			RedlinesTopView.LockBitmaps = RedlinesSideView.LockBitmaps;
			cmdViewTop.Checked = true;
			cmdViewSide.Checked = !cmdViewTop.Checked;
			CadSurface.Redlines = this.RedlinesTopView;
			UpdateLayerStatus();
			Render(sender, e);
			// The top view zooms to Beam_Index, while the side view centres on the screen.
			CadSurface.ZoomFit(FitAlignment.Beam_Index);
		}
		
		private void UpdateLayerStatus()
		{
			// Exactly one redline set is visible, chosen by the side-view check box.
			RedlinesSideView.Visible = cmdViewSide.Checked;
			RedlinesTopView.Visible = !RedlinesSideView.Visible;
			objPieceEditor.UpdatePieceModeState(this._PieceMode);

			// Probe boxes get Top only when the top view is checked, and Side otherwise.
			ViewModes updateViewMode = ViewModes.Side;
			if (cmdViewTop.Checked)
				updateViewMode = ViewModes.Top;

			foreach (ProbeUIBox the_ProbeUIBox in mcolProbes)
			{
				
				the_ProbeUIBox.ViewMode = updateViewMode;
			}
		}

		#endregion

		private void renderBox_PositionChanged(string Message)
		{
			lblPosition.Text = Message;
		}
		
		private void renderBox_MouseLeave(object sender, EventArgs e)
		{
			lblPosition.Text = "";
			// DoEvents lets the cleared position label repaint at once.
			Application.DoEvents();
		}
		
		#region "Localization"

		private void cmdHelpLocalization_Click(object sender, EventArgs e)
		{
			var p = new Process();
			p.StartInfo.FileName = sytarexFileSpec.ExtractPath(Application.ExecutablePath) + "XMLocalize.exe";
			// The workspace localization file is passed as one argument in quotes, so a program
			// path with spaces stays a single argument.
			p.StartInfo.Arguments = "\"";
			p.StartInfo.Arguments += sytarexFileSpec.ExtractPath(Application.ExecutablePath) + "ZennoRia.xmloc";
			p.StartInfo.Arguments += "\"";
			p.Start();
		}
		
		#endregion

		#region "Auto Update Check"
		
		private void timerAutoUpdateCheck_Tick(object sender, EventArgs e)
		{
			// The timer turns itself off first, so each time it is enabled the update check runs
			// only once.
			timerAutoUpdateCheck.Enabled = false;
			AutoUpdateCheck();
		}
		
		#endregion
		
		#region "Toolbars"

		public void UpdateToolbarState()
		{
			// Undo and redo are enabled only when the count is above 1; the toolbar buttons and
			// their tooltips then copy the menu items' state and text.
			if ((Program.srvUndo != null && Program.srvUndo.UndoCount > 1))
			{
				mnuEditUndo.Text = "Undo " + Program.srvUndo.UndoCaption;
				mnuEditUndo.Enabled = true;
				
			}
			else
			{
				mnuEditUndo.Text = "Undo";
				mnuEditUndo.Enabled = false;
			}

			if ((Program.srvUndo != null && Program.srvUndo.RedoCount > 1))
			{
				mnuEditRedo.Text = "Redo " + Program.srvUndo.RedoCaption;
				mnuEditRedo.Enabled = true;
				
			}
			else
			{
				mnuEditRedo.Text = "Redo";
				mnuEditRedo.Enabled = false;
			}
			cmdEditRedo.Enabled = mnuEditRedo.Enabled;
			cmdEditUndo.Enabled = mnuEditUndo.Enabled;
			toolTips.SetToolTip(cmdEditUndo, mnuEditUndo.Text);
			toolTips.SetToolTip(cmdEditRedo, mnuEditRedo.Text);
			
			// Each probe box refreshes its own toolbar after the main one.
			foreach (ProbeUIBox objProbe in mcolProbes)
			{
				objProbe.UpdateToolbar();
			}
		}
		
		private void renderBox_Prompt(string Message)
		{
			lblPrompt.Text = Message;
		}
		
		#endregion
		
		#region "Pieces"
		
		private void cmdPieceTypeSimple_Click(object sender, EventArgs e)
		{
			// The mode is set before the snapshot, and the controls are refreshed and the drawing
			// rendered after it.
			_PieceMode = PieceTypeEnum.Plate;
			UndoSnapshot("Change Piece to Plate");
			UpdatePieceMode();
		}
		
		private void cmdPieceTypeIDOD_Click(object sender, EventArgs e)
		{
			_PieceMode = PieceTypeEnum.IDOD;
			UndoSnapshot("Change Piece to IDOD");
			// UpdatePieceMode runs once to apply the IDOD mode, then ScaleWeld adjusts the weld to
			// the new piece, and a second UpdatePieceMode redraws with the scaled weld.
			UpdatePieceMode();
			Program.Piece.ScaleWeld();
			UpdatePieceMode();
		}
		
		private void cmdPieceTypeCustom_Click(object sender, EventArgs e)
		{
			_PieceMode = PieceTypeEnum.Custom;
			UndoSnapshot("Change Piece to Custom");
			UpdatePieceMode();
		}
		
		private void cmdPieceType_Changed(object sender, EventArgs e)
		{
			// Here the snapshot is taken last, after the mode change and any IDOD weld scaling
			// have been applied.
			_PieceMode = cmdPieceType.PieceType;
			UpdatePieceMode();
			
			if (_PieceMode == PieceTypeEnum.IDOD)
			{
				Program.Piece.ScaleWeld();
				UpdatePieceMode();
			}
			UndoSnapshot("Change Piece to " + _PieceMode.ToString());
		}
		
		private void DrawPieceGeometry()
		{
			CadSurface.DefaultGraphicProperties.Reflective = true;
		}
		#endregion
		private void cmdHelpDeactivate_Click(object sender, EventArgs e)
		{
			var theLicenseManager = Program.GetLicenseManager();
			if (theLicenseManager.DeActivate())
			{
				// Runs only after a successful deactivation: the save prompt is offered, then the
				// application exits.
				SaveChanges();
				Application.Exit();
			}
		}

		public void timerHASPCheck_Tick(object sender, EventArgs e)
		{
			if (!Program.HASPOK())
			{
				// The HASP was pulled, notify the user and try to stop
				// HASP polling
				timerHASPCheck.Enabled = false;
				var theForm = new ZennoRia.Misc_Forms.frmHASP();
				theForm.ShowDialog(this);
				// Even if they insert the HASP we want them to restart the
				// application now that they have the HASP
				timerHASPCheck.Enabled = true;
			}
		}
		private void mnuPieceType_Opening(object sender, CancelEventArgs e)
		{
		}

		private void frmMain_KeyDown(object sender, KeyEventArgs e)
		{
			// Key presses on the window go straight to the CAD surface.
			CadSurface.DoKeyDown(e);
		}

		private void cmdToolConvertSimplePieceToCustom_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("This will erase existing custom geometries and annotations. Do you want to continue?", "Convert Simple Piece to Custom", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
			{
				return;
			}
			// The side-view redlines are replaced by editable copies of the piece's own side-view
			// graphics: the piece draws into a scratch layer, and each graphic is unlocked and
			// moved into the current redline layer.
			RedlinesSideView.Clear();
			esgLayer layer = new esgLayer();
			Program.Piece.RenderSideView(layer, false);
			foreach (esgGraphic obj in layer)
			{
				obj.Locked = false;
				// Weld caps are added as esgArc3pt and weld bevels as esgCompositPolygon; other
				// graphics are added unchanged.
				if (obj is esgWeldCap) {
					RedlinesSideView.CurrentLayer.Add( (obj as esgArc3pt));
				} else if (obj is esgWeldBevel) {
					RedlinesSideView.CurrentLayer.Add( (obj as esgCompositPolygon));
				} else {
					RedlinesSideView.CurrentLayer.Add(obj);
				}				
			}
			// Only after the geometry exists as redlines does the piece switch to Custom, which
			// also disables the weld and thickness controls.
			Program.Piece.PieceMode = PieceTypeEnum.Custom;
			UpdatePieceMode();
			Render(null, null);
			// The undo caption is the menu item's text, so this handler expects to be raised by a
			// ToolStripMenuItem.
			UndoSnapshot((sender as ToolStripMenuItem).Text);
		}

		private void cmdFileImportDXF_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog theDialog = new OpenFileDialog())
			{
				// The progress bar and prompt are shown before the file dialog and put back to
				// "Ready" on both the cancel path and after the import.
				Progress.Visible = true;
				theDialog.DefaultExt = "dxf";
				lblPrompt.Text = "Importing DXF...";
				theDialog.Filter = "AutoCAD DXF (*.dxf)|*.dxf";
				if (theDialog.ShowDialog() == DialogResult.Cancel) {
					Progress.Visible = false;
					lblPrompt.Text = "Ready";
          			return;
                }
				DXF theDXF = new DXF();
				theDXF.ProgressChanged += DXFImportProgressChanged;
				// The import goes into the current layer of the active redline set, so the same
				// file lands in the side or the top view depending on which is shown.
				theDXF.ImportDXF(CadSurface.Redlines.CurrentLayer, theDialog.FileName);
				Progress.Visible = false;
				lblPrompt.Text = "Ready";
				Program.ReflectiveGeometries = null;
				CadSurface.ZoomFit(FitAlignment.Beam_Index);
			   _blnChanged = true;
			}
		}
		
		private void DXFImportProgressChanged(int percentcomplete)
		{
			Progress.Value = percentcomplete;
		}

		private void mnuFileImportKXL_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog theDialog = new OpenFileDialog())
			{
				theDialog.DefaultExt = "kxl";
				theDialog.Filter = "AutoCAD KXL (*.kxl)|*.kxl";
				if (theDialog.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}
				KXL kxl = new KXL();
				// Same flow as the DXF import but without progress reporting.
				kxl.Import(CadSurface.Redlines.CurrentLayer, theDialog.FileName);
				Program.ReflectiveGeometries = null;
				CadSurface.ZoomFit(FitAlignment.Beam_Index);
				_blnChanged = true;
			}
		}
		
		private void mnuFilePrintPreview_Click(object sender, EventArgs e)
		{
			var theForm = new ZennoRia.Misc_Forms.frmPrintPreview();
			// The preview opens at the size of the main window.
			theForm.Size = this.Size;
			theForm.Document = (PrintDocument)CadSurface.PrintDocument;
			// Mono leaves the last print controller on the document: each run starts from a plain one.
			theForm.Document.PrintController = new StandardPrintController();
			
			try
			{
				theForm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				// An error raised while previewing is shown as a message box instead of escaping
				// the handler.
				MessageBox.Show(ex.Message);
			}
			
		}
		
		private void mnuFilePageSetup_Click(object sender, EventArgs e)
		{
			PageSetupDialog theForm = new PageSetupDialog();
			theForm.Document = (PrintDocument)CadSurface.PrintDocument;
			theForm.ShowDialog(this);
		}
		
		private void mnuFilePrint_Click(object sender, EventArgs e)
		{
			PrintDialog theForm = new PrintDialog();
			theForm.Document = (PrintDocument)CadSurface.PrintDocument;
			// As in the preview, a fresh StandardPrintController is set before the dialog;
			// printing starts only when the dialog returns OK.
			theForm.Document.PrintController = new StandardPrintController();
			if (theForm.ShowDialog(this) == DialogResult.OK)
			{
				CadSurface.PrintDocument.Print();
			}
		}

		private void mnuEditUndo_Click(object sender, EventArgs e)
		{
			// The menu command always undoes a single step.
			PerformUndo(1);
		}
		
		private void cmdEditUndo_BeforeDropDownMenu(object sender, EventArgs e)
		{
			menuUndo.Items.Clear();
			
			ToolStripMenuItem menuItem;
			
			// Entries start at index 1 and stop below UndoCount; each entry's Tag holds its index,
			// which UndoMenuItemClick passes to PerformUndo as the step count.
			for (int i = 1; i < Program.srvUndo.UndoCount; i += 1)
			{
				menuItem = (ToolStripMenuItem)menuUndo.Items.Add(Program.srvUndo.UndoItem(i), cmdEditUndo.Image);
				menuItem.Tag = i;
				menuItem.Click += this.UndoMenuItemClick;
			}
		}
		
		private void UndoMenuItemClick(object sender, EventArgs e)
		{
			ToolStripMenuItem thisButton = (ToolStripMenuItem)sender;
			PerformUndo((int)thisButton.Tag);
		}
		
		private void cmdEditRedo_BeforeDropDownMenu(object sender, EventArgs e)
		{
			// Redo entries are built the same way, tagged with their index and handled by
			// RedoMenuItemClick.
			menuUndo.Items.Clear();
			
			ToolStripMenuItem menuItem;
			
			for (int i = 1; i < Program.srvUndo.RedoCount; i += 1)
			{
				menuItem = (ToolStripMenuItem)menuUndo.Items.Add(Program.srvUndo.RedoItem(i), cmdEditRedo.Image);
				menuItem.Tag = i;
				menuItem.Click += this.RedoMenuItemClick;
			}
		}
		
		private void RedoMenuItemClick(object sender, EventArgs e)
		{
			ToolStripMenuItem thisButton = (ToolStripMenuItem)sender;
			PerformRedo((int)thisButton.Tag);
		}

		private void infoPiece_PopupOpening(object sender, EventArgs e)
		{
			// The inch template is used when the preferred unit is IN, and the default template
			// for any other unit.
			if (Program.Options.PreferedUnits() == ValueScaleUnit.IN)
			{
				infoPiece.InfoHTML = ReportService.FillHTML(Resources.InfoPieceIN, Program.Piece);
				return;
			}
			infoPiece.InfoHTML = ReportService.FillHTML(Resources.InfoPiece, Program.Piece);
		}

		private void cmdExportCatalogToXML_Click(object sender, EventArgs e)
		{
			AdminTools.ExportCatalogTablesToXml();
		}

		private void cmdSetScreenshotSize_Click(object sender, EventArgs e)
		{
			// Sets the window to a fixed 1110 by 720 size.
			this.Size = new Size(1110, 720);
		}
		
		private void mnuTools_DropDownOpening(object sender, EventArgs e)
		{
			// Conversion is offered only for Plate and IDOD pieces, the same modes for which
			// UpdatePieceMode enables the weld controls.
			cmdToolConvertSimplePieceToCustom.Enabled = (Program.Piece.PieceMode == PieceTypeEnum.Plate || Program.Piece.PieceMode == PieceTypeEnum.IDOD);
			cmdToolsGeometryInspector.Checked = CadSurface.GeometryInspectorVisible;
		}
		
		private void cmdToolsGeometryInspector_Click(object sender, EventArgs e)
		{
			CadSurface.GeometryInspectorVisible = !CadSurface.GeometryInspectorVisible;
		}
	}
}
