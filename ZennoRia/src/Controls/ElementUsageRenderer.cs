/*
 * A WinForms control and static helpers that draw a row of equal-width bars, one per element,
 * centred in the drawing area with a "1" label at the left end and the element count at the right
 * end. In usage mode the bars are grey and are recoloured blue for used Tx elements and green for
 * used Rx elements. In marker mode the bars are black and an orange bar is laid over one element.
 * OnPaint picks the mode from RenderMode, and the two RenderUsage overloads reuse the same drawing
 * routines to draw onto a bitmap.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.Controls
{
	internal class ElementUsageRenderer : Control
	{
        /// <summary>
        /// Gap between bars in usage mode; DoRenderMarker uses its own local padding of the same
        /// size.
        /// </summary>
        private static int _intPadding = 2;

        public enum ElementUsageRenderModes
        {
            Usage,
            Marker
        }

        private int _intTxElements;
        private int _intRxElements;
        private ElementUsageRenderModes _renderMode;
        /// <summary>
        /// Start as empty arrays so painting before any assignment takes the zero-element early
        /// return.
        /// </summary>
        private bool[] _ablnTxElements = new bool[0];
        private bool[] _ablnRxElements = new bool[0];
        /// <summary>
        /// One-based element index for the orange marker; it may be fractional, so the marker can
        /// sit between bars.
        /// </summary>
        private float _fltMarkerElement = 1;

        public ElementUsageRenderer()
		{
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer
                | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable
                , true);
		}

	
        public bool[] TxElements
        {
            get
            {
                return _ablnTxElements;
            }
            set
            {
                _ablnTxElements = value;
                // The count is taken from the array here, so it stays equal to the array length
                // after each assignment.
                _intTxElements = _ablnTxElements.Length;
                this.Invalidate();
            }
        }

        public bool[] RxElements
        {
            get
            {
                return _ablnRxElements;
            }
            set
            {
                _ablnRxElements = value;
                _intRxElements = _ablnRxElements.Length;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Unlike the other setters, this one does not call Invalidate, so a mode change shows at
        /// the next repaint.
        /// </summary>
        public ElementUsageRenderModes RenderMode
        {
            get
            {
                return _renderMode;
            }
            set
            {
                _renderMode = value;
            }
        }

        public float MarkerElement
        {
            get
            {
                return _fltMarkerElement;
            }
            set
            {
                _fltMarkerElement = value;
                this.Invalidate();
            }
        }

        public int NumTxElements
        {
            get
            {
                return _intTxElements;
            }
            set
            {
                _intTxElements = value;
                // Replaces the array with a new all-false array of the given length, so earlier
                // usage flags are lost.
                _ablnTxElements = new bool[value];
                for(int e = 0; e < value; e++)
                {
                    _ablnTxElements[0] = false;
                }
            }
        }

        public int NumRxElements
        {
            get
            {
                return _intRxElements;
            }
            set
            {
                _intRxElements = value;
                _ablnRxElements = new bool[value];
                for (int e = 0; e < value; e++)
                {
                    _ablnRxElements[0] = false;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Marker mode draws only the Tx element count and ignores both usage arrays.
            if (_renderMode == ElementUsageRenderModes.Marker)
            {
                DoRenderMarker(e.Graphics, _intTxElements, _fltMarkerElement);
                return;
            }
            else
            {
                DoRender(e.Graphics, this.BackColor, ref _ablnTxElements, ref _ablnRxElements);
            }
        }

        /// <summary>
        /// Clears the bitmap to white first, because DoRender fills the whole clip area with the
        /// given colour.
        /// </summary>
        public static void RenderUsage(Bitmap bitmap, bool[] _ablnTxElementUsage, bool[] _ablnRxElementUsage)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                DoRender(g, Color.White, ref _ablnTxElementUsage, ref _ablnRxElementUsage);
            }
        }

        public static void RenderUsage(Bitmap bitmap, int TotalElements, float MarkerElement)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                DoRenderMarker(g, TotalElements, MarkerElement);
            }
        }

        /// <summary>
        /// Draws no background, so the marker is laid over whatever the surface already holds.
        /// </summary>
        public static void DoRenderMarker(Graphics g, int TotalElements, float MarkerElement)
        {
            Size s = new Size(4, 40);
            int padding = 2;

            if (TotalElements == 0) return;

            using (Font font = new Font("Tahoma", 9))
            {
                using (StringFormat SF = new StringFormat())
                {
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    int ix = s.Width;
                    int u = padding + ix;
                    // Narrows each bar one pixel at a time until the row fits. With width 100 and
                    // 20 elements, 6×20=120 and 5×20=100, so the loop stops at a bar width of 3.
                    while (u * TotalElements > g.VisibleClipBounds.Width && ix > 0)
                    {
                        ix--;
                        u = padding + ix;
                    }

                    // Left edge that centres the row; u * TotalElements / 2 is integer division
                    // before the float subtraction.
                    int l = (int)(g.VisibleClipBounds.Width / 2 - u * TotalElements / 2);

                    SizeF textsize = g.MeasureString("0", font);

                    // Centres the bar height plus one text line and the padding vertically.
                    int k = (int)(g.VisibleClipBounds.Height / 2 - (s.Height + textsize.Height + padding) / 2);

                    SF.Alignment = StringAlignment.Near;
                    g.DrawString("1", font, Brushes.DimGray, l - padding, k + padding + s.Height, SF);

                    for (int e = 0; e < TotalElements; e++)
                    {
                        g.FillRectangle(Brushes.Black, l, k, ix, s.Height);

                        l += u;
                    }

                    SF.Alignment = StringAlignment.Far;
                    // After the loop, l is the right end of the row, so the far-aligned count ends
                    // there.
                    g.DrawString(TotalElements.ToString(), font, Brushes.DimGray, l, k + padding + s.Height, SF);

                    // Recomputes the row's left edge and steps MarkerElement-1 bar pitches from
                    // it. With u=6, element 3 starts 12 pixels in, and the orange bar is offset 1
                    // pixel and is u-4 wide and 5 pixels taller at each end.
                    float x1 = g.VisibleClipBounds.Width / 2 - (u * TotalElements / 2) + (MarkerElement - 1) * u;
                    g.FillRectangle(Brushes.Orange, x1+1, k - 5, u - 4, s.Height + 10);

                }
            }
        }

        protected static void DoRender(Graphics g, Color BackColor, ref bool[] _ablnTxElementUsage, ref bool[] _ablnRxElementUsage)
        {
            // Paints the background first, so repeated paints leave no old bars behind.
            g.FillRectangle(new SolidBrush(BackColor), g.VisibleClipBounds);

            int TotalElements = _ablnTxElementUsage.Length;
            int TotalMonitorElements = _ablnRxElementUsage.Length;

            if (TotalElements == 0) return;

            Size s = new Size(4, 40);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            int ix = s.Width;
            int x = _intPadding + ix;

            // Like the marker path, this loop stops at zero element width, so very many elements
            // still end with a row of padding-spaced gaps.
            while (x * TotalElements > g.VisibleClipBounds.Width && ix > 0)
            {
                ix--;
                x = _intPadding + ix;
            }

            // With width 200 and 50 elements the loop gives a bar width of 2 and x=4, so l = 100 -
            // 200/2 = 0 and the row spans the full width.
            int l = (int)(g.VisibleClipBounds.Width / 2 - x * TotalElements / 2);

                
            using(Font font = new Font("Tahoma", 8))
            {
                SizeF textsize = g.MeasureString("0", font);

                int k = (int)(g.VisibleClipBounds.Height / 2 - (s.Height + textsize.Height + _intPadding) / 2);
                int t = 0;
                // When an Rx array is present, t is half the bar height; a bar that is both Tx and
                // Rx then shows blue on top and green below.
                if (TotalMonitorElements > 0) t = s.Height / 2;

                using(StringFormat SF = new StringFormat())
                {

                    SF.Alignment = StringAlignment.Near;
                    g.DrawString("1", font, Brushes.DimGray, l - _intPadding, k + _intPadding + s.Height, SF);

                    // All bars are drawn grey first, and the coloured passes then paint over them,
                    // so the order of the three loops matters.
                    for (int e = 0; e < TotalElements; e++)
                    {
                        g.FillRectangle(Brushes.DarkGray, l + e * x, k, ix, s.Height);
                    }


                    for (int e = 0; e < TotalElements; e++)
                    {
                        if (_ablnTxElementUsage[e])
                        {
                            g.FillRectangle(Brushes.Blue, l + e * x, k, ix, s.Height);
                        }
                    }

                    // Rx indexes into the Tx array, so Rx entries beyond the Tx array are not
                    // drawn.
                    for (int e = 0; e < TotalMonitorElements && e < TotalElements; e++)
                    {
                        if (_ablnRxElementUsage[e])
                        {
                            if (_ablnTxElementUsage[e])
                            {
                                g.FillRectangle(Brushes.Green, l + e * x, k + t, ix, s.Height - t);
                            }
                            else
                            {
                                // An Rx-only element is filled green over the full height.
                                g.FillRectangle(Brushes.Green, l + e * x, k, ix, s.Height);
                            }
                        }
                    }

                    SF.Alignment = StringAlignment.Far;
                    g.DrawString(TotalElements.ToString(), font, Brushes.DimGray, l + x * TotalElements, k + _intPadding + s.Height, SF);

                    // The Tx/Rx legend is drawn only when an Rx array is present, with Tx ending
                    // at the centre and Rx starting there.
                    if (t > 0)
                    {
                        g.DrawString("▪ Tx ", font, Brushes.Blue, g.VisibleClipBounds.Width / 2, k + _intPadding + s.Height, SF);
                        SF.Alignment = StringAlignment.Near;
                        g.DrawString(" ▪ Rx", font, Brushes.Green, g.VisibleClipBounds.Width / 2, k + _intPadding + s.Height, SF);
                    }
                }
            }
        }
    }
}
