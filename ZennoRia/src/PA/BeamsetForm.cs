using System;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using ZennoRia.Controls.DropDown.Focus;

namespace ZennoRia.PA
{
	/// <summary>
	/// What the parameter forms of the sectorial, spread and single beamsets share: the beam
	/// toolbar on top, the aperture sliders, the form's own sliders, focus and gate, the DB drop
	/// and used aperture with the form's own readouts below, and the beam style and element usage
	/// at the bottom. A form builds its rows in its constructor and ends with EndLayout.
	/// </summary>
	public abstract class BeamsetForm<T> : Form, IBeamForm where T : PABeamset
	{
		public T Beamset;
		public event EventHandler Update;
		public event EventHandler ColorChanged;

		protected BeamToolbar beamToolbar;
		private BeamStyle beamStyle;
		private ZennoRia.Controls.ElementUsageRenderer Preview;
		protected SpinSlider valTransducerStartElement;
		protected SpinSlider valApertureElements;
		private SpinSlider valFocusLength;
		private SpinSlider valGateStart;
		private SpinSlider valGateLength;
		private ValueLabel valDBDrop;
		private ValueLabel valUsedAperture;
		private int _top = 34;
		private int _readouts;

		protected BeamsetForm(string Caption, int Height)
		{
			SuspendLayout();
			BeamFormLayout.SetupForm(this, Caption, Height);

			beamToolbar = new BeamToolbar();
			beamToolbar.Name = "beamToolbar";
			beamToolbar.GripStyle = ToolStripGripStyle.Hidden;
			beamToolbar.Changed += new EventHandler(beamToolbar_Changed);

			valTransducerStartElement = AddSlider("valTransducerStartElement", "$1076 Start Element", 1, 255, "0", UnitModes.Scalar, "", true);
			valApertureElements = AddSlider("valApertureElements", "$1077 Aperture Elements", 1, 255, "0", UnitModes.Scalar, "", true);
		}

		/// <summary>The top of the next row, which it takes.</summary>
		protected int NextRow()
		{
			_top += 21;
			return _top - 21;
		}

		/// <summary>A slider in the next row; a Validated one refuses values that do not fit the transducer.</summary>
		protected SpinSlider AddSlider(string Name, string Caption, float Min, float Max, string Format, UnitModes UnitMode, string UnitLabel, bool Validated)
		{
			SpinSlider slider = BeamFormLayout.AddSlider(this, Name, Caption, NextRow(), Min, Max, Format, UnitMode, UnitLabel);
			if (Validated) slider.Validate += new SpinSlider.ChangeVaidationHandler(ValidateParameters);
			slider.Changed += new EventHandler(UpdateDrawing);
			return slider;
		}

		/// <summary>A readout in the left, then the right half of the rows below the sliders.</summary>
		protected ValueLabel AddReadout(string Name, string Caption, string Format, UnitModes UnitMode, string UnitLabel)
		{
			int column = _readouts++ % 2;
			return BeamFormLayout.AddReadout(this, Name, Caption, column, column == 0 ? NextRow() : _top - 21, Format, UnitMode, UnitLabel);
		}

		protected void AddFocusAndGate()
		{
			valFocusLength = AddSlider("valFocusLength", "$1588 Focus Length", 0, 200, "0.0", UnitModes.Length, "mm", false);
			valGateStart = AddSlider("valGateStart", "$1589 Gate Start", 0, 200, "0.0", UnitModes.Length, "mm", false);
			valGateLength = AddSlider("valGateLength", "$1590 Gate Length", 0, 200, "0.0", UnitModes.Length, "mm", false);
			valFocusLength.OverrideMax = valGateStart.OverrideMax = valGateLength.OverrideMax = true;
		}

		/// <summary>The first row of readouts.</summary>
		protected void AddDBDropAndAperture()
		{
			valDBDrop = AddReadout("valDBDrop", "$1264 DBDrop", "0", UnitModes.Decibel, "dB");
			BeamFormLayout.DBDropMenu(valDBDrop, UpdateDrawing);
			valUsedAperture = AddReadout("valUsedAperture", "$1080 Used Aperture", "0.0", UnitModes.Length, "mm");
		}

		/// <summary>Docks the element usage and beam style at the bottom and the toolbar on top.</summary>
		protected void EndLayout()
		{
			Preview = new ZennoRia.Controls.ElementUsageRenderer();
			Preview.Name = "Preview";
			Preview.Dock = DockStyle.Bottom;
			Preview.RenderMode = ZennoRia.Controls.ElementUsageRenderer.ElementUsageRenderModes.Usage;
			Preview.Size = new System.Drawing.Size(400, 80);

			beamStyle = new BeamStyle();
			beamStyle.Name = "beamStyle";
			beamStyle.ColorFrom = BeamFormLayout.FormColor;
			beamStyle.ColorTo = System.Drawing.Color.FromArgb(197, 197, 197);
			beamStyle.Dock = DockStyle.Bottom;
			beamStyle.Plastic = false;
			beamStyle.ShowSeperator = false;
			beamStyle.Size = new System.Drawing.Size(400, 27);
			beamStyle.Changed += new EventHandler(beamStyle_Changed);

			Controls.Add(Preview);
			Controls.Add(beamStyle);
			Controls.Add(beamToolbar);
			FormClosing += new FormClosingEventHandler(BeamsetForm_FormClosing);
			Load += new EventHandler(BeamsetForm_Load);
			ResumeLayout(false);
		}

		private void BeamsetForm_Load(object sender, EventArgs e)
		{
			StaticLocalization.LocalizeControls(this);
			UpdateParameterBound();
			beamToolbar_Changed(null, null);
		}

		#region IBeamForm

		public virtual void UpdateParameterBound()
		{
			Beamset.FitToTransducer();
			int elements = Beamset.Probe.Transducer.TotalElements;
			valTransducerStartElement.Max = elements;
			valApertureElements.Max = Math.Min(elements, Program.DrawingInfo.InstrumentLawChannels);
			UpdateReadoutFields();
		}

		public void UpdateBeamsetVisibility()
		{
			beamToolbar.CopyBeamsetToParameters(Beamset);
		}

		public void ReloadParametersFromObjects()
		{
			CopyBeamsetToSliders();
			UpdateDrawing(null, null);
		}

		public void SetMaxLawElements(int MaxLawElements)
		{
			valApertureElements.Max = MaxLawElements;
		}

		#endregion

		public virtual void UpdateReadoutFields()
		{
			valUsedAperture.Value = Beamset.UsedAperture;
			Preview.TxElements = Beamset.TxElementUsage;
			Preview.RxElements = Beamset.RxElementUsage;
		}

		protected virtual void UpdateDrawing(object sender, EventArgs e)
		{
			try
			{
				CopySlidersToBeamset(Beamset);
				if (ColorChanged != null) ColorChanged(this, e);
				if (Update != null) Update(this, e);
				UpdateReadoutFields();
			}
			catch { }
		}

		private void beamToolbar_Changed(object sender, EventArgs e)
		{
			valFocusLength.Enabled = beamToolbar.FocusType != FocusTypes.None;
			UpdateDrawing(sender, e);
		}

		private void beamStyle_Changed(object sender, EventArgs e)
		{
			beamStyle.CopyParametersToBeamset(Beamset);
			if (ColorChanged != null) ColorChanged(this, null);
			UpdateDrawing(sender, e);
		}

		/// <summary>A new beamset of the form's kind on the beamset's piece and probe, to try values on.</summary>
		protected abstract T NewTestBeamset();

		/// <summary>Tries the new values on a copy; a change that does not fit the transducer is refused.</summary>
		private void ValidateParameters(object sender, SpinSlider.ValidationEventArgs args)
		{
			T test = NewTestBeamset();
			CopySlidersToBeamset(test);
			args.Cancel = !(test.IsValid() && test.ValidateElements(false));
		}

		private void BeamsetForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!Disposing) Program.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", Beamset.Label));
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				Program.MainForm.Focus();
			}
		}

		public virtual void CopyBeamsetToSliders()
		{
			valTransducerStartElement.Value = Beamset.StartElement;
			valApertureElements.Value = Beamset.ApertureElements;
			valFocusLength.Value = Beamset.FocusLength;
			valGateStart.Value = Beamset.GateStart;
			valGateLength.Value = Beamset.GateLength;
			valDBDrop.Value = Beamset.DBDrop;
			beamToolbar.CopyBeamsetToParameters(Beamset);
			beamStyle.CopyBeamsetToParameters(Beamset);
		}

		/// <summary>Copies focus, gate, DB drop and the toolbar; each form copies the aperture and its own sliders.</summary>
		protected virtual void CopySlidersToBeamset(T Target)
		{
			Target.FocusLength = valFocusLength.Value;
			Target.GateStart = valGateStart.Value;
			Target.GateLength = valGateLength.Value;
			Target.DBDrop = (int)valDBDrop.Value;
			beamToolbar.CopyParametersToBeamset(Target);
		}
	}
}
