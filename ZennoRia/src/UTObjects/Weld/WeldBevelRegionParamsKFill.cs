/*
 * Edits the heights, angles and mirror flag of a K-fill weld bevel region through four sliders and
 * a checkbox. The constructor builds the controls, localizes their captions, then loads the
 * region's current values into them. Each control's change handler writes its value back to the
 * region held by the base class and raises the base parameter-changed notification. The height
 * limit can be changed from outside through MaxHeightValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
{
    internal class WeldBevelRegionParamsKFill : WeldBevelRegionParams
    {
        private SpinSlider valUpperHeight;
        private SpinSlider valUpperAngle;
        private SpinSlider valLowerHeight;
        private SpinSlider valLowerAngle;
        private CheckBox chkMirror;

        /// <summary>
        /// Skips InitializeComponent, so every control field stays null on an instance built this
        /// way.
        /// </summary>
        public WeldBevelRegionParamsKFill() {}

        public WeldBevelRegionParamsKFill(WeldBevelRegion Region)
            : base(Region)
        {
            InitializeComponent();

            valUpperAngle.Text = StaticLocalization.GetLocalizedString("$1545 Upper Angle");
            valUpperHeight.Text = StaticLocalization.GetLocalizedString("$1546 Upper Height");
            valLowerHeight.Text = StaticLocalization.GetLocalizedString("$1547 Lower Height");
            valLowerAngle.Text = StaticLocalization.GetLocalizedString("$1548 Lower Angle");
            chkMirror.Text = StaticLocalization.GetLocalizedString("$1549 Mirror");
            // The cast throws InvalidCastException unless the region passed in is a
            // WeldBevelRegionKFill.
            CopyObjectToControls((WeldBevelRegionKFill)Region);
        }

        private void InitializeComponent()
        {
            valUpperAngle = new SpinSlider();
            valUpperHeight = new SpinSlider();
            valLowerHeight = new SpinSlider();
            valLowerAngle = new SpinSlider();
            chkMirror = new CheckBox();
            SuspendLayout();
            // 
            // valUpperAngle
            // 
            valUpperAngle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valUpperAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            valUpperAngle.CaptionWidth = 80;
            valUpperAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.ValueWithSlider;
            valUpperAngle.FillVisible = true;
            valUpperAngle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            valUpperAngle.Format = "0.00";
            valUpperAngle.Glyph = null;
            valUpperAngle.Increment = 1F;
            valUpperAngle.Location = new Point(27, 39);
            valUpperAngle.Max = 89F;
            valUpperAngle.MaximumSize = new Size(500, 15);
            valUpperAngle.Min = 0F;
            valUpperAngle.MinimumSize = new Size(30, 15);
            valUpperAngle.Name = "valUpperAngle";
            valUpperAngle.OverrideMax = false;
            valUpperAngle.ScaleValue = 0F;
            valUpperAngle.Size = new Size(339, 15);
            valUpperAngle.TabIndex = 0;
            valUpperAngle.Text = "Upper Angle";
            valUpperAngle.UnitLabel = "°";
            valUpperAngle.UnitMode = SYTAREX.UI.UnitModes.Deg;
            valUpperAngle.UnitScale = SYTAREX.UI.UnitsScales.None;
            valUpperAngle.Value = 0F;
            valUpperAngle.Changed += valUpperAngle_Changed;
            // 
            // valUpperHeight
            // 
            valUpperHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valUpperHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            valUpperHeight.CaptionWidth = 80;
            valUpperHeight.DisplayMode = SpinSlider.SpinSliderDisplayModes.ValueWithSlider;
            valUpperHeight.FillVisible = true;
            valUpperHeight.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            valUpperHeight.Format = "0.00";
            valUpperHeight.Glyph = null;
            valUpperHeight.Increment = 1F;
            valUpperHeight.Location = new Point(27, 18);
            valUpperHeight.Max = 100F;
            valUpperHeight.MaximumSize = new Size(500, 15);
            valUpperHeight.Min = 0F;
            valUpperHeight.MinimumSize = new Size(30, 15);
            valUpperHeight.Name = "valUpperHeight";
            valUpperHeight.OverrideMax = false;
            valUpperHeight.ScaleValue = 0F;
            valUpperHeight.Size = new Size(339, 15);
            valUpperHeight.TabIndex = 1;
            valUpperHeight.Text = "Upper Height";
            valUpperHeight.UnitLabel = "mm";
            valUpperHeight.UnitMode = SYTAREX.UI.UnitModes.Dim;
            valUpperHeight.UnitScale = SYTAREX.UI.UnitsScales.None;
            valUpperHeight.Value = 0F;
            valUpperHeight.Changed += valUpperHeight_Changed;
            // 
            // valLowerHeight
            // 
            valLowerHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valLowerHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            valLowerHeight.CaptionWidth = 80;
            valLowerHeight.DisplayMode = SpinSlider.SpinSliderDisplayModes.ValueWithSlider;
            valLowerHeight.FillVisible = true;
            valLowerHeight.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            valLowerHeight.Format = "0.00";
            valLowerHeight.Glyph = null;
            valLowerHeight.Increment = 1F;
            valLowerHeight.Location = new Point(27, 60);
            valLowerHeight.Max = 100F;
            valLowerHeight.MaximumSize = new Size(500, 15);
            valLowerHeight.Min = 0F;
            valLowerHeight.MinimumSize = new Size(30, 15);
            valLowerHeight.Name = "valLowerHeight";
            valLowerHeight.OverrideMax = false;
            valLowerHeight.ScaleValue = 0F;
            valLowerHeight.Size = new Size(339, 15);
            valLowerHeight.TabIndex = 3;
            valLowerHeight.Text = "Lower Height";
            valLowerHeight.UnitLabel = "mm";
            valLowerHeight.UnitMode = SYTAREX.UI.UnitModes.Dim;
            valLowerHeight.UnitScale = SYTAREX.UI.UnitsScales.None;
            valLowerHeight.Value = 0F;
            valLowerHeight.Changed += valLowerHeight_Changed;
            // 
            // valLowerAngle
            // 
            valLowerAngle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valLowerAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            valLowerAngle.CaptionWidth = 80;
            valLowerAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.ValueWithSlider;
            valLowerAngle.FillVisible = true;
            valLowerAngle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            valLowerAngle.Format = "0.00";
            valLowerAngle.Glyph = null;
            valLowerAngle.Increment = 1F;
            valLowerAngle.Location = new Point(27, 81);
            valLowerAngle.Max = 89F;
            valLowerAngle.MaximumSize = new Size(500, 15);
            valLowerAngle.Min = 0F;
            valLowerAngle.MinimumSize = new Size(30, 15);
            valLowerAngle.Name = "valLowerAngle";
            valLowerAngle.OverrideMax = false;
            valLowerAngle.ScaleValue = 0F;
            valLowerAngle.Size = new Size(339, 15);
            valLowerAngle.TabIndex = 2;
            valLowerAngle.Text = "Lower Angle";
            valLowerAngle.UnitLabel = "°";
            valLowerAngle.UnitMode = SYTAREX.UI.UnitModes.Deg;
            valLowerAngle.UnitScale = SYTAREX.UI.UnitsScales.None;
            valLowerAngle.Value = 0F;
            valLowerAngle.Changed += valLowerAngle_Changed;
            // 
            // chkMirror
            // 
            chkMirror.CheckAlign = ContentAlignment.MiddleRight;
            chkMirror.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkMirror.Location = new Point(27, 102);
            chkMirror.Name = "chkMirror";
            chkMirror.Size = new Size(96, 15);
            chkMirror.TabIndex = 4;
            chkMirror.Text = "Mirror";
            chkMirror.UseVisualStyleBackColor = true;
            chkMirror.CheckedChanged += chkMirror_CheckedChanged;
            // 
            // WeldBevelRegionParamsKFill
            // 
            Controls.Add(chkMirror);
            Controls.Add(valLowerHeight);
            Controls.Add(valLowerAngle);
            Controls.Add(valUpperHeight);
            Controls.Add(valUpperAngle);
            Name = "WeldBevelRegionParamsKFill";
            Padding = new Padding(24, 15, 0, 0);
            Size = new Size(350, 129);
            Text = "$1544 K-Fill";
            ResumeLayout(false);

        }

        /// <summary>
        /// The change handlers are already attached at this point, so these assignments go through
        /// the same controls that write back to the region.
        /// </summary>
        private void CopyObjectToControls(WeldBevelRegionKFill Region)
        {
            valUpperHeight.Value = Region.UpperHeight;
            valUpperAngle.Value = Region.UpperAngle;
            valLowerHeight.Value = Region.LowerHeight;
            valLowerAngle.Value = Region.LowerAngle;
            chkMirror.Checked = Region.Mirror;
        }

        private void valUpperHeight_Changed(object sender, EventArgs e)
        {
            ((WeldBevelRegionKFill)WeldBevelRegion).UpperHeight = valUpperHeight.Value;
            RaiseParameterChanged();
        }

        private void valUpperAngle_Changed(object sender, EventArgs e)
        {
            ((WeldBevelRegionKFill)WeldBevelRegion).UpperAngle = valUpperAngle.Value;
            RaiseParameterChanged();
        }

        private void valLowerHeight_Changed(object sender, EventArgs e)
        {
            ((WeldBevelRegionKFill)WeldBevelRegion).LowerHeight = valLowerHeight.Value;
            RaiseParameterChanged();
        }

        private void valLowerAngle_Changed(object sender, EventArgs e)
        {
            ((WeldBevelRegionKFill)WeldBevelRegion).LowerAngle = valLowerAngle.Value;
            RaiseParameterChanged();
        }

        private void chkMirror_CheckedChanged(object sender, EventArgs e)
        {
            ((WeldBevelRegionKFill)WeldBevelRegion).Mirror = chkMirror.Checked;
            RaiseParameterChanged();
        }

        public override float MaxHeightValue
        {
            set
            {
                // Replaces the designer limit of 100 on both height sliders; the angle sliders
                // keep their fixed limit of 89.
                valUpperHeight.Max = value;
                valLowerHeight.Max = value;
            }
        }
    }
}
