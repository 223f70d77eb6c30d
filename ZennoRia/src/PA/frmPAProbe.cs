/*
 * Edits a PAProbe's transducer and wedge in place, through sliders, text boxes and colour pickers
 * built in code and stacked by LayoutControls. CopyObjectsToSliders loads the probe with _loading
 * set, so Transducer_Changed, Wedge_Changed and PartNumber_Changed return at once instead of
 * writing the loaded values back. Transducer, wedge and wedge-mode changes raise
 * ParameterBoundsChanged and then Update; part numbers raise only Update; colours raise
 * ColorChanged and then Update. SingleElement swaps the array rows for one element-size row and
 * re-stacks the form. A close by the user takes an undo snapshot and hides the form instead of
 * closing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Services;
using ZennoRia.Controls.DropDown.WedgeMode;
using ZennoRia.Properties;

namespace ZennoRia.PA
{
	/// <summary>
	/// Configuration form of a probe's hardware: the transducer (frequency, elements, pitch, width,
	/// passive width, reversal, part number, colours) and the wedge (coupling mode, angle,
	/// velocity, the X, Xt, Z and height of its side shape, width, transducer inset, damping
	/// groove, part number, colours). With SingleElement set it edits a conventional probe's one
	/// crystal by its size instead of the array. Edits go straight into Probe.
	/// </summary>
	public class frmPAProbe : Form
	{
		/// <summary>
		/// The change handlers write into this probe directly, so it has to be set before any
		/// control changes. Load fills the controls from it only when it is not null.
		/// </summary>
		public PAProbe Probe;

		/// <summary>Any value changed: the drawing must be rendered again.</summary>
		public event EventHandler Update;
		/// <summary>The array or the wedge mode changed: beamsets must be fitted to the transducer again.</summary>
		public event EventHandler ParameterBoundsChanged;
		/// <summary>A value the probe box shows changed (the wedge mode).</summary>
		public event BasicEventHandler ProbeValueChanged;
		/// <summary>A transducer or wedge colour changed.</summary>
		public event EventHandler ColorChanged;

		/// <summary>
		/// Read by LayoutControls to pick the rows and by Transducer_Changed to choose between the
		/// element size and the array values.
		/// </summary>
		private bool _singleElement;
		/// <summary>
		/// Guards the change handlers while code, rather than the user, sets control values.
		/// </summary>
		private bool _loading;

		private Label lblTransducer;
		private SpinSlider valFrequency;
		private SpinSlider valTotalElements;
		private SpinSlider valElementPitch;
		private SpinSlider valElementWidth;
		private SpinSlider valPassiveWidth;
		private SpinSlider valElementSize;
		private CheckBox chkReversed;
		private TextBox txtTransducerPartNumber;
		private ColorProps colorTransducer;
		private Label lblWedge;
		private ToolButton cmdWedgeMode;
		private WedgeModeDropDown dropWedgeMode;
		private SpinSlider valWedgeAngle;
		private SpinSlider valWedgeVelocity;
		private SpinSlider valWedgeHeight;
		private SpinSlider valWedgeX;
		private SpinSlider valWedgeXt;
		private SpinSlider valWedgeZ;
		private SpinSlider valWedgeWidth;
		private SpinSlider valTransducerInset;
		private SpinSlider valDampingGroove;
		private Button cmdFitHeight;
		private TextBox txtWedgePartNumber;
		private ColorProps colorWedge;

		public frmPAProbe()
		{
			InitializeComponent();
		}

		/// <summary>A conventional probe: one crystal of ElementSize instead of an array.</summary>
		public bool SingleElement
		{
			get { return _singleElement; }
			set
			{
				_singleElement = value;
				// The array-only rows and the element-size row are toggled opposite ways. The form
				// is then re-stacked, so hidden rows leave no gaps.
				valTotalElements.Visible = valElementPitch.Visible = valElementWidth.Visible = valPassiveWidth.Visible = chkReversed.Visible = !value;
				valElementSize.Visible = value;
				LayoutControls();
			}
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			BeamFormLayout.SetupForm(this, "$1119 Probe configuration", 400);

			lblTransducer = NewHeader("lblTransducer", "$2200 Transducer");
			valFrequency = NewSlider("valFrequency", "$2201 Frequency", 0.5f, 20, "0.00", UnitModes.Scalar, "MHz");
			valTotalElements = NewSlider("valTotalElements", "$2202 Elements", 1, 256, "0", UnitModes.Scalar, "");
			valElementPitch = NewSlider("valElementPitch", "$2203 Element Pitch", 0.05f, 5, "0.000", UnitModes.Length, "mm");
			valElementWidth = NewSlider("valElementWidth", "$2204 Element Width", 0.05f, 5, "0.000", UnitModes.Length, "mm");
			valPassiveWidth = NewSlider("valPassiveWidth", "$2205 Passive Width", 1, 50, "0.0", UnitModes.Length, "mm");
			valElementSize = NewSlider("valElementSize", "$2206 Element Size", 1, 40, "0.0", UnitModes.Length, "mm");
			valElementSize.Visible = false;
			valTotalElements.Increment = 1;
			valElementPitch.Increment = valElementWidth.Increment = 0.01f;
			valFrequency.Increment = 0.25f;

			chkReversed = new CheckBox();
			chkReversed.Name = "chkReversed";
			chkReversed.Text = "$2207 Elements numbered from the back";
			chkReversed.Size = new Size(276, 18);
			chkReversed.CheckedChanged += new EventHandler(Transducer_Changed);
			Controls.Add(chkReversed);
			txtTransducerPartNumber = NewPartNumber("txtTransducerPartNumber");
			colorTransducer = NewColors("colorTransducer");

			lblWedge = NewHeader("lblWedge", "$2208 Wedge");
			dropWedgeMode = new WedgeModeDropDown();
			dropWedgeMode.ProbeWedgeModeSelected += new WedgeModeDropDown.ProbeWedgeModeSelectedHandler(dropWedgeMode_ProbeWedgeModeSelected);
			cmdWedgeMode = new ToolButton();
			cmdWedgeMode.Name = "cmdWedgeMode";
			cmdWedgeMode.ButtonStyle = ToolButton.ToolButtonStyle.Dropdown;
			cmdWedgeMode.BackgroundStyle = ToolButton.ToolButtonBackground.Normal;
			cmdWedgeMode.TextAlignment = ToolButton.TextAlignments.Left;
			cmdWedgeMode.DropDownControl = dropWedgeMode;
			cmdWedgeMode.Size = new Size(200, 22);
			Controls.Add(cmdWedgeMode);

			valWedgeAngle = NewSlider("valWedgeAngle", "$2209 Wedge Angle", 0, 70, "0.0", UnitModes.Angle, "°");
			valWedgeVelocity = NewSlider("valWedgeVelocity", "$2210 Velocity", 1, 7, "0.000", UnitModes.Scalar, "mm/µs");
			valWedgeHeight = NewSlider("valWedgeHeight", "$2211 Height", 1, 150, "0.0", UnitModes.Length, "mm");
			valWedgeX = NewSlider("valWedgeX", "$2212 X (back to transducer)", 0, 200, "0.0", UnitModes.Length, "mm");
			valWedgeXt = NewSlider("valWedgeXt", "$2213 Xt (transducer to front)", 0, 100, "0.0", UnitModes.Length, "mm");
			valWedgeZ = NewSlider("valWedgeZ", "$2214 Z (transducer height)", 0, 100, "0.0", UnitModes.Length, "mm");
			valWedgeWidth = NewSlider("valWedgeWidth", "$2215 Width", 1, 150, "0.0", UnitModes.Length, "mm");
			valTransducerInset = NewSlider("valTransducerInset", "$2216 Transducer Inset", 0, 30, "0.0", UnitModes.Length, "mm");
			valDampingGroove = NewSlider("valDampingGroove", "$2217 Damping Groove", 0, 50, "0.0", UnitModes.Length, "mm");
			valWedgeVelocity.Increment = 0.01f;
			foreach (SpinSlider slider in new SpinSlider[] { valWedgeHeight, valWedgeX, valWedgeXt, valWedgeZ, valWedgeWidth, valTransducerInset, valDampingGroove })
				slider.OverrideMax = true;

			cmdFitHeight = new Button();
			cmdFitHeight.Name = "cmdFitHeight";
			cmdFitHeight.Text = "$2218 Fit Height";
			cmdFitHeight.Size = new Size(90, 22);
			cmdFitHeight.Click += new EventHandler(cmdFitHeight_Click);
			Controls.Add(cmdFitHeight);
			txtWedgePartNumber = NewPartNumber("txtWedgePartNumber");
			colorWedge = NewColors("colorWedge");

			foreach (SpinSlider slider in new SpinSlider[] { valFrequency, valTotalElements, valElementPitch, valElementWidth, valPassiveWidth, valElementSize })
				slider.Changed += new EventHandler(Transducer_Changed);
			foreach (SpinSlider slider in new SpinSlider[] { valWedgeAngle, valWedgeVelocity, valWedgeHeight, valWedgeX, valWedgeXt, valWedgeZ, valWedgeWidth, valTransducerInset, valDampingGroove })
				slider.Changed += new EventHandler(Wedge_Changed);

			FormClosing += new FormClosingEventHandler(frmPAProbe_FormClosing);
			Load += new EventHandler(frmPAProbe_Load);
			LayoutControls();
			ResumeLayout(false);
		}

		private Label NewHeader(string Name, string Caption)
		{
			Label header = new Label();
			header.Name = Name;
			header.Text = Caption;
			header.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			header.Size = new Size(376, 16);
			Controls.Add(header);
			return header;
		}

		private SpinSlider NewSlider(string Name, string Caption, float Min, float Max, string Format, UnitModes UnitMode, string UnitLabel)
		{
			// Each slider starts at 0. Whole-number formats step by 1 and the rest by 0.5, unless
			// the caller sets Increment afterwards, as it does for frequency, pitch, width and
			// velocity.
			SpinSlider slider = BeamFormLayout.AddSlider(this, Name, Caption, 0, Min, Max, Format, UnitMode, UnitLabel);
			slider.CaptionWidth = 150;
			slider.Increment = Format == "0" ? 1 : 0.5f;
			return slider;
		}

		private TextBox NewPartNumber(string Name)
		{
			TextBox text = new TextBox();
			text.Name = Name;
			text.Size = new Size(200, 20);
			text.TextChanged += new EventHandler(PartNumber_Changed);
			Controls.Add(text);
			return text;
		}

		private ColorProps NewColors(string Name)
		{
			ColorProps colors = new ColorProps();
			colors.Name = Name;
			colors.ShowLineToColor = false;
			colors.ShowTextColor = false;
			colors.ShowBufferLevel = false;
			colors.Size = new Size(60, 18);
			colors.Changed += new EventHandler(Colors_Changed);
			Controls.Add(colors);
			return colors;
		}

		/// <summary>Stacks the shown controls from the top; the part number and colours share a row.</summary>
		private void LayoutControls()
		{
			int top = 6;
			foreach (Control control in new Control[] { lblTransducer, valFrequency, valTotalElements, valElementPitch, valElementWidth, valPassiveWidth, valElementSize, chkReversed, txtTransducerPartNumber,
				lblWedge, cmdWedgeMode, valWedgeAngle, valWedgeVelocity, valWedgeHeight, valWedgeX, valWedgeXt, valWedgeZ, valWedgeWidth, valTransducerInset, valDampingGroove, cmdFitHeight, txtWedgePartNumber })
			{
				bool arrayOnly = control == valTotalElements || control == valElementPitch || control == valElementWidth || control == valPassiveWidth || control == chkReversed;
				// valElementSize shows only for a single element, and the five array-only controls
				// only for an array. Every other control in the list always shows.
				bool shown = control == valElementSize ? _singleElement : !(arrayOnly && _singleElement);
				if (!shown) continue;
				// Headers sit at x 6 and all other controls at x 12.
				control.Location = new Point(control is Label ? 6 : 12, top);
				// The colour pickers are left out of the stack and placed beside their part number
				// box, one pixel lower.
				if (control == txtTransducerPartNumber) colorTransducer.Location = new Point(220, top + 1);
				if (control == txtWedgePartNumber) colorWedge.Location = new Point(220, top + 1);
				// Each shown control moves the next one down by its height plus a 6-pixel gap. For
				// example, the 16-pixel header at top 6 puts the next control at 28.
				top += control.Height + 6;
			}
			// The client height ends 4 pixels below the last shown row, so the form shrinks when
			// array rows are hidden.
			ClientSize = new Size(400, top + 4);
		}

		private void frmPAProbe_Load(object sender, EventArgs e)
		{
			StaticLocalization.LocalizeControls(this);
			CopyObjectsToSliders();
		}

		/// <summary>Shows the probe's transducer and wedge in the controls.</summary>
		public void CopyObjectsToSliders()
		{
			if (Probe == null) return;
			_loading = true;
			PATransducer transducer = Probe.Transducer;
			PAWedge wedge = Probe.Wedge;
			valFrequency.Value = transducer.Frequency;
			valTotalElements.Value = transducer.TotalElements;
			valElementPitch.Value = transducer.ElementPitch;
			valElementWidth.Value = transducer.ElementWidth;
			valPassiveWidth.Value = transducer.ElementPassiveWidth;
			// The element size row shows the transducer's element width. Transducer_Changed writes
			// it back through UTProbe.ElementSize.
			valElementSize.Value = transducer.ElementWidth;
			chkReversed.Checked = transducer.TransducerReversed;
			txtTransducerPartNumber.Text = transducer.PartNumber;
			colorTransducer.LineColor = transducer.LineColor;
			colorTransducer.FillColor = transducer.FillColor;

			valWedgeAngle.Value = wedge.Angle;
			valWedgeVelocity.Value = wedge.Velocity;
			valWedgeHeight.Value = wedge.Height;
			valWedgeX.Value = wedge.X;
			valWedgeXt.Value = wedge.Xt;
			valWedgeZ.Value = wedge.Z;
			valWedgeWidth.Value = wedge.Width;
			valTransducerInset.Value = wedge.TransducerInset;
			valDampingGroove.Value = wedge.DampingGrooveDepth;
			txtWedgePartNumber.Text = wedge.PartNumber;
			colorWedge.LineColor = wedge.LineColor;
			colorWedge.FillColor = wedge.FillColor;
			// The mode display and enabled states are set while _loading is still true.
			UpdateWedgeMode();
			_loading = false;
		}

		/// <summary>Shows the coupling; the wedge's shape is edited only in wedge mode.</summary>
		private void UpdateWedgeMode()
		{
			switch (Probe.WedgeMode)
			{
				case ProbeWedgeModes.Contact:
					cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1463 Contact");
					cmdWedgeMode.Image = Resources.WedgeModeContact;
					break;
				case ProbeWedgeModes.Immersion:
					cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1465 Immersion");
					cmdWedgeMode.Image = Resources.WedgeModeImmersion;
					break;
				default:
					cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1461 Block Wedge");
					cmdWedgeMode.Image = Resources.WedgeModeBlock;
					break;
			}
			// Without a wedge, the wedge's angle, shape, fit-height, part number and colour
			// controls are disabled.
			bool hasWedge = Probe.HasWedge;
			foreach (Control control in new Control[] { valWedgeAngle, valWedgeHeight, valWedgeX, valWedgeXt, valWedgeZ, valWedgeWidth, valTransducerInset, valDampingGroove, cmdFitHeight, txtWedgePartNumber, colorWedge })
				control.Enabled = hasWedge;
			// Immersion takes the velocity of the water the beam crosses.
			valWedgeVelocity.Enabled = Probe.WedgeMode != ProbeWedgeModes.Contact;
		}

		private void RaiseUpdate()
		{
			if (Update != null) Update(this, EventArgs.Empty);
		}

		private void RaiseBoundsChanged()
		{
			if (ParameterBoundsChanged != null) ParameterBoundsChanged(this, EventArgs.Empty);
		}

		private void Transducer_Changed(object sender, EventArgs e)
		{
			if (_loading) return;
			PATransducer transducer = Probe.Transducer;
			transducer.Frequency = valFrequency.Value;
			// In single-element mode Probe is cast to UTProbe, so SingleElement may only be set
			// for a probe of that type.
			if (_singleElement) ((ZennoRia.UTObjects.Traditional.UTProbe)Probe).ElementSize = valElementSize.Value;
			else
			{
				transducer.TotalElements = valTotalElements.ValueInt;
				// Pitch first: the width is limited to the pitch.
				transducer.ElementPitch = valElementPitch.Value;
				transducer.ElementWidth = valElementWidth.Value;
				transducer.ElementPassiveWidth = valPassiveWidth.Value;
				transducer.TransducerReversed = chkReversed.Checked;
				// The transducer may store a different width than the one it was given, for
				// example when the width is above the pitch. The slider is set back to the stored
				// width with _loading set, so this handler returns at once if the slider raises
				// Changed.
				_loading = true;
				valElementWidth.Value = transducer.ElementWidth;
				_loading = false;
			}
			// Bounds are raised before Update, so beamsets are refitted before the drawing is
			// rendered.
			RaiseBoundsChanged();
			RaiseUpdate();
		}

		private void Wedge_Changed(object sender, EventArgs e)
		{
			if (_loading) return;
			PAWedge wedge = Probe.Wedge;
			wedge.Angle = valWedgeAngle.Value;
			wedge.Velocity = valWedgeVelocity.Value;
			wedge.Height = valWedgeHeight.Value;
			wedge.X = valWedgeX.Value;
			wedge.Xt = valWedgeXt.Value;
			wedge.Z = valWedgeZ.Value;
			wedge.Width = valWedgeWidth.Value;
			wedge.TransducerInset = valTransducerInset.Value;
			wedge.DampingGrooveDepth = valDampingGroove.Value;
			RaiseBoundsChanged();
			RaiseUpdate();
		}

		private void PartNumber_Changed(object sender, EventArgs e)
		{
			if (_loading) return;
			Probe.Transducer.PartNumber = txtTransducerPartNumber.Text;
			Probe.Wedge.PartNumber = txtWedgePartNumber.Text;
			RaiseUpdate();
		}

		private void Colors_Changed(object sender, EventArgs e)
		{
			// All four colours are copied whichever picker changed. There is no _loading check
			// here.
			Probe.Transducer.LineColor = colorTransducer.LineColor;
			Probe.Transducer.FillColor = colorTransducer.FillColor;
			Probe.Wedge.LineColor = colorWedge.LineColor;
			Probe.Wedge.FillColor = colorWedge.FillColor;
			if (ColorChanged != null) ColorChanged(this, EventArgs.Empty);
			RaiseUpdate();
		}

		/// <summary>Makes the wedge as high as its sloped face reaches over its length.</summary>
		private void cmdFitHeight_Click(object sender, EventArgs e)
		{
			// The wedge recomputes its own height; the slider then shows it with _loading set.
			// Only Update is raised, not ParameterBoundsChanged.
			Probe.Wedge.ProjectHeight();
			_loading = true;
			valWedgeHeight.Value = Probe.Wedge.Height;
			_loading = false;
			RaiseUpdate();
		}

		private void dropWedgeMode_ProbeWedgeModeSelected(object Sender, ProbeWedgeModes Mode)
		{
			// The dropdown is closed and the mode stored and shown before any event is raised, so
			// listeners see the new mode.
			cmdWedgeMode.CloseDropDown();
			Probe.WedgeMode = Mode;
			UpdateWedgeMode();
			if (ProbeValueChanged != null) ProbeValueChanged();
			RaiseBoundsChanged();
			RaiseUpdate();
		}

		private void frmPAProbe_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The snapshot is labelled with the probe's name and is skipped while the form is
			// being disposed.
			if (!Disposing) Program.UndoSnapshot(string.Format("Edits to Probe \"{0}\" Configuration", Probe.Name));
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				Program.MainForm.Focus();
			}
		}
	}
}
