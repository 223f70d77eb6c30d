using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Style;

namespace MiraRa
{
    /// <summary>
    /// Appearance dialog for the selected graphics: line colour, weight, dash style and caps, fill
    /// colour and text colour and scale. LoadGraphic fills it from one graphic, UpdateGraphic
    /// writes it to a graphic; Apply is raised by the Apply button while the dialog stays open.
    /// </summary>
    public class frmProperties : Form
    {
        /// <summary>
        /// The text scale is shown as a whole number, as in CADSurface's style panel.
        /// </summary>
        private const float TEXT_SCALE_FACTOR = 10f;

        public event EventHandler Apply;

        private StyleColor lineColor = new StyleColor();
        private StyleLineWeight lineWeight = new StyleLineWeight();
        private StyleLineStyle lineStyle = new StyleLineStyle();
        private StyleLineEnd lineCapStart = new StyleLineEnd();
        private StyleLineEnd lineCapEnd = new StyleLineEnd();
        private StyleColor fillColor = new StyleColor();
        private StyleColor textColor = new StyleColor();
        private StyleFontScale textSize = new StyleFontScale();

        public frmProperties()
        {
            lineCapStart.PreviewStyle = StyleLineEnd.LineCapModes.Base;
            lineCapEnd.PreviewStyle = StyleLineEnd.LineCapModes.End;
            fillColor.ShowNone = true;
            textColor.ShowAlpha = true;

            int top = 12;
            AddRow("Line Color", lineColor, ref top);
            AddRow("Line Weight", lineWeight, ref top);
            AddRow("Line Style", lineStyle, ref top);
            AddRow("Start Cap", lineCapStart, ref top);
            AddRow("End Cap", lineCapEnd, ref top);
            AddRow("Fill Color", fillColor, ref top);
            AddRow("Text Color", textColor, ref top);
            AddRow("Text Scale", textSize, ref top);

            Button cmdOK = AddButton("OK", 12, top + 8);
            cmdOK.DialogResult = DialogResult.OK;
            Button cmdCancel = AddButton("Cancel", 92, top + 8);
            cmdCancel.DialogResult = DialogResult.Cancel;
            Button cmdApply = AddButton("Apply", 172, top + 8);
            cmdApply.Click += delegate { if (Apply != null) Apply(this, EventArgs.Empty); };

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(256, top + 44);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Properties";
        }

        private void AddRow(string Caption, Control Editor, ref int Top)
        {
            Label label = new Label();
            label.Text = Caption;
            label.Location = new Point(12, Top);
            label.Size = new Size(110, 18);
            Editor.Location = new Point(130, Top);
            Editor.Size = new Size(110, 16);
            Controls.Add(label);
            Controls.Add(Editor);
            Top += 24;
        }

        private Button AddButton(string Caption, int Left, int Top)
        {
            Button button = new Button();
            button.Text = Caption;
            button.Location = new Point(Left, Top);
            button.Size = new Size(72, 24);
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Shows Graphic's style. Fill and text rows are enabled only for graphics that have them.
        /// </summary>
        public void LoadGraphic(esgGraphic Graphic)
        {
            lineColor.Color = Graphic.LineColor;
            lineWeight.LineWeight = Graphic.LineWidth;
            lineStyle.LineStyle = Graphic.LineDashStyle;
            lineCapStart.LineCapStyle = Graphic.LineStartCap;
            lineCapEnd.LineCapStyle = Graphic.LineEndCap;

            fillColor.Enabled = Graphic is IGeometryFill;
            SolidBrush brush = Graphic.FillStyle as SolidBrush;
            fillColor.Color = brush == null ? Color.Empty : brush.Color;

            IGeometryText text = Graphic as IGeometryText;
            textColor.Enabled = textSize.Enabled = text != null;
            if (text != null)
            {
                textColor.Color = text.TextColor;
                textSize.FontScale = (int)Math.Round(text.TextScale * TEXT_SCALE_FACTOR);
            }
        }

        /// <summary>
        /// Writes the dialog's style to Graphic: the line always, the fill and text only where
        /// the graphic has them. An empty fill colour removes the fill.
        /// </summary>
        public void UpdateGraphic(esgGraphic Graphic)
        {
            Graphic.LineColor = lineColor.Color;
            Graphic.LineWidth = lineWeight.LineWeight;
            Graphic.LineDashStyle = lineStyle.LineStyle;
            Graphic.LineStartCap = lineCapStart.LineCapStyle;
            Graphic.LineEndCap = lineCapEnd.LineCapStyle;

            if (Graphic is IGeometryFill)
                Graphic.FillStyle = fillColor.Color == Color.Empty ? null : new SolidBrush(fillColor.Color);

            IGeometryText text = Graphic as IGeometryText;
            if (text != null)
            {
                text.TextColor = textColor.Color;
                text.TextScale = textSize.FontScale / TEXT_SCALE_FACTOR;
            }
        }
    }
}
