/*
 * Shows a two-button toggle that picks a piece velocity mode, shear or compression, and keeps
 * exactly one button checked. Button clicks set the stored mode, refresh the buttons through
 * UpdateToolbarState and raise Changed, while setting Value only refreshes the buttons.
 */
using System;
using System.Windows.Forms;

namespace ZennoRia.Controls.Misc_IU
{
    public class VelocityMode : UserControl
    {
        private System.ComponentModel.IContainer components;
        private SYTAREX.UI.Plastic.ToolButton cmdModeShear;
        private SYTAREX.UI.Plastic.ToolButton cmdModeCompression;
        private SYTAREX.UI.Popups.SuperTooltip toolTips;
        /// <summary>
        /// Starts as Shear, matching the designer's initial checked state on cmdModeShear.
        /// </summary>
        private PieceVelocityMode _Mode = PieceVelocityMode.Shear;
        #region Events
        
        /// <summary>
        /// Fires when the mode is changed
        /// </summary>
        public event EventHandler Changed;
        #endregion
        /// <summary>
        /// Creates a new velocity mode control
        /// </summary>
        public VelocityMode()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it writes to the buttons created there.
            UpdateToolbarState();
            
        }
        /// <summary>
        /// Gets or sets the sound path velocity mode of the control
        /// </summary>
        public PieceVelocityMode Value
        {
            get { return _Mode; }
            // Does not raise Changed; only the button clicks do.
            set { _Mode = value; UpdateToolbarState(); }
        }
        
        private void UpdateToolbarState()
        {
            cmdModeShear.Checked = _Mode == PieceVelocityMode.Shear;
            // Compression is checked for any mode other than Shear, so the two buttons are never
            // checked together.
            cmdModeCompression.Checked = !cmdModeShear.Checked;
        }
        #region Events
        
        private void cmdModeShear_Click(object sender, EventArgs e)
        {
            _Mode = PieceVelocityMode.Shear;
            UpdateToolbarState();
            Changed?.Invoke(this, e);
        }
        
        private void cmdModeCompression_Click(object sender, EventArgs e)
        {
            // The compression button stores Longitudinal.
            _Mode = PieceVelocityMode.Longitudinal;
            UpdateToolbarState();
            Changed?.Invoke(this, e);
        }
        
        #endregion

        private void VelocityMode_Load(object sender, EventArgs e)
        {
            try
            {
                SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);
            }
            catch (Exception)
            {
            }
        
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Disposes the tooltip, which InitializeComponent registers with this container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places two 24-pixel buttons at x=0 and x=24 in a control fixed at 48 by 22.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmdModeShear = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdModeCompression = new SYTAREX.UI.Plastic.ToolButton();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.SuspendLayout();
            // 
            // cmdModeShear
            // 
            this.cmdModeShear.BackColor = System.Drawing.Color.Transparent;
            this.cmdModeShear.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdModeShear.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Left;
            this.cmdModeShear.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdModeShear.Checked = true;
            this.cmdModeShear.CustomDraw = null;
            this.cmdModeShear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdModeShear.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Normal;
            this.cmdModeShear.DropDownControl = null;
            this.cmdModeShear.DropDownMenu = null;
            this.cmdModeShear.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdModeShear.Image = ZennoRia.Properties.Resources.VelocityShear;
            this.cmdModeShear.Location = new System.Drawing.Point(0, 0);
            this.cmdModeShear.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdModeShear.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdModeShear.Name = "cmdModeShear";
            this.cmdModeShear.ShowArrow = false;
            this.cmdModeShear.Size = new System.Drawing.Size(24, 22);
            this.cmdModeShear.TabIndex = 0;
            this.toolTips.SetToolTip(this.cmdModeShear, "$1199 Use piece shear velocity");
            this.toolTips.SetToolTipImage(this.cmdModeShear, ZennoRia.Properties.Resources.TipVelocitySheer);
            this.cmdModeShear.Click += new System.EventHandler(this.cmdModeShear_Click);
            // 
            // cmdModeCompression
            // 
            this.cmdModeCompression.BackColor = System.Drawing.Color.Transparent;
            this.cmdModeCompression.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdModeCompression.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Right;
            this.cmdModeCompression.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdModeCompression.Checked = false;
            this.cmdModeCompression.CustomDraw = null;
            this.cmdModeCompression.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdModeCompression.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Normal;
            this.cmdModeCompression.DropDownControl = null;
            this.cmdModeCompression.DropDownMenu = null;
            this.cmdModeCompression.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdModeCompression.Image = ZennoRia.Properties.Resources.VelocityCompression;
            this.cmdModeCompression.Location = new System.Drawing.Point(24, 0);
            this.cmdModeCompression.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdModeCompression.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdModeCompression.Name = "cmdModeCompression";
            this.cmdModeCompression.ShowArrow = false;
            this.cmdModeCompression.Size = new System.Drawing.Size(24, 22);
            this.cmdModeCompression.TabIndex = 1;
            this.toolTips.SetToolTip(this.cmdModeCompression, "$1200 Use piece compression velocity");
            this.toolTips.SetToolTipImage(this.cmdModeCompression, ZennoRia.Properties.Resources.TipVelocityCompression);
            this.cmdModeCompression.Click += new System.EventHandler(this.cmdModeCompression_Click);
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1000;
            this.toolTips.ShowDelay = 10000;
            // 
            // VelocityMode
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.cmdModeCompression);
            this.Controls.Add(this.cmdModeShear);
            this.MaximumSize = new System.Drawing.Size(48, 22);
            this.MinimumSize = new System.Drawing.Size(48, 22);
            this.Name = "VelocityMode";
            this.Size = new System.Drawing.Size(48, 22);
            this.toolTips.SetToolTipImage(this, null);
            this.Load += new System.EventHandler(this.VelocityMode_Load);
            this.ResumeLayout(false);
        }
        
    }
}
