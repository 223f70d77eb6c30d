using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// A three by three grid of cells; clicking a cell picks that alignment and raises Changed.
    /// </summary>
    public class StyleAlignment : Control
    {
        public enum StyleAlignments
        {
            TopLeft, TopCenter, TopRight,
            CenterLeft, Center, CenterRight,
            BottomLeft, BottomCenter, BottomRight,
            MiddleCenter = Center
        }

        public enum StyleAlignmentSize { Small, Large }

        private StyleAlignments _alignment = StyleAlignments.Center;
        private StyleAlignmentSize _cellSize = StyleAlignmentSize.Small;

        public event EventHandler Changed;

        public StyleAlignment()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(34, 34);
        }

        [DefaultValue(StyleAlignments.Center)]
        public StyleAlignments Alignment
        {
            get { return _alignment; }
            set { _alignment = value; Invalidate(); }
        }

        [DefaultValue(StyleAlignmentSize.Small)]
        public StyleAlignmentSize CellSize
        {
            get { return _cellSize; }
            set { _cellSize = value; Invalidate(); }
        }

        private Rectangle CellBounds(int Column, int Row)
        {
            int width = ClientSize.Width / 3, height = ClientSize.Height / 3;
            Rectangle cell = new Rectangle(Column * width, Row * height, width, height);
            int inset = _cellSize == StyleAlignmentSize.Small ? Math.Max(1, width / 4) : 1;
            cell.Inflate(-inset, -inset);
            return cell;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            for (int i = 0; i < 9; i++)
            {
                Rectangle cell = CellBounds(i % 3, i / 3);
                Brush brush = Enabled && (int)_alignment == i ? SystemBrushes.Highlight : SystemBrushes.ControlLightLight;
                e.Graphics.FillRectangle(brush, cell);
                e.Graphics.DrawRectangle(Enabled ? SystemPens.ControlDarkDark : SystemPens.ControlDark, cell);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int column = Math.Min(2, e.X * 3 / Math.Max(1, ClientSize.Width));
            int row = Math.Min(2, e.Y * 3 / Math.Max(1, ClientSize.Height));
            Alignment = (StyleAlignments)(row * 3 + column);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
