namespace ZennoRia
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            MiraRa.esgGraphic esgGraphic5 = new MiraRa.esgGraphic();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dlgFileSave = new System.Windows.Forms.SaveFileDialog();
            this.theHelpProvider = new System.Windows.Forms.HelpProvider();
            this.dockToolbar = new SYTAREX.UI.Plastic.Dock();
            this.cmdWeldDisplayCapWidth = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdWeldDisplayAngles = new SYTAREX.UI.Plastic.ToolButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cmdPieceIndexOffset = new SYTAREX.UI.Plastic.ToolButton();
            this.ProbeContainer = new System.Windows.Forms.Panel();
            this.ProbeScrollContainer = new System.Windows.Forms.Panel();
            this.buttonShowRenderingTime = new System.Windows.Forms.Button();
            this.cmdPieceThickness = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdPieceProperties = new SYTAREX.UI.Plastic.ToolButton();
            this.boxPiece = new SYTAREX.UI.Plastic.ToolGroup();
            this.cmdWeldProperties = new SYTAREX.UI.Plastic.ToolButton();
            this.infoPiece = new SYTAREX.UI.Popups.InfoTip();
            this.cmdPieceType = new ZennoRia.Controls.DropDown.PieceType.PieceTypePicker();
            this.menuMain = new SYTAREX.UI.Plastic.PlasticMenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileNewWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFilesRecentWorkspaces = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileSaveWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileImport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileImportDXF = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileImportGeometries = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileImportKXL = new System.Windows.Forms.ToolStripMenuItem();
            this.probeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportInstrumentConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileExportDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileExportDXF = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExportGeometries = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExportTDScan = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExportRedlines = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdFileVRML = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileDocInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdToolConvertSimplePieceToCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdToolsGeometryInspector = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdToolsDeleteDuplicateGeometries = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuToolsAddOnManager = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mhuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.zennoRiaZONALToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuZONALLicenseActivate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuZONALLicenseDeactivate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpReleaseHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdHelpSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpDeactivate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpLocalization = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdSetScreenshotSize = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdAdminScreen1024x768 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdAdminScreen1280x1024 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.CadSurface = new MiraRa.CADSurface();
            this.menuUndo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmdEditRedo = new System.Windows.Forms.ToolStripSplitButton();
            this.cmdEditUndo = new System.Windows.Forms.ToolStripSplitButton();
            this.menuDraw = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dlgExportDrawing = new System.Windows.Forms.SaveFileDialog();
            this.timerAutoUpdateCheck = new System.Windows.Forms.Timer(this.components);
            this.timerHASPCheck = new System.Windows.Forms.Timer(this.components);
            this.cmdEditCopyMetafile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdEditCopyBitmap = new System.Windows.Forms.ToolStripMenuItem();
            this.dlgExportDXF = new System.Windows.Forms.SaveFileDialog();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.theSatusBar = new SYTAREX.UI.Plastic.PlasticStatusStrip();
            this.Progress = new System.Windows.Forms.ToolStripProgressBar();
            this.lblPrompt = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblUnit = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolBar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdWorkspaceNew = new System.Windows.Forms.ToolStripButton();
            this.cmdWorkspaceLoad = new System.Windows.Forms.ToolStripButton();
            this.cmdWorkspaceSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripLabel();
            this.cmdInstrument = new System.Windows.Forms.ToolStripButton();
            this.cmdFileDocInfo = new System.Windows.Forms.ToolStripButton();
            this.cmdFileReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripLabel();
            this.cmdSnapshot = new System.Windows.Forms.ToolStripSplitButton();
            this.cmdSnapshotBitmap = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdSnapshotMetafile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripLabel();
            this.cmdAddProbe = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.cmdToolWindow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.cmdToolPan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripLabel();
            this.cmdViewTop = new System.Windows.Forms.ToolStripButton();
            this.cmdViewSide = new System.Windows.Forms.ToolStripButton();
            this.cmdSnapshotSVG = new System.Windows.Forms.ToolStripMenuItem();
            this.dockToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.ProbeContainer.SuspendLayout();
            this.boxPiece.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.theSatusBar.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(38, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.toolTips.SetToolTipImage(this.fileToolStripMenuItem, null);
            // 
            // dlgFileSave
            // 
            this.dlgFileSave.AutoUpgradeEnabled = false;
            this.dlgFileSave.DefaultExt = "ebwk";
            this.dlgFileSave.Filter = "Contoso Beam Workspace file (*.ebwk)|*.ebwk";
            this.dlgFileSave.Title = "Save Workspace";
            // 
            // theHelpProvider
            // 
            this.theHelpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // dockToolbar
            // 
            this.dockToolbar.ColorFrom = System.Drawing.Color.WhiteSmoke;
            this.dockToolbar.ColorTo = System.Drawing.Color.Gainsboro;
            this.dockToolbar.Controls.Add(this.cmdWeldDisplayCapWidth);
            this.dockToolbar.Controls.Add(this.cmdWeldDisplayAngles);
            this.dockToolbar.Controls.Add(this.pictureBox1);
            this.dockToolbar.Controls.Add(this.cmdPieceIndexOffset);
            this.dockToolbar.Controls.Add(this.ProbeContainer);
            this.dockToolbar.Controls.Add(this.cmdPieceThickness);
            this.dockToolbar.Controls.Add(this.cmdPieceProperties);
            this.dockToolbar.Controls.Add(this.boxPiece);
            this.dockToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockToolbar.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dockToolbar.Location = new System.Drawing.Point(0, 54);
            this.dockToolbar.Name = "dockToolbar";
            this.dockToolbar.Plastic = false;
            this.theHelpProvider.SetShowHelp(this.dockToolbar, true);
            this.dockToolbar.ShowSeperator = false;
            this.dockToolbar.Size = new System.Drawing.Size(1144, 145);
            this.dockToolbar.TabIndex = 2;
            this.toolTips.SetToolTipImage(this.dockToolbar, null);
            // 
            // cmdWeldDisplayCapWidth
            // 
            this.cmdWeldDisplayCapWidth.BackColor = System.Drawing.Color.Transparent;
            this.cmdWeldDisplayCapWidth.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.None;
            this.cmdWeldDisplayCapWidth.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Streched;
            this.cmdWeldDisplayCapWidth.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
            this.cmdWeldDisplayCapWidth.Checked = false;
            this.cmdWeldDisplayCapWidth.CustomDraw = null;
            this.cmdWeldDisplayCapWidth.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdWeldDisplayCapWidth.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.DropAsButton;
            this.cmdWeldDisplayCapWidth.DropDownControl = null;
            this.cmdWeldDisplayCapWidth.DropDownMenu = null;
            this.cmdWeldDisplayCapWidth.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdWeldDisplayCapWidth.Image = global::ZennoRia.Properties.Resources.WeldShowCapDim;
            this.cmdWeldDisplayCapWidth.Location = new System.Drawing.Point(32, 85);
            this.cmdWeldDisplayCapWidth.Margin = new System.Windows.Forms.Padding(2);
            this.cmdWeldDisplayCapWidth.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdWeldDisplayCapWidth.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdWeldDisplayCapWidth.Name = "cmdWeldDisplayCapWidth";
            this.cmdWeldDisplayCapWidth.ShowArrow = false;
            this.cmdWeldDisplayCapWidth.ShowDisabledBackground = true;
            this.theHelpProvider.SetShowHelp(this.cmdWeldDisplayCapWidth, true);
            this.cmdWeldDisplayCapWidth.Size = new System.Drawing.Size(25, 22);
            this.cmdWeldDisplayCapWidth.TabIndex = 27;
            this.cmdWeldDisplayCapWidth.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.left;
            this.toolTips.SetToolTip(this.cmdWeldDisplayCapWidth, "$1195 Display weld dimensions");
            this.toolTips.SetToolTipImage(this.cmdWeldDisplayCapWidth, null);
            this.cmdWeldDisplayCapWidth.Click += new System.EventHandler(this.Render);
            // 
            // cmdWeldDisplayAngles
            // 
            this.cmdWeldDisplayAngles.BackColor = System.Drawing.Color.Transparent;
            this.cmdWeldDisplayAngles.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.None;
            this.cmdWeldDisplayAngles.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.PushButton;
            this.cmdWeldDisplayAngles.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
            this.cmdWeldDisplayAngles.Checked = false;
            this.cmdWeldDisplayAngles.CustomDraw = null;
            this.cmdWeldDisplayAngles.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdWeldDisplayAngles.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.DropAsButton;
            this.cmdWeldDisplayAngles.DropDownControl = null;
            this.cmdWeldDisplayAngles.DropDownMenu = null;
            this.cmdWeldDisplayAngles.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdWeldDisplayAngles.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdWeldDisplayAngles.Image")));
            this.cmdWeldDisplayAngles.Location = new System.Drawing.Point(8, 85);
            this.cmdWeldDisplayAngles.Margin = new System.Windows.Forms.Padding(2);
            this.cmdWeldDisplayAngles.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdWeldDisplayAngles.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdWeldDisplayAngles.Name = "cmdWeldDisplayAngles";
            this.cmdWeldDisplayAngles.ShowArrow = false;
            this.cmdWeldDisplayAngles.ShowDisabledBackground = true;
            this.theHelpProvider.SetShowHelp(this.cmdWeldDisplayAngles, true);
            this.cmdWeldDisplayAngles.Size = new System.Drawing.Size(25, 22);
            this.cmdWeldDisplayAngles.TabIndex = 26;
            this.cmdWeldDisplayAngles.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.left;
            this.toolTips.SetToolTip(this.cmdWeldDisplayAngles, "$1041 Display weld angles");
            this.toolTips.SetToolTipImage(this.cmdWeldDisplayAngles, null);
            this.cmdWeldDisplayAngles.Click += new System.EventHandler(this.Render);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(67, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.theHelpProvider.SetShowHelp(this.pictureBox1, true);
            this.pictureBox1.Size = new System.Drawing.Size(1, 140);
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            this.toolTips.SetToolTipImage(this.pictureBox1, null);
            // 
            // cmdPieceIndexOffset
            // 
            this.cmdPieceIndexOffset.BackColor = System.Drawing.Color.Transparent;
            this.cmdPieceIndexOffset.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.None;
            this.cmdPieceIndexOffset.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Streched;
            this.cmdPieceIndexOffset.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
            this.cmdPieceIndexOffset.Checked = true;
            this.cmdPieceIndexOffset.CustomDraw = null;
            this.cmdPieceIndexOffset.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdPieceIndexOffset.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.DropAsButton;
            this.cmdPieceIndexOffset.DropDownControl = null;
            this.cmdPieceIndexOffset.DropDownMenu = null;
            this.cmdPieceIndexOffset.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdPieceIndexOffset.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdPieceIndexOffset.Image")));
            this.cmdPieceIndexOffset.Location = new System.Drawing.Point(32, 64);
            this.cmdPieceIndexOffset.Margin = new System.Windows.Forms.Padding(2);
            this.cmdPieceIndexOffset.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdPieceIndexOffset.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdPieceIndexOffset.Name = "cmdPieceIndexOffset";
            this.cmdPieceIndexOffset.ShowArrow = false;
            this.cmdPieceIndexOffset.ShowDisabledBackground = true;
            this.theHelpProvider.SetShowHelp(this.cmdPieceIndexOffset, true);
            this.cmdPieceIndexOffset.Size = new System.Drawing.Size(25, 22);
            this.cmdPieceIndexOffset.TabIndex = 22;
            this.cmdPieceIndexOffset.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.left;
            this.toolTips.SetToolTip(this.cmdPieceIndexOffset, "$1040 Display piece index offset dimension (if set)");
            this.toolTips.SetToolTipImage(this.cmdPieceIndexOffset, null);
            this.cmdPieceIndexOffset.Click += new System.EventHandler(this.Render);
            // 
            // ProbeContainer
            // 
            this.ProbeContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ProbeContainer.AutoScroll = true;
            this.ProbeContainer.BackColor = System.Drawing.Color.Transparent;
            this.ProbeContainer.Controls.Add(this.ProbeScrollContainer);
            this.ProbeContainer.Controls.Add(this.buttonShowRenderingTime);
            this.ProbeContainer.Location = new System.Drawing.Point(69, 3);
            this.ProbeContainer.Name = "ProbeContainer";
            this.theHelpProvider.SetShowHelp(this.ProbeContainer, true);
            this.ProbeContainer.Size = new System.Drawing.Size(1075, 140);
            this.ProbeContainer.TabIndex = 24;
            this.toolTips.SetToolTipImage(this.ProbeContainer, null);
            // 
            // ProbeScrollContainer
            // 
            this.ProbeScrollContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ProbeScrollContainer.BackColor = System.Drawing.Color.Transparent;
            this.ProbeScrollContainer.Location = new System.Drawing.Point(0, 0);
            this.ProbeScrollContainer.Margin = new System.Windows.Forms.Padding(0);
            this.ProbeScrollContainer.Name = "ProbeScrollContainer";
            this.theHelpProvider.SetShowHelp(this.ProbeScrollContainer, true);
            this.ProbeScrollContainer.Size = new System.Drawing.Size(200, 123);
            this.ProbeScrollContainer.TabIndex = 0;
            this.toolTips.SetToolTipImage(this.ProbeScrollContainer, null);
            // 
            // buttonShowRenderingTime
            // 
            this.buttonShowRenderingTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowRenderingTime.Location = new System.Drawing.Point(940, 10);
            this.buttonShowRenderingTime.Name = "buttonShowRenderingTime";
            this.buttonShowRenderingTime.Size = new System.Drawing.Size(120, 30);
            this.buttonShowRenderingTime.TabIndex = 1;
            this.buttonShowRenderingTime.Text = "$1611 Rendering Time";
            this.toolTips.SetToolTipImage(this.buttonShowRenderingTime, null);
            this.buttonShowRenderingTime.UseVisualStyleBackColor = true;
            this.buttonShowRenderingTime.Visible = false;
            this.buttonShowRenderingTime.Click += new System.EventHandler(this.buttonShowRenderingTime_Click);
            // 
            // cmdPieceThickness
            // 
            this.cmdPieceThickness.BackColor = System.Drawing.Color.Transparent;
            this.cmdPieceThickness.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.None;
            this.cmdPieceThickness.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.PushButton;
            this.cmdPieceThickness.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
            this.cmdPieceThickness.Checked = true;
            this.cmdPieceThickness.CustomDraw = null;
            this.cmdPieceThickness.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdPieceThickness.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.DropAsButton;
            this.cmdPieceThickness.DropDownControl = null;
            this.cmdPieceThickness.DropDownMenu = null;
            this.cmdPieceThickness.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdPieceThickness.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdPieceThickness.Image")));
            this.cmdPieceThickness.Location = new System.Drawing.Point(8, 64);
            this.cmdPieceThickness.Margin = new System.Windows.Forms.Padding(2);
            this.cmdPieceThickness.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdPieceThickness.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdPieceThickness.Name = "cmdPieceThickness";
            this.cmdPieceThickness.ShowArrow = false;
            this.cmdPieceThickness.ShowDisabledBackground = true;
            this.theHelpProvider.SetShowHelp(this.cmdPieceThickness, true);
            this.cmdPieceThickness.Size = new System.Drawing.Size(25, 22);
            this.cmdPieceThickness.TabIndex = 18;
            this.cmdPieceThickness.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.left;
            this.toolTips.SetToolTip(this.cmdPieceThickness, "$1039 Display piece dimensions");
            this.toolTips.SetToolTipImage(this.cmdPieceThickness, null);
            this.cmdPieceThickness.Click += new System.EventHandler(this.Render);
            // 
            // cmdPieceProperties
            // 
            this.cmdPieceProperties.BackColor = System.Drawing.Color.Transparent;
            this.cmdPieceProperties.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Auto;
            this.cmdPieceProperties.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdPieceProperties.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.PushButton;
            this.cmdPieceProperties.Checked = false;
            this.cmdPieceProperties.CustomDraw = null;
            this.cmdPieceProperties.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdPieceProperties.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.DropAsButton;
            this.cmdPieceProperties.DropDownControl = null;
            this.cmdPieceProperties.DropDownMenu = null;
            this.cmdPieceProperties.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdPieceProperties.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdPieceProperties.Image")));
            this.cmdPieceProperties.Location = new System.Drawing.Point(7, 36);
            this.cmdPieceProperties.Margin = new System.Windows.Forms.Padding(2);
            this.cmdPieceProperties.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdPieceProperties.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdPieceProperties.Name = "cmdPieceProperties";
            this.cmdPieceProperties.ShowArrow = false;
            this.cmdPieceProperties.ShowDisabledBackground = true;
            this.theHelpProvider.SetShowHelp(this.cmdPieceProperties, true);
            this.cmdPieceProperties.Size = new System.Drawing.Size(25, 22);
            this.cmdPieceProperties.TabIndex = 17;
            this.cmdPieceProperties.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.left;
            this.toolTips.SetToolTip(this.cmdPieceProperties, "$1118 Piece configuration");
            this.toolTips.SetToolTipImage(this.cmdPieceProperties, null);
            this.cmdPieceProperties.Click += new System.EventHandler(this.cmdPropertiesPiece_Click);
            // 
            // boxPiece
            // 
            this.boxPiece.AllowRename = false;
            this.boxPiece.BorderColor = System.Drawing.Color.DarkGray;
            this.boxPiece.Controls.Add(this.cmdWeldProperties);
            this.boxPiece.Controls.Add(this.infoPiece);
            this.boxPiece.Controls.Add(this.cmdPieceType);
            this.boxPiece.FillGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(237)))), ((int)(((byte)(241)))));
            this.boxPiece.FillGradientStart = System.Drawing.Color.White;
            this.boxPiece.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boxPiece.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.boxPiece.Location = new System.Drawing.Point(3, 3);
            this.boxPiece.MaximumSize = new System.Drawing.Size(58, 212);
            this.boxPiece.MinimumSize = new System.Drawing.Size(58, 95);
            this.boxPiece.Name = "boxPiece";
            this.boxPiece.Padding = new System.Windows.Forms.Padding(3, 3, 3, 16);
            this.boxPiece.ShowCaption = true;
            this.theHelpProvider.SetShowHelp(this.boxPiece, true);
            this.boxPiece.ShowOptionButton = false;
            this.boxPiece.Size = new System.Drawing.Size(58, 123);
            this.boxPiece.Style = SYTAREX.UI.Plastic.ToolGroup.ToolGroupStyles.Normal;
            this.boxPiece.TabIndex = 14;
            this.boxPiece.Text = "$1042 Piece";
            this.boxPiece.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.boxPiece.TextShadow = true;
            this.toolTips.SetToolTipImage(this.boxPiece, null);
            this.boxPiece.OptionsClicked += new System.EventHandler(this.cmdPropertiesPiece_Click);
            // 
            // cmdWeldProperties
            // 
            this.cmdWeldProperties.BackColor = System.Drawing.Color.Transparent;
            this.cmdWeldProperties.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Auto;
            this.cmdWeldProperties.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdWeldProperties.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.PushButton;
            this.cmdWeldProperties.Checked = false;
            this.cmdWeldProperties.CustomDraw = null;
            this.cmdWeldProperties.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdWeldProperties.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.DropAsButton;
            this.cmdWeldProperties.DropDownControl = null;
            this.cmdWeldProperties.DropDownMenu = null;
            this.cmdWeldProperties.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdWeldProperties.Image = global::ZennoRia.Properties.Resources.Bevel;
            this.cmdWeldProperties.Location = new System.Drawing.Point(29, 33);
            this.cmdWeldProperties.Margin = new System.Windows.Forms.Padding(2);
            this.cmdWeldProperties.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdWeldProperties.MinimumSize = new System.Drawing.Size(25, 22);
            this.cmdWeldProperties.Name = "cmdWeldProperties";
            this.cmdWeldProperties.ShowArrow = false;
            this.cmdWeldProperties.ShowDisabledBackground = true;
            this.theHelpProvider.SetShowHelp(this.cmdWeldProperties, true);
            this.cmdWeldProperties.Size = new System.Drawing.Size(25, 22);
            this.cmdWeldProperties.TabIndex = 28;
            this.cmdWeldProperties.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.left;
            this.toolTips.SetToolTip(this.cmdWeldProperties, "$1517 Weld Configuration");
            this.toolTips.SetToolTipImage(this.cmdWeldProperties, null);
            this.cmdWeldProperties.Click += new System.EventHandler(this.cmdWeldProperties_Click);
            // 
            // infoPiece
            // 
            this.infoPiece.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
                        | System.Windows.Forms.AnchorStyles.Bottom)));
            this.infoPiece.BackColor = System.Drawing.Color.Transparent;
            this.infoPiece.InfoHTML = "<h2>Info Tip</h2>";
            this.infoPiece.InfoSize = new System.Drawing.Size(400, 300);
            this.infoPiece.Location = new System.Drawing.Point(41, 106);
            this.infoPiece.MaximumSize = new System.Drawing.Size(16, 16);
            this.infoPiece.MinimumSize = new System.Drawing.Size(16, 16);
            this.infoPiece.Name = "infoPiece";
            this.infoPiece.Size = new System.Drawing.Size(16, 16);
            this.infoPiece.TabIndex = 45;
            this.toolTips.SetToolTipImage(this.infoPiece, null);
            this.infoPiece.PopupOpening += new System.EventHandler(this.infoPiece_PopupOpening);
            // 
            // cmdPieceType
            // 
            this.cmdPieceType.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdPieceType.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.None;
            this.cmdPieceType.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Toggle;
            this.cmdPieceType.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.PushButton;
            this.cmdPieceType.Checked = false;
            this.cmdPieceType.CustomDraw = null;
            this.cmdPieceType.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdPieceType.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.DropAsButton;
            this.cmdPieceType.DropDownControl = null;
            this.cmdPieceType.DropDownMenu = null;
            this.cmdPieceType.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdPieceType.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdPieceType.Image")));
            this.cmdPieceType.Location = new System.Drawing.Point(5, 5);
            this.cmdPieceType.Margin = new System.Windows.Forms.Padding(2);
            this.cmdPieceType.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdPieceType.MinimumSize = new System.Drawing.Size(48, 22);
            this.cmdPieceType.Name = "cmdPieceType";
            this.cmdPieceType.PieceType = ZennoRia.PieceTypeEnum.Plate;
            this.cmdPieceType.ShowArrow = true;
            this.cmdPieceType.ShowDisabledBackground = true;
            this.cmdPieceType.Size = new System.Drawing.Size(48, 22);
            this.cmdPieceType.TabIndex = 46;
            this.cmdPieceType.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.left;
            this.toolTips.SetToolTip(this.cmdPieceType, "$1373 Piece Geometry");
            this.toolTips.SetToolTipImage(this.cmdPieceType, null);
            this.cmdPieceType.Changed += new System.EventHandler(this.cmdPieceType_Changed);
            // 
            // menuMain
            // 
            this.menuMain.ClickThrough = true;
            this.menuMain.Font = new System.Drawing.Font("Calibri", 9F);
            this.menuMain.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuTools,
            this.mnuHelp});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.menuMain.ShowButtonAlways = true;
            this.theHelpProvider.SetShowHelp(this.menuMain, true);
            this.menuMain.Size = new System.Drawing.Size(1144, 24);
            this.menuMain.SuppressHighlighting = false;
            this.menuMain.TabIndex = 3;
            this.menuMain.Text = "menuStrip1";
            this.toolTips.SetToolTipImage(this.menuMain, null);
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdFileNewWorkspace,
            this.mnuFileOpenWorkspace,
            this.cmdFilesRecentWorkspaces,
            this.toolStripMenuItem6,
            this.mnuFileSaveWorkspace,
            this.cmdFileSaveAs,
            this.toolStripSeparator1,
            this.mnuFilePageSetup,
            this.mnuFilePrint,
            this.mnuFilePrintPreview,
            this.toolStripMenuItem4,
            this.mnuFileImport,
            this.mnuFileExport,
            this.toolStripMenuItem5,
            this.cmdFileVRML,
            this.mnuFileReport,
            this.mnuFileDocInfo,
            this.toolStripMenuItem1,
            this.mnuFileExit});
            this.mnuFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(73, 19);
            this.mnuFile.Text = "$1026 File";
            this.toolTips.SetToolTipImage(this.mnuFile, null);
            // 
            // cmdFileNewWorkspace
            // 
            this.cmdFileNewWorkspace.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileNewWorkspace.Image")));
            this.cmdFileNewWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileNewWorkspace.Name = "cmdFileNewWorkspace";
            this.cmdFileNewWorkspace.Size = new System.Drawing.Size(219, 22);
            this.cmdFileNewWorkspace.Text = "$1214 New Workspace";
            this.toolTips.SetToolTipImage(this.cmdFileNewWorkspace, null);
            this.cmdFileNewWorkspace.Click += new System.EventHandler(this.cmdFileNewWorkspace_Click);
            // 
            // mnuFileOpenWorkspace
            // 
            this.mnuFileOpenWorkspace.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileOpenWorkspace.Image")));
            this.mnuFileOpenWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileOpenWorkspace.Name = "mnuFileOpenWorkspace";
            this.mnuFileOpenWorkspace.Size = new System.Drawing.Size(219, 22);
            this.mnuFileOpenWorkspace.Text = "$1215 Open Workspace...";
            this.toolTips.SetToolTipImage(this.mnuFileOpenWorkspace, null);
            this.mnuFileOpenWorkspace.Click += new System.EventHandler(this.mnuFileOpenWorkspace_Click);
            // 
            // cmdFilesRecentWorkspaces
            // 
            this.cmdFilesRecentWorkspaces.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFilesRecentWorkspaces.Name = "cmdFilesRecentWorkspaces";
            this.cmdFilesRecentWorkspaces.Size = new System.Drawing.Size(219, 22);
            this.cmdFilesRecentWorkspaces.Text = "$1143 Recent Files";
            this.toolTips.SetToolTipImage(this.cmdFilesRecentWorkspaces, null);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(216, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem6, null);
            // 
            // mnuFileSaveWorkspace
            // 
            this.mnuFileSaveWorkspace.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileSaveWorkspace.Image")));
            this.mnuFileSaveWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileSaveWorkspace.Name = "mnuFileSaveWorkspace";
            this.mnuFileSaveWorkspace.Size = new System.Drawing.Size(219, 22);
            this.mnuFileSaveWorkspace.Text = "$1216 Save Workspace";
            this.toolTips.SetToolTipImage(this.mnuFileSaveWorkspace, null);
            this.mnuFileSaveWorkspace.Click += new System.EventHandler(this.mnuFileSaveWorkspace_Click);
            // 
            // cmdFileSaveAs
            // 
            this.cmdFileSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileSaveAs.Name = "cmdFileSaveAs";
            this.cmdFileSaveAs.Size = new System.Drawing.Size(219, 22);
            this.cmdFileSaveAs.Text = "$1117 Save Workspace As...";
            this.toolTips.SetToolTipImage(this.cmdFileSaveAs, null);
            this.cmdFileSaveAs.Click += new System.EventHandler(this.cmdFileSaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // mnuFilePageSetup
            // 
            this.mnuFilePageSetup.Image = global::ZennoRia.Properties.Resources.FilePageSetup;
            this.mnuFilePageSetup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePageSetup.Name = "mnuFilePageSetup";
            this.mnuFilePageSetup.Size = new System.Drawing.Size(219, 22);
            this.mnuFilePageSetup.Text = "$1397 Page Setup...";
            this.toolTips.SetToolTipImage(this.mnuFilePageSetup, null);
            this.mnuFilePageSetup.Click += new System.EventHandler(this.mnuFilePageSetup_Click);
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Image = global::ZennoRia.Properties.Resources.Print;
            this.mnuFilePrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePrint.Name = "mnuFilePrint";
            this.mnuFilePrint.Size = new System.Drawing.Size(219, 22);
            this.mnuFilePrint.Text = "$1398 Print...";
            this.toolTips.SetToolTipImage(this.mnuFilePrint, null);
            this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
            // 
            // mnuFilePrintPreview
            // 
            this.mnuFilePrintPreview.Image = global::ZennoRia.Properties.Resources.FilePreview;
            this.mnuFilePrintPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePrintPreview.Name = "mnuFilePrintPreview";
            this.mnuFilePrintPreview.Size = new System.Drawing.Size(219, 22);
            this.mnuFilePrintPreview.Text = "$1399 Print Preview...";
            this.toolTips.SetToolTipImage(this.mnuFilePrintPreview, null);
            this.mnuFilePrintPreview.Click += new System.EventHandler(this.mnuFilePrintPreview_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(216, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem4, null);
            // 
            // mnuFileImport
            // 
            this.mnuFileImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdFileImportDXF,
            this.mnuFileImportGeometries,
            this.mnuFileImportKXL,
            this.probeToolStripMenuItem});
            this.mnuFileImport.Image = global::ZennoRia.Properties.Resources.FileImport;
            this.mnuFileImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileImport.Name = "mnuFileImport";
            this.mnuFileImport.Size = new System.Drawing.Size(219, 22);
            this.mnuFileImport.Text = "$1278 Import...";
            this.toolTips.SetToolTipImage(this.mnuFileImport, null);
            // 
            // cmdFileImportDXF
            // 
            this.cmdFileImportDXF.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileImportDXF.Name = "cmdFileImportDXF";
            this.cmdFileImportDXF.Size = new System.Drawing.Size(180, 22);
            this.cmdFileImportDXF.Text = "DXF...";
            this.toolTips.SetToolTipImage(this.cmdFileImportDXF, null);
            this.cmdFileImportDXF.Click += new System.EventHandler(this.cmdFileImportDXF_Click);
            // 
            // mnuFileImportGeometries
            // 
            this.mnuFileImportGeometries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileImportGeometries.Name = "mnuFileImportGeometries";
            this.mnuFileImportGeometries.Size = new System.Drawing.Size(180, 22);
            this.mnuFileImportGeometries.Text = "$1400 Geometries...";
            this.toolTips.SetToolTipImage(this.mnuFileImportGeometries, null);
            this.mnuFileImportGeometries.Visible = false;
            // 
            // mnuFileImportKXL
            // 
            this.mnuFileImportKXL.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileImportKXL.Name = "mnuFileImportKXL";
            this.mnuFileImportKXL.Size = new System.Drawing.Size(180, 22);
            this.mnuFileImportKXL.Text = "KXL...";
            this.toolTips.SetToolTipImage(this.mnuFileImportKXL, null);
            this.mnuFileImportKXL.Click += new System.EventHandler(this.mnuFileImportKXL_Click);
            // 
            // probeToolStripMenuItem
            // 
            this.probeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.probeToolStripMenuItem.Name = "probeToolStripMenuItem";
            this.probeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.probeToolStripMenuItem.Text = "$1401 Probe...";
            this.toolTips.SetToolTipImage(this.probeToolStripMenuItem, null);
            this.probeToolStripMenuItem.Click += new System.EventHandler(this.probeToolStripMenuItem_Click);
            // 
            // mnuFileExport
            // 
            this.mnuFileExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExportInstrumentConfiguration,
            this.cmdFileExportDrawing,
            this.cmdFileExportDXF,
            this.mnuFileExportGeometries,
            this.mnuFileExportTDScan,
            this.mnuFileExportRedlines});
            this.mnuFileExport.Image = global::ZennoRia.Properties.Resources.FileExport;
            this.mnuFileExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExport.Name = "mnuFileExport";
            this.mnuFileExport.Size = new System.Drawing.Size(219, 22);
            this.mnuFileExport.Text = "$1402 Export";
            this.toolTips.SetToolTipImage(this.mnuFileExport, null);
            // 
            // mnuExportInstrumentConfiguration
            // 
            this.mnuExportInstrumentConfiguration.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuExportInstrumentConfiguration.Name = "mnuExportInstrumentConfiguration";
            this.mnuExportInstrumentConfiguration.Size = new System.Drawing.Size(250, 22);
            this.mnuExportInstrumentConfiguration.Text = "$1404 Instrument Configuration...";
            this.toolTips.SetToolTipImage(this.mnuExportInstrumentConfiguration, null);
            this.mnuExportInstrumentConfiguration.Click += new System.EventHandler(this.mnuExportInstrumentConfiguration_Click);
            // 
            // cmdFileExportDrawing
            // 
            this.cmdFileExportDrawing.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileExportDrawing.Image")));
            this.cmdFileExportDrawing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileExportDrawing.Name = "cmdFileExportDrawing";
            this.cmdFileExportDrawing.Size = new System.Drawing.Size(250, 22);
            this.cmdFileExportDrawing.Text = "$1053 Export Drawing...";
            this.toolTips.SetToolTipImage(this.cmdFileExportDrawing, null);
            this.cmdFileExportDrawing.Click += new System.EventHandler(this.cmdFileExportDrawing_Click);
            // 
            // cmdFileExportDXF
            // 
            this.cmdFileExportDXF.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileExportDXF.Name = "cmdFileExportDXF";
            this.cmdFileExportDXF.Size = new System.Drawing.Size(250, 22);
            this.cmdFileExportDXF.Text = "DXF...";
            this.toolTips.SetToolTipImage(this.cmdFileExportDXF, null);
            this.cmdFileExportDXF.Click += new System.EventHandler(this.cmdFileExportDXF_Click);
            // 
            // mnuFileExportGeometries
            // 
            this.mnuFileExportGeometries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExportGeometries.Name = "mnuFileExportGeometries";
            this.mnuFileExportGeometries.Size = new System.Drawing.Size(250, 22);
            this.mnuFileExportGeometries.Text = "$1400 Geometries...";
            this.toolTips.SetToolTipImage(this.mnuFileExportGeometries, null);
            this.mnuFileExportGeometries.Visible = false;
            // 
            // mnuFileExportTDScan
            // 
            this.mnuFileExportTDScan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExportTDScan.Name = "mnuFileExportTDScan";
            this.mnuFileExportTDScan.Size = new System.Drawing.Size(250, 22);
            this.mnuFileExportTDScan.Text = "$1403 TD-Scan Configuration...";
            this.toolTips.SetToolTipImage(this.mnuFileExportTDScan, null);
            this.mnuFileExportTDScan.Click += new System.EventHandler(this.mnuFileExportTDScan_Click);
            // 
            // mnuFileExportRedlines
            // 
            this.mnuFileExportRedlines.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExportRedlines.Name = "mnuFileExportRedlines";
            this.mnuFileExportRedlines.Size = new System.Drawing.Size(250, 22);
            this.mnuFileExportRedlines.Text = "$1467 Redlines...";
            this.toolTips.SetToolTipImage(this.mnuFileExportRedlines, null);
            this.mnuFileExportRedlines.Click += new System.EventHandler(this.mnuFileExportRedlines_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(216, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem5, null);
            // 
            // cmdFileVRML
            // 
            this.cmdFileVRML.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileVRML.Image")));
            this.cmdFileVRML.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileVRML.Name = "cmdFileVRML";
            this.cmdFileVRML.Size = new System.Drawing.Size(219, 22);
            this.cmdFileVRML.Text = "VRML...";
            this.toolTips.SetToolTipImage(this.cmdFileVRML, null);
            this.cmdFileVRML.Click += new System.EventHandler(this.cmdVRML_Click);
            // 
            // mnuFileReport
            // 
            this.mnuFileReport.Image = global::ZennoRia.Properties.Resources.Report;
            this.mnuFileReport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileReport.Name = "mnuFileReport";
            this.mnuFileReport.Size = new System.Drawing.Size(219, 22);
            this.mnuFileReport.Text = "$1054 Report...";
            this.toolTips.SetToolTipImage(this.mnuFileReport, null);
            this.mnuFileReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // mnuFileDocInfo
            // 
            this.mnuFileDocInfo.Image = global::ZennoRia.Properties.Resources.DocInfo;
            this.mnuFileDocInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileDocInfo.Name = "mnuFileDocInfo";
            this.mnuFileDocInfo.Size = new System.Drawing.Size(219, 22);
            this.mnuFileDocInfo.Text = "$1075 Document Info...";
            this.toolTips.SetToolTipImage(this.mnuFileDocInfo, null);
            this.mnuFileDocInfo.Click += new System.EventHandler(this.cmdFileDocInfo_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(216, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem1, null);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileExit.Image")));
            this.mnuFileExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(219, 22);
            this.mnuFileExit.Text = "$1027 Exit";
            this.toolTips.SetToolTipImage(this.mnuFileExit, null);
            this.mnuFileExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.cmdToolConvertSimplePieceToCustom,
            this.toolStripMenuItem3,
            this.cmdToolsGeometryInspector,
            this.cmdToolsDeleteDuplicateGeometries,
            this.toolStripSeparator2,
            this.mnuToolsAddOnManager,
            this.cmdOptions});
            this.mnuTools.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(81, 19);
            this.mnuTools.Text = "$1390 Tools";
            this.toolTips.SetToolTipImage(this.mnuTools, null);
            this.mnuTools.DropDownOpening += new System.EventHandler(this.mnuTools_DropDownOpening);
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.Image = global::ZennoRia.Properties.Resources.Edit_Undo;
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.mnuEditUndo.Size = new System.Drawing.Size(277, 22);
            this.mnuEditUndo.Text = "$1392 Undo";
            this.toolTips.SetToolTipImage(this.mnuEditUndo, null);
            this.mnuEditUndo.Visible = false;
            this.mnuEditUndo.Click += new System.EventHandler(this.mnuEditUndo_Click);
            // 
            // mnuEditRedo
            // 
            this.mnuEditRedo.Image = global::ZennoRia.Properties.Resources.Edit_Redo;
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.mnuEditRedo.Size = new System.Drawing.Size(277, 22);
            this.mnuEditRedo.Text = "$1393 Redo";
            this.toolTips.SetToolTipImage(this.mnuEditRedo, null);
            this.mnuEditRedo.Visible = false;
            this.mnuEditRedo.Click += new System.EventHandler(this.mnuEditRedo_Click);
            // 
            // cmdToolConvertSimplePieceToCustom
            // 
            this.cmdToolConvertSimplePieceToCustom.Image = global::ZennoRia.Properties.Resources.ConvertPieceToCustom;
            this.cmdToolConvertSimplePieceToCustom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolConvertSimplePieceToCustom.Name = "cmdToolConvertSimplePieceToCustom";
            this.cmdToolConvertSimplePieceToCustom.Size = new System.Drawing.Size(277, 22);
            this.cmdToolConvertSimplePieceToCustom.Text = "$1394 Convert Simple Piece to Custom";
            this.toolTips.SetToolTipImage(this.cmdToolConvertSimplePieceToCustom, null);
            this.cmdToolConvertSimplePieceToCustom.Click += new System.EventHandler(this.cmdToolConvertSimplePieceToCustom_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(274, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem3, null);
            // 
            // cmdToolsGeometryInspector
            // 
            this.cmdToolsGeometryInspector.Image = global::ZennoRia.Properties.Resources.Properties;
            this.cmdToolsGeometryInspector.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolsGeometryInspector.Name = "cmdToolsGeometryInspector";
            this.cmdToolsGeometryInspector.Size = new System.Drawing.Size(277, 22);
            this.cmdToolsGeometryInspector.Text = "$1395 Geometry Inspector";
            this.toolTips.SetToolTipImage(this.cmdToolsGeometryInspector, null);
            this.cmdToolsGeometryInspector.Click += new System.EventHandler(this.cmdToolsGeometryInspector_Click);
            // 
            // cmdToolsDeleteDuplicateGeometries
            // 
            this.cmdToolsDeleteDuplicateGeometries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolsDeleteDuplicateGeometries.Name = "cmdToolsDeleteDuplicateGeometries";
            this.cmdToolsDeleteDuplicateGeometries.Size = new System.Drawing.Size(277, 22);
            this.cmdToolsDeleteDuplicateGeometries.Text = "$1396 Delete Duplicate Geometries";
            this.toolTips.SetToolTipImage(this.cmdToolsDeleteDuplicateGeometries, null);
            this.cmdToolsDeleteDuplicateGeometries.Click += new System.EventHandler(this.cmdToolsDeleteDuplicateGeometries_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(274, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator2, null);
            // 
            // mnuToolsAddOnManager
            // 
            this.mnuToolsAddOnManager.Image = global::ZennoRia.Properties.Resources.AddOn;
            this.mnuToolsAddOnManager.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuToolsAddOnManager.Name = "mnuToolsAddOnManager";
            this.mnuToolsAddOnManager.Size = new System.Drawing.Size(277, 22);
            this.mnuToolsAddOnManager.Text = "$1516 Add-on Manager...";
            this.toolTips.SetToolTipImage(this.mnuToolsAddOnManager, null);
            this.mnuToolsAddOnManager.Click += new System.EventHandler(this.mnuToolsAddOnManager_Click);
            // 
            // cmdOptions
            // 
            this.cmdOptions.Image = ((System.Drawing.Image)(resources.GetObject("cmdOptions.Image")));
            this.cmdOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdOptions.Name = "cmdOptions";
            this.cmdOptions.Size = new System.Drawing.Size(277, 22);
            this.cmdOptions.Text = "$1055 Options...";
            this.toolTips.SetToolTipImage(this.cmdOptions, null);
            this.cmdOptions.Click += new System.EventHandler(this.cmdOptions_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mhuHelpContents,
            this.mnuHelpIndex,
            this.toolStripMenuItem2,
            this.zennoRiaZONALToolStripMenuItem,
            this.cmdHelpUpdate,
            this.cmdHelpReleaseHistory,
            this.toolStripMenuItem7,
            this.cmdHelpSupport,
            this.cmdHelpDeactivate,
            this.cmdHelpLocalization,
            this.mnuAdmin,
            this.toolStripSeparator8,
            this.mnuHelpAbout});
            this.mnuHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(78, 19);
            this.mnuHelp.Text = "$1056 Help";
            this.toolTips.SetToolTipImage(this.mnuHelp, null);
            // 
            // mhuHelpContents
            // 
            this.mhuHelpContents.Image = ((System.Drawing.Image)(resources.GetObject("mhuHelpContents.Image")));
            this.mhuHelpContents.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mhuHelpContents.Name = "mhuHelpContents";
            this.mhuHelpContents.Size = new System.Drawing.Size(217, 22);
            this.mhuHelpContents.Text = "$1057 Contents";
            this.toolTips.SetToolTipImage(this.mhuHelpContents, null);
            this.mhuHelpContents.Click += new System.EventHandler(this.mhuHelpContents_Click);
            // 
            // mnuHelpIndex
            // 
            this.mnuHelpIndex.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpIndex.Image")));
            this.mnuHelpIndex.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpIndex.Name = "mnuHelpIndex";
            this.mnuHelpIndex.Size = new System.Drawing.Size(217, 22);
            this.mnuHelpIndex.Text = "$1405 Index";
            this.toolTips.SetToolTipImage(this.mnuHelpIndex, null);
            this.mnuHelpIndex.Visible = false;
            this.mnuHelpIndex.Click += new System.EventHandler(this.mnuHelpIndex_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(214, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem2, null);
            // 
            // zennoRiaZONALToolStripMenuItem
            // 
            this.zennoRiaZONALToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuZONALLicenseActivate,
            this.mnuZONALLicenseDeactivate});
            this.zennoRiaZONALToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.zennoRiaZONALToolStripMenuItem.Name = "zennoRiaZONALToolStripMenuItem";
            this.zennoRiaZONALToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.zennoRiaZONALToolStripMenuItem.Text = "ZennoRia ZONAL";
            this.toolTips.SetToolTipImage(this.zennoRiaZONALToolStripMenuItem, null);
            this.zennoRiaZONALToolStripMenuItem.Visible = false;
            // 
            // mnuZONALLicenseActivate
            // 
            this.mnuZONALLicenseActivate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuZONALLicenseActivate.Name = "mnuZONALLicenseActivate";
            this.mnuZONALLicenseActivate.Size = new System.Drawing.Size(221, 22);
            this.mnuZONALLicenseActivate.Text = "Activate ZONAL License...";
            this.toolTips.SetToolTipImage(this.mnuZONALLicenseActivate, null);
            this.mnuZONALLicenseActivate.Click += new System.EventHandler(this.mnuZONALLicenseActivate_Click);
            // 
            // mnuZONALLicenseDeactivate
            // 
            this.mnuZONALLicenseDeactivate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuZONALLicenseDeactivate.Name = "mnuZONALLicenseDeactivate";
            this.mnuZONALLicenseDeactivate.Size = new System.Drawing.Size(221, 22);
            this.mnuZONALLicenseDeactivate.Text = "Deactivate ZONAL License...";
            this.toolTips.SetToolTipImage(this.mnuZONALLicenseDeactivate, null);
            this.mnuZONALLicenseDeactivate.Click += new System.EventHandler(this.mnuZONALLicenseDeactivate_Click);
            // 
            // cmdHelpUpdate
            // 
            this.cmdHelpUpdate.Image = ((System.Drawing.Image)(resources.GetObject("cmdHelpUpdate.Image")));
            this.cmdHelpUpdate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpUpdate.Name = "cmdHelpUpdate";
            this.cmdHelpUpdate.Size = new System.Drawing.Size(217, 22);
            this.cmdHelpUpdate.Text = "$1058 Check for Update...";
            this.toolTips.SetToolTipImage(this.cmdHelpUpdate, null);
            this.cmdHelpUpdate.Click += new System.EventHandler(this.cmdHelpUpdate_Click);
            // 
            // cmdHelpReleaseHistory
            // 
            this.cmdHelpReleaseHistory.Image = ((System.Drawing.Image)(resources.GetObject("cmdHelpReleaseHistory.Image")));
            this.cmdHelpReleaseHistory.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpReleaseHistory.Name = "cmdHelpReleaseHistory";
            this.cmdHelpReleaseHistory.Size = new System.Drawing.Size(217, 22);
            this.cmdHelpReleaseHistory.Text = "$1059 Release History...";
            this.toolTips.SetToolTipImage(this.cmdHelpReleaseHistory, null);
            this.cmdHelpReleaseHistory.Visible = false;
            this.cmdHelpReleaseHistory.Click += new System.EventHandler(this.cmdHelpReleaseHistory_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(214, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem7, null);
            // 
            // cmdHelpSupport
            // 
            this.cmdHelpSupport.Image = global::ZennoRia.Properties.Resources.Support;
            this.cmdHelpSupport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpSupport.Name = "cmdHelpSupport";
            this.cmdHelpSupport.Size = new System.Drawing.Size(217, 22);
            this.cmdHelpSupport.Text = "$1175 Support...";
            this.toolTips.SetToolTipImage(this.cmdHelpSupport, null);
            this.cmdHelpSupport.Click += new System.EventHandler(this.cmdHelpSupport_Click);
            // 
            // cmdHelpDeactivate
            // 
            this.cmdHelpDeactivate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpDeactivate.Name = "cmdHelpDeactivate";
            this.cmdHelpDeactivate.Size = new System.Drawing.Size(217, 22);
            this.cmdHelpDeactivate.Text = "$1406 Deactivate License...";
            this.toolTips.SetToolTipImage(this.cmdHelpDeactivate, null);
            this.cmdHelpDeactivate.Click += new System.EventHandler(this.cmdHelpDeactivate_Click);
            // 
            // cmdHelpLocalization
            // 
            this.cmdHelpLocalization.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpLocalization.Name = "cmdHelpLocalization";
            this.cmdHelpLocalization.Size = new System.Drawing.Size(217, 22);
            this.cmdHelpLocalization.Text = "$1407 Localization...";
            this.toolTips.SetToolTipImage(this.cmdHelpLocalization, null);
            this.cmdHelpLocalization.Click += new System.EventHandler(this.cmdHelpLocalization_Click);
            // 
            // mnuAdmin
            // 
            this.mnuAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdSetScreenshotSize,
            this.cmdAdminScreen1024x768,
            this.cmdAdminScreen1280x1024});
            this.mnuAdmin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuAdmin.Name = "mnuAdmin";
            this.mnuAdmin.Size = new System.Drawing.Size(217, 22);
            this.mnuAdmin.Text = "$1408 Admin";
            this.toolTips.SetToolTipImage(this.mnuAdmin, null);
            // 
            // cmdSetScreenshotSize
            // 
            this.cmdSetScreenshotSize.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSetScreenshotSize.Name = "cmdSetScreenshotSize";
            this.cmdSetScreenshotSize.Size = new System.Drawing.Size(212, 22);
            this.cmdSetScreenshotSize.Text = "$1409 Set Screenshot Size";
            this.toolTips.SetToolTipImage(this.cmdSetScreenshotSize, null);
            this.cmdSetScreenshotSize.Click += new System.EventHandler(this.cmdSetScreenshotSize_Click);
            // 
            // cmdAdminScreen1024x768
            // 
            this.cmdAdminScreen1024x768.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAdminScreen1024x768.Name = "cmdAdminScreen1024x768";
            this.cmdAdminScreen1024x768.Size = new System.Drawing.Size(212, 22);
            this.cmdAdminScreen1024x768.Text = "Screen 1024 x 768";
            this.toolTips.SetToolTipImage(this.cmdAdminScreen1024x768, null);
            this.cmdAdminScreen1024x768.Click += new System.EventHandler(this.cmdAdminScreen1024x768_Click);
            // 
            // cmdAdminScreen1280x1024
            // 
            this.cmdAdminScreen1280x1024.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAdminScreen1280x1024.Name = "cmdAdminScreen1280x1024";
            this.cmdAdminScreen1280x1024.Size = new System.Drawing.Size(212, 22);
            this.cmdAdminScreen1280x1024.Text = "Screen 1280 x 1024";
            this.toolTips.SetToolTipImage(this.cmdAdminScreen1280x1024, null);
            this.cmdAdminScreen1280x1024.Click += new System.EventHandler(this.cmdAdminScreen1280x1024_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(214, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator8, null);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpAbout.Image")));
            this.mnuHelpAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(217, 22);
            this.mnuHelpAbout.Text = "$1060 About...";
            this.toolTips.SetToolTipImage(this.mnuHelpAbout, null);
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // CadSurface
            // 
            this.CadSurface.ActiveTool = MiraRa.esgTools.Pointer;
            this.CadSurface.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CadSurface.BackColor = System.Drawing.Color.White;
            this.CadSurface.Cursor = System.Windows.Forms.Cursors.Default;
            esgGraphic5.Color = System.Drawing.Color.Black;
            esgGraphic5.FillStyle = null;
            esgGraphic5.LineColor = System.Drawing.Color.Black;
            esgGraphic5.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            esgGraphic5.LineEndCap = System.Drawing.Drawing2D.LineCap.Flat;
            esgGraphic5.LineStartCap = System.Drawing.Drawing2D.LineCap.Flat;
            esgGraphic5.LineWidth = 1F;
            esgGraphic5.Reflective = false;
            esgGraphic5.Refractive = false;
            esgGraphic5.Velocity = 0F;
            this.CadSurface.DefaultGraphicProperties = esgGraphic5;
            this.CadSurface.DrawBorder = false;
            this.CadSurface.EditRedlineMenu = true;
            this.CadSurface.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CadSurface.GeometryInspectorVisible = false;
            this.CadSurface.GridColor = System.Drawing.Color.LightGray;
            this.CadSurface.GridX = 1F;
            this.CadSurface.GridY = 1F;
            this.CadSurface.Location = new System.Drawing.Point(12, 225);
            this.CadSurface.MouseWheelMode = MiraRa.MouseZoomModes.MouseWheelClickZoom;
            this.CadSurface.Name = "CadSurface";
            this.CadSurface.Pad = 20;
            this.CadSurface.RedlinePaintIndex = 0;
            this.CadSurface.ScaleMode = MiraRa.ScaleUnits.SU_Meter;
            this.CadSurface.SelectionBox = true;
            this.CadSurface.ShowAlignmentMarker = false;
            this.CadSurface.ShowAnnotations = true;
            this.CadSurface.ShowBitmaps = true;
            this.CadSurface.ShowCrossHair = false;
            this.CadSurface.ShowGrid = false;
            this.CadSurface.ShowGridAxis = true;
            this.theHelpProvider.SetShowHelp(this.CadSurface, true);
            this.CadSurface.ShowRulers = true;
            this.CadSurface.ShowToolbar = true;
            this.CadSurface.Size = new System.Drawing.Size(1041, 313);
            this.CadSurface.SnapAlign = false;
            this.CadSurface.SnapGrid = true;
            this.CadSurface.SnapMidPoint = false;
            this.CadSurface.SnapNearest = false;
            this.CadSurface.SnapOrtho = false;
            this.CadSurface.SnapPoint = false;
            this.CadSurface.TabIndex = 1;
            this.toolTips.SetToolTipImage(this.CadSurface, null);
            this.CadSurface.ToolChanged += new System.EventHandler(this.renderBox_ToolChanged);
            this.CadSurface.FormatDimension += new MiraRa.FormatDimensionArgs(this.renderBox_FormatDimension);
            this.CadSurface.FormatPolyDimension += new MiraRa.FormatPolyDimensionArgs(this.renderBox_FormatPolyDimension);
            this.CadSurface.RedlineChanged += new MiraRa.RedlineChangedArgs(this.renderBox_RedlineChanged);
            this.CadSurface.Prompt += new MiraRa.StatusMessageArgs(this.renderBox_Prompt);
            this.CadSurface.PositionChanged += new MiraRa.StatusMessageArgs(this.renderBox_PositionChanged);
            this.CadSurface.ProgressChanged += new MiraRa.ProgressChangedHandler(this.renderBox_ProgressChanged);
            this.CadSurface.LayerVisibilityChanged += new System.EventHandler(this.renderBox_LayerVisibilityChanged);
            this.CadSurface.GetPieceMaterialInfo += new MiraRa.GetMaterialInfoArgs(this.renderBox_GetPieceMaterialInfo);
            this.CadSurface.MouseLeave += new System.EventHandler(this.renderBox_MouseLeave);
            // 
            // menuUndo
            // 
            this.menuUndo.Name = "menuUndo";
            this.menuUndo.OwnerItem = this.cmdEditUndo;
            this.menuUndo.Size = new System.Drawing.Size(61, 4);
            this.toolTips.SetToolTipImage(this.menuUndo, null);
            // 
            // cmdEditRedo
            // 
            this.cmdEditRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdEditRedo.DropDown = this.menuUndo;
            this.cmdEditRedo.Image = global::ZennoRia.Properties.Resources.Edit_Redo;
            this.cmdEditRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdEditRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdEditRedo.Name = "cmdEditRedo";
            this.cmdEditRedo.Size = new System.Drawing.Size(32, 22);
            this.cmdEditRedo.Text = "toolStripSplitButton2";
            this.toolTips.SetToolTipImage(this.cmdEditRedo, null);
            this.cmdEditRedo.ButtonClick += new System.EventHandler(this.mnuEditRedo_Click);
            this.cmdEditRedo.DropDownOpening += new System.EventHandler(this.cmdEditRedo_BeforeDropDownMenu);
            // 
            // cmdEditUndo
            // 
            this.cmdEditUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdEditUndo.DropDown = this.menuUndo;
            this.cmdEditUndo.Image = global::ZennoRia.Properties.Resources.Edit_Undo;
            this.cmdEditUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdEditUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdEditUndo.Name = "cmdEditUndo";
            this.cmdEditUndo.Size = new System.Drawing.Size(32, 22);
            this.cmdEditUndo.Text = "toolStripSplitButton1";
            this.toolTips.SetToolTipImage(this.cmdEditUndo, null);
            this.cmdEditUndo.ButtonClick += new System.EventHandler(this.mnuEditUndo_Click);
            this.cmdEditUndo.DropDownOpening += new System.EventHandler(this.cmdEditUndo_BeforeDropDownMenu);
            // 
            // menuDraw
            // 
            this.menuDraw.MaximumSize = new System.Drawing.Size(135, 0);
            this.menuDraw.Name = "menuDraw";
            this.menuDraw.Size = new System.Drawing.Size(61, 4);
            this.toolTips.SetToolTipImage(this.menuDraw, null);
            // 
            // dlgExportDrawing
            // 
            this.dlgExportDrawing.DefaultExt = "jpg";
            this.dlgExportDrawing.Filter = "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|GIF (*.gif)|*.gif|Windo" +
                "ws Metafile (*.wmf)|*.wmf|Enhanced Metafile (*.emf)|*.emf";
            this.dlgExportDrawing.FilterIndex = 2;
            this.dlgExportDrawing.Tag = "";
            this.dlgExportDrawing.Title = "Export Image";
            // 
            // timerAutoUpdateCheck
            // 
            this.timerAutoUpdateCheck.Tick += new System.EventHandler(this.timerAutoUpdateCheck_Tick);
            // 
            // timerHASPCheck
            // 
            this.timerHASPCheck.Interval = 20000;
            this.timerHASPCheck.Tick += new System.EventHandler(this.timerHASPCheck_Tick);
            // 
            // cmdEditCopyMetafile
            // 
            this.cmdEditCopyMetafile.Image = ((System.Drawing.Image)(resources.GetObject("cmdEditCopyMetafile.Image")));
            this.cmdEditCopyMetafile.Name = "cmdEditCopyMetafile";
            this.cmdEditCopyMetafile.Size = new System.Drawing.Size(109, 25);
            this.cmdEditCopyMetafile.Text = "$1411 Copy Metafile";
            this.toolTips.SetToolTipImage(this.cmdEditCopyMetafile, null);
            this.cmdEditCopyMetafile.Click += new System.EventHandler(this.cmdEditCopyMetafile_Click);
            // 
            // cmdEditCopyBitmap
            // 
            this.cmdEditCopyBitmap.Image = ((System.Drawing.Image)(resources.GetObject("cmdEditCopyBitmap.Image")));
            this.cmdEditCopyBitmap.Name = "cmdEditCopyBitmap";
            this.cmdEditCopyBitmap.Size = new System.Drawing.Size(104, 25);
            this.cmdEditCopyBitmap.Text = "$1410 Copy Bitmap";
            this.toolTips.SetToolTipImage(this.cmdEditCopyBitmap, null);
            this.cmdEditCopyBitmap.Click += new System.EventHandler(this.cmdEditCopyBitmap_Click);
            // 
            // dlgExportDXF
            // 
            this.dlgExportDXF.DefaultExt = "jpg";
            this.dlgExportDXF.Filter = "DXF (*.dxf)|*.dxf";
            this.dlgExportDXF.FilterIndex = 2;
            this.dlgExportDXF.Tag = "";
            this.dlgExportDXF.Title = "Export DXF";
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1500;
            this.toolTips.ShowDelay = 10000;
            // 
            // theSatusBar
            // 
            this.theSatusBar.Font = new System.Drawing.Font("Tahoma", 9F);
            this.theSatusBar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.theSatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Progress,
            this.lblPrompt,
            this.toolStripStatusLabel1,
            this.lblPosition,
            this.lblUnit,
            this.toolStripStatusLabel2});
            this.theSatusBar.Location = new System.Drawing.Point(0, 573);
            this.theSatusBar.Name = "theSatusBar";
            this.theSatusBar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Visio2007;
            this.theSatusBar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.theSatusBar.Size = new System.Drawing.Size(1144, 27);
            this.theSatusBar.TabIndex = 5;
            this.theSatusBar.Text = " ";
            this.toolTips.SetToolTipImage(this.theSatusBar, null);
            // 
            // Progress
            // 
            this.Progress.Name = "Progress";
            this.Progress.Size = new System.Drawing.Size(300, 16);
            this.toolTips.SetToolTipImage(this.Progress, null);
            this.Progress.Visible = false;
            // 
            // lblPrompt
            // 
            this.lblPrompt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(960, 17);
            this.lblPrompt.Spring = true;
            this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTips.SetToolTipImage(this.lblPrompt, null);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Image = global::ZennoRia.Properties.Resources.XY;
            this.toolStripStatusLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(16, 17);
            this.toolTips.SetToolTipImage(this.toolStripStatusLabel1, null);
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = false;
            this.lblPosition.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPosition.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(124, 17);
            this.toolTips.SetToolTipImage(this.lblPosition, null);
            // 
            // lblUnit
            // 
            this.lblUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lblUnit.Image = global::ZennoRia.Properties.Resources.unit_mm;
            this.lblUnit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(27, 17);
            this.toolTips.SetToolTipImage(this.lblUnit, null);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(11, 17);
            this.toolStripStatusLabel2.Text = " ";
            this.toolTips.SetToolTipImage(this.toolStripStatusLabel2, null);
            // 
            // toolBar
            // 
            this.toolBar.AutoSize = false;
            this.toolBar.ClickThrough = true;
            this.toolBar.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolBar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdWorkspaceNew,
            this.cmdWorkspaceLoad,
            this.cmdWorkspaceSave,
            this.toolStripSeparator3,
            this.cmdInstrument,
            this.cmdFileDocInfo,
            this.cmdFileReport,
            this.toolStripSeparator6,
            this.cmdSnapshot,
            this.toolStripSeparator4,
            this.cmdEditUndo,
            this.cmdEditRedo,
            this.toolStripSeparator5,
            this.cmdAddProbe,
            this.toolStripButton14,
            this.toolStripButton13,
            this.cmdToolWindow,
            this.toolStripButton11,
            this.cmdToolPan,
            this.toolStripSeparator7,
            this.cmdViewTop,
            this.cmdViewSide});
            this.toolBar.Location = new System.Drawing.Point(0, 24);
            this.toolBar.Name = "toolBar";
            this.toolBar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Visio2007;
            this.toolBar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolBar.ShowButtonAlways = false;
            this.toolBar.ShowDropButtonAlways = false;
            this.toolBar.ShowItemToolTips = false;
            this.toolBar.Size = new System.Drawing.Size(1144, 30);
            this.toolBar.SuppressHighlighting = false;
            this.toolBar.TabIndex = 6;
            this.toolBar.Text = "plasticToolStrip1";
            this.toolTips.SetToolTipImage(this.toolBar, null);
            // 
            // cmdWorkspaceNew
            // 
            this.cmdWorkspaceNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdWorkspaceNew.Image = global::ZennoRia.Properties.Resources.WorkspaceNew;
            this.cmdWorkspaceNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWorkspaceNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWorkspaceNew.Name = "cmdWorkspaceNew";
            this.cmdWorkspaceNew.Size = new System.Drawing.Size(23, 22);
            this.cmdWorkspaceNew.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdWorkspaceNew, "$1050 New Workspace");
            this.toolTips.SetToolTipImage(this.cmdWorkspaceNew, null);
            this.cmdWorkspaceNew.Click += new System.EventHandler(this.cmdFileNewWorkspace_Click);
            // 
            // cmdWorkspaceLoad
            // 
            this.cmdWorkspaceLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdWorkspaceLoad.Image = global::ZennoRia.Properties.Resources.FileOpen;
            this.cmdWorkspaceLoad.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWorkspaceLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWorkspaceLoad.Name = "cmdWorkspaceLoad";
            this.cmdWorkspaceLoad.Size = new System.Drawing.Size(23, 22);
            this.cmdWorkspaceLoad.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdWorkspaceLoad, "$1052 Open Workspace...");
            this.toolTips.SetToolTipImage(this.cmdWorkspaceLoad, null);
            this.cmdWorkspaceLoad.Click += new System.EventHandler(this.cmdWorkspaceLoad_Click);
            // 
            // cmdWorkspaceSave
            // 
            this.cmdWorkspaceSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdWorkspaceSave.Image = global::ZennoRia.Properties.Resources.FileSave;
            this.cmdWorkspaceSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWorkspaceSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWorkspaceSave.Name = "cmdWorkspaceSave";
            this.cmdWorkspaceSave.Size = new System.Drawing.Size(23, 22);
            this.cmdWorkspaceSave.Text = "toolStripButton3";
            this.toolTips.SetToolTip(this.cmdWorkspaceSave, "$1051 Save Workspace");
            this.toolTips.SetToolTipImage(this.cmdWorkspaceSave, null);
            this.cmdWorkspaceSave.Click += new System.EventHandler(this.cmdWorkspaceSave_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(17, 22);
            this.toolStripSeparator3.Text = "   ";
            this.toolTips.SetToolTipImage(this.toolStripSeparator3, null);
            // 
            // cmdInstrument
            // 
            this.cmdInstrument.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdInstrument.Image = global::ZennoRia.Properties.Resources.Instrument;
            this.cmdInstrument.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdInstrument.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdInstrument.Name = "cmdInstrument";
            this.cmdInstrument.Size = new System.Drawing.Size(23, 22);
            this.cmdInstrument.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdInstrument, "$1374 Instrument Info");
            this.toolTips.SetToolTipImage(this.cmdInstrument, null);
            this.cmdInstrument.Click += new System.EventHandler(this.cmdInstrument_Click);
            // 
            // cmdFileDocInfo
            // 
            this.cmdFileDocInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdFileDocInfo.Image = global::ZennoRia.Properties.Resources.DocInfo;
            this.cmdFileDocInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileDocInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileDocInfo.Name = "cmdFileDocInfo";
            this.cmdFileDocInfo.Size = new System.Drawing.Size(23, 22);
            this.cmdFileDocInfo.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdFileDocInfo, "$1362 Document Info");
            this.toolTips.SetToolTipImage(this.cmdFileDocInfo, null);
            this.cmdFileDocInfo.Click += new System.EventHandler(this.cmdFileDocInfo_Click);
            // 
            // cmdFileReport
            // 
            this.cmdFileReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdFileReport.Image = global::ZennoRia.Properties.Resources.Report;
            this.cmdFileReport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileReport.Name = "cmdFileReport";
            this.cmdFileReport.Size = new System.Drawing.Size(23, 22);
            this.cmdFileReport.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdFileReport, "$1363 Report");
            this.toolTips.SetToolTipImage(this.cmdFileReport, null);
            this.cmdFileReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(14, 22);
            this.toolStripSeparator6.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripSeparator6, null);
            // 
            // cmdSnapshot
            // 
            this.cmdSnapshot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdSnapshot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdSnapshotBitmap,
            this.cmdSnapshotMetafile,
            this.cmdSnapshotSVG});
            this.cmdSnapshot.Image = global::ZennoRia.Properties.Resources.SnapShot;
            this.cmdSnapshot.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSnapshot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSnapshot.Name = "cmdSnapshot";
            this.cmdSnapshot.Size = new System.Drawing.Size(32, 22);
            this.cmdSnapshot.Text = "toolStripSplitButton1";
            this.toolTips.SetToolTip(this.cmdSnapshot, "$1045 Copy to Clipboard");
            this.toolTips.SetToolTipImage(this.cmdSnapshot, null);
            this.cmdSnapshot.ButtonClick += new System.EventHandler(this.cmdEditCopyBitmap_Click);
            // 
            // cmdSnapshotBitmap
            // 
            this.cmdSnapshotBitmap.Image = global::ZennoRia.Properties.Resources.CopyDrawingBitmap;
            this.cmdSnapshotBitmap.Name = "cmdSnapshotBitmap";
            this.cmdSnapshotBitmap.Size = new System.Drawing.Size(189, 22);
            this.cmdSnapshotBitmap.Text = "$1410 Copy Bitmap";
            this.toolTips.SetToolTipImage(this.cmdSnapshotBitmap, null);
            this.cmdSnapshotBitmap.Click += new System.EventHandler(this.cmdScapshot_Click);
            // 
            // cmdSnapshotMetafile
            // 
            this.cmdSnapshotMetafile.Image = global::ZennoRia.Properties.Resources.CopyDrawingMetafile;
            this.cmdSnapshotMetafile.Name = "cmdSnapshotMetafile";
            this.cmdSnapshotMetafile.Size = new System.Drawing.Size(189, 22);
            this.cmdSnapshotMetafile.Text = "$1411 Copy Metafile";
            this.toolTips.SetToolTipImage(this.cmdSnapshotMetafile, null);
            this.cmdSnapshotMetafile.Click += new System.EventHandler(this.cmdEditCopyMetafile_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(14, 22);
            this.toolStripSeparator4.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripSeparator4, null);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(14, 22);
            this.toolStripSeparator5.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripSeparator5, null);
            // 
            // cmdAddProbe
            // 
            this.cmdAddProbe.Image = global::ZennoRia.Properties.Resources.ProbeAdd;
            this.cmdAddProbe.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddProbe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddProbe.Name = "cmdAddProbe";
            this.cmdAddProbe.Size = new System.Drawing.Size(133, 22);
            this.cmdAddProbe.Text = "$1043 Add Probe";
            this.toolTips.SetToolTip(this.cmdAddProbe, "$1044 Add a Probe");
            this.toolTips.SetToolTipImage(this.cmdAddProbe, null);
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton14.Image = global::ZennoRia.Properties.Resources.ZoomOut;
            this.toolStripButton14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton14.Text = "toolStripButton14";
            this.toolTips.SetToolTip(this.toolStripButton14, "$1049 Zoom Out (Mouse Scroll Wheel)");
            this.toolTips.SetToolTipImage(this.toolStripButton14, null);
            this.toolStripButton14.Click += new System.EventHandler(this.cmdZoomOut_Click);
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton13.Image = global::ZennoRia.Properties.Resources.ZoomIn;
            this.toolStripButton13.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton13.Text = "toolStripButton13";
            this.toolTips.SetToolTip(this.toolStripButton13, "$1048 Zoom In (Mouse Scroll Wheel)");
            this.toolTips.SetToolTipImage(this.toolStripButton13, null);
            this.toolStripButton13.Click += new System.EventHandler(this.cmdZoomIn_Click);
            // 
            // cmdToolWindow
            // 
            this.cmdToolWindow.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolWindow.Image = global::ZennoRia.Properties.Resources.ZoomWindow;
            this.cmdToolWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolWindow.Name = "cmdToolWindow";
            this.cmdToolWindow.Size = new System.Drawing.Size(23, 22);
            this.cmdToolWindow.Text = "toolStripButton12";
            this.toolTips.SetToolTip(this.cmdToolWindow, "$1156 Zoom Window");
            this.toolTips.SetToolTipImage(this.cmdToolWindow, null);
            this.cmdToolWindow.Click += new System.EventHandler(this.cmdToolWindow_Click);
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.Image = global::ZennoRia.Properties.Resources.ZoomFit;
            this.toolStripButton11.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton11.Text = "toolStripButton11";
            this.toolTips.SetToolTip(this.toolStripButton11, "$1047 Zoom Fit the drawing in the view port");
            this.toolTips.SetToolTipImage(this.toolStripButton11, null);
            this.toolStripButton11.Click += new System.EventHandler(this.cmdZoomFit_Click);
            // 
            // cmdToolPan
            // 
            this.cmdToolPan.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolPan.Image = global::ZennoRia.Properties.Resources.ToolPan;
            this.cmdToolPan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolPan.Name = "cmdToolPan";
            this.cmdToolPan.Size = new System.Drawing.Size(23, 22);
            this.cmdToolPan.Text = "toolStripButton10";
            this.toolTips.SetToolTip(this.cmdToolPan, "$1155 Pan Drawing");
            this.toolTips.SetToolTipImage(this.cmdToolPan, null);
            this.cmdToolPan.Click += new System.EventHandler(this.cmdToolPan_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(14, 22);
            this.toolStripSeparator7.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripSeparator7, null);
            // 
            // cmdViewTop
            // 
            this.cmdViewTop.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdViewTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewTop.Image = global::ZennoRia.Properties.Resources.ViewTop;
            this.cmdViewTop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewTop.Name = "cmdViewTop";
            this.cmdViewTop.Size = new System.Drawing.Size(23, 22);
            this.cmdViewTop.Text = "toolStripButton8";
            this.toolTips.SetToolTip(this.cmdViewTop, "$1198 Display top view");
            this.toolTips.SetToolTipImage(this.cmdViewTop, null);
            this.cmdViewTop.Click += new System.EventHandler(this.cmdViewTop_Click);
            // 
            // cmdViewSide
            // 
            this.cmdViewSide.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdViewSide.Checked = true;
            this.cmdViewSide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmdViewSide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewSide.Image = global::ZennoRia.Properties.Resources.ViewFront;
            this.cmdViewSide.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewSide.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewSide.Name = "cmdViewSide";
            this.cmdViewSide.Size = new System.Drawing.Size(23, 22);
            this.cmdViewSide.Text = "toolStripButton9";
            this.toolTips.SetToolTip(this.cmdViewSide, "$1197 Display side view");
            this.toolTips.SetToolTipImage(this.cmdViewSide, null);
            this.cmdViewSide.Click += new System.EventHandler(this.cmdViewSide_Click);
            // 
            // cmdSnapshotSVG
            // 
            this.cmdSnapshotSVG.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSnapshotSVG.Name = "cmdSnapshotSVG";
            this.cmdSnapshotSVG.Size = new System.Drawing.Size(189, 22);
            this.cmdSnapshotSVG.Text = "SVG";
            this.toolTips.SetToolTipImage(this.cmdSnapshotSVG, null);
            this.cmdSnapshotSVG.Click += new System.EventHandler(this.cmdSnapshotSVG_Click);
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1144, 600);
            this.Controls.Add(this.theSatusBar);
            this.Controls.Add(this.dockToolbar);
            this.Controls.Add(this.CadSurface);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.menuMain);
            this.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "frmMain";
            this.theHelpProvider.SetShowHelp(this, true);
            this.Text = "ZennoRia";
            this.toolTips.SetToolTipImage(this, null);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.dockToolbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ProbeContainer.ResumeLayout(false);
            this.boxPiece.ResumeLayout(false);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.theSatusBar.ResumeLayout(false);
            this.theSatusBar.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog dlgFileSave;
        private System.Windows.Forms.HelpProvider theHelpProvider;
        private SYTAREX.UI.Plastic.Dock dockToolbar;
        private SYTAREX.UI.Plastic.PlasticMenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem cmdFileNewWorkspace;
        private System.Windows.Forms.ToolStripMenuItem mnuFileOpenWorkspace;
        private System.Windows.Forms.ToolStripMenuItem cmdFilesRecentWorkspaces;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mnuFileSaveWorkspace;
        private System.Windows.Forms.ToolStripMenuItem cmdFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuFilePageSetup;
        private System.Windows.Forms.ToolStripMenuItem mnuFilePrint;
        private System.Windows.Forms.ToolStripMenuItem mnuFilePrintPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnuFileImport;
        private System.Windows.Forms.ToolStripMenuItem cmdFileImportDXF;
        private System.Windows.Forms.ToolStripMenuItem mnuFileImportGeometries;
        private System.Windows.Forms.ToolStripMenuItem mnuFileImportKXL;
        private System.Windows.Forms.ToolStripMenuItem probeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExport;
        private System.Windows.Forms.ToolStripMenuItem mnuExportInstrumentConfiguration;
        private System.Windows.Forms.ToolStripMenuItem cmdFileExportDrawing;
        private System.Windows.Forms.ToolStripMenuItem cmdFileExportDXF;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExportGeometries;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExportTDScan;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExportRedlines;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem cmdFileVRML;
        private System.Windows.Forms.ToolStripMenuItem mnuFileReport;
        private System.Windows.Forms.ToolStripMenuItem mnuFileDocInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
        private System.Windows.Forms.ToolStripMenuItem mnuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuEditUndo;
        private System.Windows.Forms.ToolStripMenuItem mnuEditRedo;
        private System.Windows.Forms.ToolStripMenuItem cmdToolConvertSimplePieceToCustom;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem cmdToolsGeometryInspector;
        private System.Windows.Forms.ToolStripMenuItem cmdToolsDeleteDuplicateGeometries;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuToolsAddOnManager;
        private System.Windows.Forms.ToolStripMenuItem cmdOptions;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mhuHelpContents;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpIndex;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem zennoRiaZONALToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuZONALLicenseActivate;
        private System.Windows.Forms.ToolStripMenuItem mnuZONALLicenseDeactivate;
        private System.Windows.Forms.ToolStripMenuItem cmdHelpUpdate;
        private System.Windows.Forms.ToolStripMenuItem cmdHelpReleaseHistory;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem cmdHelpSupport;
        private System.Windows.Forms.ToolStripMenuItem cmdHelpDeactivate;
        private System.Windows.Forms.ToolStripMenuItem cmdHelpLocalization;
        private System.Windows.Forms.ToolStripMenuItem mnuAdmin;
        private System.Windows.Forms.ToolStripMenuItem cmdSetScreenshotSize;
        private System.Windows.Forms.ToolStripMenuItem cmdAdminScreen1024x768;
        private System.Windows.Forms.ToolStripMenuItem cmdAdminScreen1280x1024;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpAbout;
        private MiraRa.CADSurface CadSurface;
        private System.Windows.Forms.ContextMenuStrip menuUndo;
        private System.Windows.Forms.ContextMenuStrip menuDraw;
        private SYTAREX.UI.Plastic.ToolGroup boxPiece;
        private System.Windows.Forms.SaveFileDialog dlgExportDrawing;
        private System.Windows.Forms.Timer timerAutoUpdateCheck;
        private System.Windows.Forms.Timer timerHASPCheck;
        private System.Windows.Forms.ToolStripMenuItem cmdEditCopyMetafile;
        private System.Windows.Forms.ToolStripMenuItem cmdEditCopyBitmap;
        private System.Windows.Forms.SaveFileDialog dlgExportDXF;
        private SYTAREX.UI.Popups.SuperTooltip toolTips;
        private SYTAREX.UI.Plastic.PlasticStatusStrip theSatusBar;
        private System.Windows.Forms.ToolStripProgressBar Progress;
        private System.Windows.Forms.ToolStripStatusLabel lblPrompt;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel lblPosition;
        private System.Windows.Forms.ToolStripStatusLabel lblUnit;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton cmdWorkspaceNew;
        private System.Windows.Forms.ToolStripButton cmdWorkspaceLoad;
        private System.Windows.Forms.ToolStripButton cmdWorkspaceSave;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton cmdInstrument;
        private System.Windows.Forms.ToolStripButton cmdFileDocInfo;
        private System.Windows.Forms.ToolStripButton cmdFileReport;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator6;
        private System.Windows.Forms.ToolStripSplitButton cmdSnapshot;
        private System.Windows.Forms.ToolStripMenuItem cmdSnapshotBitmap;
        private System.Windows.Forms.ToolStripMenuItem cmdSnapshotMetafile;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton cmdAddProbe;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripButton cmdToolWindow;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripButton cmdToolPan;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton cmdViewTop;
        private System.Windows.Forms.ToolStripButton cmdViewSide;
        private System.Windows.Forms.ToolStripSplitButton cmdEditRedo;
        private System.Windows.Forms.ToolStripSplitButton cmdEditUndo;
        private System.Windows.Forms.Panel ProbeContainer;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel ProbeScrollContainer;
        private SYTAREX.UI.Plastic.ToolButton cmdPieceThickness;
        private SYTAREX.UI.Plastic.ToolButton cmdPieceProperties;
        private SYTAREX.UI.Plastic.ToolButton cmdPieceIndexOffset;
        private SYTAREX.UI.Plastic.ToolButton cmdWeldDisplayCapWidth;
        private SYTAREX.UI.Plastic.ToolButton cmdWeldDisplayAngles;
        private SYTAREX.UI.Plastic.ToolButton cmdWeldProperties;
        private System.Windows.Forms.ToolStripMenuItem cmdSnapshotSVG;
        private System.Windows.Forms.Button buttonShowRenderingTime;
        private SYTAREX.UI.Popups.InfoTip infoPiece;
        private Controls.DropDown.PieceType.PieceTypePicker cmdPieceType;
    }
}
