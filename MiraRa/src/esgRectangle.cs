/*
 * Keeps an axis-parallel rectangle as two opposite corners inherited from esgLine, and derives
 * from them its view-space drawing, hit area, sides, snap points, handles and DXF output. Because
 * the corners may arrive in any order, ViewRectangle and IsGeometryDuplicate compare minimums and
 * maximums or edges rather than Start and End directly. Subclasses such as esgEllipse reuse the
 * handles, snapping and hit testing, and change the shape only through Draw and AddOutline. Any
 * handle edit writes straight into Start or End and then calls Invalidate, so the cached hit area
 * is rebuilt afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Rectangle with sides parallel to the axes, held as two opposite corners: Start and End.
    /// The corners, sides, Center, Width and Height come from esgLine. Handles are numbered
    /// clockwise from Start: corners 1, 3, 5 (End) and 7, side middles 2, 4, 6 and 8, and 9 the
    /// centre, which moves the whole rectangle.
    /// </summary>
    public class esgRectangle : esgLine, IGeometryFill
    {
        public esgRectangle()
        {
        }

        /// <summary>
        /// Left and Top become Start, and Right and Bottom become End.
        /// </summary>
        public esgRectangle(RectangleF Rectangle)
            : base(Rectangle.Left, Rectangle.Top, Rectangle.Right, Rectangle.Bottom)
        {
        }

        public esgRectangle(double StartX, double StartY, double EndX, double EndY)
            : base(StartX, StartY, EndX, EndY)
        {
        }

        public esgRectangle(Color Color, float Weight, double StartX, double StartY, double EndX, double EndY)
            : base(Color, Weight, StartX, StartY, EndX, EndY)
        {
        }

        public esgRectangle(esgPoint Start, esgPoint End)
            : base(Start, End)
        {
        }

        public esgRectangle(Color Color, float Weight, esgPoint Start, esgPoint End)
            : base(Color, Weight, Start, End)
        {
        }

        public override string GeometryTypeName
        {
            get { return "Rectangle"; }
        }

        public override esgGraphic Clone()
        {
            esgRectangle rval = new esgRectangle();
            rval.Copy(this);
            return rval;
        }

        /// <summary>
        /// The rectangle in view pixels, whichever way its corners were given.
        /// </summary>
        public Rectangle ViewRectangle(RenderSurface Surface)
        {
            PointF p1 = Surface.TransWorldToView(Start);
            PointF p2 = Surface.TransWorldToView(End);
            // The minimums and maximums reorder the corners, so a rectangle drawn from any corner,
            // or flipped by the view's Y axis, still yields a positive width and height before
            // rounding.
            return Rectangle.Round(RectangleF.FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y)));
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            Rectangle rect = ViewRectangle(Surface);
            // The fill goes down first so that the outline is drawn over its edge.
            if (FillStyle != null)
                dc.FillRectangle(FillStyle, rect);
            dc.DrawRectangle(LineStyle, rect);
        }

        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = new GraphicsPath();
            AddOutline(AreaPath, ViewRectangle(Surface));
            // An unfilled shape is hit only on a band the width of AreaPen around its outline,
            // while a filled one is hit anywhere inside.
            if (FillStyle == null)
            {
                // Any exception from Widen is caught, and the unwidened path is used for the
                // region.
                try
                {
                    AreaPath.Widen(AreaPen);
                }
                catch
                {
                }
            }
            AreaRegion = new Region(AreaPath);
        }

        /// <summary>
        /// Adds the outline, in view pixels, for the hit area; esgEllipse adds an ellipse.
        /// </summary>
        protected virtual void AddOutline(GraphicsPath Path, Rectangle Rect)
        {
            // The rectangle is in view pixels, as ViewRectangle returns it.
            Path.AddRectangle(Rect);
        }

        /// <summary>
        /// The four sides, clockwise from the top left corner.
        /// </summary>
        public override esgLine[] Lines()
        {
            // SnapMiddle, SnapNearest and DxfExport all work from these four lines.
            return new esgLine[]
            {
                new esgLine(TopLeft, TopRight),
                new esgLine(TopRight, BottomRight),
                new esgLine(BottomRight, BottomLeft),
                new esgLine(BottomLeft, TopLeft)
            };
        }

        public override esgPoint[] SnapPoints()
        {
            return new esgPoint[] { TopLeft, TopRight, BottomRight, BottomLeft };
        }

        public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            // SnapLines keeps the candidate closest to PointRef across all four sides, within
            // Tolerance.
            return esgPolyline.SnapLines(Lines(), PointRef, Tolerance, true, out PointSnap);
        }

        public override bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            return esgPolyline.SnapLines(Lines(), PointRef, Tolerance, false, out PointSnap);
        }

        public override string Readout(IFormatReadout Formatter)
        {
            // Each dimension is rounded to one decimal place before it is formatted, for example
            // "12.3 x 4.0".
            return string.Format("{0} x {1}", Formatter.FormatDistance(Math.Round(Width, 1)), Formatter.FormatDistance(Math.Round(Height, 1)));
        }

        public override int HandleCount
        {
            get { return 8; }
        }

        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            esgPoint c = Center;
            // Each handle takes its X from one corner and its Y from the other or from the centre,
            // so with Start (0,0) and End (10,4) handle 3 is (10,0).
            switch (handleNumber)
            {
                case 1: return new esgPoint(Start.X, Start.Y, PointTypes.Vertex);
                case 2: return new esgPoint(c.X, Start.Y, PointTypes.Vertex);
                case 3: return new esgPoint(End.X, Start.Y, PointTypes.Vertex);
                case 4: return new esgPoint(End.X, c.Y, PointTypes.Vertex);
                case 5: return new esgPoint(End.X, End.Y, PointTypes.Vertex);
                case 6: return new esgPoint(c.X, End.Y, PointTypes.Vertex);
                case 7: return new esgPoint(Start.X, End.Y, PointTypes.Vertex);
                case 8: return new esgPoint(Start.X, c.Y, PointTypes.Vertex);
                // Any other handle number, 9 included, gives the centre.
                default: return c;
            }
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 2:
                case 6:
                    return Cursors.SizeNS;
                case 4:
                case 8:
                    return Cursors.SizeWE;
                default:
                    return Cursors.SizeAll;
            }
        }

        /// <summary>
        /// A corner handle moves that corner, a side handle that side, and 9 the whole rectangle.
        /// </summary>
        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            switch (handleNumber)
            {
                // Each case changes only the coordinates that its handle was built from in
                // GetHandle, so the sides stay parallel to the axes.
                case 1: Start.X = point.X; Start.Y = point.Y; break;
                case 2: Start.Y = point.Y; break;
                case 3: End.X = point.X; Start.Y = point.Y; break;
                case 4: End.X = point.X; break;
                case 5: End.X = point.X; End.Y = point.Y; break;
                case 6: End.Y = point.Y; break;
                case 7: Start.X = point.X; End.Y = point.Y; break;
                case 8: Start.X = point.X; break;
                // This offset moves the rectangle until its centre lands on point.
                case 9: Move(point.X - Center.X, point.Y - Center.Y); break;
            }
            Invalidate();
        }

        /// <summary>
        /// A dragged handle is kept square to the opposite handle.
        /// </summary>
        public override esgPoint OrthoRefPoint(int Handle)
        {
            // The formula adds four to the handle number and wraps around eight, which gives the
            // opposite handle: 1 gives 5, 5 gives 1, 2 gives 6 and 8 gives 4.
            return GetHandle((Handle + 3) % 8 + 1);
        }

        public override void DxfExport(StringBuilder Buffer)
        {
            // Each side is written as a separate line entity.
            foreach (esgLine side in Lines())
                side.DxfExport(Buffer);
        }

        /// <summary>
        /// Another rectangle of the same type covering the same area, whichever corners it was
        /// drawn from.
        /// </summary>
        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            esgRectangle r = Compare as esgRectangle;
            // The exact type has to match, so an ellipse and a rectangle with the same bounds are
            // never counted as duplicates.
            if (r == null || r.GetType() != GetType())
                return false;
            // Comparing edges rather than corners means that rectangles drawn from opposite
            // corners still match, but only when the values are exactly equal.
            return Left == r.Left && Right == r.Right && Top == r.Top && Bottom == r.Bottom;
        }
    }
}
