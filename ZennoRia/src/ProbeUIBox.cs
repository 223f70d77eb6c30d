using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using MiraRa;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using ZennoRia.Properties;
using ZennoRia.UTObjects;

namespace ZennoRia
{
    /// <summary>
    /// A probe's box in the main window's probe strip: display toggles, the probe tools menu and
    /// the placement sliders (position along the surface, height above it or side position in the
    /// top view, and offset angle). The sliders hold the placement; CopyUIToProbe writes it to the
    /// probe before the probe is drawn. Derived boxes add the probe kind's own controls.
    /// </summary>
    public abstract class ProbeUIBox : ToolGroup
    {
        private IContainer mComponents;
        private Probe mProbe;
        protected ViewModes _ViewMode = ViewModes.Side;

        protected SuperTooltip toolTips;
        protected InfoTip infoTip;
        protected ToolButton cmdProperties;
        protected ToolButton cmdProbeVisible;
        protected ToolButton cmdDimWedge;
        protected ToolButton cmdDimPosition;
        protected ToolButton cmdProbeLabel;
        protected ToolButton cmdWedgePartNumber;
        protected ToolButton cmdTransducerPartNumber;
        protected ToolButton cmdProbeMore;
        protected SpinSlider valFrontPosition;
        protected SpinSlider valTopPosition;
        protected SpinSlider valFrontY;
        protected SpinSlider valAngleOffset;
        private ContextMenuStrip menuProbeMore;
        private ToolStripMenuItem mnuCloneProbe;
        private ToolStripMenuItem mnuDeleteProbe;
        private ToolStripMenuItem mnuSaveProbe;
        private ToolStripMenuItem mnuLoadProbe;

        /// <summary>A parameter of the probe changed: the drawing must be rendered again.</summary>
        public event EventHandler Update;

        /// <summary>The box changed its size: the probe strip must be laid out again.</summary>
        public event EventHandler LayoutChanged;

        /// <summary>The user asked to remove this probe.</summary>
        public event EventHandler DeleteProbe;

        /// <summary>The user asked for a copy of this probe (made by Clone).</summary>
        public event EventHandler CloneProbe;

        protected ProbeUIBox()
        {
            InitializeBox();
        }

        #region Properties

        /// <summary>The probe shown, as last given to CopyProbeToUI.</summary>
        public Probe Probe
        {
            get { return mProbe; }
        }

        /// <summary>Side or top view; switches the height slider for the side position slider.</summary>
        public ViewModes ViewMode
        {
            get { return _ViewMode; }
            set
            {
                _ViewMode = value;
                UpdateViewMode();
            }
        }

        /// <summary>Whether the probe and its beams are drawn.</summary>
        public bool DisplayOnDrawing
        {
            get { return cmdProbeVisible.Checked; }
        }

        #endregion

        #region Probe kind members

        /// <summary>A deep copy of the box, its probe and beams.</summary>
        public abstract ProbeUIBox Clone();

        public abstract void RenderSideView(esgLayer Layer);

        public abstract void RenderTopView(esgLayer Layer);

        public abstract void AddBeamsetsToDrawing(esgLayer Layer);

        /// <summary>The transducer face, carrying the wedge velocity, where beams can be caught.</summary>
        public abstract esgLine TransducerBaseLine();

        public abstract void CloseParameterForms();

        /// <summary>Fits the slider and beam ranges to the piece and the probe.</summary>
        public abstract void UpdateAllParameterBounds();

        /// <summary>Enables the tools that depend on the piece (pinning needs a pipe).</summary>
        public abstract void UpdateToolbar();

        public abstract XmlElement BuildXMLNode(XmlDocument doc);

        public abstract void ParseXMLNode(XmlElement node);

        public abstract string BuildVRML();

        public abstract void SaveProbeSet(string FileName);

        public abstract void LoadProbeSet(string FileName);

        #endregion

        #region Methods

        /// <summary>Writes the placement and display toggles to the probe.</summary>
        protected void CopyUIToProbe(Probe Probe)
        {
            Probe.Name = Text;
            Probe.FrontPosition = valFrontPosition.Value;
            Probe.FrontY = valFrontY.Value;
            Probe.SidePosition = valTopPosition.Value;
            Probe.OffsetAngle = valAngleOffset.Value;
            Probe.DisplayOnDrawing = cmdProbeVisible.Checked;
            Probe.ShowDimsWedge = cmdDimWedge.Checked;
            Probe.ShowDimPosition = cmdDimPosition.Checked;
            Probe.ShowProbeLabel = cmdProbeLabel.Checked;
            Probe.ShowWedgePartNumber = cmdWedgePartNumber.Checked;
            Probe.ShowTransducerPartNumber = cmdTransducerPartNumber.Checked;
        }

        /// <summary>Shows the probe's placement and toggles; the box edits this probe from now on.</summary>
        protected void CopyProbeToUI(Probe Probe)
        {
            mProbe = Probe;
            Text = Probe.Name;
            UpdateViewMode();
            valFrontPosition.Value = Probe.FrontPosition;
            valFrontY.Value = Probe.FrontY;
            valTopPosition.Value = Probe.SidePosition;
            valAngleOffset.Value = Probe.OffsetAngle;
            cmdProbeVisible.Checked = Probe.DisplayOnDrawing;
            cmdDimWedge.Checked = Probe.ShowDimsWedge;
            cmdDimPosition.Checked = Probe.ShowDimPosition;
            cmdProbeLabel.Checked = Probe.ShowProbeLabel;
            cmdWedgePartNumber.Checked = Probe.ShowWedgePartNumber;
            cmdTransducerPartNumber.Checked = Probe.ShowTransducerPartNumber;
        }

        /// <summary>
        /// Sets the slider ranges for the piece: along a pipe wall the position is an arc length of
        /// up to half the circumference. In the side view the height is shown, in the top view the
        /// side position; wedge controls are enabled only with a wedge.
        /// </summary>
        protected virtual void UpdateViewMode()
        {
            float reach = Math.Max(200f, 10f * Program.Piece.Thickness);
            if (Program.Piece.PieceMode == PieceTypeEnum.IDOD)
                reach = (float)(Math.PI * Program.Piece.OD / 2);
            valFrontPosition.Min = -reach;
            valFrontPosition.Max = reach;
            valTopPosition.Min = -reach;
            valTopPosition.Max = reach;

            bool sideView = _ViewMode == ViewModes.Side;
            valFrontY.Visible = sideView;
            valTopPosition.Visible = !sideView;
            bool hasWedge = mProbe == null || mProbe.HasWedge;
            cmdDimWedge.Enabled = hasWedge;
            cmdWedgePartNumber.Enabled = hasWedge;
        }

        /// <summary>Tells the main window to draw again.</summary>
        protected void RaiseUpdate()
        {
            if (Update != null) Update(this, EventArgs.Empty);
        }

        /// <summary>Tells the main window that the box changed its size.</summary>
        protected void RaiseLayout()
        {
            if (LayoutChanged != null) LayoutChanged(this, EventArgs.Empty);
        }

        /// <summary>A parameter form or a beam changed the probe.</summary>
        protected void ParameterUpdate(object sender, EventArgs e)
        {
            RaiseUpdate();
        }

        #endregion

        #region Events

        /// <summary>Fills the info popup; the derived box writes the probe's summary.</summary>
        protected virtual void infoTip_PopupOpening(object sender, EventArgs e)
        {
        }

        private void Placement_Changed(object sender, EventArgs e)
        {
            if (mProbe != null) CopyUIToProbe(mProbe);
            RaiseUpdate();
        }

        private void mnuCloneProbe_Click(object sender, EventArgs e)
        {
            if (CloneProbe != null) CloneProbe(this, EventArgs.Empty);
        }

        private void mnuDeleteProbe_Click(object sender, EventArgs e)
        {
            CloseParameterForms();
            if (DeleteProbe != null) DeleteProbe(this, EventArgs.Empty);
        }

        private void mnuSaveProbe_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Probe (*.ebpr)|*.ebpr";
                dialog.FileName = Text;
                if (dialog.ShowDialog(this) == DialogResult.OK) SaveProbeSet(dialog.FileName);
            }
        }

        private void mnuLoadProbe_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Probe (*.ebpr)|*.ebpr";
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                CloseParameterForms();
                LoadProbeSet(dialog.FileName);
                RaiseLayout();
                RaiseUpdate();
                Program.UndoSnapshot("Load Probe");
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && mComponents != null) mComponents.Dispose();
            base.Dispose(disposing);
        }

        private ToolButton NewToggle(string Name, Bitmap Image, int Left, bool Checked)
        {
            ToolButton button = new ToolButton();
            button.Name = Name;
            button.Image = Image;
            button.BackColor = Color.Transparent;
            button.BackgroundStyle = ToolButton.ToolButtonBackground.Flat;
            button.ButtonStyle = ToolButton.ToolButtonStyle.Toggle;
            button.ButtonType = ToolButton.ToolButtonType.Checkbox;
            button.Checked = Checked;
            button.Location = new Point(Left, 3);
            button.Size = new Size(25, 22);
            button.Click += new EventHandler(Placement_Changed);
            Controls.Add(button);
            return button;
        }

        private SpinSlider NewSlider(string Name, string Caption, int Top, float Min, float Max, SYTAREX.UI.UnitModes UnitMode, string UnitLabel)
        {
            SpinSlider slider = new SpinSlider();
            slider.Name = Name;
            slider.Text = Caption;
            slider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            slider.CaptionWidth = 90;
            slider.DisplayMode = SpinSlider.SpinSliderDisplayModes.BoxAndFill;
            slider.Font = new Font("Tahoma", 8.25F);
            slider.Format = "0.0";
            slider.Min = Min;
            slider.Max = Max;
            slider.OverrideMax = true;
            slider.UnitMode = UnitMode;
            slider.UnitLabel = UnitLabel;
            slider.Location = new Point(4, Top);
            slider.Size = new Size(298, 15);
            slider.Changed += new EventHandler(Placement_Changed);
            Controls.Add(slider);
            return slider;
        }

        private void InitializeBox()
        {
            mComponents = new Container();
            toolTips = new SuperTooltip(mComponents);
            SuspendLayout();

            cmdProperties = new ToolButton();
            cmdProperties.Name = "cmdProperties";
            cmdProperties.Image = Resources.Properties;
            cmdProperties.BackColor = Color.Transparent;
            cmdProperties.BackgroundStyle = ToolButton.ToolButtonBackground.Flat;
            cmdProperties.Location = new Point(4, 3);
            cmdProperties.Size = new Size(25, 22);
            Controls.Add(cmdProperties);

            cmdProbeVisible = NewToggle("cmdProbeVisible", Resources.Visible, 29, true);
            cmdDimWedge = NewToggle("cmdDimWedge", Resources.WeldShowCapDim, 54, false);
            cmdDimPosition = NewToggle("cmdDimPosition", Resources.XY, 79, false);
            cmdProbeLabel = NewToggle("cmdProbeLabel", Resources.Rename, 104, true);
            cmdWedgePartNumber = NewToggle("cmdWedgePartNumber", Resources.DocInfo, 129, false);
            cmdTransducerPartNumber = NewToggle("cmdTransducerPartNumber", Resources.DocInfo, 154, false);

            menuProbeMore = new ContextMenuStrip(mComponents);
            mnuCloneProbe = new ToolStripMenuItem("$2104 Clone Probe", Resources.CloneBeamset, new EventHandler(mnuCloneProbe_Click));
            mnuDeleteProbe = new ToolStripMenuItem("$2105 Delete Probe", Resources.BeamSetDelete, new EventHandler(mnuDeleteProbe_Click));
            mnuSaveProbe = new ToolStripMenuItem("$2106 Save Probe...", Resources.FileSave, new EventHandler(mnuSaveProbe_Click));
            mnuLoadProbe = new ToolStripMenuItem("$2107 Load Probe...", Resources.FileOpen, new EventHandler(mnuLoadProbe_Click));
            menuProbeMore.Items.AddRange(new ToolStripItem[] { mnuCloneProbe, mnuDeleteProbe, new ToolStripSeparator(), mnuSaveProbe, mnuLoadProbe });

            cmdProbeMore = new ToolButton();
            cmdProbeMore.Name = "cmdProbeMore";
            cmdProbeMore.Image = Resources.AddOn;
            cmdProbeMore.BackColor = Color.Transparent;
            cmdProbeMore.BackgroundStyle = ToolButton.ToolButtonBackground.Flat;
            cmdProbeMore.ButtonStyle = ToolButton.ToolButtonStyle.Dropdown;
            cmdProbeMore.DropDownMenu = menuProbeMore;
            cmdProbeMore.Location = new Point(179, 3);
            cmdProbeMore.Size = new Size(32, 22);
            Controls.Add(cmdProbeMore);

            valFrontPosition = NewSlider("valFrontPosition", "$2100 Position", 53, -200, 200, SYTAREX.UI.UnitModes.Length, "mm");
            valFrontY = NewSlider("valFrontY", "$2101 Height", 70, 0, 100, SYTAREX.UI.UnitModes.Length, "mm");
            valTopPosition = NewSlider("valTopPosition", "$2102 Side Position", 70, -200, 200, SYTAREX.UI.UnitModes.Length, "mm");
            valAngleOffset = NewSlider("valAngleOffset", "$2103 Offset Angle", 87, -45, 45, SYTAREX.UI.UnitModes.Angle, "°");
            valTopPosition.Visible = false;

            infoTip = new InfoTip();
            infoTip.Name = "infoTip";
            infoTip.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            infoTip.Location = new Point(284, 105);
            infoTip.PopupOpening += new EventHandler(infoTip_PopupOpening);
            Controls.Add(infoTip);

            AllowRename = true;
            ShowOptionButton = true;
            Padding = new Padding(3, 3, 3, 16);
            ResumeLayout(false);
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTips);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(mComponents);
        }
    }
}
