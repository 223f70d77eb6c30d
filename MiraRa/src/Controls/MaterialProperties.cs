/*
 * Shows and edits a material name and the VelocityLong and VelocityShear values of one esgGraphic.
 * LoadGeometry fills the boxes and remembers the graphic; UpdateGeometry parses the boxes back
 * into it. OnMaterialClicked fills the boxes from a menu item's XML element, writes them to the
 * graphic and raises Changed. LoadInfo fills the boxes from a MaterialInfo without touching the
 * graphic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

using SYTAREX.Services;

namespace MiraRa.Controls
{
  public class MaterialProperties : System.Windows.Forms.UserControl
	{
    /// <summary> 
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.PictureBox pictureBox13;
    internal System.Windows.Forms.TextBox txtVelocityLong;
    internal System.Windows.Forms.TextBox txtVelocityShear;
    private System.Windows.Forms.PictureBox pictureBox12;

    private System.Windows.Forms.TextBox txtName;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    /// <summary>
    /// Set by LoadGeometry; UpdateGeometry and OnMaterialClicked write into it, so LoadGeometry
    /// must be called before either.
    /// </summary>
    private esgGraphic _geometry;

    /// <summary>
    /// A public delegate field rather than an event; invoked with this control after a menu pick.
    /// </summary>
    public SimpleEventHandler Changed;

    /// <summary> 
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if ( components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary> 
    ///  Required method for Designer support - do not modify 
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.txtVelocityLong = new System.Windows.Forms.TextBox();
      this.pictureBox13 = new System.Windows.Forms.PictureBox();
      this.txtVelocityShear = new System.Windows.Forms.TextBox();
      this.pictureBox12 = new System.Windows.Forms.PictureBox();
      this.txtName = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
      this.SuspendLayout();
      // 
      // txtVelocityLong
      // 
      this.txtVelocityLong.Location = new System.Drawing.Point(28, 21);
      this.txtVelocityLong.Name = "txtVelocityLong";
      this.txtVelocityLong.Size = new System.Drawing.Size(46, 20);
      this.txtVelocityLong.TabIndex = 30;
      this.txtVelocityLong.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // pictureBox13
      // 
      this.pictureBox13.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox13.Image = global::MiraRa.Properties.Resources.VelocityShear;
      this.pictureBox13.Location = new System.Drawing.Point(6, 48);
      this.pictureBox13.Name = "pictureBox13";
      this.pictureBox13.Size = new System.Drawing.Size(16, 16);
      this.pictureBox13.TabIndex = 32;
      this.pictureBox13.TabStop = false;
      // 
      // txtVelocityShear
      // 
      this.txtVelocityShear.Location = new System.Drawing.Point(28, 46);
      this.txtVelocityShear.Name = "txtVelocityShear";
      this.txtVelocityShear.Size = new System.Drawing.Size(46, 20);
      this.txtVelocityShear.TabIndex = 29;
      this.txtVelocityShear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // pictureBox12
      // 
      this.pictureBox12.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox12.Image = global::MiraRa.Properties.Resources.VelocityLong;
      this.pictureBox12.Location = new System.Drawing.Point(6, 23);
      this.pictureBox12.Name = "pictureBox12";
      this.pictureBox12.Size = new System.Drawing.Size(16, 16);
      this.pictureBox12.TabIndex = 31;
      this.pictureBox12.TabStop = false;
      // 
      // txtName
      // 
      this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.txtName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtName.Location = new System.Drawing.Point(0, 0);
      this.txtName.Name = "txtName";
      this.txtName.Size = new System.Drawing.Size(136, 16);
      this.txtName.TabIndex = 33;
      this.txtName.Text = "Material Name";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(80, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(39, 13);
      this.label1.TabIndex = 34;
      this.label1.Text = "mm/µs";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(80, 49);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(39, 13);
      this.label2.TabIndex = 34;
      this.label2.Text = "mm/µs";
      // 
      // MaterialProperties
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.txtName);
      this.Controls.Add(this.txtVelocityLong);
      this.Controls.Add(this.pictureBox13);
      this.Controls.Add(this.txtVelocityShear);
      this.Controls.Add(this.pictureBox12);
      this.MinimumSize = new System.Drawing.Size(136, 70);
      this.Name = "MaterialProperties";
      this.Size = new System.Drawing.Size(136, 70);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    public MaterialProperties()
		{
			InitializeComponent();
		}

    //*******************************************************************************
    // Public Methods

    public void LoadGeometry(esgGraphic geometry)
    {
      _geometry = geometry;
      txtVelocityLong.Text = geometry.VelocityLong.ToString();
      txtVelocityShear.Text = geometry.VelocityShear.ToString();
      txtName.Text = geometry.MaterialName;
    }

    public void OnMaterialClicked(Object Sender, EventArgs E)
    {

      // The sender must be a ToolStripMenuItem whose Tag holds the material's XmlElement;
      // attributes it lacks give empty text.
      XmlElement Material = (Sender as ToolStripMenuItem).Tag as XmlElement;
      txtVelocityLong.Text = Material.GetAttribute("LongVelocity");
      txtVelocityShear.Text = Material.GetAttribute("ShearVelocity");
      txtName.Text = Material.GetAttribute("_Name");

      UpdateGeometry();

      if (Changed != null)
        Changed(this);
    }

    public void UpdateGeometry()
    {
      _geometry.MaterialName = txtName.Text;
      _geometry.VelocityLong = SafeDataCaster.ToFloat(txtVelocityLong.Text);
      _geometry.VelocityShear = SafeDataCaster.ToFloat(txtVelocityShear.Text);
    }

    public void LoadInfo(MaterialInfo Info)
    {
      // Only the boxes change here; the graphic keeps its values until UpdateGeometry runs.
      txtName.Text = Info.MaterialName;
      txtVelocityLong.Text = Info.VelocityLong.ToString();
      txtVelocityShear.Text = Info.VelocityShear.ToString();
    }
  }
}
