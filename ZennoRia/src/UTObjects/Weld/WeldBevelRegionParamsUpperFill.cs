/*
 * Editing panel for an upper-fill weld bevel region, with a single angle slider limited to 0–89°.
 * The constructor that takes a region builds the slider and loads the region's angle into it. Each
 * slider change then writes the angle back to the region and raises the parameter-changed
 * notification.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.Weld.Regions;
using ZennoRia.PieceEditor;

namespace ZennoRia.UTObjects.Weld
{
	class WeldBevelRegionParamsUpperFill : WeldBevelRegionParams
	{
		SpinSlider valAngle;

		public WeldBevelRegionParamsUpperFill() : base()
		{
		}

		public WeldBevelRegionParamsUpperFill(WeldBevelRegion Region)
			: base(Region)
		{
			this.BackColor = WeldBevelRegionUpperFill.Color;
			// Creates valAngle, so it must run before the caption is set on the next line.
			InitializeComponent();

			valAngle.Text = StaticLocalization.GetLocalizedString("$1211 Angle");

			CopyObjectToControls((WeldBevelRegionUpperFill)Region);
		}

		private void InitializeComponent()
		{
			valAngle = new SpinSlider();
			this.SuspendLayout();
			// 
			// valAngle
			// 
			this.valAngle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.valAngle.CaptionAlignment = CaptionAlignments.Beginning;
			this.valAngle.CaptionWidth = 70;
			this.valAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.BothValueAndScale;
			this.valAngle.FillVisible = true;
			this.valAngle.Font = new Font( "Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)( 0 )) );
			this.valAngle.Format = "0.00";
			this.valAngle.Glyph = null;
			this.valAngle.Increment = 1F;
			this.valAngle.Location = new System.Drawing.Point( 27, 18 );
			this.valAngle.Max = 89F;
			this.valAngle.MaximumSize = new System.Drawing.Size( 500, 15 );
			this.valAngle.Min = 0F;
			this.valAngle.MinimumSize = new System.Drawing.Size( 30, 15 );
			this.valAngle.Name = "valAngle";
			this.valAngle.OverrideMax = false;
			this.valAngle.ScaleValue = 0;
			this.valAngle.Size = new System.Drawing.Size( 339, 15 );
            this.valAngle.TabIndex = 0;
			this.valAngle.Text = "Angle";
			this.valAngle.UnitLabel = "°";
			this.valAngle.UnitMode = SYTAREX.UI.UnitModes.FixedAngle;
			this.valAngle.UnitScale = SYTAREX.UI.UnitsScales.Scale_1_0;
			this.valAngle.Value = 0F;
            this.valAngle.Changed += new System.EventHandler(this.valAngle_Changed);
			// 
			// WeldBevelRegionParamsUpperFill
			// 
			this.BackColor = System.Drawing.Color.LemonChiffon;
			this.Controls.Add(this.valAngle);
			this.Name = "WeldBevelRegionParamsUpperFill";
			this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.ShowDelete = false;
			this.ShowMove = false;
			this.Size = new System.Drawing.Size( 350, 39 );
			this.Text = "$1557 Upper Fill";
			this.ResumeLayout( false );

		}		

		#region ---------- Parameters Control Access ----------

		private void CopyObjectToControls(WeldBevelRegionUpperFill Region)
		{
			valAngle.Value = Region.Angle;
		}

		private void valAngle_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as WeldBevelRegionUpperFill).Angle = valAngle.Value;
			RaiseParameterChanged();
		}

		#endregion

        public override float MaxHeightValue
        {
            // The setter discards the value because this panel edits no height.
            set { /* NOP */ }
        }
	}
}
