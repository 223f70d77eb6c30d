namespace ZennoRia.Controls.DropDown
{
    partial class ProbePicker
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProbePicker));
            this.cmdPA = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdTOFD = new SYTAREX.UI.Plastic.DescriptionButton();
            this.cmdUT = new SYTAREX.UI.Plastic.DescriptionButton();
            this.SuspendLayout();
            // 
            // cmdPA
            // 
            this.cmdPA.BackColor = System.Drawing.Color.Transparent;
            this.cmdPA.Caption = "$1251 Phased Array";
            this.cmdPA.CaptionPosition = default(SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions);
            this.cmdPA.Checked = false;
            this.cmdPA.Description = "$1252 PA probe consists of many small elements, each of which can be pulsed separately.";
            this.cmdPA.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmdPA.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdPA.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdPA.HilightStyle = default(SYTAREX.UI.Plastic.DescriptionButton.DescriptionButtonHilightStyle);
            this.cmdPA.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdPA.Image")));
            this.cmdPA.Location = new System.Drawing.Point(0, 0);
            this.cmdPA.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdPA.Name = "cmdPA";
            this.cmdPA.ShowBackground = false;
            this.cmdPA.Size = new System.Drawing.Size(437, 86);
            this.cmdPA.TabIndex = 0;
            this.cmdPA.Click += new System.EventHandler(this.cmdPA_Click);
            // 
            // cmdTOFD
            // 
            this.cmdTOFD.BackColor = System.Drawing.Color.Transparent;
            this.cmdTOFD.Caption = "$1253 Time-of-flight Diffraction";
            this.cmdTOFD.CaptionPosition = default(SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions);
            this.cmdTOFD.Checked = false;
            this.cmdTOFD.Description = "$1254 This method relies on the diffraction of ultrasonic energies of internal structures  in the part using a pair of probes.";
            this.cmdTOFD.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmdTOFD.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdTOFD.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdTOFD.HilightStyle = default(SYTAREX.UI.Plastic.DescriptionButton.DescriptionButtonHilightStyle);
            this.cmdTOFD.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdTOFD.Image")));
            this.cmdTOFD.Location = new System.Drawing.Point(0, 86);
            this.cmdTOFD.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdTOFD.Name = "cmdTOFD";
            this.cmdTOFD.ShowBackground = false;
            this.cmdTOFD.Size = new System.Drawing.Size(437, 86);
            this.cmdTOFD.TabIndex = 1;
            this.cmdTOFD.Click += new System.EventHandler(this.cmdTOFD_Click);
            // 
            // cmdUT
            // 
            this.cmdUT.BackColor = System.Drawing.Color.Transparent;
            this.cmdUT.Caption = "$1255 Conventional UT";
            this.cmdUT.CaptionPosition = default(SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions);
            this.cmdUT.Checked = false;
            this.cmdUT.Description = "$1256 A conventional probe uses a single transducer in a pulse echo configuration.";
            this.cmdUT.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmdUT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdUT.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.cmdUT.HilightStyle = default(SYTAREX.UI.Plastic.DescriptionButton.DescriptionButtonHilightStyle);
            this.cmdUT.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdUT.Image")));
            this.cmdUT.Location = new System.Drawing.Point(0, 172);
            this.cmdUT.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdUT.Name = "cmdUT";
            this.cmdUT.ShowBackground = false;
            this.cmdUT.Size = new System.Drawing.Size(437, 86);
            this.cmdUT.TabIndex = 2;
            this.cmdUT.Click += new System.EventHandler(this.cmdUT_Click);
            // 
            // ProbePicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cmdUT);
            this.Controls.Add(this.cmdTOFD);
            this.Controls.Add(this.cmdPA);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ProbePicker";
            this.Size = new System.Drawing.Size(437, 258);
            this.Load += new System.EventHandler(this.ProbePicker_Load);
            this.ResumeLayout(false);
        }

        private SYTAREX.UI.Plastic.DescriptionButton cmdPA;
        private SYTAREX.UI.Plastic.DescriptionButton cmdTOFD;
        private SYTAREX.UI.Plastic.DescriptionButton cmdUT;
    }
}
