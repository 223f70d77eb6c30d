/*
 * Provides a settings panel for a V-type hot-pass bevel region, with one slider for height and one
 * for angle. The constructor that takes a region builds the sliders and then loads the region's
 * values into them. Moving either slider writes its value back to the region and raises a
 * parameter-changed notification.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Weld.Regions;


namespace ZennoRia.UTObjects.Weld
{
   internal class WeldBevelRegionParamsHotPassVType : WeldBevelRegionParams
   {
      private SYTAREX.UI.Graphite.SpinSlider valAngle;
      private SYTAREX.UI.Graphite.SpinSlider valHeight;

      public WeldBevelRegionParamsHotPassVType()
      {
      }

      /// <summary>
      /// Region must be a WeldBevelRegionHotPassVType, or the cast below throws.
      /// </summary>
      public WeldBevelRegionParamsHotPassVType(WeldBevelRegion Region)
         : base(Region)
      {
         InitializeComponent();

         valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
         valAngle.Text = StaticLocalization.GetLocalizedString("$1211 Height");
         
         CopyObjectToControls((WeldBevelRegionHotPassVType)Region);

      }


      private void InitializeComponent()
      {
         this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
         this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
         this.SuspendLayout();
         // valAngle
         this.valAngle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.LeftRight;
         this.valAngle.CaptionWidth = 70;
         this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Horizontal;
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
         this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Native;
         this.valAngle.UnitScale = SYTAREX.UI.UnitsScales.mm;
         this.valAngle.Value = 0F;
         this.valAngle.Changed += new System.EventHandler(this.valAngle_Changed);
         // valHeight
         this.valHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.LeftRight;
         this.valHeight.CaptionWidth = 70;
         this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Horizontal;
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
         this.valHeight.UnitMode = SYTAREX.UI.UnitModes.Metric;
         this.valHeight.UnitScale = SYTAREX.UI.UnitsScales.mm;
         this.valHeight.Value = 0F;
         this.valHeight.Changed += new System.EventHandler(this.valHeight_Changed);
         // WeldBevelRegionParamsHotPassVType 
         this.BackColor = System.Drawing.Color.LavenderBlush;
         this.Controls.Add(this.valHeight);
         this.Controls.Add(this.valAngle);
         this.Name = "WeldBevelRegionParamsHotPassVType";
         this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
         this.ShowMove = false;
         this.Size = new System.Drawing.Size(350, 59);
         this.Text = "$1543 Hot Pass - V-Type";
         this.ResumeLayout(false);

      }

      private void CopyObjectToControls(WeldBevelRegionHotPassVType Region)
      {
         // Set all control values to the object type properties
         valHeight.Value = Region.Height;
         valAngle.Value = Region.Angle;
      }

      /// <summary>
      /// Updates the region before notifying, so listeners read the new height.
      /// </summary>
      private void valHeight_Changed(object sender, EventArgs e)
      {
         (WeldBevelRegion as WeldBevelRegionHotPassVType).Height = valHeight.Value;
         RaiseParameterChanged();
      }

      private void valAngle_Changed(object sender, EventArgs e)
      {
         (WeldBevelRegion as WeldBevelRegionHotPassVType).Angle = valAngle.Value;
         RaiseParameterChanged();
      }

      /// <summary>
      /// Write-only; replaces the height slider's designer maximum of 100.
      /// </summary>
      public override float MaxHeightValue
      {
        set
        {
          valHeight.Max = value;
        }
      }

   }


}
