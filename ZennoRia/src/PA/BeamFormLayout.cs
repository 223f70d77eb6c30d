/*
 * Static helpers that create a control with the shared colour, font and geometry of the beamset
 * forms, add it to the given parent and return it so the form can keep it and attach handlers.
 * Only the vertical position varies per call; widths are fixed against the 400-pixel client width
 * that SetupForm gives each form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;

namespace ZennoRia.PA
{
    /// <summary>
    /// Builds the controls the beamset forms share, in the look of frmBSLinear: captioned sliders
    /// in one column, read-only values below them, and the DB drop menu.
    /// </summary>
    internal static class BeamFormLayout
    {
        /// <summary>
        /// Used for forms and controls alike so the controls blend into the form.
        /// </summary>
        public static readonly Color FormColor = Color.FromArgb(239, 239, 239);

        public static SpinSlider AddSlider(Control Parent, string Name, string Caption, int Top, float Min, float Max, string Format, UnitModes UnitMode, string UnitLabel)
        {
            SpinSlider slider = new SpinSlider();
            slider.Name = Name;
            slider.Text = Caption;
            slider.BackColor = FormColor;
            slider.CaptionAlignment = CaptionAlignments.Left;
            slider.CaptionWidth = 115;
            slider.DisplayMode = SpinSlider.SpinSliderDisplayModes.BoxAndFill;
            slider.FillVisible = true;
            slider.Font = new Font("Tahoma", 8.25F);
            slider.Format = Format;
            slider.Increment = 1F;
            slider.Min = Min;
            slider.Max = Max;
            // x 12 plus width 376 leaves a 12-pixel margin on both sides of the 400-pixel form.
            slider.Location = new Point(12, Top);
            slider.Size = new Size(376, 15);
            slider.UnitLabel = UnitLabel;
            slider.UnitMode = UnitMode;
            Parent.Controls.Add(slider);
            return slider;
        }

        /// <summary>A value shown, not edited, in the left (Column 0) or right (Column 1) half.</summary>
        public static ValueLabel AddReadout(Control Parent, string Name, string Caption, int Column, int Top, string Format, UnitModes UnitMode, string UnitLabel)
        {
            ValueLabel readout = new ValueLabel();
            readout.Name = Name;
            readout.Text = Caption;
            readout.BackColor = FormColor;
            readout.EditBox = false;
            readout.ShowButtons = false;
            readout.Style = SpinLabel.Styles.Flat;
            readout.Format = Format;
            // A wide range, since the readout only shows values computed elsewhere and is never
            // edited.
            readout.Min = -1E+09F;
            readout.Max = 1E+13F;
            readout.SpinWidth = 60;
            readout.UnitWidth = 30;
            // Column 0 starts at x 4, Column 1 at x 200; each is 192 wide, leaving a 4-pixel gap
            // and ending at 392.
            readout.Location = new Point(4 + Column * 196, Top);
            readout.Size = new Size(192, 15);
            readout.UnitLabel = UnitLabel;
            readout.UnitMode = UnitMode;
            Parent.Controls.Add(readout);
            return readout;
        }

        /// <summary>The DB drop values of the K-factor table, each setting Target and calling Picked.</summary>
        public static ContextMenuStrip DBDropMenu(ValueLabel Target, EventHandler Picked)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            // Each closure captures its own value, since a C# 5 or later foreach variable is fresh
            // on every pass.
            foreach (int value in Program.srvTableLookup.DBDropVaues)
            {
                ToolStripItem item = menu.Items.Add(value.ToString());
                item.Click += delegate (object sender, EventArgs e)
                {
                    // Target gets the value before Picked runs, so the handler reads the new
                    // value.
                    Target.Value = value;
                    Picked(sender, e);
                };
            }
            // Attached as the readout's context menu, so it opens on right-click.
            Target.ContextMenuStrip = menu;
            return menu;
        }

        /// <summary>Sets up a beamset form: a fixed tool window that closes by hiding.</summary>
        public static void SetupForm(Form Form, string Caption, int Height)
        {
            // No scaling, so the fixed pixel positions the helpers use stay aligned.
            Form.AutoScaleMode = AutoScaleMode.None;
            Form.BackColor = FormColor;
            Form.ClientSize = new Size(400, Height);
            Form.Font = new Font("Tahoma", 8.25F);
            Form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Form.MaximizeBox = false;
            Form.MinimizeBox = false;
            Form.ShowInTaskbar = false;
            Form.StartPosition = FormStartPosition.Manual;
            Form.Text = Caption;
        }
    }
}
