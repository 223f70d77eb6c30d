/*
 * Shows a root fill region's height and angle in two numeric sliders and writes edits back to that
 * region. The constructor that takes a region creates the sliders, localizes their captions and
 * then copies the region's height and angle into them. Each Changed handler stores the slider
 * value on the region cast to WeldBevelRegionRootFill and then calls RaiseParameterChanged.
 */
namespace ZennoRia.UTObjects.Weld
{
	using SYTAREX.UI.Graphite;
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using ZennoRia.UTObjects.Weld.Regions;
	using SYTAREX.UI.Services;

	/// <summary>
	/// WeldBevelRegionParamsRootFill
	/// </summary>
	internal class WeldBevelRegionParamsRootFill : WeldBevelRegionParams
	{
		#region Private Controls
		/// <summary>
		/// Angle slider limited in InitializeComponent to 0 through 89 and shown in angle unit
		/// mode.
		/// </summary>
		private SpinSlider valAngle;
		private SpinSlider valHeight;
		#endregion

		#region Constructor
		/// <summary>
		/// WeldBevelRegionParamsRootFill method.
		/// </summary>
		public WeldBevelRegionParamsRootFill()
		{
		}

		/// <summary>
		/// WeldBevelRegionParamsRootFill method.
		/// <param name="Region">Region parameter1</param>
		/// </summary>
		public WeldBevelRegionParamsRootFill(WeldBevelRegion Region)
			: base(Region)
		{
			// The sliders only exist after this call, so captions and values are set afterwards.
			InitializeComponent();
			valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
			valAngle.Text = StaticLocalization.GetLocalizedString("$1211 Angle");

			// The cast throws if the region is not a WeldBevelRegionRootFill.
			CopyObjectToControls((WeldBevelRegionRootFill)Region);
		}
		#endregion

		#region Initialization
		/// <summary>
		/// InitializeComponent method.
		/// </summary>
		private void InitializeComponent()
		{
			this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
			this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
			this.SuspendLayout();
			// 
			// valAngle
			// 
			this.valAngle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valAngle.CaptionWidth = 70;
			this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericEdit;
			this.valAngle.FillVisible = true;
			this.valAngle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.valAngle.Format = "0.00";
			this.valAngle.Glyph = null;
			this.valAngle.Increment = 1;
			this.valAngle.Location = new Point(27, 39);
			this.valAngle.Max = 89F;
			this.valAngle.MaximumSize = new Size(500, 15);
			this.valAngle.Min = 0F;
			this.valAngle.MinimumSize = new Size(30, 15);
			this.valAngle.Name = "valAngle";
			this.valAngle.OverrideMax = false;
			this.valAngle.ScaleValue = 0f;
			this.valAngle.Size = new Size(339, 15);
			this.valAngle.TabIndex = 0;
			this.valAngle.Text = "Angle";
			this.valAngle.UnitLabel = "°";
			this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
			this.valAngle.UnitScale = SYTAREX.UI.UnitsScales.US;
			this.valAngle.Value = 0F;
			this.valAngle.Changed += new EventHandler(this.valAngle_Changed);
			// 
			// valHeight
			// 
			this.valHeight.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valHeight.CaptionWidth = 70;
			this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericEdit;
			this.valHeight.FillVisible = true;
			this.valHeight.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.valHeight.Format = "0.00";
			this.valHeight.Glyph = null;
			this.valHeight.Increment = 1;
			this.valHeight.Location = new Point(27, 18);
			this.valHeight.Max = 100F;
			this.valHeight.MaximumSize = new Size(500, 15);
			this.valHeight.Min = 0F;
			this.valHeight.MinimumSize = new Size(30, 15);
			this.valHeight.Name = "valHeight";
			this.valHeight.OverrideMax = false;
			this.valHeight.ScaleValue = 0f;
			this.valHeight.Size = new Size(339, 15);
			this.valHeight.TabIndex = 1;
			this.valHeight.Text = "Height";
			this.valHeight.UnitLabel = "mm";
			this.valHeight.UnitMode = SYTAREX.UI.UnitModes.Standard;
			this.valHeight.UnitScale = SYTAREX.UI.UnitsScales.US;
			this.valHeight.Value = 0F;
			this.valHeight.Changed += new EventHandler(this.valHeight_Changed);
			// 
			// WeldBevelRegionParamsRootFill
			// 
			this.BackColor = Color.Linen;
			this.Controls.Add(this.valHeight);
			this.Controls.Add(this.valAngle);
			this.Name = "WeldBevelRegionParamsRootFill";
			this.Padding = new Padding(24, 15, 0, 0);
			this.Size = new Size(350, 74);
			this.Text = "$1556 Root Fill";
			this.ResumeLayout(false);
		}
		#endregion

		#region Methods
		/// <summary>
		/// CopyObjectToControls method.
		/// <param name="Region">Region parameter1</param>
		/// </summary>
		private void CopyObjectToControls(WeldBevelRegionRootFill Region)
		{
			this.valHeight.Value = Region.Height;
			this.valAngle.Value = Region.Angle;
		}

		/// <summary>
		/// valHeight_Changed method.
		/// <param name="sender">null parameter1</param>
		/// <param name="e">EventArgs parameter2</param>
		/// </summary>
		private void valHeight_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as WeldBevelRegionRootFill).Height = valHeight.Value;

			RaiseParameterChanged();
		}

		/// <summary>
		/// valAngle_Changed method.
		/// <param name="sender">null parameter1</param>
		/// <param name="e">EventArgs parameter2</param>
		/// </summary>
		private void valAngle_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as WeldBevelRegionRootFill).Angle = valAngle.Value;

			// Called after the angle is stored, so listeners see the new value.
			RaiseParameterChanged();
		}
		#endregion

		#region Properties
		/// <summary>
		/// MaxHeightValue property.
		/// </summary>
		public override float MaxHeightValue
		{
			// Overrides only the height slider's 100 limit; the angle limit stays at 89.
			set { this.valHeight.Max = value; }
		}
		#endregion
	}
}
