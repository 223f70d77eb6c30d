/*
 * Modal dialog that asks for the pixel width and height of an exported picture. AddSize builds a
 * captioned NumericUpDown row for each value, and OK or Cancel closes the dialog through its
 * DialogResult. A caller can preset ExportWidth and ExportHeight, show the dialog, and read them
 * back after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa.Utilities
{
    /// <summary>
    /// Asks for the size in pixels of the picture that Export Drawing writes.
    /// </summary>
    public class frmExportDrawing : Form
    {
        private NumericUpDown valWidth;
        private NumericUpDown valHeight;

        public frmExportDrawing()
        {
            Text = "Export Drawing";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(250, 110);

            // Defaults are 1024 by 768, with the Height row 30 pixels below the Width row.
            valWidth = AddSize("Width", 12, 1024);
            valHeight = AddSize("Height", 42, 768);

            Button cmdOK = new Button { Text = "OK", Location = new Point(82, 76), Size = new Size(75, 26), DialogResult = DialogResult.OK };
            Button cmdCancel = new Button { Text = "Cancel", Location = new Point(163, 76), Size = new Size(75, 26), DialogResult = DialogResult.Cancel };
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
        }

        private NumericUpDown AddSize(string Caption, int Top, int Value)
        {
            Controls.Add(new Label { Text = Caption, Location = new Point(12, Top + 3), Size = new Size(60, 20) });
            // Minimum and Maximum are set before Value because NumericUpDown's default Maximum is
            // 100, so setting 1024 first would throw.
            NumericUpDown Box = new NumericUpDown { Location = new Point(80, Top), Size = new Size(90, 22), Minimum = 16, Maximum = 10000, Value = Value };
            Controls.Add(Box);
            Controls.Add(new Label { Text = "pixels", Location = new Point(176, Top + 3), Size = new Size(60, 20) });
            return Box;
        }

        /// <summary>
        /// Width of the picture, in pixels.
        /// </summary>
        public int ExportWidth
        {
            get { return (int)valWidth.Value; }
            // A value outside 16 to 10000 makes the NumericUpDown setter throw
            // ArgumentOutOfRangeException rather than clamp.
            set { valWidth.Value = value; }
        }

        /// <summary>
        /// Height of the picture, in pixels.
        /// </summary>
        public int ExportHeight
        {
            get { return (int)valHeight.Value; }
            set { valHeight.Value = value; }
        }
    }
}
