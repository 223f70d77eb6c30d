/*
 * Keeps the snap toggles and tolerances in this popup in step with a RenderSurface. LoadSettings
 * copies the surface's values into the controls and converts the snap tolerance into display
 * units. Each click or text edit then writes its value straight back to the surface. Text that
 * fails to parse is ignored.
 */
using MiraRa.Properties;
using ESVisualizer;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System;
using System.Windows.Forms;
namespace MiraRa.Popups
{
	public partial class popupSnapSettings : UserControl
	{
		/// <summary>
		/// Lowest snap tolerance the edit handler allows, in the surface's stored units;
		/// LoadSettings lowers it to 0.01 in Imperial mode.
		/// </summary>
		private float _fltMinScale = 0.1f;
		/// <summary>
		/// Stored distance per displayed unit, taken from ScaleDistanceValue(1.0); it stays 1.0
		/// until LoadSettings runs.
		/// </summary>
		private double fltDistanceFactor = 1.0;
		private RenderSurface _renderBox;
		public popupSnapSettings(RenderSurface renderBox)
		{
			this.InitializeComponent();
			this._renderBox = renderBox;
		}
		public void LoadSettings()
		{
			string format = "0.##";
			if (this._renderBox.ScaleMode == ScaleUnits.Imperial)
			{
				format = "0.00";
				this._fltMinScale = 0.01f;
			}
			// This must be set before the tolerance text, because setting that text raises
			// txtSnapTolerance_TextChanged, which multiplies by this factor.
			this.fltDistanceFactor = this._renderBox.ScaleDistanceValue(1.0);
			this.cmdSnapOrtho.Checked = this._renderBox._blnSnapOrtho;
			this.cmdRedlineSnapGrid.Checked = this._renderBox._blnSnapGrid;
			this.cmdRedlineSnapMidpoint.Checked = this._renderBox._blnSnapMidPoint;
			this.cmdRedlineSnapNearest.Checked = this._renderBox._blnSnapNearest;
			this.cmdRedlineSnapPoint.Checked = this._renderBox._blnSnapPoint;
			this.cmdRedlineSnapAlign.Checked = this._renderBox._blnSnapAlignment;
			// Example: a stored tolerance of 10 with a factor of 4 shows as 2.5.
			this.txtSnapTolerance.Text = (this._renderBox.SnapTolerance / this.fltDistanceFactor).ToString(format);
			this.lblSnapTolerance.Text = string.Format("Tolerance ({0})", this._renderBox.ScaleMode);
			this.cboOrthoTolerance.Text = this._renderBox.OrthoTolerance.ToString();
		}
		private void cmdRedlineSnapGrid_Click(object sender, EventArgs e)
		{
			// Grid goes through the SnapGrid property, while the other toggles set the surface's
			// fields directly.
			this._renderBox.SnapGrid = this.cmdRedlineSnapGrid.Checked;
		}
		private void cmdSnapOrtho_Click(object sender, EventArgs e)
		{
			this._renderBox._blnSnapOrtho = this.cmdSnapOrtho.Checked;
		}
		private void cmdRedlineSnapPoint_Click(object sender, EventArgs e)
		{
			this._renderBox._blnSnapPoint = this.cmdRedlineSnapPoint.Checked;
		}
		private void cmdRedlineSnapMidpoint_Click(object sender, EventArgs e)
		{
			this._renderBox._blnSnapMidPoint = this.cmdRedlineSnapMidpoint.Checked;
		}
		private void cmdRedlineSnapNearest_Click(object sender, EventArgs e)
		{
			this._renderBox._blnSnapNearest = this.cmdRedlineSnapNearest.Checked;
		}
		private void popupSnapSettings_Load(object sender, EventArgs e)
		{
			try
			{
				sytarexLocalization sytarexLocalization = new sytarexLocalization();
				// The locale name comes from the app setting and defaults to English; any failure
				// leaves the controls untranslated.
				sytarexLocalization.LoadLocaleXML(Resources.ESGraphics, sytarexRegistry.AppSetting.Load("Locale", "English"));
				sytarexLocalization.LocalizeComponents(this.components);
				sytarexLocalization.LocalizeControls(this);
			}
			catch (Exception)
			{
			}
		}
		private void txtSnapTolerance_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Example: typing 3 with a factor of 2 stores 6. Unparsable text keeps the old
				// value.
				this._renderBox.SnapTolerance = (float)(float.Parse(this.txtSnapTolerance.Text) * this.fltDistanceFactor);
				if (this._renderBox.SnapTolerance < this._fltMinScale)
				{
					this._renderBox.SnapTolerance = this._fltMinScale;
				}
			}
			catch
			{
			}
		}
		private void cboOrthoTolerance_TextChanged(object sender, EventArgs e)
		{
			try
			{
				this._renderBox.OrthoTolerance = int.Parse(this.cboOrthoTolerance.Text);
			}
			catch
			{
			}
		}
		private void cmdRedlineSnapAlign_Click(object sender, EventArgs e)
		{
			this._renderBox._blnSnapAlignment = this.cmdRedlineSnapAlign.Checked;
		}
	}
}
