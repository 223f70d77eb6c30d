namespace MiraRa.Popups
{
	partial class popupSnapSettings
	{
		private System.ComponentModel.IContainer components;

		private SYTAREX.UI.Plastic.ToolButton cmdRedlineSnapNearest;

		private SYTAREX.UI.Plastic.ToolButton cmdRedlineSnapMidpoint;

		private SYTAREX.UI.Plastic.ToolButton cmdSnapOrtho;

		private SYTAREX.UI.Plastic.ToolButton cmdRedlineSnapGrid;

		private SYTAREX.UI.Plastic.ToolButton cmdRedlineSnapPoint;

		private SYTAREX.UI.Graphite.GroupBox groupBox1;

		private SYTAREX.UI.Popups.SuperTooltip superTooltips;

		private System.Windows.Forms.Label label1;

		private SYTAREX.UI.Graphite.GroupBox groupBox2;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Label lblSnapTolerance;

		private System.Windows.Forms.MaskedTextBox txtSnapTolerance;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.Label label5;

		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.ComboBox cboOrthoTolerance;

		private System.Windows.Forms.Label label7;

		private SYTAREX.UI.Plastic.ToolButton cmdRedlineSnapAlign;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox2 = new SYTAREX.UI.Graphite.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cboOrthoTolerance = new System.Windows.Forms.ComboBox();
			this.cmdSnapOrtho = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdRedlineSnapGrid = new SYTAREX.UI.Plastic.ToolButton();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox1 = new SYTAREX.UI.Graphite.GroupBox();
			this.lblSnapTolerance = new System.Windows.Forms.Label();
			this.txtSnapTolerance = new System.Windows.Forms.MaskedTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdRedlineSnapAlign = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdRedlineSnapNearest = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdRedlineSnapPoint = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdRedlineSnapMidpoint = new SYTAREX.UI.Plastic.ToolButton();
			this.superTooltips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Caption = "$1467 Global Snap Settings";
			this.groupBox2.ClientColor = System.Drawing.SystemColors.Control;
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.cboOrthoTolerance);
			this.groupBox2.Controls.Add(this.cmdSnapOrtho);
			this.groupBox2.Controls.Add(this.cmdRedlineSnapGrid);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
			this.groupBox2.Glyph = null;
			this.groupBox2.Location = new System.Drawing.Point(0, 156);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
			this.groupBox2.Size = new System.Drawing.Size(197, 99);
			this.groupBox2.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Caption;
			this.groupBox2.TabIndex = 59;
			this.superTooltips.SetToolTipImage(this.groupBox2, null);
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label6.Location = new System.Drawing.Point(88, 76);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(137, 13);
			this.label6.TabIndex = 59;
			this.label6.Text = "$1470 Tolerance (degrees)";
			this.superTooltips.SetToolTipImage(this.label6, null);
			this.cboOrthoTolerance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cboOrthoTolerance.FormattingEnabled = true;
			this.cboOrthoTolerance.Items.AddRange(new object[]
			{
				"10",
				"30",
				"45",
				"90"
			});
			this.cboOrthoTolerance.Location = new System.Drawing.Point(38, 73);
			this.cboOrthoTolerance.Name = "cboOrthoTolerance";
			this.cboOrthoTolerance.Size = new System.Drawing.Size(44, 21);
			this.cboOrthoTolerance.TabIndex = 60;
			this.cboOrthoTolerance.Text = "360";
			this.superTooltips.SetToolTipImage(this.cboOrthoTolerance, null);
			this.cboOrthoTolerance.TextChanged += new System.EventHandler(this.cboOrthoTolerance_TextChanged);
			this.cmdSnapOrtho.BackColor = System.Drawing.Color.Gainsboro;
			this.cmdSnapOrtho.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Transparent;
			this.cmdSnapOrtho.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Standard;
			this.cmdSnapOrtho.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
			this.cmdSnapOrtho.Checked = false;
			this.cmdSnapOrtho.CustomDraw = null;
			this.cmdSnapOrtho.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdSnapOrtho.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.SeparateClick;
			this.cmdSnapOrtho.DropDownControl = null;
			this.cmdSnapOrtho.DropDownMenu = null;
			this.cmdSnapOrtho.Font = new System.Drawing.Font("Arial Unicode MS", 8.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmdSnapOrtho.Image = MiraRa.Properties.Resources.SnapOrtho;
			this.cmdSnapOrtho.Location = new System.Drawing.Point(4, 48);
			this.cmdSnapOrtho.Margin = new System.Windows.Forms.Padding(2);
			this.cmdSnapOrtho.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdSnapOrtho.MinimumSize = new System.Drawing.Size(24, 22);
			this.cmdSnapOrtho.Name = "cmdSnapOrtho";
			this.cmdSnapOrtho.ShowArrow = false;
			this.cmdSnapOrtho.ShowDisabledBackground = true;
			this.cmdSnapOrtho.Size = new System.Drawing.Size(24, 22);
			this.cmdSnapOrtho.TabIndex = 55;
			this.cmdSnapOrtho.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.cmdSnapOrtho, null);
			this.cmdSnapOrtho.Click += new System.EventHandler(this.cmdSnapOrtho_Click);
			this.cmdRedlineSnapGrid.BackColor = System.Drawing.Color.Gainsboro;
			this.cmdRedlineSnapGrid.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Transparent;
			this.cmdRedlineSnapGrid.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Standard;
			this.cmdRedlineSnapGrid.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
			this.cmdRedlineSnapGrid.Checked = false;
			this.cmdRedlineSnapGrid.CustomDraw = null;
			this.cmdRedlineSnapGrid.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdRedlineSnapGrid.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.SeparateClick;
			this.cmdRedlineSnapGrid.DropDownControl = null;
			this.cmdRedlineSnapGrid.DropDownMenu = null;
			this.cmdRedlineSnapGrid.Font = new System.Drawing.Font("Arial Unicode MS", 8.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmdRedlineSnapGrid.Image = MiraRa.Properties.Resources.SnapGrid;
			this.cmdRedlineSnapGrid.Location = new System.Drawing.Point(4, 22);
			this.cmdRedlineSnapGrid.Margin = new System.Windows.Forms.Padding(2);
			this.cmdRedlineSnapGrid.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdRedlineSnapGrid.MinimumSize = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapGrid.Name = "cmdRedlineSnapGrid";
			this.cmdRedlineSnapGrid.ShowArrow = false;
			this.cmdRedlineSnapGrid.ShowDisabledBackground = true;
			this.cmdRedlineSnapGrid.Size = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapGrid.TabIndex = 53;
			this.cmdRedlineSnapGrid.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.cmdRedlineSnapGrid, null);
			this.cmdRedlineSnapGrid.Click += new System.EventHandler(this.cmdRedlineSnapGrid_Click);
			this.label4.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.label4.Location = new System.Drawing.Point(35, 22);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 22);
			this.label4.TabIndex = 58;
			this.label4.Text = "$1468 Snap to Grid";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.label4, null);
			this.label5.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.label5.Location = new System.Drawing.Point(35, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(130, 22);
			this.label5.TabIndex = 58;
			this.label5.Text = "$1469 Orthographic Snap";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.label5, null);
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Caption = "$1461 Geometry Snap Settings";
			this.groupBox1.ClientColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.lblSnapTolerance);
			this.groupBox1.Controls.Add(this.txtSnapTolerance);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cmdRedlineSnapAlign);
			this.groupBox1.Controls.Add(this.cmdRedlineSnapNearest);
			this.groupBox1.Controls.Add(this.cmdRedlineSnapPoint);
			this.groupBox1.Controls.Add(this.cmdRedlineSnapMidpoint);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
			this.groupBox1.Glyph = null;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
			this.groupBox1.Size = new System.Drawing.Size(197, 156);
			this.groupBox1.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Caption;
			this.groupBox1.TabIndex = 58;
			this.superTooltips.SetToolTipImage(this.groupBox1, null);
			this.lblSnapTolerance.AutoSize = true;
			this.lblSnapTolerance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblSnapTolerance.Location = new System.Drawing.Point(55, 132);
			this.lblSnapTolerance.Name = "lblSnapTolerance";
			this.lblSnapTolerance.Size = new System.Drawing.Size(114, 13);
			this.lblSnapTolerance.TabIndex = 60;
			this.lblSnapTolerance.Text = "$1466 Tolerance (mm)";
			this.superTooltips.SetToolTipImage(this.lblSnapTolerance, null);
			this.txtSnapTolerance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtSnapTolerance.Location = new System.Drawing.Point(5, 129);
			this.txtSnapTolerance.Name = "txtSnapTolerance";
			this.txtSnapTolerance.Size = new System.Drawing.Size(44, 21);
			this.txtSnapTolerance.TabIndex = 59;
			this.txtSnapTolerance.Text = "5";
			this.txtSnapTolerance.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.superTooltips.SetToolTipImage(this.txtSnapTolerance, null);
			this.txtSnapTolerance.TextChanged += new System.EventHandler(this.txtSnapTolerance_TextChanged);
			this.label7.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.label7.Location = new System.Drawing.Point(34, 100);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 22);
			this.label7.TabIndex = 58;
			this.label7.Text = "$1465 Snap Alignment";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.label7, null);
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.label3.Location = new System.Drawing.Point(33, 74);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(132, 22);
			this.label3.TabIndex = 58;
			this.label3.Text = "$1464 Snap to Nearest";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.label3, null);
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.label2.Location = new System.Drawing.Point(33, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(132, 22);
			this.label2.TabIndex = 58;
			this.label2.Text = "$1463 Snap to Mid Point";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.label2, null);
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.label1.Location = new System.Drawing.Point(33, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(132, 22);
			this.label1.TabIndex = 58;
			this.label1.Text = "$1462 Snap to Points";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.label1, null);
			this.cmdRedlineSnapAlign.BackColor = System.Drawing.Color.Gainsboro;
			this.cmdRedlineSnapAlign.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Transparent;
			this.cmdRedlineSnapAlign.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Standard;
			this.cmdRedlineSnapAlign.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
			this.cmdRedlineSnapAlign.Checked = false;
			this.cmdRedlineSnapAlign.CustomDraw = null;
			this.cmdRedlineSnapAlign.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdRedlineSnapAlign.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.SeparateClick;
			this.cmdRedlineSnapAlign.DropDownControl = null;
			this.cmdRedlineSnapAlign.DropDownMenu = null;
			this.cmdRedlineSnapAlign.Font = new System.Drawing.Font("Arial Unicode MS", 8.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmdRedlineSnapAlign.Image = MiraRa.Properties.Resources.SnapAlign;
			this.cmdRedlineSnapAlign.Location = new System.Drawing.Point(5, 100);
			this.cmdRedlineSnapAlign.Margin = new System.Windows.Forms.Padding(2);
			this.cmdRedlineSnapAlign.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdRedlineSnapAlign.MinimumSize = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapAlign.Name = "cmdRedlineSnapAlign";
			this.cmdRedlineSnapAlign.ShowArrow = false;
			this.cmdRedlineSnapAlign.ShowDisabledBackground = true;
			this.cmdRedlineSnapAlign.Size = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapAlign.TabIndex = 57;
			this.cmdRedlineSnapAlign.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.MiddleLeft;
			this.superTooltips.SetToolTipImage(this.cmdRedlineSnapAlign, null);
			this.cmdRedlineSnapAlign.Click += new System.EventHandler(this.cmdRedlineSnapAlign_Click);
			this.cmdRedlineSnapNearest.BackColor = System.Drawing.Color.Gainsboro;
			this.cmdRedlineSnapNearest.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Transparent;
			this.cmdRedlineSnapNearest.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Standard;
			this.cmdRedlineSnapNearest.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
			this.cmdRedlineSnapNearest.Checked = false;
			this.cmdRedlineSnapNearest.CustomDraw = null;
			this.cmdRedlineSnapNearest.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdRedlineSnapNearest.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.SeparateClick;
			this.cmdRedlineSnapNearest.DropDownControl = null;
			this.cmdRedlineSnapNearest.DropDownMenu = null;
			this.cmdRedlineSnapNearest.Font = new System.Drawing.Font("Arial Unicode MS", 8.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmdRedlineSnapNearest.Image = MiraRa.Properties.Resources.SnapLine;
			this.cmdRedlineSnapNearest.Location = new System.Drawing.Point(4, 74);
			this.cmdRedlineSnapNearest.Margin = new System.Windows.Forms.Padding(2);
			this.cmdRedlineSnapNearest.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdRedlineSnapNearest.MinimumSize = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapNearest.Name = "cmdRedlineSnapNearest";
			this.cmdRedlineSnapNearest.ShowArrow = false;
			this.cmdRedlineSnapNearest.ShowDisabledBackground = true;
			this.cmdRedlineSnapNearest.Size = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapNearest.TabIndex = 57;
			this.cmdRedlineSnapNearest.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.MiddleLeft;
			this.superTooltips.SetToolTip(this.cmdRedlineSnapNearest, "$1370 Snap to Nearest");
			this.superTooltips.SetToolTipImage(this.cmdRedlineSnapNearest, null);
			this.cmdRedlineSnapNearest.Click += new System.EventHandler(this.cmdRedlineSnapNearest_Click);
			this.cmdRedlineSnapPoint.BackColor = System.Drawing.Color.Gainsboro;
			this.cmdRedlineSnapPoint.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Transparent;
			this.cmdRedlineSnapPoint.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Standard;
			this.cmdRedlineSnapPoint.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
			this.cmdRedlineSnapPoint.Checked = false;
			this.cmdRedlineSnapPoint.CustomDraw = null;
			this.cmdRedlineSnapPoint.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdRedlineSnapPoint.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.SeparateClick;
			this.cmdRedlineSnapPoint.DropDownControl = null;
			this.cmdRedlineSnapPoint.DropDownMenu = null;
			this.cmdRedlineSnapPoint.Font = new System.Drawing.Font("Arial Unicode MS", 8.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmdRedlineSnapPoint.Image = MiraRa.Properties.Resources.SnapPoint;
			this.cmdRedlineSnapPoint.Location = new System.Drawing.Point(4, 22);
			this.cmdRedlineSnapPoint.Margin = new System.Windows.Forms.Padding(2);
			this.cmdRedlineSnapPoint.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdRedlineSnapPoint.MinimumSize = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapPoint.Name = "cmdRedlineSnapPoint";
			this.cmdRedlineSnapPoint.ShowArrow = false;
			this.cmdRedlineSnapPoint.ShowDisabledBackground = true;
			this.cmdRedlineSnapPoint.Size = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapPoint.TabIndex = 54;
			this.cmdRedlineSnapPoint.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.MiddleLeft;
			this.superTooltips.SetToolTip(this.cmdRedlineSnapPoint, "$1339 Snap to Points");
			this.superTooltips.SetToolTipImage(this.cmdRedlineSnapPoint, null);
			this.cmdRedlineSnapPoint.Click += new System.EventHandler(this.cmdRedlineSnapPoint_Click);
			this.cmdRedlineSnapMidpoint.BackColor = System.Drawing.Color.Gainsboro;
			this.cmdRedlineSnapMidpoint.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Transparent;
			this.cmdRedlineSnapMidpoint.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Standard;
			this.cmdRedlineSnapMidpoint.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.CheckButton;
			this.cmdRedlineSnapMidpoint.Checked = false;
			this.cmdRedlineSnapMidpoint.CustomDraw = null;
			this.cmdRedlineSnapMidpoint.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdRedlineSnapMidpoint.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.SeparateClick;
			this.cmdRedlineSnapMidpoint.DropDownControl = null;
			this.cmdRedlineSnapMidpoint.DropDownMenu = null;
			this.cmdRedlineSnapMidpoint.Font = new System.Drawing.Font("Arial Unicode MS", 8.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cmdRedlineSnapMidpoint.Image = MiraRa.Properties.Resources.SnapMidPoint;
			this.cmdRedlineSnapMidpoint.Location = new System.Drawing.Point(4, 48);
			this.cmdRedlineSnapMidpoint.Margin = new System.Windows.Forms.Padding(2);
			this.cmdRedlineSnapMidpoint.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdRedlineSnapMidpoint.MinimumSize = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapMidpoint.Name = "cmdRedlineSnapMidpoint";
			this.cmdRedlineSnapMidpoint.ShowArrow = false;
			this.cmdRedlineSnapMidpoint.ShowDisabledBackground = true;
			this.cmdRedlineSnapMidpoint.Size = new System.Drawing.Size(24, 22);
			this.cmdRedlineSnapMidpoint.TabIndex = 56;
			this.cmdRedlineSnapMidpoint.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.MiddleLeft;
			this.superTooltips.SetToolTip(this.cmdRedlineSnapMidpoint, "$1369 Snap to Mid-Point");
			this.superTooltips.SetToolTipImage(this.cmdRedlineSnapMidpoint, null);
			this.cmdRedlineSnapMidpoint.Click += new System.EventHandler(this.cmdRedlineSnapMidpoint_Click);
			this.superTooltips.InitialDelay = 2000;
			this.superTooltips.ShowDelay = 5000;
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox1);
			base.Name = "popupSnapSettings";
			base.Size = new System.Drawing.Size(197, 256);
			this.superTooltips.SetToolTipImage(this, null);
			base.Load += new System.EventHandler(this.popupSnapSettings_Load);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
