using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic.Gallery
{
    /// <summary>
    /// One choice in a GalleryDropDown: a tile in its BackColor with the image, the bold caption
    /// and, on a large item, the description under it; a small item is one line high with the
    /// description after the caption. Code names the choice for whoever handles the pick.
    /// </summary>
    public class GalleryItem : Button
    {
        private readonly string _code;
        private readonly string _description;
        private readonly bool _large;
        private bool _hot;

        internal GalleryItem(string Code, string Caption, string Description, Image Image, bool Large)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            _code = Code;
            _description = Description ?? "";
            _large = Large;
            Text = Caption;
            this.Image = Image;
            BackColor = Color.White;
            Size = new Size(320, Large ? 56 : 28);
        }

        /// <summary>The code the item was added with.</summary>
        public string Code
        {
            get { return _code; }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            _hot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            _hot = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            using (SolidBrush brush = new SolidBrush(BackColor)) g.FillRectangle(brush, bounds);
            using (Pen pen = new Pen(_hot ? PlasticPaint.HotBorder : Color.FromArgb(40, ForeColor), _hot ? 2 : 1))
                g.DrawRectangle(pen, bounds);

            Rectangle content = Rectangle.Inflate(bounds, -4, -3);
            Image image = Image;
            if (image != null)
            {
                int side = content.Height;
                float scale = System.Math.Min(1f, System.Math.Min((float)side / image.Width, (float)side / image.Height));
                Size size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                g.DrawImage(image, new Rectangle(content.X + (side - size.Width) / 2, content.Y + (side - size.Height) / 2, size.Width, size.Height));
                content = Rectangle.FromLTRB(content.X + side + 6, content.Y, content.Right, content.Bottom);
            }

            TextFormatFlags line = TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                Size caption = TextRenderer.MeasureText(g, Text, bold, content.Size, line);
                if (_large)
                {
                    TextRenderer.DrawText(g, Text, bold, new Rectangle(content.X, content.Y, content.Width, caption.Height), ForeColor, line | TextFormatFlags.Top);
                    Rectangle description = Rectangle.FromLTRB(content.X, content.Y + caption.Height + 1, content.Right, content.Bottom);
                    TextRenderer.DrawText(g, _description, Font, description, ForeColor,
                        TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                }
                else
                {
                    TextRenderer.DrawText(g, Text, bold, content, ForeColor, line | TextFormatFlags.VerticalCenter);
                    Rectangle description = Rectangle.FromLTRB(content.X + caption.Width + 4, content.Y, content.Right, content.Bottom);
                    TextRenderer.DrawText(g, _description, Font, description, SystemColors.GrayText, line | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
