/*
 * A compact row of beamset colour swatches and a spread-shading box. Each of the four flat buttons
 * paints its colour inside a small inset square; clicking one opens a colour dialog, stores the
 * picked colour through its property (which repaints the swatch) and then raises Changed. The
 * shading box raises Changed only for user edits, because the BufferLevel setter raises a flag
 * around its own write. The Show flags hide controls and re-run layout, which packs the visible
 * ones from the left. Setting a colour property from code repaints but never raises Changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.PA
{
    /// <summary>
    /// A row of colour swatches for a beamset: line colour, gradient end colour, fill colour and
    /// text colour, and the buffer (spread shading) level; each shown by its Show flag. Clicking a
    /// swatch picks its colour. Changed is raised when the user changes any of them.
    /// </summary>
    public class ColorProps : UserControl
    {
        private Button cmdLineColor;
        private Button cmdLineToColor;
        private Button cmdFillColor;
        private Button cmdTextColor;
        private NumericUpDown numBufferLevel;
        private ToolTip toolTips;
        /// <summary>
        /// Until BeamStyle is set, both line swatches stay enabled, since only ColorList disables
        /// them.
        /// </summary>
        private BeamRenderStyle _beamStyle = BeamRenderStyle.SolidBeam;
        private bool _loading;
        private Color _lineColor = Color.Navy;
        private Color _lineToColor = Color.Navy;
        private Color _fillColor = Color.Blue;
        private Color _textColor = Color.Navy;
        /// <summary>
        /// OnLayout reads these flags, so a hidden control also gives up its slot in the row.
        /// </summary>
        private bool _showLineColor = true;
        private bool _showLineToColor = true;
        private bool _showFillColor = true;
        private bool _showTextColor = true;
        private bool _showBufferLevel = true;

        public event EventHandler Changed;

        public ColorProps()
        {
            // Created first because NewSwatch attaches each tooltip to it.
            toolTips = new ToolTip();
            cmdLineColor = NewSwatch("cmdLineColor", "$2110 Beam color");
            cmdLineToColor = NewSwatch("cmdLineToColor", "$2111 Beam end color");
            cmdFillColor = NewSwatch("cmdFillColor", "$2112 Fill color");
            cmdTextColor = NewSwatch("cmdTextColor", "$2113 Text color");
            numBufferLevel = new NumericUpDown();
            numBufferLevel.Name = "numBufferLevel";
            numBufferLevel.Minimum = 0;
            numBufferLevel.Maximum = 100;
            numBufferLevel.Size = new Size(44, 18);
            numBufferLevel.ValueChanged += new EventHandler(numBufferLevel_ValueChanged);
            toolTips.SetToolTip(numBufferLevel, SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$2114 Beam spread shading (%)"));
            Controls.Add(numBufferLevel);
            Size = new Size(120, 18);
        }

        #region Properties

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; cmdLineColor.Invalidate(); }
        }

        public Color LineToColor
        {
            get { return _lineToColor; }
            set { _lineToColor = value; cmdLineToColor.Invalidate(); }
        }

        public Color FillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; cmdFillColor.Invalidate(); }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; cmdTextColor.Invalidate(); }
        }

        /// <summary>Shading of the beam spread, 0 to 100 percent.</summary>
        public int BufferLevel
        {
            get { return (int)numBufferLevel.Value; }
            set
            {
                // NumericUpDown raises ValueChanged while Value is being set, so the flag keeps a
                // load from code from reporting a user change.
                _loading = true;
                // The value is clamped first because NumericUpDown rejects values outside Minimum
                // and Maximum, e.g. 150 becomes 100 and -5 becomes 0.
                numBufferLevel.Value = Math.Max(0, Math.Min(100, value));
                _loading = false;
            }
        }

        /// <summary>With the colour list the line colours come from the options, so their swatches are disabled.</summary>
        public BeamRenderStyle BeamStyle
        {
            get { return _beamStyle; }
            set
            {
                _beamStyle = value;
                // A disabled swatch paints in the system control colour, not its stored colour,
                // and it cannot be clicked.
                cmdLineColor.Enabled = value != BeamRenderStyle.ColorList;
                cmdLineToColor.Enabled = value != BeamRenderStyle.ColorList;
            }
        }

        public bool ShowLineColor
        {
            get { return _showLineColor; }
            // PerformLayout runs OnLayout at once, so the remaining controls close the gap.
            set { _showLineColor = value; cmdLineColor.Visible = value; PerformLayout(); }
        }

        public bool ShowLineToColor
        {
            get { return _showLineToColor; }
            set { _showLineToColor = value; cmdLineToColor.Visible = value; PerformLayout(); }
        }

        public bool ShowFillColor
        {
            get { return _showFillColor; }
            set { _showFillColor = value; cmdFillColor.Visible = value; PerformLayout(); }
        }

        public bool ShowTextColor
        {
            get { return _showTextColor; }
            set { _showTextColor = value; cmdTextColor.Visible = value; PerformLayout(); }
        }

        public bool ShowBufferLevel
        {
            get { return _showBufferLevel; }
            set { _showBufferLevel = value; numBufferLevel.Visible = value; PerformLayout(); }
        }

        #endregion

        private Button NewSwatch(string Name, string ToolTip)
        {
            Button swatch = new Button();
            swatch.Name = Name;
            swatch.FlatStyle = FlatStyle.Flat;
            swatch.FlatAppearance.BorderColor = Color.DimGray;
            swatch.Size = new Size(18, 16);
            swatch.Click += new EventHandler(Swatch_Click);
            swatch.Paint += new PaintEventHandler(Swatch_Paint);
            toolTips.SetToolTip(swatch, SYTAREX.UI.Services.StaticLocalization.GetLocalizedString(ToolTip));
            Controls.Add(swatch);
            return swatch;
        }

        /// <summary>Lines up the shown swatches, then the buffer level, from the left.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int left = 0;
            // The two arrays are parallel, and their order gives the left-to-right order of the
            // row.
            Control[] items = { cmdLineColor, cmdLineToColor, cmdFillColor, cmdTextColor, numBufferLevel };
            bool[] shown = { _showLineColor, _showLineToColor, _showFillColor, _showTextColor, _showBufferLevel };
            for (int i = 0; i < items.Length; i++)
            {
                // Layout runs while the constructor is still adding the items.
                if (!shown[i] || items[i] == null) continue;
                // Each item is centred vertically, e.g. a 16-high swatch in the 18-high control
                // sits at y 1.
                items[i].Location = new Point(left, (Height - items[i].Height) / 2);
                // With everything shown, the swatches start at 0, 21, 42 and 63, and the shading
                // box at 84.
                left += items[i].Width + 3;
            }
        }

        private Color SwatchColor(object Swatch)
        {
            // Any sender other than the first three swatches maps to the text colour.
            if (Swatch == cmdLineColor) return _lineColor;
            if (Swatch == cmdLineToColor) return _lineToColor;
            if (Swatch == cmdFillColor) return _fillColor;
            return _textColor;
        }

        private void Swatch_Paint(object sender, PaintEventArgs e)
        {
            Button swatch = (Button)sender;
            // For the 18 by 16 swatch this gives an 11 by 9 square at (3,3).
            Rectangle inner = new Rectangle(3, 3, swatch.Width - 7, swatch.Height - 7);
            // White goes down first so that a translucent colour is shown over white.
            e.Graphics.FillRectangle(Brushes.White, inner);
            using (SolidBrush brush = new SolidBrush(swatch.Enabled ? SwatchColor(swatch) : SystemColors.Control))
                e.Graphics.FillRectangle(brush, inner);
            e.Graphics.DrawRectangle(Pens.DimGray, inner);
        }

        private void Swatch_Click(object sender, EventArgs e)
        {
            Color color = SwatchColor(sender);
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                dialog.FullOpen = true;
                // On cancel the colour stays as it was and Changed is not raised.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                // The dialog has no alpha: a translucent fill keeps its transparency.
                color = Color.FromArgb(color.A, dialog.Color);
            }
            // The property setter stores the colour and repaints that swatch.
            if (sender == cmdLineColor) LineColor = color;
            else if (sender == cmdLineToColor) LineToColor = color;
            else if (sender == cmdFillColor) FillColor = color;
            else TextColor = color;
            // Raised after the store, so handlers read the new colour.
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        private void numBufferLevel_ValueChanged(object sender, EventArgs e)
        {
            // The flag suppresses the event while BufferLevel writes the box from code.
            if (!_loading && Changed != null) Changed(this, EventArgs.Empty);
        }
    }
}
