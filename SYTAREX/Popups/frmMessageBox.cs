/*
 * Callers fill the public controls (message text, icon image, which buttons show) before the form
 * is shown. OnLoad then measures the text, moves all three buttons into one row beneath it and
 * sets the form's height; the width stays as set here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.Popups
{
    /// <summary>
    /// The message form that VerboseMessageBox fills: an icon, a word-wrapped message and OK, No
    /// and Cancel buttons (Cancel hidden until asked for). When it loads, the form grows to fit
    /// the wrapped message and puts the buttons beneath it.
    /// </summary>
    public class frmMessageBox : Form
    {
        private const int PAD = 12;

        public Button cmdOK;
        public Button cmdCancel;
        public Button cmdNo;
        public PictureBox imgIcon;
        public Label lblMessage;

        public frmMessageBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.cmdNo = new Button();
            this.imgIcon = new PictureBox();
            this.lblMessage = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.imgIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // imgIcon
            // 
            this.imgIcon.Location = new Point(12, 12);
            this.imgIcon.Name = "imgIcon";
            this.imgIcon.Size = new Size(32, 32);
            this.imgIcon.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(56, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(320, 32);
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdOK.Location = new Point(313, 56);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "OK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(232, 56);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Visible = false;
            // 
            // cmdNo
            // 
            this.cmdNo.DialogResult = DialogResult.No;
            this.cmdNo.Location = new Point(12, 56);
            this.cmdNo.Name = "cmdNo";
            this.cmdNo.Size = new Size(75, 23);
            this.cmdNo.TabIndex = 2;
            this.cmdNo.Text = "No";
            // 
            // frmMessageBox
            // 
            this.AcceptButton = this.cmdOK;
            this.ClientSize = new Size(400, 91);
            this.Controls.Add(this.imgIcon);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdNo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.imgIcon)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>Sizes the message label to its wrapped text and the form to the label and buttons.</summary>
        protected override void OnLoad(EventArgs e)
        {
            // The width is fixed at the label's own, so only the height follows the number of
            // wrapped lines.
            Size text = TextRenderer.MeasureText(lblMessage.Text, lblMessage.Font, new Size(lblMessage.Width, int.MaxValue), TextFormatFlags.WordBreak);
            lblMessage.Height = text.Height;
            int bottom = lblMessage.Bottom;
            // Without an image, a message shorter than the icon box brings the buttons up closer.
            if (imgIcon.Image != null) bottom = Math.Max(bottom, imgIcon.Bottom);
            cmdOK.Top = cmdCancel.Top = cmdNo.Top = bottom + PAD;
            ClientSize = new Size(ClientSize.Width, cmdOK.Bottom + PAD);
            base.OnLoad(e);
        }
    }
}
