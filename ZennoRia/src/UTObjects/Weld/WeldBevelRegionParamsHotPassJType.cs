/*
 * Provides a WinForms panel for editing the parameters of a hot-pass J-type bevel region: radius,
 * auto-height, height and landing width. The region-taking constructor builds the controls, sets
 * their localized captions, then loads the region's current values into them. Each control's
 * change handler writes its value back to the region reached through WeldBevelRegion and then
 * calls RaiseParameterChanged. The radius also sets the upper bound of the height slider, both on
 * load and on every radius edit, and ticking auto-height disables manual height entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.UTObjects.Weld.Regions;
using ZennoRia.UTObjects.Weld;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
  {
  class WeldBevelRegionParamsHotPassJType: WeldBevelRegionParams
    {
    /// <summary>
    /// Creates no child controls, because only the region-taking constructor calls
    /// InitializeComponent, so the slider and checkbox fields stay null on this path.
    /// </summary>
    public WeldBevelRegionParamsHotPassJType ()
      {
      }

    public WeldBevelRegionParamsHotPassJType (WeldBevelRegionHotPassJType Region)
      : base (Region)
      {
      // Must run first, because the caption and value assignments below dereference fields that
      // are created only here.
      InitializeComponent ();

      // make visible text as 'caption' of current control;
      valHeight.Text         = StaticLocalization.GetLocalizedString ("$1187 Height");
      valRadius.Text         = StaticLocalization.GetLocalizedString ("$1539 Radius");
      chkAutoHeight.Text     = StaticLocalization.GetLocalizedString ("$1540 Auto-Height");
      valLanding.Text        = StaticLocalization.GetLocalizedString ("$1541 Landing");

      // Runs after InitializeComponent has attached the change handlers, so any control that
      // raises its change event when set from code also writes that value back to the region.
      CopyObjectToControls (Region);

      }

    #region VARIABLES

    /// <summary>
    /// The three sliders and the checkbox are created in InitializeComponent and then read and
    /// written by the copy method and the event handlers.
    /// </summary>
    private SYTAREX.UI.Graphite.SpinSlider valRadius;
    private SYTAREX.UI.Graphite.SpinSlider valLanding;
    private CheckBox chkAutoHeight;
    private SYTAREX.UI.Graphite.SpinSlider valHeight;
    #endregion VARIABLES

    #region COMPONENDTS

    private void InitializeComponent ()
      {
      this.valRadius = new SYTAREX.UI.Graphite.SpinSlider ();
      this.chkAutoHeight = new System.Windows.Forms.CheckBox ();
      this.valHeight = new SYTAREX.UI.Graphite.SpinSlider ();
      this.valLanding = new SYTAREX.UI.Graphite.SpinSlider ();
      // Paired with ResumeLayout(false) at the end, so that layout is not recalculated after each
      // of the many property assignments in between.
      this.SuspendLayout ();
      // 
      // valRadius
      // 
      this.valRadius.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.valRadius.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
      this.valRadius.CaptionWidth = 70;
      this.valRadius.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinSlider;
      this.valRadius.FillVisible = true;
      this.valRadius.Font = new System.Drawing.Font ("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.valRadius.Format = "0.00";
      this.valRadius.Glyph = null;
      this.valRadius.Increment = 1F;
      this.valRadius.Location = new System.Drawing.Point (27, 18);
      this.valRadius.Max = 100F;
      this.valRadius.MaximumSize = new System.Drawing.Size (500, 15);
      this.valRadius.Min = 0F;
      this.valRadius.MinimumSize = new System.Drawing.Size (30, 15);
      this.valRadius.Name = "valRadius";
      this.valRadius.OverrideMax = false;
      this.valRadius.ScaleValue = 0F;
      this.valRadius.Size = new System.Drawing.Size (339, 15);
      this.valRadius.TabIndex = 2;
      this.valRadius.Text = "Radius";
      this.valRadius.UnitLabel = "mm";
      this.valRadius.UnitMode = SYTAREX.UI.UnitModes.Length;
      this.valRadius.UnitScale = SYTAREX.UI.UnitsScales.none;
      this.valRadius.Value = 0F;
      this.valRadius.Changed += new System.EventHandler (this.valRadius_Changed);
      // 
      // chkAutoHeight
      // 
      this.chkAutoHeight.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.chkAutoHeight.Font = new System.Drawing.Font ("Tahoma", 8.25F);
      this.chkAutoHeight.Location = new System.Drawing.Point (25, 39);
      this.chkAutoHeight.Name = "chkAutoHeight";
      this.chkAutoHeight.Size = new System.Drawing.Size (86, 17);
      this.chkAutoHeight.TabIndex = 5;
      this.chkAutoHeight.Text = "Auto-Height";
      this.chkAutoHeight.UseVisualStyleBackColor = true;
      this.chkAutoHeight.CheckedChanged += new System.EventHandler (this.chkAutoHeight_CheckedChanged);
      // 
      // valHeight
      // 
      this.valHeight.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
      this.valHeight.CaptionWidth = 70;
      this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinSlider;
      this.valHeight.FillVisible = true;
      this.valHeight.Font = new System.Drawing.Font ("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.valHeight.Format = "0.00";
      this.valHeight.Glyph = null;
      this.valHeight.Increment = 1F;
      this.valHeight.Location = new System.Drawing.Point (27, 62);
      // The 70 mm ceiling only holds until CopyObjectToControls replaces it with the region's
      // radius.
      this.valHeight.Max = 70F;
      this.valHeight.MaximumSize = new System.Drawing.Size (500, 15);
      // Height may not go below 0.1 mm, whereas radius and landing both start at 0.
      this.valHeight.Min = 0.1F;
      this.valHeight.MinimumSize = new System.Drawing.Size (30, 15);
      this.valHeight.Name = "valHeight";
      this.valHeight.OverrideMax = false;
      this.valHeight.ScaleValue = 0.1F;
      this.valHeight.Size = new System.Drawing.Size (339, 15);
      // The tab order is height (1), radius (2), landing (3), then the checkbox (5), which differs
      // from the top-to-bottom order of the Location values (radius, checkbox, height, landing).
      this.valHeight.TabIndex = 1;
      this.valHeight.Text = "Height";
      this.valHeight.UnitLabel = "mm";
      this.valHeight.UnitMode = SYTAREX.UI.UnitModes.Length;
      this.valHeight.UnitScale = SYTAREX.UI.UnitsScales.none;
      this.valHeight.Value = 0.1F;
      this.valHeight.Changed += new System.EventHandler (this.valHeight_Changed);
      // 
      // valLanding
      // 
      this.valLanding.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.valLanding.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
      this.valLanding.CaptionWidth = 70;
      this.valLanding.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.SpinSlider;
      this.valLanding.FillVisible = true;
      this.valLanding.Font = new System.Drawing.Font ("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.valLanding.Format = "0.00";
      this.valLanding.Glyph = null;
      this.valLanding.Increment = 1F;
      this.valLanding.Location = new System.Drawing.Point (27, 83);
      this.valLanding.Max = 100F;
      this.valLanding.MaximumSize = new System.Drawing.Size (500, 15);
      this.valLanding.Min = 0F;
      this.valLanding.MinimumSize = new System.Drawing.Size (30, 15);
      this.valLanding.Name = "valLanding";
      this.valLanding.OverrideMax = false;
      this.valLanding.ScaleValue = 0F;
      this.valLanding.Size = new System.Drawing.Size (339, 15);
      this.valLanding.TabIndex = 3;
      this.valLanding.Text = "Landing";
      this.valLanding.UnitLabel = "mm";
      this.valLanding.UnitMode = SYTAREX.UI.UnitModes.Length;
      this.valLanding.UnitScale = SYTAREX.UI.UnitsScales.none;
      this.valLanding.Value = 0F;
      this.valLanding.Changed += new System.EventHandler (this.valLanding_Changed);
      // 
      // WeldBevelRegionParamsHotPassJType
      // 
      this.BackColor = System.Drawing.Color.LavenderBlush;
      this.Controls.Add (this.valRadius);
      this.Controls.Add (this.chkAutoHeight);
      this.Controls.Add (this.valHeight);
      this.Controls.Add (this.valLanding);
      this.Name = "WeldBevelRegionParamsHotPassJType";
      this.Padding = new System.Windows.Forms.Padding (24, 15, 0, 0);
      this.ShowMove = false;
      this.Size = new System.Drawing.Size (350, 102);
      this.Text = "$1542 Hot Pass - J-Type";
      this.ResumeLayout (false);

      }
    #endregion COMPONENTS

    #region COPY TO/FROM CONTROLS

    private void CopyObjectToControls (WeldBevelRegionHotPassJType Region)
      {
      valRadius.Value        = Region.Radius;
      // A standard CheckBox raises CheckedChanged when Checked is changed from code, so loading a
      // region whose AutoHeight is true runs chkAutoHeight_CheckedChanged immediately, disabling
      // the height slider and writing AutoHeight back to the region.
      chkAutoHeight.Checked  = Region.AutoHeight;
      valHeight.Value        = Region.Height;
      valLanding.Value       = Region.LandingWidth;


      // Ties the height bound to the loaded radius, so a region with Radius 8 lets the height
      // slider go no higher than 8 mm.
      valHeight.Max = Region.Radius;
      }


    #endregion COPY TO/FROM CONTROLS

    #region EVENT HANDLERS

    /// <summary>
    /// Each handler casts WeldBevelRegion with "as", so the region held by the base class has to be
    /// a WeldBevelRegionHotPassJType for the write-back to succeed.
    /// </summary>
    private void valHeight_Changed (object sender, EventArgs e)
      {
      (WeldBevelRegion as WeldBevelRegionHotPassJType).Height = valHeight.Value;
      RaiseParameterChanged ();
      }

    private void valRadius_Changed (object sender, EventArgs e)
      {
      // Updates the height bound before storing the radius, keeping the two linked during editing:
      // lowering the radius from 10 to 6 leaves the height slider's range ending at 6.
      valHeight.Max = valRadius.Value;
      (WeldBevelRegion as WeldBevelRegionHotPassJType).Radius = valRadius.Value;
      RaiseParameterChanged ();
      }

    private void valLanding_Changed (object sender, EventArgs e)
      {
      (WeldBevelRegion as WeldBevelRegionHotPassJType).LandingWidth = valLanding.Value;
      RaiseParameterChanged ();
      }

    private void chkAutoHeight_CheckedChanged (object sender, EventArgs e)
      {
      // The height value stays on the slider and on the region while it is disabled; only manual
      // entry is blocked while auto-height is on.
      valHeight.Enabled = !chkAutoHeight.Checked;

      (WeldBevelRegion as WeldBevelRegionHotPassJType).AutoHeight = chkAutoHeight.Checked;

      RaiseParameterChanged ();

      }
    #endregion EVENT HANDLERS

    #region METHODS

    /// <summary>
    /// Write-only override that gives both the height and the radius sliders the same maximum. For
    /// example, setting 20 makes both bounds 20, and a later radius edit to 12 then lowers the
    /// height bound to 12 through valRadius_Changed.
    /// </summary>
    public override float MaxHeightValue
      {
      set
        {
        valHeight.Max = value;
        valRadius.Max = value;
        }
      }
    #endregion METHODS
    }
  }
