/*
 * Edits the parameters of an offset-fill weld bevel region through three sliders and a mirror
 * checkbox. The constructor that takes a region builds the controls, sets localized captions, then
 * loads the region's current values into them. Each control's change handler writes its value
 * straight back to the region and raises a parameter change, so the region and the controls stay
 * in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;


using SYTAREX.UI.Services;
using ZennoRia.UTObjects.Weld.Regions;



namespace ZennoRia.UTObjects.Weld
{
    internal class WeldBevelRegionParamsOffsetFill : WeldBevelRegionParams
    {
        private SpinSlider valFillHeight;
        private SpinSlider valFillAngle;
        private SpinSlider valContactAngle;
        private CheckBox chkMirror;

        public WeldBevelRegionParamsOffsetFill()
            : base()
        {

        }

        public WeldBevelRegionParamsOffsetFill(WeldBevelRegion Region)
            : base(Region)
        {
            // Must run before the captions and values below, since it creates the controls they
            // set.
            InitializeComponent();

            valFillHeight.Text = StaticLocalization.GetLocalizedString("$1551 Fill Height");
            valFillAngle.Text = StaticLocalization.GetLocalizedString("$1552 Fill Angle");
            valContactAngle.Text = StaticLocalization.GetLocalizedString("$1553 Contact Angle");
            chkMirror.Text = StaticLocalization.GetLocalizedString("$1549 Mirror");

            // A direct cast, so a region of any other type throws InvalidCastException here.
            CopyObjectToControls((WeldBevelRegionOffsetFill)Region);
        }

        private void InitializeComponent()
        {
            this.valFillAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFillHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valContactAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.chkMirror = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // valFillAngle
            // 
            this.valFillAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valFillAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFillAngle.CaptionWidth = 80;
            this.valFillAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valFillAngle.FillVisible = true;
            this.valFillAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valFillAngle.Format = "0.00";
            this.valFillAngle.Glyph = null;
            this.valFillAngle.Increment = 1F;
            this.valFillAngle.Location = new System.Drawing.Point(27, 39);
            this.valFillAngle.Max = 89F;
            this.valFillAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valFillAngle.Min = 0F;
            this.valFillAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valFillAngle.Name = "valFillAngle";
            this.valFillAngle.OverrideMax = false;
            this.valFillAngle.ScaleValue = 0F;
            this.valFillAngle.Size = new System.Drawing.Size(339, 15);
            this.valFillAngle.TabIndex = 0;
            this.valFillAngle.Text = "Fill Angle";
            this.valFillAngle.UnitLabel = "°";
            this.valFillAngle.UnitMode = SYTAREX.UI.UnitModes.Degrees;
            this.valFillAngle.UnitScale = SYTAREX.UI.UnitsScales.None;
            this.valFillAngle.Value = 0F;
            this.valFillAngle.Changed += new System.EventHandler(this.valFillAngle_Changed);
            // 
            // valFillHeight
            // 
            this.valFillHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valFillHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFillHeight.CaptionWidth = 80;
            this.valFillHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valFillHeight.FillVisible = true;
            this.valFillHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valFillHeight.Format = "0.00";
            this.valFillHeight.Glyph = null;
            this.valFillHeight.Increment = 1F;
            this.valFillHeight.Location = new System.Drawing.Point(27, 18);
            this.valFillHeight.Max = 100F;
            this.valFillHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valFillHeight.Min = 0F;
            this.valFillHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valFillHeight.Name = "valFillHeight";
            this.valFillHeight.OverrideMax = false;
            this.valFillHeight.ScaleValue = 0F;
            this.valFillHeight.Size = new System.Drawing.Size(339, 15);
            this.valFillHeight.TabIndex = 1;
            this.valFillHeight.Text = "Fill Height";
            this.valFillHeight.UnitLabel = "mm";
            this.valFillHeight.UnitMode = SYTAREX.UI.UnitModes.MilliMeters;
            this.valFillHeight.UnitScale = SYTAREX.UI.UnitsScales.None;
            this.valFillHeight.Value = 0F;
            this.valFillHeight.Changed += new System.EventHandler(this.valFillHeight_Changed);
            // 
            // valContactAngle
            // 
            this.valContactAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valContactAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valContactAngle.CaptionWidth = 80;
            this.valContactAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valContactAngle.FillVisible = true;
            this.valContactAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valContactAngle.Format = "0.00";
            this.valContactAngle.Glyph = null;
            this.valContactAngle.Increment = 1F;
            this.valContactAngle.Location = new System.Drawing.Point(27, 60);
            this.valContactAngle.Max = 89F;
            this.valContactAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valContactAngle.Min = 0F;
            this.valContactAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valContactAngle.Name = "valContactAngle";
            this.valContactAngle.OverrideMax = false;
            this.valContactAngle.ScaleValue = 0F;
            this.valContactAngle.Size = new System.Drawing.Size(339, 15);
            this.valContactAngle.TabIndex = 2;
            this.valContactAngle.Text = "Contact Angle";
            this.valContactAngle.UnitLabel = "°";
            this.valContactAngle.UnitMode = SYTAREX.UI.UnitModes.Degrees;
            this.valContactAngle.UnitScale = SYTAREX.UI.UnitsScales.None;
            this.valContactAngle.Value = 0F;
            this.valContactAngle.Changed += new System.EventHandler(this.valContactAngle_Changed);
            // 
            // chkMirror
            // 
            this.chkMirror.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMirror.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkMirror.Location = new System.Drawing.Point(27, 81);
            this.chkMirror.Name = "chkMirror";
            this.chkMirror.Size = new System.Drawing.Size(116, 15);
            this.chkMirror.TabIndex = 4;
            this.chkMirror.Text = "Mirror";
            this.chkMirror.UseVisualStyleBackColor = true;
            this.chkMirror.CheckedChanged += new System.EventHandler(this.chkMirror_CheckedChanged);
            // 
            // WeldBevelRegionParamsOffsetFill
            // 
            this.Controls.Add(this.chkMirror);
            this.Controls.Add(this.valContactAngle);
            this.Controls.Add(this.valFillHeight);
            this.Controls.Add(this.valFillAngle);
            this.Name = "WeldBevelRegionParamsOffsetFill";
            this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.Size = new System.Drawing.Size(350, 101);
            this.Text = "$1550 Offset Fill";
            this.ResumeLayout(false);

        }

        



        private void CopyObjectToControls(WeldBevelRegionOffsetFill Region)
        {
            valFillHeight.Value = Region.FillHeight;
            valFillAngle.Value = Region.FillAngle;
            valContactAngle.Value = Region.ContactAngle;
            // Setting Checked fires CheckedChanged when the value differs, so loading can write
            // Mirror back to the region and raise a parameter change.
            chkMirror.Checked = Region.Mirror;
        }

        private void valFillHeight_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionOffsetFill).FillHeight = valFillHeight.Value;
          
            this.RaiseParameterChanged();
        }
        private void valFillAngle_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionOffsetFill).FillAngle = valFillAngle.Value;
          
            this.RaiseParameterChanged();
        }
        private void valContactAngle_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionOffsetFill).ContactAngle = valContactAngle.Value;
          
            this.RaiseParameterChanged();
        }
        private void chkMirror_CheckedChanged(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionOffsetFill).Mirror = chkMirror.Checked;
          
            this.RaiseParameterChanged();
        }

        /// <summary>
        /// Only caps the fill-height slider; the two angle sliders keep their fixed 0 to 89 degree
        /// range.
        /// </summary>
        public override float MaxHeightValue 
        {
            set { valFillHeight.Max = value; }
        }
    }
}
