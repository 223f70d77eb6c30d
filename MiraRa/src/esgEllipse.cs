using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MiraRa
{
    /// <summary>
    /// Ellipse inscribed in the rectangle from Start to End, its axes along X and Y.
    /// </summary>
    public class esgEllipse : esgRectangle
    {
        public esgEllipse()
        {
            CanRayTrace = true;
        }

        /// <summary>
        /// A circle of radius Size about Center.
        /// </summary>
        public esgEllipse(esgPoint Center, float Size)
            : base(Center.Offset(-Size, Size), Center.Offset(Size, -Size))
        {
            CanRayTrace = true;
        }

        public override string GeometryTypeName
        {
            get { return "Ellipse"; }
        }

        public override esgGraphic Clone()
        {
            esgEllipse rval = new esgEllipse();
            rval.Copy(this);
            return rval;
        }

        /// <summary>Half the width.</summary>
        double RadiusX { get { return Width / 2; } }

        /// <summary>Half the height.</summary>
        double RadiusY { get { return Height / 2; } }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            Rectangle rect = ViewRectangle(Surface);
            if (FillStyle != null)
                dc.FillEllipse(FillStyle, rect);
            dc.DrawEllipse(LineStyle, rect);
        }

        protected override void AddOutline(GraphicsPath Path, Rectangle Rect)
        {
            Path.AddEllipse(Rect);
        }

        /// <summary>
        /// The outline as a closed path of 72 points, one every 5 degrees from the +X axis.
        /// </summary>
        public override esgPolyline Polyline()
        {
            esgPolyline rval = new esgPolyline();
            esgPoint c = Center;
            for (int i = 0; i <= 72; i++)
            {
                double a = esgMath.Radians(i * 5.0);
                rval.Points.Add(new esgPoint(c.X + RadiusX * Math.Cos(a), c.Y + RadiusY * Math.Sin(a), PointTypes.Vertex));
            }
            return rval;
        }

        public override esgLine[] Lines()
        {
            return Polyline().Lines();
        }

        /// <summary>
        /// The centre and the four ends of the axes.
        /// </summary>
        public override esgPoint[] SnapPoints()
        {
            esgPoint c = Center;
            return new esgPoint[] { c, c.Offset(RadiusX, 0), c.Offset(0, RadiusY), c.Offset(-RadiusX, 0), c.Offset(0, -RadiusY) };
        }

        public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            if (Center.Distance(PointRef) > Tolerance)
                return false;
            PointSnap = Center;
            return true;
        }

        /// <summary>
        /// Where the infinite line through TheLine crosses the ellipse, the crossing nearer to
        /// TheLine.Start first. False when the line misses it.
        /// </summary>
        public bool Intersect(ref esgLine TheLine, ref esgPoint IntersectPoint, ref esgPoint IntersectPoint2)
        {
            double a = RadiusX, b = RadiusY;
            if (a <= 0 || b <= 0)
                return false;
            esgPoint c = Center;
            // Line S + t(E - S) scaled onto the unit circle: |s + t d|^2 = 1.
            double sx = (TheLine.Start.X - c.X) / a, sy = (TheLine.Start.Y - c.Y) / b;
            double dx = (TheLine.End.X - TheLine.Start.X) / a, dy = (TheLine.End.Y - TheLine.Start.Y) / b;
            double qa = dx * dx + dy * dy;
            double qb = 2 * (sx * dx + sy * dy);
            double qc = sx * sx + sy * sy - 1;
            double disc = qb * qb - 4 * qa * qc;
            if (qa == 0 || disc < 0)
                return false;
            double root = Math.Sqrt(disc);
            double t1 = (-qb - root) / (2 * qa);
            double t2 = (-qb + root) / (2 * qa);
            if (Math.Abs(t2) < Math.Abs(t1))
            {
                double t = t1;
                t1 = t2;
                t2 = t;
            }
            IntersectPoint = TheLine.PercentAlongLine(t1);
            IntersectPoint2 = TheLine.PercentAlongLine(t2);
            return true;
        }

        /// <summary>
        /// True when ThePoint is within Tolerance of the outline, measured along the ray from the
        /// centre.
        /// </summary>
        public new bool OnSegment(ref esgPoint ThePoint, double Tolerance = 0.1f)
        {
            esgPoint c = Center;
            double r = Math.Sqrt(Math.Pow((ThePoint.X - c.X) / RadiusX, 2) + Math.Pow((ThePoint.Y - c.Y) / RadiusY, 2));
            if (r == 0 || double.IsNaN(r))
                return false;
            esgPoint onEllipse = new esgPoint(c.X + (ThePoint.X - c.X) / r, c.Y + (ThePoint.Y - c.Y) / r, PointTypes.Vertex);
            return onEllipse.Distance(ThePoint) < Tolerance;
        }

        /// <summary>
        /// The tangent at Intersect, as a line through it reaching the larger radius either side.
        /// </summary>
        public esgLine AngleCord(esgPoint Intersect)
        {
            esgPoint c = Center;
            // The outward normal is the gradient (x / a^2, y / b^2); the tangent is square to it.
            double normal = esgMath.Degrees(Math.Atan2((Intersect.Y - c.Y) / (RadiusY * RadiusY), (Intersect.X - c.X) / (RadiusX * RadiusX)));
            double reach = Math.Max(RadiusX, RadiusY);
            return new esgLine(Intersect.Project(reach, normal + 90, PointTypes.Vertex), Intersect.Project(reach, normal - 90, PointTypes.Vertex));
        }
    }
}
