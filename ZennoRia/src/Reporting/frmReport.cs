/*
 * Shows a generated report and hands its print, preview, save and copy commands to the embedded
 * preview. The constructor restores the window's saved settings and the closing handler stores
 * them again. The report is built in the Shown handler, after the window is visible. Every toolbar
 * button goes through BrowserCommand, which turns a failed command into a message.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using ZennoRia.Properties;

namespace ZennoRia.Reporting
{
    /// <summary>
    /// The report window: fills the report template with the workspace when it opens, and prints,
    /// previews, saves or copies the report through its preview.
    /// </summary>
    public class frmReport : Form
    {
        /// <summary>The template in Program.ReportTemplatePath() that the report is built from.</summary>
        public const string TEMPLATE_FILE = "Report.xml";

        public frmReport()
        {
            // The controls that localization and the settings loader act on exist only after
            // InitializeComponent has created them.
            InitializeComponent();
            StaticLocalization.LocalizeControls(this);
            sytarexRegistry.FormSetting.Load(this);
        }

        /// <summary>
        /// Built once the window shows, so its "Generating Report" panel is seen while it runs.
        /// </summary>
        private void frmReport_Shown(object sender, EventArgs e)
        {
            XmlDocument template = new XmlDocument();
            // The path is joined without a separator, so Program.ReportTemplatePath() must end
            // with one.
            template.Load(Program.ReportTemplatePath() + TEMPLATE_FILE);
            reportPreview.BuildReport(template);
        }

        private void frmReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This pairs with the Load in the constructor, so the next window reopens with the
            // settings this one closed with.
            sytarexRegistry.FormSetting.Save(this);
        }

        private void cmdPageSetup_Click(object sender, EventArgs e)
        {
            BrowserCommand(reportPreview.ShowPageSetupDialog);
        }

        private void cmdPrintPreview_Click(object sender, EventArgs e)
        {
            BrowserCommand(reportPreview.ShowPrintPreviewDialog);
        }

        private void cmdPrint_Click(object sender, EventArgs e)
        {
            BrowserCommand(reportPreview.ShowPrintDialog);
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            BrowserCommand(reportPreview.ShowSaveAsDialog);
        }

        private void cmdCopy_Click(object sender, EventArgs e)
        {
            BrowserCommand(reportPreview.CopyReportToClipboard);
        }

        /// <summary>
        /// The commands are the web browser's own; where it has no engine (Mono) they fail, and the
        /// report remains the HTML file that BuildReport saved, which the message names.
        /// </summary>
        private void BrowserCommand(Action Command)
        {
            try
            {
                // Each toolbar handler passes a reportPreview method here, so one catch covers all
                // five commands.
                Command();
            }
            catch (Exception ex)
            {
                // The message holds the error text, a blank line, the localized label, and then
                // the report's path, joined in the same way as the template path.
                MessageBox.Show(this, ex.Message + "\n\n" + StaticLocalization.GetLocalizedString("$2400 The report is saved as:") + "\n" + Program.TempPath() + "report.htm", Text);
            }
        }

        #region Designer generated code
        private ReportPreview reportPreview;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolBar;
        private ToolStripButton cmdPageSetup;
        private ToolStripButton cmdPrintPreview;
        private ToolStripButton cmdPrint;
        private ToolStripButton cmdSave;
        private ToolStripButton cmdCopy;

        /// <summary>
        /// The Fill-docked preview is added first, so it gets only the space the toolbar leaves.
        /// </summary>
        private void InitializeComponent()
        {
            this.reportPreview = new ZennoRia.Reporting.ReportPreview();
            this.toolBar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdPageSetup = new System.Windows.Forms.ToolStripButton();
            this.cmdPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.cmdPrint = new System.Windows.Forms.ToolStripButton();
            this.cmdSave = new System.Windows.Forms.ToolStripButton();
            this.cmdCopy = new System.Windows.Forms.ToolStripButton();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // reportPreview
            // 
            this.reportPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportPreview.Name = "reportPreview";
            this.reportPreview.TabIndex = 1;
            // 
            // toolBar
            // 
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdPageSetup,
            this.cmdPrintPreview,
            this.cmdPrint,
            this.cmdSave,
            this.cmdCopy});
            this.toolBar.Name = "toolBar";
            this.toolBar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Visio2007;
            this.toolBar.TabIndex = 0;
            // 
            // cmdPageSetup
            // 
            this.cmdPageSetup.Image = Resources.FilePageSetup;
            this.cmdPageSetup.Name = "cmdPageSetup";
            this.cmdPageSetup.Text = "$2401 Page Setup...";
            this.cmdPageSetup.Click += new System.EventHandler(this.cmdPageSetup_Click);
            // 
            // cmdPrintPreview
            // 
            this.cmdPrintPreview.Image = Resources.FilePreview;
            this.cmdPrintPreview.Name = "cmdPrintPreview";
            this.cmdPrintPreview.Text = "$2402 Print Preview...";
            this.cmdPrintPreview.Click += new System.EventHandler(this.cmdPrintPreview_Click);
            // 
            // cmdPrint
            // 
            this.cmdPrint.Image = Resources.Print;
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Text = "$2403 Print...";
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Image = Resources.FileSave;
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Text = "$2404 Save As...";
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdCopy
            // 
            this.cmdCopy.Image = Resources.CopyDrawingBitmap;
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Text = "$2405 Copy";
            this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
            // 
            // frmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 700);
            this.Controls.Add(this.reportPreview);
            this.Controls.Add(this.toolBar);
            this.Name = "frmReport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "$2406 Report";
            this.Shown += new System.EventHandler(this.frmReport_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReport_FormClosing);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
