/*
 * Keeps the program options in private fields that LoadSettings fills from the app settings store
 * when the form is built, using a default for each value. OnShown copies those fields into the
 * controls each time the dialog appears. The OK handler copies the controls back into the fields
 * and then saves them, so the fields only change on OK. A picked colour lives only as its button's
 * BackColor until then. One counter indexes both the beam leg colour array and its button array,
 * since both take their length from the default colour table.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI;
using ZennoRia.Misc_Forms;

namespace ZennoRia
{
    /// <summary>
    /// The program options (Program.Options): start-up behaviour, units, mouse wheel zoom and the
    /// drawing colours. The values are read from the settings when the form is made and saved
    /// there when the dialog closes with OK; Cancel leaves them as they were.
    /// </summary>
    public class frmOptions : Form
    {
        private bool _autoOpenLast;
        private bool _autoOpenNewBeamsetParameterForms;
        private ValueScaleUnit _units;
        private MouseZoomModes _mouseZoomMode;
        private Color _dimensionLineColor;
        private Color _dimensionTextColor;
        private Color _focalPointColor;
        private Color _gateColor;
        private Color _labelTextColor;
        private Color _nearFieldColor;
        /// <summary>
        /// Always holds exactly DefaultBeamSegmentColors.Length entries once LoadSettings has run,
        /// which BeamSegmentColor's modulo relies on.
        /// </summary>
        private Color[] _beamSegmentColors;

        /// <summary>
        /// Its length sets how many leg colours exist, the settings keys BeamSegmentColor0 upwards
        /// and the number of leg buttons.
        /// </summary>
        private static readonly Color[] DefaultBeamSegmentColors = { Color.Red, Color.Blue, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal };

        private CheckBox chkAutoOpenLast;
        private CheckBox chkAutoOpenBeamsetForms;
        private ComboBox cboUnits;
        private ComboBox cboMouseZoom;
        private Button cmdDimensionLine;
        private Button cmdDimensionText;
        private Button cmdFocalPoint;
        private Button cmdGate;
        private Button cmdLabelText;
        private Button cmdNearField;
        /// <summary>
        /// Same length as _beamSegmentColors, so the loops in OnShown and cmdOK_Click index both
        /// with one counter.
        /// </summary>
        private Button[] cmdBeamSegments;

        public frmOptions()
        {
            InitializeComponent();
            LoadSettings();
        }

        #region Values

        /// <summary>
        /// Opens the last workspace at start-up.
        /// </summary>
        public bool AutoOpenLast
        {
            get { return _autoOpenLast; }
        }

        /// <summary>
        /// Opens the parameter form of each new beamset.
        /// </summary>
        public bool AutoOpenNewBeamsetParameterForms
        {
            get { return _autoOpenNewBeamsetParameterForms; }
        }

        public MouseZoomModes MouseZoomMode
        {
            get { return _mouseZoomMode; }
        }

        public Color DimensionLineColor
        {
            get { return _dimensionLineColor; }
        }

        public Color DimensionTextColor
        {
            get { return _dimensionTextColor; }
        }

        public Color FocalPointColor
        {
            get { return _focalPointColor; }
        }

        public Color GateColor
        {
            get { return _gateColor; }
        }

        public Color LabelTextColor
        {
            get { return _labelTextColor; }
        }

        public Color NearFieldColor
        {
            get { return _nearFieldColor; }
        }

        /// <summary>
        /// The colour of a beam's leg Segment; the colours repeat after the last.
        /// </summary>
        public Color BeamSegmentColor(int Segment)
        {
            // With six colours, Segment 7 gives 7 % 6 = 1, so the second colour (Blue by default)
            // is used again.
            return _beamSegmentColors[Segment % _beamSegmentColors.Length];
        }

        /// <summary>
        /// The beam leg colours, first leg first.
        /// </summary>
        public Color[] GetColorArray()
        {
            // A copy, so callers can't change the stored colours through the returned array.
            return (Color[])_beamSegmentColors.Clone();
        }

        /// <summary>
        /// The units lengths are shown and entered in.
        /// </summary>
        public ValueScaleUnit PreferedUnits()
        {
            return _units;
        }

        /// <summary>
        /// The units of the drawing's rulers and dimensions, the preferred units.
        /// </summary>
        public ScaleUnits DrawingScaleUnits()
        {
            // Any unit other than IN counts as metric.
            return _units == ValueScaleUnit.IN ? ScaleUnits.Imperial : ScaleUnits.Metric;
        }

        #endregion

        #region Settings

        private void LoadSettings()
        {
            _autoOpenLast = sytarexRegistry.AppSetting.LoadBool("AutoOpenLast", true);
            _autoOpenNewBeamsetParameterForms = sytarexRegistry.AppSetting.LoadBool("AutoOpenNewBeamsetParameterForms", true);
            // Units are stored as the enum name; any stored text other than "IN" reads as
            // millimetres.
            _units = sytarexRegistry.AppSetting.Load("Units", "MM") == "IN" ? ValueScaleUnit.IN : ValueScaleUnit.MM;
            // The enum is stored as its integer, and the same integer is used as the mouse zoom
            // combo's index in OnShown and cmdOK_Click.
            _mouseZoomMode = (MouseZoomModes)LoadInt("MouseZoomMode", (int)MouseZoomModes.CenterMouse);
            _dimensionLineColor = LoadColor("DimensionLineColor", Color.DimGray);
            _dimensionTextColor = LoadColor("DimensionTextColor", Color.Black);
            _focalPointColor = LoadColor("FocalPointColor", Color.Red);
            _gateColor = LoadColor("GateColor", Color.DarkOrange);
            _labelTextColor = LoadColor("LabelTextColor", Color.Navy);
            _nearFieldColor = LoadColor("NearFieldColor", Color.Magenta);
            _beamSegmentColors = new Color[DefaultBeamSegmentColors.Length];
            for (int i = 0; i < _beamSegmentColors.Length; i++)
                _beamSegmentColors[i] = LoadColor("BeamSegmentColor" + i, DefaultBeamSegmentColors[i]);
        }

        private void SaveSettings()
        {
            sytarexRegistry.AppSetting.SaveBool("AutoOpenLast", _autoOpenLast);
            sytarexRegistry.AppSetting.SaveBool("AutoOpenNewBeamsetParameterForms", _autoOpenNewBeamsetParameterForms);
            sytarexRegistry.AppSetting.Save("Units", _units.ToString());
            // Written with the invariant culture so LoadInt, which parses the same way, reads back
            // the same number on any locale.
            sytarexRegistry.AppSetting.Save("MouseZoomMode", ((int)_mouseZoomMode).ToString(CultureInfo.InvariantCulture));
            SaveColor("DimensionLineColor", _dimensionLineColor);
            SaveColor("DimensionTextColor", _dimensionTextColor);
            SaveColor("FocalPointColor", _focalPointColor);
            SaveColor("GateColor", _gateColor);
            SaveColor("LabelTextColor", _labelTextColor);
            SaveColor("NearFieldColor", _nearFieldColor);
            for (int i = 0; i < _beamSegmentColors.Length; i++)
                SaveColor("BeamSegmentColor" + i, _beamSegmentColors[i]);
        }

        private static int LoadInt(string Name, int Default)
        {
            int value;
            // Stored text that isn't an integer under the invariant culture yields Default, so a
            // bad entry falls back like an unset one.
            return int.TryParse(sytarexRegistry.AppSetting.Load(Name, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : Default;
        }

        /// <summary>
        /// Colours are kept as their ARGB number.
        /// </summary>
        private static Color LoadColor(string Name, Color Default)
        {
            // An opaque colour has alpha FF, so its stored number is negative, e.g. Color.Red is
            // 0xFFFF0000, which is -65536. A loaded colour is unnamed, so it isn't == Color.Red
            // even when its ARGB matches.
            return Color.FromArgb(LoadInt(Name, Default.ToArgb()));
        }

        private static void SaveColor(string Name, Color Value)
        {
            sytarexRegistry.AppSetting.Save(Name, Value.ToArgb().ToString(CultureInfo.InvariantCulture));
        }

        #endregion

        #region Dialog

        /// <summary>
        /// Shows the current values each time the dialog opens.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Filled from the fields, not the settings, so reopening after Cancel shows the last
            // accepted values.
            chkAutoOpenLast.Checked = _autoOpenLast;
            chkAutoOpenBeamsetForms.Checked = _autoOpenNewBeamsetParameterForms;
            // Index 0 is millimetres and 1 is inches, the order of the items added in
            // InitializeComponent.
            cboUnits.SelectedIndex = _units == ValueScaleUnit.IN ? 1 : 0;
            cboMouseZoom.SelectedIndex = (int)_mouseZoomMode;
            cmdDimensionLine.BackColor = _dimensionLineColor;
            cmdDimensionText.BackColor = _dimensionTextColor;
            cmdFocalPoint.BackColor = _focalPointColor;
            cmdGate.BackColor = _gateColor;
            cmdLabelText.BackColor = _labelTextColor;
            cmdNearField.BackColor = _nearFieldColor;
            for (int i = 0; i < cmdBeamSegments.Length; i++)
                cmdBeamSegments[i].BackColor = _beamSegmentColors[i];
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The controls are read back into the fields only here, then SaveSettings persists
            // them once every field is updated.
            _autoOpenLast = chkAutoOpenLast.Checked;
            _autoOpenNewBeamsetParameterForms = chkAutoOpenBeamsetForms.Checked;
            // Any index but 1 maps to millimetres, matching the load rule that only IN means
            // inches.
            _units = cboUnits.SelectedIndex == 1 ? ValueScaleUnit.IN : ValueScaleUnit.MM;
            _mouseZoomMode = (MouseZoomModes)cboMouseZoom.SelectedIndex;
            _dimensionLineColor = cmdDimensionLine.BackColor;
            _dimensionTextColor = cmdDimensionText.BackColor;
            _focalPointColor = cmdFocalPoint.BackColor;
            _gateColor = cmdGate.BackColor;
            _labelTextColor = cmdLabelText.BackColor;
            _nearFieldColor = cmdNearField.BackColor;
            for (int i = 0; i < cmdBeamSegments.Length; i++)
                _beamSegmentColors[i] = cmdBeamSegments[i].BackColor;
            SaveSettings();
        }

        /// <summary>
        /// A colour button picks its colour, shown as its face.
        /// </summary>
        private void ColorButton_Click(object sender, EventArgs e)
        {
            // The cast holds because AddColorButton attaches this handler only to the buttons it
            // creates.
            Button button = (Button)sender;
            using (ColorDialog dialog = new ColorDialog())
            {
                // Starts at the swatch's current colour; cancelling the colour dialog leaves the
                // face unchanged, and even a new face reaches the fields only on OK.
                dialog.Color = button.BackColor;
                dialog.FullOpen = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    button.BackColor = dialog.Color;
            }
        }

        /// <summary>
        /// The groups stack down the form: 10 to 70, 76 to 148 and 154 to 354, leaving the OK and
        /// Cancel row at 364 inside the 400 height passed to SetupDialog.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            GroupBox grpStart = AddGroup("Start-up", 10, 60);
            chkAutoOpenLast = AddCheckBox(grpStart, "Open the last workspace on start-up", 18);
            chkAutoOpenBeamsetForms = AddCheckBox(grpStart, "Open the parameters of a new beamset", 38);

            GroupBox grpUnits = AddGroup("Units", 76, 72);
            cboUnits = AddCombo(grpUnits, "Lengths", 18, "Millimetres (mm)", "Inches (in)");
            cboMouseZoom = AddCombo(grpUnits, "Mouse wheel", 44, "Zoom about the mouse", "Zoom about the centre", "No zoom");

            GroupBox grpColors = AddGroup("Colours", 154, 200);
            cmdDimensionLine = AddColorButton(grpColors, "Dimension lines", 0, 0);
            cmdDimensionText = AddColorButton(grpColors, "Dimension text", 0, 1);
            cmdLabelText = AddColorButton(grpColors, "Labels", 0, 2);
            cmdFocalPoint = AddColorButton(grpColors, "Focal points", 0, 3);
            cmdGate = AddColorButton(grpColors, "Gates", 0, 4);
            cmdNearField = AddColorButton(grpColors, "Near field", 0, 5);
            cmdBeamSegments = new Button[DefaultBeamSegmentColors.Length];
            for (int i = 0; i < cmdBeamSegments.Length; i++)
                cmdBeamSegments[i] = AddColorButton(grpColors, "Beam leg " + (i + 1), 1, i);

            Button cmdOK = DialogLayout.AddButton(this, "OK", 254, 364, DialogResult.OK);
            cmdOK.Click += cmdOK_Click;
            Button cmdCancel = DialogLayout.AddButton(this, "Cancel", 335, 364, DialogResult.Cancel);
            DialogLayout.SetupDialog(this, "Options", 420, 400, cmdOK, cmdCancel);
            ResumeLayout(false);
        }

        private GroupBox AddGroup(string Caption, int Top, int Height)
        {
            GroupBox group = new GroupBox();
            group.Text = Caption;
            // Each group is 400 wide from x 10, which fits the 420 width given to SetupDialog.
            group.Location = new Point(10, Top);
            group.Size = new Size(400, Height);
            Controls.Add(group);
            return group;
        }

        private static CheckBox AddCheckBox(GroupBox Group, string Caption, int Top)
        {
            CheckBox check = new CheckBox();
            check.Text = Caption;
            check.Location = new Point(12, Top);
            check.Size = new Size(370, 18);
            Group.Controls.Add(check);
            return check;
        }

        /// <summary>
        /// The order of Items fixes the SelectedIndex values that OnShown and cmdOK_Click map to
        /// units and zoom modes.
        /// </summary>
        private static ComboBox AddCombo(GroupBox Group, string Caption, int Top, params string[] Items)
        {
            Label label = new Label();
            label.Text = Caption;
            // Shifted down 3 so the label text lines up with the 21-high combo beside it.
            label.Location = new Point(12, Top + 3);
            label.Size = new Size(100, 16);
            Group.Controls.Add(label);
            ComboBox combo = new ComboBox();
            // DropDownList allows only the listed items, so SelectedIndex is the only value read.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.AddRange(Items);
            combo.Location = new Point(120, Top);
            combo.Size = new Size(200, 21);
            Group.Controls.Add(combo);
            return combo;
        }

        /// <summary>
        /// A captioned colour swatch in column Column, row Row of the colours group.
        /// </summary>
        private Button AddColorButton(GroupBox Group, string Caption, int Column, int Row)
        {
            // Column 0 starts at x 12 and column 1 at 207; rows are 28 apart from 20, so row 5 is
            // at 160 and its 22-high button ends at 182 inside the 200-high colours group.
            int left = 12 + Column * 195;
            int top = 20 + Row * 28;
            Label label = new Label();
            label.Text = Caption;
            label.Location = new Point(left, top + 4);
            label.Size = new Size(110, 16);
            Group.Controls.Add(label);
            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            // The swatch sits 115 to the right of its label, so a column 0 button spans 127 to
            // 177, clear of column 1's labels at 207.
            button.Location = new Point(left + 115, top);
            button.Size = new Size(50, 22);
            // Every swatch shares ColorButton_Click, which finds its button through sender.
            button.Click += ColorButton_Click;
            Group.Controls.Add(button);
            return button;
        }

        #endregion
    }
}
