using System.Drawing;
using System.Drawing.Drawing2D;

namespace MiraRa
{
    /// <summary>
    /// Triangle marker placed by two points: its base is centred on Start, square to the line to
    /// End, and as wide as that line is long; its apex is End. Dragging End scales and turns it.
    /// </summary>
    public class esgSymbol : esgLine, IGeometryFill
    {
        public esgSymbol()
        {
            CanRayTrace = false;
        }

        public override string GeometryTypeName
        {
            get { return "Symbol"; }
        }

        public override esgGraphic Clone()
        {
            esgSymbol rval = new esgSymbol();
            rval.Copy(this);
            return rval;
        }

        /// <summary>
        /// The corners: the two base ends, then the apex.
        /// </summary>
        esgPoint[] Corners()
        {
            double half = Length / 2;
            return new esgPoint[]
            {
                Start.Project(half, Angle + 90, PointTypes.Vertex),
                Start.Project(half, Angle - 90, PointTypes.Vertex),
                End
            };
        }

        public override esgPoint[] BoundingPoints()
        {
            return Corners();
        }

        public override esgPoint[] SnapPoints()
        {
            return Corners();
        }

        public override esgLine[] Lines()
        {
            esgPoint[] c = Corners();
            return new esgLine[] { new esgLine(c[0], c[1]), new esgLine(c[1], c[2]), new esgLine(c[2], c[0]) };
        }

        PointF[] ViewCorners(RenderSurface Surface)
        {
            esgPoint[] c = Corners();
            return new PointF[] { Surface.TransWorldToView(c[0]), Surface.TransWorldToView(c[1]), Surface.TransWorldToView(c[2]) };
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            PointF[] c = ViewCorners(Surface);
            if (FillStyle != null)
                dc.FillPolygon(FillStyle, c);
            dc.DrawPolygon(LineStyle, c);
        }

        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = new GraphicsPath();
            AreaPath.AddPolygon(ViewCorners(Surface));
            if (FillStyle == null)
            {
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

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            return Compare is esgSymbol && base.IsGeometryDuplicate(Compare);
        }
    }
}
