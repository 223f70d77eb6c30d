/*
 * Edits a WorkspaceInformation object in place. Setting DrawingInfo keeps the reference and fills
 * the two tab pages from it. The logo buttons change only a pending image held in _logo. The OK
 * click copies every control back into that same object and sets Changed by comparing its XML form
 * before and after. DrawingInfo has to be set before OK is pressed, since the OK handler reads
 * _info; after Cancel the object is left as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MiraRa.Geometry;
using SYTAREX.UI.Services;

namespace ZennoRia.Misc_Forms
{
    /// <summary>
    /// Edits the workspace's document information (DrawingInfo): the document page with the
    /// company logo, and the instrument page. OK writes the edits to DrawingInfo; Changed tells
    /// whether that changed anything.
    /// </summary>
    internal class frmWorkspaceInfo : Form
    {
        /// <summary>
        /// The caller's object, not a copy: OK writes straight into it.
        /// </summary>
        private WorkspaceInformation _info;
        /// <summary>
        /// The logo to be stored on OK. Load and Clear replace this reference instead of changing
        /// the image it points to, so the info's own logo is untouched until OK.
        /// </summary>
        private CompressedImage _logo;
        private bool _changed;

        private TabControl tabs;
        private TabPage tabDocument;
        private TabPage tabInstrument;
        private TextBox txtTitle;
        private TextBox txtCompany;
        private TextBox txtClient;
        private TextBox txtProject;
        private TextBox txtLocation;
        private TextBox txtInspector;
        private TextBox txtDate;
        private TextBox txtDescription;
        private PictureBox picLogo;
        private TextBox txtInstrumentName;
        private TextBox txtInstrumentSerialNumber;
        private NumericUpDown valPAChannels;
        private NumericUpDown valLawChannels;

        public frmWorkspaceInfo()
        {
            InitializeComponent();
            StaticLocalization.LocalizeControls(this);
        }

        /// <summary>The information edited; its values fill the form when it is set.</summary>
        public WorkspaceInformation DrawingInfo
        {
            get { return _info; }
            set
            {
                _info = value;
                txtTitle.Text = value.Title;
                txtCompany.Text = value.Company;
                txtClient.Text = value.Client;
                txtProject.Text = value.Project;
                txtLocation.Text = value.Location;
                txtInspector.Text = value.Inspector;
                txtDate.Text = value.Date;
                txtDescription.Text = value.Description;
                _logo = value.CompanyLogo;
                picLogo.Image = _logo.Image;
                txtInstrumentName.Text = value.InstrumentName;
                txtInstrumentSerialNumber.Text = value.InstrumentSerialNumber;
                // NumericUpDown rejects a Value outside Minimum..Maximum (1..1024 here), so the
                // stored count is clamped: 0 shows as 1 and 2000 as 1024. Pressing OK then writes
                // the clamped value back, which makes Changed true.
                valPAChannels.Value = Math.Max(valPAChannels.Minimum, Math.Min(valPAChannels.Maximum, value.InstrumentPAChannels));
                valLawChannels.Value = Math.Max(valLawChannels.Minimum, Math.Min(valLawChannels.Maximum, value.InstrumentLawChannels));
            }
        }

        /// <summary>OK was pressed and the information differs from what it was.</summary>
        public bool Changed
        {
            get { return _changed; }
        }

        /// <summary>Opens at the instrument page.</summary>
        public void ShowInstrument()
        {
            tabs.SelectedTab = tabInstrument;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Serialising before and after lets Changed cover every value BuildXMLNode writes
            // without comparing fields one by one; OK with no edits gives equal strings and
            // Changed false.
            string before = _info.BuildXMLNode(new System.Xml.XmlDocument()).OuterXml;
            _info.Title = txtTitle.Text;
            _info.Company = txtCompany.Text;
            _info.Client = txtClient.Text;
            _info.Project = txtProject.Text;
            _info.Location = txtLocation.Text;
            _info.Inspector = txtInspector.Text;
            _info.Date = txtDate.Text;
            _info.Description = txtDescription.Text;
            _info.CompanyLogo = _logo;
            _info.InstrumentName = txtInstrumentName.Text;
            _info.InstrumentSerialNumber = txtInstrumentSerialNumber.Text;
            _info.InstrumentPAChannels = (int)valPAChannels.Value;
            _info.InstrumentLawChannels = (int)valLawChannels.Value;
            _changed = before != _info.BuildXMLNode(new System.Xml.XmlDocument()).OuterXml;
        }

        private void cmdLogoLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images (*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // A new object, since _logo may still be the info's own CompanyLogo and loading
                // into it would change the info before OK.
                _logo = new CompressedImage();
                _logo.LoadFromFile(dialog.FileName);
                picLogo.Image = _logo.Image;
            }
        }

        private void cmdLogoClear_Click(object sender, EventArgs e)
        {
            // An empty image rather than null, so OK still stores an object.
            _logo = new CompressedImage();
            picLogo.Image = null;
        }

        /// <summary>
        /// One captioned text box per row; the label sits 3 pixels lower to line up with the box
        /// text, and callers step Top by 26.
        /// </summary>
        private TextBox NewField(Control Page, string Caption, int Top)
        {
            Label label = new Label();
            label.Text = Caption;
            label.Location = new Point(8, Top + 3);
            label.Size = new Size(110, 16);
            TextBox box = new TextBox();
            box.Location = new Point(120, Top);
            box.Size = new Size(250, 21);
            Page.Controls.Add(label);
            Page.Controls.Add(box);
            return box;
        }

        private NumericUpDown NewCount(Control Page, string Caption, int Top, int Max)
        {
            Label label = new Label();
            label.Text = Caption;
            label.Location = new Point(8, Top + 3);
            label.Size = new Size(180, 16);
            NumericUpDown box = new NumericUpDown();
            // Counts start at 1, so a zero count cannot be entered.
            box.Minimum = 1;
            box.Maximum = Max;
            box.Location = new Point(190, Top);
            box.Size = new Size(80, 21);
            Page.Controls.Add(label);
            Page.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            tabs = new TabControl();
            tabDocument = new TabPage("$2310 Document");
            tabInstrument = new TabPage("$2311 Instrument");
            SuspendLayout();

            txtTitle = NewField(tabDocument, "$2312 Title", 10);
            txtCompany = NewField(tabDocument, "$2313 Company", 36);
            txtClient = NewField(tabDocument, "$2314 Client", 62);
            txtProject = NewField(tabDocument, "$2315 Project", 88);
            txtLocation = NewField(tabDocument, "$2316 Location", 114);
            txtInspector = NewField(tabDocument, "$2317 Inspector", 140);
            txtDate = NewField(tabDocument, "$2318 Date", 166);
            txtDescription = NewField(tabDocument, "$2319 Description", 192);
            txtDescription.Multiline = true;
            txtDescription.ScrollBars = ScrollBars.Vertical;
            txtDescription.Height = 60;

            Label lblLogo = new Label();
            lblLogo.Text = "$2320 Company logo";
            lblLogo.Location = new Point(8, 263);
            lblLogo.Size = new Size(110, 16);
            tabDocument.Controls.Add(lblLogo);
            picLogo = new PictureBox();
            picLogo.Location = new Point(120, 260);
            picLogo.Size = new Size(169, 60);
            picLogo.BorderStyle = BorderStyle.FixedSingle;
            picLogo.SizeMode = PictureBoxSizeMode.Zoom;
            tabDocument.Controls.Add(picLogo);
            DialogLayout.AddButton(tabDocument, "$2321 Load...", 295, 260, DialogResult.None).Click += cmdLogoLoad_Click;
            DialogLayout.AddButton(tabDocument, "$2322 Clear", 295, 289, DialogResult.None).Click += cmdLogoClear_Click;

            txtInstrumentName = NewField(tabInstrument, "$2323 Instrument", 10);
            txtInstrumentSerialNumber = NewField(tabInstrument, "$2324 Serial number", 36);
            valPAChannels = NewCount(tabInstrument, "$2325 Phased array channels", 62, 1024);
            valLawChannels = NewCount(tabInstrument, "$2326 Elements in one focal law", 88, 1024);

            tabs.TabPages.Add(tabDocument);
            tabs.TabPages.Add(tabInstrument);
            tabs.Location = new Point(8, 8);
            tabs.Size = new Size(392, 356);

            Button cmdOK = DialogLayout.AddButton(this, "OK", 244, 372, DialogResult.OK);
            cmdOK.Click += cmdOK_Click;
            Button cmdCancel = DialogLayout.AddButton(this, "$2308 Cancel", 325, 372, DialogResult.Cancel);

            Controls.Add(tabs);
            DialogLayout.SetupDialog(this, "$2327 Document Info", 408, 404, cmdOK, cmdCancel);
            ResumeLayout(false);
        }
    }
}
