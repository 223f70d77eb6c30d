using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// The Plastic tool strip renderer: the professional renderer with rounded edges, in the
    /// colours of an OfficeRendererStyles look (silver Visio 2007 when made with no style). On the
    /// Plastic strips it also honours ShowButtonAlways, ShowDropButtonAlways and SuppressHighlighting.
    /// </summary>
    public class PlasticToolStripRenderer : ToolStripProfessionalRenderer
    {
        public PlasticToolStripRenderer()
            : this(OfficeRendererStyles.Visio2007)
        {
        }

        internal PlasticToolStripRenderer(OfficeRendererStyles Style)
            : base(Style == OfficeRendererStyles.System ? new ProfessionalColorTable { UseSystemColors = true } : new PlasticColorTable(Style))
        {
            RoundedEdges = true;
        }

        #region Strip flags

        private static bool ShowButtonAlways(ToolStrip Strip)
        {
            PlasticToolStrip tool = Strip as PlasticToolStrip;
            if (tool != null) return tool.ShowButtonAlways;
            PlasticMenuStrip menu = Strip as PlasticMenuStrip;
            return menu != null && menu.ShowButtonAlways;
        }

        private static bool ShowDropButtonAlways(ToolStrip Strip)
        {
            PlasticToolStrip tool = Strip as PlasticToolStrip;
            return tool != null && tool.ShowDropButtonAlways;
        }

        private static bool SuppressHighlighting(ToolStrip Strip)
        {
            PlasticToolStrip tool = Strip as PlasticToolStrip;
            if (tool != null) return tool.SuppressHighlighting;
            PlasticMenuStrip menu = Strip as PlasticMenuStrip;
            return menu != null && menu.SuppressHighlighting;
        }

        /// <summary>
        /// Whether the item's background is left to the base renderer; false when it is drawn
        /// here as a resting button face or not at all (a hover that is suppressed).
        /// </summary>
        private bool RenderBase(ToolStripItemRenderEventArgs e, bool ShowAlways)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            bool active = e.Item.Pressed || (button != null && button.Checked);
            if (!active && e.Item.Selected && SuppressHighlighting(e.ToolStrip)) return false;
            if (!active && !e.Item.Selected && ShowAlways && e.Item.Enabled)
            {
                Rectangle face = new Rectangle(0, 0, e.Item.Width - 1, e.Item.Height - 1);
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                using (GraphicsPath path = PlasticPaint.RoundedRectangle(face, 2, true, true))
                {
                    PlasticPaint.FillGradient(g, path, face, Color.White, ColorTable.ToolStripGradientEnd);
                    using (Pen pen = new Pen(ColorTable.ToolStripBorder)) g.DrawPath(pen, path);
                }
                g.SmoothingMode = SmoothingMode.None;
                return false;
            }
            return true;
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (RenderBase(e, ShowButtonAlways(e.ToolStrip))) base.OnRenderButtonBackground(e);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (RenderBase(e, ShowDropButtonAlways(e.ToolStrip))) base.OnRenderDropDownButtonBackground(e);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (RenderBase(e, ShowDropButtonAlways(e.ToolStrip))) base.OnRenderSplitButtonBackground(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Only the items on the strip itself are buttons; items in the drop-downs stay menu items.
            bool topLevel = !e.Item.IsOnDropDown;
            if (!topLevel || RenderBase(e, ShowButtonAlways(e.ToolStrip))) base.OnRenderMenuItemBackground(e);
        }

        #endregion

        #region Shared by the Plastic strips

        /// <summary>Sets a strip's OfficeRendererStyle: a Plastic renderer of its own, or for Default the manager's renderer.</summary>
        internal static void ApplyStyle(ToolStrip Strip, OfficeRendererStyles Style)
        {
            if (Style == OfficeRendererStyles.Default) Strip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            else Strip.Renderer = new PlasticToolStripRenderer(Style);
        }

        /// <summary>
        /// Current in the first installed font of those with the widest Unicode coverage, at the
        /// same size and style; Current itself when none is installed or it already is that font.
        /// </summary>
        internal static Font BestUnicodeFont(Font Current)
        {
            string[] names = { "Arial Unicode MS", "Segoe UI", "Lucida Sans Unicode", "DejaVu Sans" };
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (string name in names)
                {
                    foreach (FontFamily family in fonts.Families)
                    {
                        if (family.Name != name) continue;
                        if (Current.FontFamily.Name == name) return Current;
                        return new Font(family, Current.Size, Current.Style, Current.Unit);
                    }
                }
            }
            return Current;
        }

        /// <summary>
        /// For a strip with ClickThrough: Windows answers the click that activates an inactive
        /// window with MA_ACTIVATEANDEAT, which swallows it; MA_ACTIVATE lets it reach the item.
        /// </summary>
        internal static void ClickThrough(ref Message m)
        {
            const int WM_MOUSEACTIVATE = 0x21, MA_ACTIVATE = 1, MA_ACTIVATEANDEAT = 2;
            if (m.Msg == WM_MOUSEACTIVATE && m.Result == (System.IntPtr)MA_ACTIVATEANDEAT)
                m.Result = (System.IntPtr)MA_ACTIVATE;
        }

        #endregion

        /// <summary>The colours of one Plastic look (the System look keeps the system colours of the base table).</summary>
        private class PlasticColorTable : ProfessionalColorTable
        {
            private readonly Color _stripBegin, _stripMiddle, _stripEnd, _border, _dropDown, _menuBorder,
                _marginBegin, _marginEnd, _separator;

            public PlasticColorTable(OfficeRendererStyles Style)
            {
                if (Style == OfficeRendererStyles.Office2007)
                {
                    _stripBegin = Color.FromArgb(227, 239, 255);
                    _stripMiddle = Color.FromArgb(214, 232, 255);
                    _stripEnd = Color.FromArgb(177, 211, 255);
                    _border = Color.FromArgb(111, 157, 217);
                    _dropDown = Color.FromArgb(250, 250, 250);
                    _menuBorder = Color.FromArgb(101, 147, 207);
                    _marginBegin = Color.FromArgb(233, 238, 238);
                    _marginEnd = Color.FromArgb(223, 233, 245);
                    _separator = Color.FromArgb(154, 198, 255);
                }
                else
                {
                    _stripBegin = Color.FromArgb(250, 250, 251);
                    _stripMiddle = Color.FromArgb(236, 238, 242);
                    _stripEnd = Color.FromArgb(212, 216, 223);
                    _border = Color.FromArgb(154, 160, 170);
                    _dropDown = Color.FromArgb(252, 252, 252);
                    _menuBorder = Color.FromArgb(134, 134, 134);
                    _marginBegin = Color.FromArgb(242, 242, 242);
                    _marginEnd = Color.FromArgb(228, 230, 233);
                    _separator = Color.FromArgb(160, 165, 175);
                }
            }

            public override Color ToolStripGradientBegin { get { return _stripBegin; } }
            public override Color ToolStripGradientMiddle { get { return _stripMiddle; } }
            public override Color ToolStripGradientEnd { get { return _stripEnd; } }
            public override Color ToolStripBorder { get { return _border; } }
            public override Color MenuStripGradientBegin { get { return _stripBegin; } }
            public override Color MenuStripGradientEnd { get { return _stripMiddle; } }
            public override Color StatusStripGradientBegin { get { return _stripMiddle; } }
            public override Color StatusStripGradientEnd { get { return _stripEnd; } }
            public override Color ToolStripDropDownBackground { get { return _dropDown; } }
            public override Color MenuBorder { get { return _menuBorder; } }
            public override Color ImageMarginGradientBegin { get { return _marginBegin; } }
            public override Color ImageMarginGradientMiddle { get { return _marginBegin; } }
            public override Color ImageMarginGradientEnd { get { return _marginEnd; } }
            public override Color SeparatorDark { get { return _separator; } }
            public override Color SeparatorLight { get { return Color.White; } }
            public override Color GripDark { get { return _border; } }
            public override Color GripLight { get { return Color.White; } }

            public override Color ButtonSelectedGradientBegin { get { return PlasticPaint.HotBegin; } }
            public override Color ButtonSelectedGradientMiddle { get { return PlasticPaint.HotBegin; } }
            public override Color ButtonSelectedGradientEnd { get { return PlasticPaint.HotEnd; } }
            public override Color ButtonSelectedHighlight { get { return PlasticPaint.HotEnd; } }
            public override Color ButtonSelectedBorder { get { return PlasticPaint.HotBorder; } }
            public override Color ButtonPressedGradientBegin { get { return PlasticPaint.PressedBegin; } }
            public override Color ButtonPressedGradientMiddle { get { return PlasticPaint.PressedBegin; } }
            public override Color ButtonPressedGradientEnd { get { return PlasticPaint.PressedEnd; } }
            public override Color ButtonPressedHighlight { get { return PlasticPaint.PressedBegin; } }
            public override Color ButtonPressedBorder { get { return PlasticPaint.PressedBorder; } }
            public override Color ButtonCheckedGradientBegin { get { return PlasticPaint.CheckedBegin; } }
            public override Color ButtonCheckedGradientMiddle { get { return PlasticPaint.CheckedBegin; } }
            public override Color ButtonCheckedGradientEnd { get { return PlasticPaint.CheckedEnd; } }
            public override Color ButtonCheckedHighlight { get { return PlasticPaint.CheckedEnd; } }
            public override Color CheckBackground { get { return PlasticPaint.CheckedEnd; } }
            public override Color CheckSelectedBackground { get { return PlasticPaint.HotEnd; } }
            public override Color CheckPressedBackground { get { return PlasticPaint.PressedBegin; } }
            public override Color MenuItemSelected { get { return PlasticPaint.HotBegin; } }
            public override Color MenuItemBorder { get { return PlasticPaint.HotBorder; } }
            public override Color MenuItemSelectedGradientBegin { get { return PlasticPaint.HotBegin; } }
            public override Color MenuItemSelectedGradientEnd { get { return PlasticPaint.HotEnd; } }
            public override Color MenuItemPressedGradientBegin { get { return _stripBegin; } }
            public override Color MenuItemPressedGradientMiddle { get { return _stripMiddle; } }
            public override Color MenuItemPressedGradientEnd { get { return _marginEnd; } }
        }
    }
}
