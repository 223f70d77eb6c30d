/*
 * Edits the height and angle of a fill bevel region through two spin sliders, writing each change
 * straight back to the region and raising a parameter-changed notification. The constructor builds
 * the sliders, localizes their captions and then loads the region's current values into them.
 */
using System;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Graphite;
using SYTAREX.UI;
using SYTAREX.UI.Services;
namespace ZennoRia.UTObjects.Weld
{
    class WeldBevelRegionParamsFill : WeldBevelRegionParams
    {
        public WeldBevelRegionParamsFill()
        {
        }

        public WeldBevelRegionParamsFill(WeldBevelRegion Region)
            : base(Region)
        {
            BackColor = WeldBevelRegionFill.Color;
            InitializeComponent();
            valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
            valAngle.Text = StaticLocalization.GetLocalizedString("$1211 Angle");
            // This runs after InitializeComponent because the sliders must exist before their
            // values are set.
            CopyObjectToControls((WeldBevelRegionFill)(object)Region);
        }

        private void InitializeComponent()
        {
            this.valAngle = new SpinSlider();
            this.valHeight = new SpinSlider();
            this.SuspendLayout();
            // 
            // valAngle
            // 
            this.valAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle.CaptionWidth = 70;
            this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valAngle.FillVisible = true;
            this.valAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valAngle.Format = "0.00";
            this.valAngle.Glyph = null;
            this.valAngle.Increment = 1F;
            this.valAngle.Location = new System.Drawing.Point(27, 39);
            this.valAngle.Max = 89F;
            this.valAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAngle.Min = 0F;
            this.valAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = false;
            this.valAngle.ScaleValue = 0F;
            this.valAngle.Size = new System.Drawing.Size(339, 15);
            this.valAngle.TabIndex = 0;
            this.valAngle.Text = "Angle";
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Unknown;
            this.valAngle.UnitScale = SYTAREX.UI.UnitsScales.none;
            this.valAngle.Value = 0F;
            this.valAngle.Changed += new System.EventHandler(this.valAngle_Changed);
            // 
            // valHeight
            // 
            this.valHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHeight.CaptionWidth = 70;
            this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valHeight.FillVisible = true;
            this.valHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valHeight.Format = "0.00";
            this.valHeight.Glyph = null;
            this.valHeight.Increment = 1F;
            this.valHeight.Location = new System.Drawing.Point(27, 18);
            this.valHeight.Max = 100F;
            this.valHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valHeight.Min = 0F;
            this.valHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHeight.Name = "valHeight";
            this.valHeight.OverrideMax = false;
            this.valHeight.ScaleValue = 0F;
            this.valHeight.Size = new System.Drawing.Size(339, 15);
            this.valHeight.TabIndex = 1;
            this.valHeight.Text = "Height";
            this.valHeight.UnitLabel = "mm";
            this.valHeight.UnitMode = SYTAREX.UI.UnitModes.Linear;
            this.valHeight.UnitScale = SYTAREX.UI.UnitsScales.none;
            this.valHeight.Value = 0F;
            this.valHeight.Changed += new System.EventHandler(this.valHeight_Changed);
            // 
            // WeldBevelRegionParamsFill
            // 
            this.BackColor = System.Drawing.Color.Azure;
            this.Controls.Add(this.valHeight);
            this.Controls.Add(this.valAngle);
            this.Name = "WeldBevelRegionParamsFill";
            this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.Size = new System.Drawing.Size(350, 74);
            this.Text = "$1537 Fill";
            this.ResumeLayout(false);

        }

        private SpinSlider valAngle;
        private SpinSlider valHeight;

        private void CopyObjectToControls(WeldBevelRegionFill Region)
        {
            this.valHeight.Value = Region.Height;
            this.valAngle.Value = Region.Angle;
        }

        /// <summary>
        /// The region must be a WeldBevelRegionFill; otherwise the as-cast yields null and the
        /// assignment throws.
        /// </summary>
        private void valHeight_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionFill).Height = valHeight.Value;
            RaiseParameterChanged();
        }

        private void valAngle_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionFill).Angle = valAngle.Value;
            RaiseParameterChanged();
        }

        /// <summary>
        /// Set-only: it replaces the height slider's designer maximum of 100.
        /// </summary>
        public override float MaxHeightValue
        {
            set
            {
                    this.valHeight.Max = value;
            }
        }
    }
}
