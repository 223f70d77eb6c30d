/*
 * Keeps velocity mode, focus type and number of skips in fields, and every other option in the
 * Checked state of a button or menu item. CopyBeamsetToParameters loads both from a beamset
 * without raising Changed. A user click updates the state, redraws the captions and checks through
 * UpdateItems, and raises Changed. CopyParametersToBeamset writes all of it back. The reference
 * dimensions are read and written only when the beamset is a PABeamsetReference, and the Show
 * properties only hide or show items, leaving their state as it is.
 */
using System;
using System.Windows.Forms;
using SYTAREX.UI.Services;
using ZennoRia.Controls.DropDown.Focus;
using ZennoRia.Properties;

namespace ZennoRia.PA
{
    /// <summary>
    /// The tool strip at the top of a beamset form: visibility, shear or compression velocity in
    /// the piece, number of skips, focus, gate, and the drawing aids (beam spread, near field,
    /// catch, weld reference angle, reference dimensions) and whether the weld bevel reflects the
    /// beam. The Show flags say which aids a beamset kind offers. Changed is raised when the user
    /// changes any of them.
    /// </summary>
    public class BeamToolbar : SYTAREX.UI.Plastic.PlasticToolStrip
    {
        /// <summary>
        /// The skips menu offers 1 to this; a beamset with more still shows its number in the
        /// caption, but with no item checked.
        /// </summary>
        private const int MAX_SKIPS = 10;

        private ToolStripButton btnVisible;
        private ToolStripButton btnShear;
        private ToolStripButton btnLongitudinal;
        private ToolStripDropDownButton ddSkips;
        private ToolStripDropDownButton ddFocus;
        private ToolStripButton btnGate;
        private ToolStripButton btnBeamSpread;
        private ToolStripButton btnNearField;
        private ToolStripButton btnCatch;
        private ToolStripButton btnIgnoreWeld;
        private ToolStripButton btnWeldRefAngle;
        private ToolStripDropDownButton ddRefDims;
        private ToolStripMenuItem mnuSurfaceDistance;
        private ToolStripMenuItem mnuVPathDistance;
        private ToolStripMenuItem mnuExitWedge;
        private ToolStripMenuItem mnuExitWeld;

        /// <summary>
        /// The defaults below hold until a beamset is copied in; UpdateItems derives the captions
        /// and checks from these three fields.
        /// </summary>
        private PieceVelocityMode _velocityMode = PieceVelocityMode.Shear;
        private FocusTypes _focusType = FocusTypes.None;
        private int _numSkips = 2;

        public event EventHandler Changed;

        public BeamToolbar()
        {
            btnVisible = NewToggle("btnVisible", "$2120 Show", "$2121 Show the beamset on the drawing");
            btnShear = NewToggle("btnShear", "$2122 S", "$1199 Use piece shear velocity");
            btnLongitudinal = NewToggle("btnLongitudinal", "$2123 L", "$1200 Use piece compression velocity");

            ddSkips = new ToolStripDropDownButton();
            ddSkips.Name = "ddSkips";
            ddSkips.ToolTipText = StaticLocalization.GetLocalizedString("$2124 Number of legs of the beam in the piece");
            for (int i = 1; i <= MAX_SKIPS; i++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(i.ToString());
                // The Tag carries the count that mnuSkips_Click reads back and UpdateItems
                // compares with _numSkips.
                item.Tag = i;
                item.Click += new EventHandler(mnuSkips_Click);
                ddSkips.DropDownItems.Add(item);
            }

            ddFocus = new ToolStripDropDownButton();
            ddFocus.Name = "ddFocus";
            ddFocus.ToolTipText = StaticLocalization.GetLocalizedString("$2125 Where the focus length is measured");
            // One item per FocusTypes value, None included, each tagged with its value for
            // mnuFocus_Click and UpdateItems.
            foreach (FocusTypes focus in Enum.GetValues(typeof(FocusTypes)))
            {
                ToolStripMenuItem item = new ToolStripMenuItem(FocusCaption(focus));
                item.Tag = focus;
                item.Click += new EventHandler(mnuFocus_Click);
                ddFocus.DropDownItems.Add(item);
            }

            btnGate = NewToggle("btnGate", "$2126 Gate", "$2127 Show the gate");
            btnBeamSpread = NewToggle("btnBeamSpread", "$2128 Spread", "$2129 Show the beam spread");
            btnNearField = NewToggle("btnNearField", "$2130 NF", "$2131 Show the near field");
            btnCatch = NewToggle("btnCatch", "$2132 Catch", "$2133 Find the probe that catches the beam");
            // Checked means the weld reflects the beam, the inverse of the beamset's IgnoreWeld
            // flag; both copy methods negate it.
            btnIgnoreWeld = NewToggle("btnIgnoreWeld", "$2134 Weld", "$2135 The weld bevel reflects the beam");
            btnWeldRefAngle = NewToggle("btnWeldRefAngle", "$2136 W.Angle", "$2137 Show the angle at which the beam meets the weld");

            ddRefDims = new ToolStripDropDownButton();
            ddRefDims.Name = "ddRefDims";
            ddRefDims.Text = StaticLocalization.GetLocalizedString("$2138 Dims");
            ddRefDims.ToolTipText = StaticLocalization.GetLocalizedString("$2139 Reference dimensions");
            // NewDimension adds each item to ddRefDims, so ddRefDims must be created before these
            // calls.
            mnuSurfaceDistance = NewDimension("$2140 Surface Distance");
            mnuVPathDistance = NewDimension("$2141 V-Path Distance");
            mnuExitWedge = NewDimension("$2142 Beam Exit to Wedge Front");
            mnuExitWeld = NewDimension("$2143 Beam Exit to Weld");
            // Hidden until a form turns it on through ShowRefDims.
            ddRefDims.Available = false;

            Items.AddRange(new ToolStripItem[] { btnVisible, new ToolStripSeparator(), btnShear, btnLongitudinal, ddSkips, ddFocus,
                btnGate, btnBeamSpread, btnNearField, btnCatch, btnIgnoreWeld, btnWeldRefAngle, ddRefDims });
            ShowItemToolTips = true;
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            // Without this the skips and focus buttons would have no caption until a beamset is
            // copied in.
            UpdateItems();
        }

        #region Properties

        public PieceVelocityMode VelocityMode
        {
            get { return _velocityMode; }
            // Setting the property refreshes the items but raises no Changed; only user clicks do.
            set { _velocityMode = value; UpdateItems(); }
        }

        public FocusTypes FocusType
        {
            get { return _focusType; }
            set { _focusType = value; UpdateItems(); }
        }

        public bool ShowFocus
        {
            get { return ddFocus.Available; }
            // Available false removes the item from the strip's layout; its checked state is kept
            // and still copied to the beamset.
            set { ddFocus.Available = value; }
        }

        public bool ShowBeamSpread
        {
            get { return btnBeamSpread.Available; }
            set { btnBeamSpread.Available = value; }
        }

        public bool ShowNearField
        {
            get { return btnNearField.Available; }
            set { btnNearField.Available = value; }
        }

        public bool ShowBeamCatch
        {
            get { return btnCatch.Available; }
            set { btnCatch.Available = value; }
        }

        public bool ShowIgnoreWeld
        {
            get { return btnIgnoreWeld.Available; }
            set { btnIgnoreWeld.Available = value; }
        }

        public bool ShowWeldRefAngle
        {
            get { return btnWeldRefAngle.Available; }
            set { btnWeldRefAngle.Available = value; }
        }

        /// <summary>The reference beam's dimensions (surface and V-path distance, beam exit).</summary>
        public bool ShowRefDims
        {
            get { return ddRefDims.Available; }
            set { ddRefDims.Available = value; }
        }

        #endregion

        #region Copy

        public void CopyBeamsetToParameters(PABeamset Beamset)
        {
            // Checked is assigned, not clicked, so no Click handler runs and Changed is not raised
            // while a beamset loads.
            btnVisible.Checked = Beamset.DisplayOnDrawing;
            // Fields are set directly, not through the properties, so UpdateItems runs once at the
            // end.
            _velocityMode = Beamset.VelocityMode;
            _focusType = Beamset.FocusType;
            _numSkips = Beamset.NumSkips;
            btnGate.Checked = Beamset.GateShow;
            btnBeamSpread.Checked = Beamset.ShowBeamSpread;
            btnNearField.Checked = Beamset.ShowNearField;
            btnCatch.Checked = Beamset.ShowCatch;
            btnIgnoreWeld.Checked = !Beamset.IgnoreWeld;
            btnWeldRefAngle.Checked = Beamset.ShowWeldRefAngle;
            // For other beamsets the four dimension items keep whatever checks they had.
            PABeamsetReference reference = Beamset as PABeamsetReference;
            if (reference != null)
            {
                mnuSurfaceDistance.Checked = reference.ShowSurfaceDistance;
                mnuVPathDistance.Checked = reference.ShowVPathDistance;
                mnuExitWedge.Checked = reference.ShowBeamExitWedgeDim;
                mnuExitWeld.Checked = reference.ShowBeamExitWeldDim;
            }
            UpdateItems();
        }

        public void CopyParametersToBeamset(PABeamset Beamset)
        {
            Beamset.DisplayOnDrawing = btnVisible.Checked;
            Beamset.VelocityMode = _velocityMode;
            Beamset.FocusType = _focusType;
            Beamset.NumSkips = _numSkips;
            Beamset.GateShow = btnGate.Checked;
            Beamset.ShowBeamSpread = btnBeamSpread.Checked;
            Beamset.ShowNearField = btnNearField.Checked;
            Beamset.ShowCatch = btnCatch.Checked;
            Beamset.IgnoreWeld = !btnIgnoreWeld.Checked;
            Beamset.ShowWeldRefAngle = btnWeldRefAngle.Checked;
            // Only a reference beamset stores these four flags; for the others they are not
            // written.
            PABeamsetReference reference = Beamset as PABeamsetReference;
            if (reference != null)
            {
                reference.ShowSurfaceDistance = mnuSurfaceDistance.Checked;
                reference.ShowVPathDistance = mnuVPathDistance.Checked;
                reference.ShowBeamExitWedgeDim = mnuExitWedge.Checked;
                reference.ShowBeamExitWeldDim = mnuExitWeld.Checked;
            }
        }

        #endregion

        /// <summary>
        /// Every toggle flips its own Checked on click before Click is raised, so Toggle_Click and
        /// the copy methods see the new state.
        /// </summary>
        private ToolStripButton NewToggle(string Name, string Caption, string ToolTip)
        {
            ToolStripButton button = new ToolStripButton(StaticLocalization.GetLocalizedString(Caption));
            button.Name = Name;
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.Padding = Padding.Empty;
            button.CheckOnClick = true;
            button.ToolTipText = StaticLocalization.GetLocalizedString(ToolTip);
            button.Click += new EventHandler(Toggle_Click);
            return button;
        }

        /// <summary>
        /// Needs ddRefDims to exist; the item is added to it and handled like a toggle.
        /// </summary>
        private ToolStripMenuItem NewDimension(string Caption)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(StaticLocalization.GetLocalizedString(Caption));
            item.CheckOnClick = true;
            item.Click += new EventHandler(Toggle_Click);
            ddRefDims.DropDownItems.Add(item);
            return item;
        }

        /// <summary>
        /// Depth, Projection and HalfPath have their own caption; None and any other value fall to
        /// the generic focus caption, so the focus button reads as plain focus when none is set.
        /// </summary>
        private static string FocusCaption(FocusTypes Type)
        {
            switch (Type)
            {
                case FocusTypes.Depth: return StaticLocalization.GetLocalizedString("$2144 Depth");
                case FocusTypes.Projection: return StaticLocalization.GetLocalizedString("$2145 Projection");
                case FocusTypes.HalfPath: return StaticLocalization.GetLocalizedString("$2146 Half Path");
                default: return StaticLocalization.GetLocalizedString("$2147 Focus");
            }
        }

        /// <summary>Shows the velocity mode, skips and focus chosen.</summary>
        private void UpdateItems()
        {
            // Only Shear checks S; any other mode checks L, so after each refresh exactly one of
            // the pair is checked.
            btnShear.Checked = _velocityMode == PieceVelocityMode.Shear;
            btnLongitudinal.Checked = !btnShear.Checked;
            // The localized format gets the count, so with _numSkips 2 the caption reads as the
            // format with 2 in place of {0}.
            ddSkips.Text = string.Format(StaticLocalization.GetLocalizedString("$2148 Skips {0}"), _numSkips);
            ddFocus.Text = FocusCaption(_focusType);
            // The casts rely on every drop-down item being a ToolStripMenuItem with the Tag set in
            // the constructor.
            foreach (ToolStripMenuItem item in ddSkips.DropDownItems) item.Checked = (int)item.Tag == _numSkips;
            foreach (ToolStripMenuItem item in ddFocus.DropDownItems) item.Checked = (FocusTypes)item.Tag == _focusType;
        }

        private void RaiseChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        private void Toggle_Click(object sender, EventArgs e)
        {
            // Clicking the already-checked S or L unchecks it through CheckOnClick; setting the
            // mode here and UpdateItems below check it again, so the pair acts as a radio choice.
            // Other toggles change no field: their Checked is read when the beamset is written.
            if (sender == btnShear) _velocityMode = PieceVelocityMode.Shear;
            else if (sender == btnLongitudinal) _velocityMode = PieceVelocityMode.Longitudinal;
            UpdateItems();
            RaiseChanged();
        }

        private void mnuSkips_Click(object sender, EventArgs e)
        {
            // The Tag is unboxed to the count set in the constructor, e.g. 3 for the third item.
            _numSkips = (int)((ToolStripItem)sender).Tag;
            UpdateItems();
            RaiseChanged();
        }

        private void mnuFocus_Click(object sender, EventArgs e)
        {
            // Picking the item already checked still raises Changed.
            _focusType = (FocusTypes)((ToolStripItem)sender).Tag;
            UpdateItems();
            RaiseChanged();
        }
    }
}
