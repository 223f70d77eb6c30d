/*
 * Paints a panel with a caption band at the top and a filled client area below, in one of three
 * looks chosen by Style. OnPaint first works out the band height from Padding.Top and the font. It
 * then places the optional glyph, narrowing the caption rectangle after it, and measures the
 * caption text. Next it paints the chosen style's background, and draws the text last so it lies
 * over any fill. Every property setter and each text change calls Invalidate, so changes are
 * repainted at once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A container with a caption area at the top (as high as Padding.Top leaves room for) and a
    /// client area below it filled with ClientColor; Style sets how the caption is drawn.
    /// </summary>
    public class GroupBox : Panel
    {
        private Color _clientColor = SystemColors.Control;
        private Image _glyph;
        private GroupBoxStyles _style = GroupBoxStyles.Caption;

        public GroupBox()
        {
            // ResizeRedraw repaints the whole control on resize, since the frame, band and rule
            // all depend on its full size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>The caption; it is the control's Text.</summary>
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Fill of the client area below the caption.</summary>
        public Color ClientColor
        {
            get { return _clientColor; }
            set { _clientColor = value; Invalidate(); }
        }

        /// <summary>An image drawn before the caption.</summary>
        public Image Glyph
        {
            get { return _glyph; }
            set { _glyph = value; Invalidate(); }
        }

        public GroupBoxStyles Style
        {
            get { return _style; }
            set { _style = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The band is at least one font line plus 2 pixels high, and a larger Padding.Top
            // makes it taller. For example, Padding.Top 24 with a 13-pixel font gives header =
            // max(22, 15) = 22.
            int header = Math.Max(Padding.Top - 2, Font.Height + 2);
            Rectangle band = new Rectangle(0, 0, ClientSize.Width, header);
            Rectangle client = new Rectangle(0, header, ClientSize.Width, Math.Max(0, ClientSize.Height - header));

            // The caption is inset 4 pixels from each side of the band.
            Rectangle caption = new Rectangle(4, 0, band.Width - 8, header);
            if (_glyph != null)
            {
                // The glyph is at most 16 pixels square, centred vertically, and the caption then
                // starts 3 pixels after it.
                int size = Math.Min(16, header - 2);
                g.DrawImage(_glyph, new Rectangle(caption.X, (header - size) / 2, size, size));
                caption.X += size + 3;
                caption.Width -= size + 3;
            }
            // The measured width tells the Flat and Caption styles where the text ends.
            Size textSize = TextRenderer.MeasureText(g, Text, Font, caption.Size, TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;

            using (SolidBrush clientBrush = new SolidBrush(_clientColor))
            {
                switch (_style)
                {
                    case GroupBoxStyles.Header:
                        // A LinearGradientBrush cannot be built on a zero-width rectangle. The
                        // height is always at least one font line, so only the width needs
                        // checking.
                        if (band.Width > 0)
                        {
                            using (LinearGradientBrush shade = new LinearGradientBrush(band, SystemColors.ControlLightLight, SystemColors.ControlDark, LinearGradientMode.Vertical))
                                g.FillRectangle(shade, band);
                        }
                        // A dark line on the band's bottom row separates it from the client area.
                        g.DrawLine(SystemPens.ControlDarkDark, 0, header - 1, band.Width, header - 1);
                        g.FillRectangle(clientBrush, client);
                        break;

                    case GroupBoxStyles.Flat:
                        g.FillRectangle(clientBrush, client);
                        int rule = header / 2;
                        // The rule sits at mid-height and starts 3 pixels after the text, but not
                        // past the caption's right edge. It runs to 4 pixels short of the
                        // control's right edge.
                        g.DrawLine(SystemPens.ControlDark, Math.Min(caption.Right, caption.X + textSize.Width + 3), rule, band.Width - 4, rule);
                        break;

                    default:
                        // The frame's top edge is at header/2, so it crosses the caption's middle.
                        // Width and height are reduced by 1 because DrawRectangle draws one pixel
                        // beyond them, which keeps the right and bottom lines inside the control.
                        Rectangle frame = new Rectangle(0, header / 2, ClientSize.Width - 1, ClientSize.Height - header / 2 - 1);
                        g.FillRectangle(clientBrush, frame);
                        g.DrawRectangle(SystemPens.ControlDark, frame);
                        // The caption stands on the frame, over a patch of the client colour.
                        g.FillRectangle(clientBrush, caption.X - 2, 0, Math.Min(caption.Width, textSize.Width) + 4, header);
                        break;
                }
            }
            // EndEllipsis trims a caption that is wider than the caption rectangle.
            TextRenderer.DrawText(g, Text, Font, caption, Enabled ? ForeColor : SystemColors.GrayText, flags);
        }
    }
}
