/*
 * Shows three stacked buttons for the block wedge, contact and immersion probe modes, and turns a
 * click on any of them into a ProbeWedgeModeSelected event carrying that mode.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using ZennoRia.Services;
using ZennoRia.Utilities;

namespace ZennoRia.Controls.DropDown.WedgeMode
{
    class WedgeModeDropDown : UserControl
    {
        public delegate void ProbeWedgeModeSelectedHandler(object Sender, ProbeWedgeModes Mode);

        public event ProbeWedgeModeSelectedHandler ProbeWedgeModeSelected;

        private SYTAREX.UI.Plastic.DescriptionButton cmdContact;
        private SYTAREX.UI.Plastic.DescriptionButton cmdImmersion;
        private SYTAREX.UI.Plastic.DescriptionButton cmdWedge;
        
        public WedgeModeDropDown()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the three buttons are already in Controls when
            // localization is handed this control.
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this);
        }

        /// <summary>
        /// All buttons dock to the top, so adding them in reverse order leaves the wedge button on
        /// top, then contact, then immersion.
        /// </summary>
        private void InitializeComponent()
        {
            cmdWedge = new SYTAREX.UI.Plastic.DescriptionButton();
            cmdContact = new SYTAREX.UI.Plastic.DescriptionButton();
            cmdImmersion = new SYTAREX.UI.Plastic.DescriptionButton();


            this.SuspendLayout();
            cmdWedge.BackColor = System.Drawing.Color.Transparent;
            cmdWedge.Caption = "$1461 Block Wedge";
            cmdWedge.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Left;
            cmdWedge.Checked = false;
            cmdWedge.Description = "$1462 Transcuder is attached to a wedge which is placed in contact with the piece.";
            cmdWedge.Dock = DockStyle.Top;
            cmdWedge.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdWedge.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            cmdWedge.HilightStyle = SYTAREX.UI.Plastic.DescriptionButton.DescriptionButtonHilightStyle.Custom;
            cmdWedge.Image = Properties.Resources.WedgeModeBlock;
            cmdWedge.Location = new System.Drawing.Point(0, 0);
            cmdWedge.Margin = new Padding(0);
            cmdWedge.MinimumSize = new System.Drawing.Size(24, 22);
            cmdWedge.Name = "cmdWedge";
            cmdWedge.ShowBackground = false;
            cmdWedge.Size = new System.Drawing.Size(307, 52);
            cmdWedge.TabIndex = 0;
            cmdWedge.Text = "$1461 Block Wedge";
            cmdWedge.Click += new EventHandler(cmdWedge_Click);
            // 
            // cmdContact
            // 
            cmdContact.BackColor = System.Drawing.Color.Transparent;
            cmdContact.Caption = "$1463 Contact";
            cmdContact.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Left;
            cmdContact.Checked = false;
            cmdContact.Description = "$1464 Transcuder is placed in direct contact with the piece.";
            cmdContact.Dock = DockStyle.Top;
            cmdContact.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdContact.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            cmdContact.HilightStyle = SYTAREX.UI.Plastic.DescriptionButton.DescriptionButtonHilightStyle.Custom;
            cmdContact.Image = Properties.Resources.WedgeModeContact;
            cmdContact.Location = new System.Drawing.Point(0, 52);
            cmdContact.Margin = new Padding(0);
            cmdContact.MinimumSize = new System.Drawing.Size(24, 22);
            cmdContact.Name = "cmdContact";
            cmdContact.ShowBackground = false;
            cmdContact.Size = new System.Drawing.Size(307, 52);
            cmdContact.TabIndex = 0;
            cmdContact.Text = "$1463 Contact";
            cmdContact.Click += new EventHandler(cmdContact_Click);
            // 
            // cmdImmersion
            // 
            cmdImmersion.BackColor = System.Drawing.Color.Transparent;
            cmdImmersion.Caption = "$1465 Immersion";
            cmdImmersion.CaptionPosition = SYTAREX.UI.Plastic.DescriptionButton.CaptionPositions.Left;
            cmdImmersion.Checked = false;
            cmdImmersion.Description = "$1466 Transcuder is suspended above the piece in an immersion tank.";
            cmdImmersion.Dock = DockStyle.Top;
            cmdImmersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cmdImmersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            cmdImmersion.HilightStyle = SYTAREX.UI.Plastic.DescriptionButton.DescriptionButtonHilightStyle.Custom;
            cmdImmersion.Image = Properties.Resources.WedgeModeImmersion;
            cmdImmersion.Location = new System.Drawing.Point(0, 52 * 2);
            cmdImmersion.Margin = new Padding(0);
            cmdImmersion.MinimumSize = new System.Drawing.Size(24, 22);
            cmdImmersion.Name = "cmdImmersion";
            cmdImmersion.ShowBackground = false;
            cmdImmersion.Size = new System.Drawing.Size(307, 52);
            cmdImmersion.TabIndex = 0;
            cmdImmersion.Text = "$1465 Immersion";
            cmdImmersion.Click += new EventHandler(cmdImmersion_Click);
            // 
            // WedgeModeDropDown
            // 
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(cmdImmersion);
            this.Controls.Add(cmdContact);
            this.Controls.Add(cmdWedge);
            this.Margin = new Padding(0);
            this.Name = "WedgeModeDropDown";
            this.Size = new System.Drawing.Size(307, 155);
            this.ResumeLayout(false);
        }

        private void RaiseProbeWedgeModeSelected(ProbeWedgeModes Mode)
        {
            // With no subscriber, a click does nothing.
            if (this.ProbeWedgeModeSelected != null) this.ProbeWedgeModeSelected(this, Mode);
        }

        void cmdWedge_Click(object sender, EventArgs e)
        {
            RaiseProbeWedgeModeSelected(ProbeWedgeModes.Wedge);
        }

        void cmdContact_Click(object sender, EventArgs e)
        {
            RaiseProbeWedgeModeSelected(ProbeWedgeModes.Contact);
        }

        void cmdImmersion_Click(object sender, EventArgs e)
        {
            RaiseProbeWedgeModeSelected(ProbeWedgeModes.Immersion);
        }
    }
}
