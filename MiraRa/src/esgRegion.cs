/*
 * Tracks the bounding extents of geometry as a mutable value-type box, growing its four sides as
 * points, lines, graphics or other boxes are folded in. A box starts from a seed (a point, a line,
 * a point array or a graphic's bounding points) or as Empty, and each UpdateExtents overload
 * widens it. NaN sides mean nothing has been added yet, so the first valid input sets all four
 * sides at once. Width, the centers and the nine anchor points are computed on demand from the raw
 * sides, and Offset, Pad and CenterAt move or resize the box in place. Implicit conversions bridge
 * to esgRectangle and the Y-down System.Drawing.RectangleF.
 */
using System;
using System.Drawing;
using SYTAREX.UI.Style;

namespace MiraRa
{
    /// <summary>
    /// An axis-aligned box in world coordinates with Y pointing up (Top &gt;= Bottom). NaN in any
    /// side marks it empty.
    /// </summary>
    public struct esgRegion
    {
        /// <summary>
        /// The four sides are raw doubles, and a NaN in any of them means the box holds no extents.
        /// Being internal, they can be written directly as well as through the property setters,
        /// and neither path checks that Top &gt;= Bottom or Left &lt;= Right.
        /// </summary>
        internal double _Bottom;
        internal double _Left;
        internal double _Right;
        internal double _Top;
        /// <summary>
        /// Copies the four sides exactly as they are, NaN included, and Clone relies on this.
        /// </summary>
        public esgRegion(esgRegion Region)
        {
            this._Top = Region._Top;
            this._Bottom = Region._Bottom;
            this._Left = Region._Left;
            this._Right = Region._Right;
        }

        /// <summary>
        /// A struct constructor must assign every field before calling an instance method, so the
        /// start point seeds all four sides first. UpdateExtents then widens toward the end point,
        /// or leaves a single-point box if the end point is invalid.
        /// </summary>
        public esgRegion(esgLine Line)
        {
            this._Top = Line.Start.Y;
            this._Bottom = Line.Start.Y;
            this._Left = Line.Start.X;
            this._Right = Line.Start.X;
            UpdateExtents(Line.End);
        }

        /// <summary>
        /// Yields a zero-size box at the point, which counts as non-empty as long as neither
        /// coordinate is NaN.
        /// </summary>
        public esgRegion(esgPoint Point)
        {
            this._Top = Point.Y;
            this._Bottom = Point.Y;
            this._Left = Point.X;
            this._Right = Point.X;
        }
        
        /// <summary>
        /// The first element seeds the box, so the array needs at least one element, since indexing
        /// an empty array throws. Later points go through UpdateExtents, which skips invalid ones.
        /// </summary>
        public esgRegion(esgPoint[] Points)
        {
            this._Top = Points[0].Y;
            this._Bottom = Points[0].Y;
            this._Left = Points[0].X;
            this._Right = Points[0].X;
            for (int i = 1; i < Points.Length; i++)
            {
                UpdateExtents(Points[i]);
            }
        }

        public esgRegion(esgGraphic Graphic)
        {
            esgPoint[] bnd = Graphic.BoundingPoints();
            // A null bound, or a graphic marked FitIgnore, gives an empty (NaN) region, which
            // leaves merged extents as they are.
            if (bnd != null && !Graphic.FitIgnore)
            {
                // Seeds the box the same way as the array constructor: the first bounding point
                // sets all four sides and the later ones widen them.
                this._Top = bnd[0].Y;
                this._Bottom = bnd[0].Y;
                this._Left = bnd[0].X;
                this._Right = bnd[0].X;
                for (int i = 1; i < bnd.Length; i++)
                {
                    UpdateExtents(bnd[i]);
                }
            }
            else
            {
                this._Top = double.NaN;
                this._Bottom = double.NaN;
                this._Left = double.NaN;
                this._Right = double.NaN;
            }
        }

        /// <summary>
        /// Abs keeps the width non-negative even for an inverted box, such as one left by a
        /// negative Pad. For example, Left 2 and Right 10 give 8, while an empty box gives NaN.
        /// </summary>
        public double Width
        {
            get
            {
               return Math.Abs(Left - Right);
            }
        }

        public double Height
        {
            get
            {
                return Math.Abs(Top - Bottom);
            }
        }

        public double CenterX
        {
            get
            {
                // The midpoint is Left plus half the span: Left 2 and Right 10 give 2 + 4 = 6.
                return this._Left + ( ( this._Right - Left) / 2);
            }
        }

        public double CenterY
        {
            get
            {
                // Same midpoint rule on the vertical axis: Bottom 0 and Top 4 give 0 + 2 = 2.
                return this._Bottom + (( this._Top - Bottom) / 2);
            }
        }
        /// <summary>
        /// Each anchor property builds a new Vertex point from the current sides, so later changes
        /// to the box do not move points that were already returned.
        /// </summary>
        public esgPoint TopLeft
        {
            get
            {
                return new esgPoint(this._Left, this._Top, PointTypes.Vertex);
            }
        }
        public esgPoint TopCenter
        {
            get
            {
                return new esgPoint(CenterX, this._Top, PointTypes.Vertex);
            }
        }
        public esgPoint TopRight
        {
            get
            {
                return new esgPoint(this._Right, this._Top, PointTypes.Vertex);
            }
        }
        public esgPoint CenterLeft
        {
            get
            {
                return new esgPoint(this._Left, CenterY, PointTypes.Vertex);
            }
        }
        public esgPoint CenterRight
        {
            get
            {
                return new esgPoint(this._Right, CenterY, PointTypes.Vertex);
            }
        }
        public esgPoint BottomLeft
        {
            get
            {
                return new esgPoint(this._Left, this._Bottom, PointTypes.Vertex);
            }
        }
        public esgPoint BottomCenter
        {
            get
            {
                return new esgPoint(CenterX, this._Bottom, PointTypes.Vertex);
            }
        }
        public esgPoint BottomRight
        {
            get
            {
                return new esgPoint(this._Right, this._Bottom, PointTypes.Vertex);
            }
        }
        public esgPoint Center
        {
            get
            {
                return new esgPoint(CenterX, CenterY, PointTypes.Vertex);
            }
        }
        /// <summary>
        /// The double sides are narrowed to float here, so very large or very precise values lose
        /// digits.
        /// </summary>
        public System.Drawing.SizeF Size
        {
            get
            {
                return new SizeF((float)Width, (float)Height);
            }
        }
        public bool IsEmpty
        {
            get
            {
                // Any single NaN side makes the region empty. Empty and Clear rely on this to mark
                // "no extents yet".
                return (double.IsNaN(this._Top)
                            || (double.IsNaN(this._Bottom)
                            || double.IsNaN(this._Left))
                            || double.IsNaN(this._Right));
            }
        }

        public double Top
        {
            get
            {
                return this._Top;
            }
            set
            {
                this._Top = value;
            }
        }
        public double Bottom
        {
            get
            {
                return this._Bottom;
            }
            set
            {
                this._Bottom = value;
            }
        }
        public double Left
        {
            get
            {
                return this._Left;
            }
            set
            {
                this._Left = value;
            }
        }
        public double Right
        {
            get
            {
                return this._Right;
            }
            set
            {
                this._Right = value;
            }
        }

        /// <summary>
        /// A default-constructed struct has all sides at 0, which is a real zero-size box at the
        /// origin. Clear turns every side to NaN so the result reports IsEmpty, making this, and
        /// not new esgRegion(), the way to start an accumulation.
        /// </summary>
        public static esgRegion Empty
        {
            get
            {
                esgRegion region2 = new esgRegion();
                region2.Clear();
                return region2;
            }
        }

        /// <summary>
        /// Invalid points are skipped. The first valid point into an empty region sets all four
        /// sides.
        /// </summary>
        public void UpdateExtents(esgPoint Point)
        {
            if (!Point.IsValid)
            {
                return;
            }
            if (IsEmpty)
            {
                _Top = Point.Y;
                _Bottom = Point.Y;
                _Left = Point.X;
                _Right = Point.X;
            }
            else
            {
                // The else-if assumes Left <= Right. That holds for regions built only through
                // UpdateExtents.
                if (Point.X < _Left)
                {
                    _Left = Point.X;
                }
                else if (Point.X > _Right)
                {
                    _Right = Point.X;
                }
                // Y works like X with Top as the larger side. With Top 4 and Bottom 0, a point at
                // Y 7 raises Top to 7 and skips the Bottom test.
                if (Point.Y > _Top)
                {
                    _Top = Point.Y;
                }
                else if (Point.Y < _Bottom)
                {
                    _Bottom = Point.Y;
                }
            }
        }

        public void UpdateExtents(esgPoint[] Points)
        {
            // The array itself must not be null, because foreach over null throws.
            foreach (esgPoint point in Points)
            {
                UpdateExtents(point);
            }
        }

        public void UpdateExtents(esgGraphic Graphic)
        {
            // Unlike the constructor, a FitIgnore graphic or a null bound leaves the current box
            // unchanged instead of clearing it. A null bound becomes an empty array, so the loop
            // runs zero times.
            if (!Graphic.FitIgnore)
            {
                foreach (esgPoint point in Graphic.BoundingPoints() ?? new esgPoint[0])
                {
                    UpdateExtents(point);
                }
            }
        }

        public void UpdateExtents(esgRegion Region)
        {
            // An empty incoming box is ignored, and an empty current box simply takes the incoming
            // sides. Otherwise four independent tests keep the outer value on each side, so the
            // merge order does not change the result: Left/Right 0..4 merged with -2..3 gives
            // -2..4.
            if (!Region.IsEmpty)
            {
                if (IsEmpty)
                {
                    _Top = Region._Top;
                    _Bottom = Region._Bottom;
                    _Left = Region._Left;
                    _Right = Region._Right;
                }
                else
                {
                    if (Region._Left < _Left)
                    {
                        _Left = Region._Left;
                    }
                    if (Region._Top > _Top)
                    {
                        _Top = Region._Top;
                    }
                    if (Region._Right > _Right)
                    {
                        _Right = Region._Right;
                    }
                    if (Region._Bottom < _Bottom)
                    {
                        _Bottom = Region._Bottom;
                    }
                }
            }
        }
        public esgRegion Clone()
        {
            // Assignment of a struct already copies it, and this returns an equivalent copy
            // through the copy constructor.
            return new esgRegion(this);
        }
        /// <summary>
        /// The reference box is passed by ref, but only its Center is read and it is not changed.
        /// </summary>
        public void CenterAt(ref esgRegion Reference)
        {
            CenterAt(Reference.Center);
        }
        public void CenterAt(esgPoint Reference)
        {
            // Shifts by the gap between the target and the current center, keeping Width and
            // Height. For example, center (6, 3) moved to (0, 0) offsets by (-6, -3), and an empty
            // box stays NaN.
            Offset(Reference.X - CenterX, Reference.Y - CenterY);
        }
        public void Clear()
        {
            // All four sides go to NaN, although one NaN side would already satisfy IsEmpty.
            this._Left = double.NaN;
            this._Right = double.NaN;
            this._Top = double.NaN;
            this._Bottom = double.NaN;
        }
        public override string ToString()
        {
            // Prints the raw sides, so an empty box shows NaN for each side.
            return string.Format("Left={0} ~ Right={1} ~ Top={2} ~ Bottom={3}", this._Left, this._Right, this._Top, this._Bottom);
        }

        /// <summary>
        /// Moves opposite sides by the same amount, so Width and Height stay the same and NaN sides
        /// stay NaN.
        /// </summary>
        public void Offset(double X, double Y)
        {
            this._Left += X;
            this._Right += X;
            this._Top += Y;
            this._Bottom += Y;
        }
        /// <summary>
        /// A negative padding shrinks the box and can make it inverted.
        /// </summary>
        public void Pad(double padding)
        {
            // Each side moves outward by padding. Left 0, Right 4, Top 4 and Bottom 0 padded by 1
            // give Left -1, Right 5, Top 5 and Bottom -1, so Width grows by twice the padding.
            this._Top += padding;
            this._Right += padding;
            this._Bottom -= padding;
            this._Left -= padding;
        }

        public esgPoint GetLocation(StyleAlignment.StyleAlignments Alignment)
        {
            // Each of the nine listed style alignments maps to the anchor point with the same
            // name.
            switch (Alignment)
            {
                case StyleAlignment.StyleAlignments.TopLeft:
                    return this.TopLeft;

                case StyleAlignment.StyleAlignments.TopCenter:
                    return this.TopCenter;

                case StyleAlignment.StyleAlignments.TopRight:
                    return this.TopRight;

                case StyleAlignment.StyleAlignments.CenterLeft:
                    return this.CenterLeft;

                case StyleAlignment.StyleAlignments.Center:
                    return this.Center;

                case StyleAlignment.StyleAlignments.CenterRight:
                    return this.CenterRight;

                case StyleAlignment.StyleAlignments.BottomLeft:
                    return this.BottomLeft;

                case StyleAlignment.StyleAlignments.BottomCenter:
                    return this.BottomCenter;

                case StyleAlignment.StyleAlignments.BottomRight:
                    return this.BottomRight;
            }
            // An alignment not listed here falls back to TopLeft.
            return this.TopLeft;
        }


        public static implicit operator esgRegion(esgRectangle Value)
        {
            return new esgRegion(Value);
        }

        public static implicit operator esgRegion(System.Drawing.RectangleF Value)
        {
            // RectangleF is Y-down, so its Y becomes Top and the bottom is Y - Height. An 8 by 4
            // rectangle at (2, 10) spans Top 10 to Bottom 6.
            esgRegion theRegion = new esgRegion(new esgPoint(Value.X, Value.Y, PointTypes.Vertex));
            theRegion.UpdateExtents(new esgPoint(Value.X + Value.Width, Value.Y - Value.Height, PointTypes.Vertex));
            return theRegion;
        }

        public static implicit operator esgRectangle(esgRegion Value)
        {
            // Passes freshly built top-left and bottom-right anchor points taken from the current
            // sides.
            return new esgRectangle(Value.TopLeft, Value.BottomRight);
        }

        public static implicit operator RectangleF(esgRegion Value)
        {
            // The Y-up Top is used as the RectangleF Y, which is the reverse of the incoming
            // conversion above.
            return new RectangleF((float)Value._Left, (float)Value._Top, (float)Value.Width, (float)Value.Height);
        }

    }
}
