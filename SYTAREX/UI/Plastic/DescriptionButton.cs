/*
 * Paints a choice button in two passes. First the face: when enabled and hovered, pressed or
 * checked it is lit, either with the Plastic state gradients or with a translucent highlight wash.
 * Otherwise it gets a framed gradient face, or nothing when ShowBackground is false. Then an inset
 * content area holds the image, vertically centred at the left, and the rest of that area is split
 * between a bold one-line caption and a word-wrapped description, stacked or side by side. Every
 * property setter invalidates so a change repaints, and Localize swaps both texts through the
 * localization service.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A large choice button, as in a picker drop-down: the image at the left, then a bold caption
    /// and a wrapped description. It lights up under the mouse and stays lit while Checked.
    /// </summary>
    public class DescriptionButton : PlasticButton, ILocalize
    {
        /// <summary>Where the caption sits against the description.</summary>
        public enum CaptionPositions
        {
            /// <summary>The caption on its own line above the description.</summary>
            Top,
            /// <summary>The caption in a column to the left of the description.</summary>
            Left
        }

        /// <summary>Colours of the lit (hover, pressed, checked) button.</summary>
        public enum DescriptionButtonHilightStyle
        {
            /// <summary>The system highlight colour, washed over the button.</summary>
            Normal,
            /// <summary>The Plastic hover, pressed and checked gradients.</summary>
            Custom
        }

        private string _description = "";
        private CaptionPositions _captionPosition = CaptionPositions.Top;
        private DescriptionButtonHilightStyle _hilightStyle = DescriptionButtonHilightStyle.Normal;
        private bool _showBackground = true;

        /// <summary>The bold caption; the same text as Text.</summary>
        public string Caption
        {
            get { return Text; }
            set { Text = value; Invalidate(); }
        }

        public string Description
        {
            get { return _description; }
            // Null is stored as an empty string, so OnPaint can pass the description straight to
            // DrawText.
            set { _description = value ?? ""; Invalidate(); }
        }

        [DefaultValue(CaptionPositions.Top)]
        public CaptionPositions CaptionPosition
        {
            get { return _captionPosition; }
            set { _captionPosition = value; Invalidate(); }
        }

        [DefaultValue(DescriptionButtonHilightStyle.Normal)]
        public DescriptionButtonHilightStyle HilightStyle
        {
            get { return _hilightStyle; }
            set { _hilightStyle = value; Invalidate(); }
        }

        /// <summary>Draws a framed gradient face at rest; when false the button is bare until lit.</summary>
        [DefaultValue(true)]
        public bool ShowBackground
        {
            get { return _showBackground; }
            set { _showBackground = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The face is inset 1 px at the left and top and 2 px at the right and bottom. A 100
            // px wide client gives a face from x=1 to x=98, which keeps the outline pen inside the
            // client area.
            Rectangle face = new Rectangle(1, 1, ClientSize.Width - 3, ClientSize.Height - 3);
            using (GraphicsPath path = PlasticPaint.RoundedRectangle(face, 3, true, true))
            {
                // A disabled button is never lit, even when Checked, so it falls through to the
                // plain background.
                bool lit = Enabled && (_hot || _pressed || Checked);
                if (lit && _hilightStyle == DescriptionButtonHilightStyle.Custom)
                {
                    Color top, bottom, border;
                    PlasticPaint.StateColors(_pressed, Checked, out top, out bottom, out border);
                    PlasticPaint.FillGradient(g, path, face, top, bottom);
                    PlasticPaint.Gloss(g, path, face);
                    using (Pen pen = new Pen(border)) g.DrawPath(pen, path);
                }
                else if (lit)
                {
                    // Alpha 90 when pressed or checked and 45 when only hot, so a checked or
                    // pressed button reads stronger than a hover.
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(_pressed || Checked ? 90 : 45, SystemColors.Highlight)))
                        g.FillPath(brush, path);
                    using (Pen pen = new Pen(SystemColors.Highlight)) g.DrawPath(pen, path);
                }
                else if (_showBackground)
                {
                    // A fully transparent BackColor would make the gradient fade to nothing, so
                    // the system control colour takes its place.
                    PlasticPaint.FillGradient(g, path, face, Color.White, BackColor.A == 0 ? SystemColors.Control : BackColor);
                    g.DrawPath(SystemPens.ControlDark, path);
                }
            }
            // Reset after the rounded path is drawn, so the image and text below are drawn with
            // smoothing off.
            g.SmoothingMode = SmoothingMode.None;

            // Content is the face shrunk by 6 px at each side and by 2 px at the top and bottom.
            Rectangle content = Rectangle.Inflate(face, -6, -2);
            Image image = Image;
            if (image != null)
            {
                // The image is drawn at its own size, not scaled. With a content height of 40 and
                // a 32 px image it is offset by 4 px from the top.
                Rectangle bounds = new Rectangle(content.X, content.Y + (content.Height - image.Height) / 2, image.Width, image.Height);
                if (Enabled) g.DrawImage(image, bounds);
                else ControlPaint.DrawImageDisabled(g, image, bounds.X, bounds.Y, Color.Transparent);
                // The text starts 8 px to the right of the image.
                content = Rectangle.FromLTRB(bounds.Right + 8, content.Y, content.Right, content.Bottom);
            }
            // When the image takes the whole width, no text is drawn.
            if (content.Width <= 0) return;

            Color color = Enabled ? ForeColor : SystemColors.GrayText;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                TextFormatFlags line = TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                TextFormatFlags wrap = TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                // Measured with the content size as the limit. Its width sizes the left column and
                // its height places the description in the stacked layout.
                Size caption = TextRenderer.MeasureText(g, Text, bold, content.Size, line);
                Rectangle description;
                if (_captionPosition == CaptionPositions.Left)
                {
                    // The caption column is capped at half the content width. A 150 px caption in
                    // a 200 px content area gets 100 px and ends in an ellipsis.
                    int width = System.Math.Min(caption.Width, content.Width / 2);
                    TextRenderer.DrawText(g, Text, bold, new Rectangle(content.X, content.Y, width, content.Height), color, line);
                    description = Rectangle.FromLTRB(content.X + width + 8, content.Y, content.Right, content.Bottom);
                }
                else
                {
                    TextRenderer.DrawText(g, Text, bold, new Rectangle(content.X, content.Y, content.Width, caption.Height), color, line);
                    // The description begins directly under the caption's measured height.
                    description = Rectangle.FromLTRB(content.X, content.Y + caption.Height, content.Right, content.Bottom);
                }
                // Skipped when the caption leaves no room for the description.
                if (description.Width > 0 && description.Height > 0)
                    TextRenderer.DrawText(g, _description, Font, description, color, wrap);
            }
        }

        /// <summary>Both the caption and the description carry localization ids.</summary>
        public void Localize(sytarexLocalization Service)
        {
            // The current texts are passed to the service as ids and replaced by what it returns.
            Text = Service.GetLocalizedString(Text);
            Description = Service.GetLocalizedString(Description);
        }
    }
}
