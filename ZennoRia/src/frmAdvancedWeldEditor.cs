using System;
using System.Drawing;
using System.Windows.Forms;
using MiraRa;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Services;
using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.Weld.Regions;

namespace ZennoRia
{
    /// <summary>
    /// The weld bevel of thePiece edited region by region: a parameter panel per region, from the
    /// cap down, beside a drawing of the weld. Regions are added from the bevel region gallery,
    /// moved among their kind and deleted; each change rebuilds the bevel, redraws it and raises
    /// Update. Closing the form hides it and takes an undo snapshot of the edits.
    /// </summary>
    public class frmAdvancedWeldEditor : Form
    {
        /// <summary>
        /// The piece whose weld is edited.
        /// </summary>
        public Piece thePiece;

        /// <summary>
        /// Raised after the weld has changed, for the drawing to be redone.
        /// </summary>
        public new event EventHandler Update;

        private float _maxParamHeight = 100;
        private bool _showZones;
        private bool _loading;
        private esgLayer _drawing;
        private BevelRegionGallery _gallery;

        private Panel pnlTools;
        private Button cmdAddRegion;
        private CheckBox chkShowZones;
        private Panel pnlRegions;
        private RenderSurface preview;

        public frmAdvancedWeldEditor()
        {
            InitializeComponent();
            _gallery = new BevelRegionGallery();
            _gallery.ItemSelected += Gallery_ItemSelected;
        }

        private esgAdvancedWeldBevel Bevel
        {
            get { return thePiece == null ? null : thePiece.WeldGeometry as esgAdvancedWeldBevel; }
        }

        /// <summary>
        /// Caps the height values of every region panel, at the piece thickness.
        /// </summary>
        public float MaxParamHeightValue
        {
            set
            {
                _maxParamHeight = value;
                foreach (Control panel in pnlRegions.Controls)
                    ((WeldBevelRegionParams)panel).MaxHeightValue = value;
            }
        }

        /// <summary>
        /// The weld zones are drawn, here and on the piece.
        /// </summary>
        public bool ShowZones
        {
            get { return _showZones; }
            set
            {
                _showZones = value;
                _loading = true;
                chkShowZones.Checked = value;
                _loading = false;
                if (Bevel != null)
                    Bevel.ShowZones = value;
                Redraw();
            }
        }

        /// <summary>
        /// Starts the weld drawing on an empty preview.
        /// </summary>
        public void InitializeDrawing()
        {
            preview.Layers.Clear();
            _drawing = preview.Redlines.CurrentLayer;
            Redraw();
        }

        /// <summary>
        /// Makes a parameter panel for each region of the bevel, from the cap down.
        /// </summary>
        public void CopyObjectToSliders()
        {
            pnlRegions.SuspendLayout();
            while (pnlRegions.Controls.Count > 0)
                pnlRegions.Controls[0].Dispose();
            esgAdvancedWeldBevel bevel = Bevel;
            if (bevel != null)
            {
                _showZones = bevel.ShowZones;
                _loading = true;
                chkShowZones.Checked = _showZones;
                _loading = false;
                // Docked to the top in reverse, so the first region is at the top.
                for (int i = bevel.Regions.Count - 1; i >= 0; i--)
                {
                    WeldBevelRegionParams panel = bevel.Regions[i].GetParamUI();
                    panel.Dock = DockStyle.Top;
                    panel.MaxHeightValue = _maxParamHeight;
                    panel.ParameterChanged += Region_ParameterChanged;
                    panel.MoveUpClicked += Region_MoveUpClicked;
                    panel.MoveDownClicked += Region_MoveDownClicked;
                    panel.DeleteClicked += Region_DeleteClicked;
                    pnlRegions.Controls.Add(panel);
                    StaticLocalization.LocalizeControls(panel);
                }
            }
            if (Program.Options != null)
                Common.InitValueScale(pnlRegions);
            pnlRegions.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds the bevel from its regions for the piece's thickness and redraws it. The
        /// panels write their values into the regions themselves.
        /// </summary>
        public void CopySlidersToObject()
        {
            if (thePiece == null)
                return;
            thePiece.ScaleWeld();
            Redraw();
        }

        private void Redraw()
        {
            if (_drawing == null || thePiece == null)
                return;
            _drawing.Clear();
            thePiece.RenderWeldProfile(_drawing);
            if (_showZones && Bevel != null)
                Bevel.AddWeldZonesToLayer(_drawing, true);
            preview.ZoomFit(FitAlignment.Center, 0);
            preview.Invalidate();
        }

        /// <summary>
        /// After a change to the weld: rebuilt, redrawn here and on the piece.
        /// </summary>
        private void WeldChanged()
        {
            CopySlidersToObject();
            Program.ReflectiveGeometries = null;
            if (Update != null)
                Update(this, EventArgs.Empty);
        }

        #region Regions

        /// <summary>
        /// Where a region stands from the cap down: upper fill, fills, hot pass, root, root fills.
        /// </summary>
        private static int Rank(WeldBevelRegion Region)
        {
            if (Region is WeldBevelRegionUpperFill)
                return 0;
            if (Region is WeldBevelRegionHotPass)
                return 2;
            if (Region is WeldBevelRegionRoot)
                return 3;
            if (Region is WeldBevelRegionRootFill)
                return 4;
            return 1;
        }

        private static WeldBevelRegion NewRegion(string Code)
        {
            switch (Code)
            {
                case "UF": return new WeldBevelRegionUpperFill();
                case "F": return new WeldBevelRegionFill();
                case "HPJ": return new WeldBevelRegionHotPassJType();
                case "HPV": return new WeldBevelRegionHotPassVType();
                case "R": return new WeldBevelRegionRoot();
                case "RF": return new WeldBevelRegionRootFill();
            }
            return null;
        }

        /// <summary>
        /// Adds a region in its place: a fill under the fills, a root fill under the root fills.
        /// There is one upper fill, hot pass and root; a new one replaces the old. A simple bevel
        /// from an older workspace gives way to a bevel of regions under an upper fill.
        /// </summary>
        private void AddRegion(WeldBevelRegion Region)
        {
            esgAdvancedWeldBevel bevel = Bevel;
            if (bevel == null)
            {
                bevel = new esgAdvancedWeldBevel();
                if (!(Region is WeldBevelRegionUpperFill))
                    bevel.Regions.Add(new WeldBevelRegionUpperFill());
            }
            int rank = Rank(Region);
            int existing = bevel.Regions.FindIndex(r => Rank(r) == rank);
            if (rank != 1 && rank != 4 && existing >= 0)
                bevel.Regions[existing] = Region;
            else
                bevel.Regions.Insert(bevel.Regions.FindLastIndex(r => Rank(r) <= rank) + 1, Region);
            thePiece.WeldGeometry = bevel;
            CopyObjectToSliders();
            WeldChanged();
        }

        private void Gallery_ItemSelected(object Sender, GalleryItem Item)
        {
            WeldBevelRegion region = NewRegion(Item.Code);
            if (region != null && thePiece != null)
                AddRegion(region);
        }

        private void cmdAddRegion_Click(object sender, EventArgs e)
        {
            _gallery.Show(cmdAddRegion, new Point(0, cmdAddRegion.Height));
        }

        private void Region_ParameterChanged(object sender, EventArgs e)
        {
            WeldChanged();
        }

        /// <summary>
        /// Swaps the region with its neighbour Step places away, when that one is of its kind.
        /// </summary>
        private void MoveRegion(object sender, int Step)
        {
            esgAdvancedWeldBevel bevel = Bevel;
            int index = bevel.Regions.IndexOf(((WeldBevelRegionParams)sender).WeldBevelRegion);
            int other = index + Step;
            if (other < 0 || other >= bevel.Regions.Count || Rank(bevel.Regions[other]) != Rank(bevel.Regions[index]))
                return;
            WeldBevelRegion region = bevel.Regions[index];
            bevel.Regions[index] = bevel.Regions[other];
            bevel.Regions[other] = region;
            RegionsRearranged();
        }

        /// <summary>
        /// The panels are made again once the click on one of them is over, since it goes with
        /// them.
        /// </summary>
        private void RegionsRearranged()
        {
            BeginInvoke((MethodInvoker)delegate
            {
                WeldChanged();
                CopyObjectToSliders();
            });
        }

        private void Region_MoveUpClicked(object sender, EventArgs e)
        {
            MoveRegion(sender, -1);
        }

        private void Region_MoveDownClicked(object sender, EventArgs e)
        {
            MoveRegion(sender, 1);
        }

        private void Region_DeleteClicked(object sender, EventArgs e)
        {
            Bevel.Regions.Remove(((WeldBevelRegionParams)sender).WeldBevelRegion);
            RegionsRearranged();
        }

        private void chkShowZones_CheckedChanged(object sender, EventArgs e)
        {
            if (_loading)
                return;
            ShowZones = chkShowZones.Checked;
            if (Update != null)
                Update(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// The drawing is fitted again once the preview has its size.
        /// </summary>
        private void preview_SizeChanged(object sender, EventArgs e)
        {
            if (preview.Visible)
                Redraw();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                Program.UndoSnapshot("Edits to Weld");
            }
            base.OnFormClosing(e);
        }

        private string renderPreview_FormatDimension(object sender, float Measurement)
        {
            return Common.FormatMeasurement(Measurement);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            pnlTools = new Panel();
            pnlTools.Dock = DockStyle.Top;
            pnlTools.Height = 30;

            cmdAddRegion = new Button();
            cmdAddRegion.Text = "Add region \u25BE";
            cmdAddRegion.Location = new Point(6, 4);
            cmdAddRegion.Size = new Size(110, 23);
            cmdAddRegion.Click += cmdAddRegion_Click;
            pnlTools.Controls.Add(cmdAddRegion);

            chkShowZones = new CheckBox();
            chkShowZones.Text = "Show zones";
            chkShowZones.Location = new Point(130, 6);
            chkShowZones.Size = new Size(120, 20);
            chkShowZones.CheckedChanged += chkShowZones_CheckedChanged;
            pnlTools.Controls.Add(chkShowZones);

            pnlRegions = new Panel();
            pnlRegions.Dock = DockStyle.Left;
            pnlRegions.Width = 390;
            pnlRegions.AutoScroll = true;
            pnlRegions.BackColor = Color.White;

            preview = new RenderSurface();
            preview.Dock = DockStyle.Fill;
            preview.BackColor = Color.White;
            preview.ActiveTool = esgTools.Pointer;
            preview.ShowGrid = false;
            preview.ShowRulers = false;
            preview.ShowCrossHair = false;
            preview.ShowAlignmentMarker = false;
            preview.Pad = 5;
            preview.FormatDimension += renderPreview_FormatDimension;
            preview.SizeChanged += preview_SizeChanged;
            preview.VisibleChanged += preview_SizeChanged;

            Controls.Add(preview);
            Controls.Add(pnlRegions);
            Controls.Add(pnlTools);

            Text = "Weld";
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(820, 440);
            Name = "frmAdvancedWeldEditor";
            ResumeLayout(false);
        }
    }
}
