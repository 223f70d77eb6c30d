using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia
{
    /// <summary>
    /// The piece's dimensions and material, edited with sliders. Each edit is written to
    /// thePiece at once and raises ParameterChanged, then Update to redraw. Only the sliders of
    /// the piece type are shown (UpdatePieceModeState). Closing the form hides it and takes an
    /// undo snapshot of the edits.
    /// </summary>
    public class frmPieceEditor : Form
    {
        /// <summary>
        /// The piece edited.
        /// </summary>
        public Piece thePiece;

        /// <summary>
        /// Raised after an edit, for the drawing to be redone.
        /// </summary>
        public new event EventHandler Update;

        /// <summary>
        /// Raised after an edit, before Update, for what depends on the piece's dimensions.
        /// </summary>
        public event EventHandler ParameterChanged;

        private bool _loading;

        private SpinSlider valThickness;
        private SpinSlider valOD;
        private SpinSlider valID;
        private SpinSlider valIndexOffset;
        private SpinSlider valCapHeight;
        private SpinSlider valRootCapHeight;
        private Panel pnlMaterial;
        private TextBox txtMaterial;
        private SpinSlider valVelocityLong;
        private SpinSlider valVelocityShear;

        public frmPieceEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the piece's values on the sliders, and only the sliders of its type.
        /// </summary>
        public void CopyObjectToSliders()
        {
            if (thePiece == null)
                return;
            _loading = true;
            valThickness.Value = thePiece.Thickness;
            valOD.Value = thePiece.OD;
            valID.Max = thePiece.OD;
            valID.Value = thePiece.ID;
            valIndexOffset.Value = thePiece.IndexOffset;
            valCapHeight.Value = thePiece.CapHeight;
            valRootCapHeight.Value = thePiece.RootCapHeight;
            txtMaterial.Text = thePiece.MaterialName;
            valVelocityLong.Value = thePiece.VelocityLong;
            valVelocityShear.Value = thePiece.VelocityShear;
            _loading = false;
            UpdatePieceModeState(thePiece.PieceMode);
        }

        /// <summary>
        /// A plate has a thickness and an index offset, a pipe its diameters; both have a weld
        /// with its cap and root. A custom piece has only its material.
        /// </summary>
        public void UpdatePieceModeState(PieceTypeEnum Mode)
        {
            valThickness.Visible = Mode == PieceTypeEnum.Plate;
            valIndexOffset.Visible = Mode == PieceTypeEnum.Plate;
            valOD.Visible = Mode == PieceTypeEnum.IDOD;
            valID.Visible = Mode == PieceTypeEnum.IDOD;
            valCapHeight.Visible = Mode != PieceTypeEnum.Custom;
            valRootCapHeight.Visible = Mode != PieceTypeEnum.Custom;
        }

        private void CopySlidersToObject()
        {
            if (thePiece.PieceMode == PieceTypeEnum.IDOD)
            {
                thePiece.OD = valOD.Value;
                thePiece.ID = valID.Value;
            }
            else if (thePiece.PieceMode == PieceTypeEnum.Plate)
            {
                thePiece.Thickness = valThickness.Value;
            }
            thePiece.IndexOffset = valIndexOffset.Value;
            thePiece.CapHeight = valCapHeight.Value;
            thePiece.RootCapHeight = valRootCapHeight.Value;
            thePiece.MaterialName = txtMaterial.Text;
            thePiece.VelocityLong = valVelocityLong.Value;
            thePiece.VelocityShear = valVelocityShear.Value;
        }

        private void Parameter_Changed(object sender, EventArgs e)
        {
            if (_loading || thePiece == null)
                return;
            // The ID stays inside the OD.
            if (sender == valOD)
                valID.Max = valOD.Value;
            CopySlidersToObject();
            if (ParameterChanged != null)
                ParameterChanged(this, EventArgs.Empty);
            Program.ReflectiveGeometries = null;
            if (Update != null)
                Update(this, EventArgs.Empty);
        }

        private void frmPieceEditor_Load(object sender, EventArgs e)
        {
            Common.InitValueScale(this);
            StaticLocalization.LocalizeControls(this);
            CopyObjectToSliders();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                Program.UndoSnapshot("Edits to Piece Parameters");
            }
            base.OnFormClosing(e);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            valThickness = NewSlider("Thickness", UnitModes.Length, "mm", 1, 300);
            valOD = NewSlider("Outside diameter", UnitModes.Length, "mm", 10, 3000);
            valID = NewSlider("Inside diameter", UnitModes.Length, "mm", 0, 3000);
            valIndexOffset = NewSlider("Index offset", UnitModes.Length, "mm", -500, 500);
            valCapHeight = NewSlider("Cap height", UnitModes.Length, "mm", 0, 10);
            valRootCapHeight = NewSlider("Root height", UnitModes.Length, "mm", 0, 10);
            valVelocityLong = NewSlider("Longitudinal velocity", UnitModes.Unknown, "mm/µs", 0.5f, 15);
            valVelocityShear = NewSlider("Shear velocity", UnitModes.Unknown, "mm/µs", 0.5f, 15);
            valVelocityLong.Format = "0.000";
            valVelocityShear.Format = "0.000";

            pnlMaterial = new Panel();
            pnlMaterial.Dock = DockStyle.Top;
            pnlMaterial.Height = 26;
            Label lblMaterial = new Label();
            lblMaterial.Text = "Material";
            lblMaterial.Location = new Point(0, 5);
            lblMaterial.Size = new Size(130, 16);
            txtMaterial = new TextBox();
            txtMaterial.Location = new Point(130, 2);
            txtMaterial.Width = 180;
            txtMaterial.TextChanged += Parameter_Changed;
            pnlMaterial.Controls.Add(lblMaterial);
            pnlMaterial.Controls.Add(txtMaterial);

            // Docked to the top in reverse order, so they read down in the order listed.
            Control[] rows = { valThickness, valOD, valID, valIndexOffset, valCapHeight, valRootCapHeight, pnlMaterial, valVelocityLong, valVelocityShear };
            for (int i = rows.Length - 1; i >= 0; i--)
                Controls.Add(rows[i]);

            Text = StaticLocalization.GetLocalizedString("$1118 Piece configuration");
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Padding = new Padding(8);
            ClientSize = new Size(400, 205);
            Name = "frmPieceEditor";
            Load += frmPieceEditor_Load;
            ResumeLayout(false);
        }

        private SpinSlider NewSlider(string Caption, UnitModes UnitMode, string UnitLabel, float Min, float Max)
        {
            SpinSlider slider = new SpinSlider();
            slider.Text = Caption;
            slider.CaptionAlignment = CaptionAlignments.Left;
            slider.CaptionWidth = 130;
            slider.DisplayMode = SpinSlider.SpinSliderDisplayModes.SpinSlider;
            slider.Format = "0.00";
            slider.Increment = 1F;
            slider.Min = Min;
            slider.Max = Max;
            slider.UnitLabel = UnitLabel;
            slider.UnitMode = UnitMode;
            slider.UnitScale = UnitsScales.None;
            slider.Dock = DockStyle.Top;
            slider.Height = 20;
            slider.Changed += Parameter_Changed;
            return slider;
        }
    }
}
