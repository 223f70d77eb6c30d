/*
 * Shows a root region's height and gap width in two numeric sliders and writes edits back to that
 * region. The constructor that takes a region builds the sliders, localizes their captions, then
 * loads the region's values into them. Each slider's Changed handler stores the new value on the
 * region cast to WeldBevelRegionRoot and then calls RaiseParameterChanged.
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
	/// WeldBevelRegionParamsRoot
	/// </summary>
	internal class WeldBevelRegionParamsRoot : WeldBevelRegionParams
	{
		#region Private Controls
		private SpinSlider valGap;
		private SpinSlider valHeight;
		#endregion

		#region Constructor
		/// <summary>
		/// WeldBevelRegionParamsRoot method.
		/// </summary>
		public WeldBevelRegionParamsRoot()
		{
		}

		/// <summary>
		/// WeldBevelRegionParamsRoot method.
		/// <param name="Region">Region parameter1</param>
		/// </summary>
		public WeldBevelRegionParamsRoot(WeldBevelRegion Region)
			: base(Region)
		{
			// The sliders are created here, so captions and values can only be set after this
			// call.
			InitializeComponent();
			valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
			valGap.Text = StaticLocalization.GetLocalizedString("$1555 Gap Width");
			// The cast throws if the region is not a WeldBevelRegionRoot; the parameterless
			// constructor skips all of this and leaves both sliders null.
			CopyObjectToControls((WeldBevelRegionRoot)Region);
		}
		#endregion

		#region Initialization

		/// <summary>
		/// InitializeComponent method.
		/// </summary>
		private void InitializeComponent()
		{
			this.valGap = new SYTAREX.UI.Graphite.SpinSlider();
			this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
			this.SuspendLayout();
			// 
			// valGap
			// 
			this.valGap.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.valGap.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valGap.CaptionWidth = 70;
			this.valGap.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericEdit;
			this.valGap.FillVisible = true;
			this.valGap.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.valGap.Format = "0.00";
			this.valGap.Glyph = null;
			this.valGap.Increment = 1;
			this.valGap.Location = new Point(27, 39);
			this.valGap.Max = 100F;
			this.valGap.MaximumSize = new Size(500, 15);
			this.valGap.Min = 0F;
			this.valGap.MinimumSize = new Size(30, 15);
			this.valGap.Name = "valGap";
			this.valGap.OverrideMax = false;
			this.valGap.ScaleValue = 0f;
			this.valGap.Size = new Size(339, 15);
			this.valGap.TabIndex = 0;
			this.valGap.Text = "Gap Width";
			this.valGap.UnitLabel = "mm";
			this.valGap.UnitMode = SYTAREX.UI.UnitModes.Standard;
			this.valGap.UnitScale = SYTAREX.UI.UnitsScales.US;
			this.valGap.Value = 0F;
			this.valGap.Changed += new EventHandler(this.valGap_Changed);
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
			// WeldBevelRegionParamsRoot
			// 
			this.BackColor = Color.Honeydew;
			this.Controls.Add(this.valHeight);
			this.Controls.Add(this.valGap);
			this.Name = "WeldBevelRegionParamsRoot";
			this.Padding = new Padding(24, 15, 0, 0);
			this.ShowMove = false;
			this.Size = new Size(350, 60);
			this.Text = "$1554 Root";
			this.ResumeLayout(false);
		}
		#endregion
		#region Methods
		/// <summary>
		/// CopyObjectToControls method.
		/// <param name="Region">Region parameter1</param>
		/// </summary>
		private void CopyObjectToControls(WeldBevelRegionRoot Region)
		{
			this.valHeight.Value = Region.Height;
			this.valGap.Value = Region.GapWidth;
		}

		/// <summary>
		/// valHeight_Changed method.
		/// <param name="sender">null parameter1</param>
		/// <param name="e">EventArgs parameter2</param>
		/// </summary>
		private void valHeight_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as WeldBevelRegionRoot).Height = valHeight.Value;

			// Raised only after the region holds the new height, so listeners read the updated
			// value.
			RaiseParameterChanged();
		}

		/// <summary>
		/// valGap_Changed method.
		/// <param name="sender">null parameter1</param>
		/// <param name="e">EventArgs parameter2</param>
		/// </summary>
		private void valGap_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as WeldBevelRegionRoot).GapWidth = valGap.Value;

			RaiseParameterChanged();
		}
		#endregion

		#region Properties
		/// <summary>
		/// MaxHeightValue property.
		/// </summary>
		public override float MaxHeightValue
		{
			// Replaces the 100 upper limit set in InitializeComponent; the property has no getter.
			set { this.valHeight.Max = value; }
		}
		#endregion
	}
}
