using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// Circle
    /// </summary>
    public class esgCircle : esgGraphic, IGeometryFill, ISnapHelper, IDXF
    {
        public esgPoint Center;
        public float Radius;

        public esgCircle()
        {
            CanRayTrace = true;
        }

        public esgCircle(esgPoint Center, float Radius)
        {
            CanRayTrace = true;
            this.Center = Center;
            this.Radius = Radius;
        }

        /// <summary>
        /// Constructor with mandatory parameters
        /// </summary>
        /// <param name="Color">Drawing line color</param>
        /// <param name="Weight">Line weight</param>
        public esgCircle(Color Color, float Weight, esgPoint Center, float Radius)
        {
            CanRayTrace = true;
            this.Center = Center;
            this.Radius = Radius;
            _Pen = new Pen(Color, Weight);
        }

         /// <summary>
        /// IClone implementation. Make a copy of itself
        /// </summary>
        /// <returns>A clone instance if esgCircle</returns>
        public virtual esgCircle CloneGeometry()
        {
            esgCircle newCircle = new esgCircle(Center, Radius);
            newCircle.Reflective = Reflective;
            return (newCircle);
        }

        /// <summary>
        /// IClone implementaion. Make a copy of itself
        /// </summary>
        /// <returns>A clone instance if esgCircle</returns>
        public override esgGraphic Clone()
        {
            esgCircle newCircle = new esgCircle();
            newCircle.Copy(this);
            return (newCircle);
        }

        public void Copy(esgCircle Source)
        {
            Center = Source.Center;
            Radius = Source.Radius;
            base.Copy(Source);
        }

        /// <summary>
        /// The Left Top corner of the rectangle bounding box
        /// </summary>
        public esgPoint TopLeft { get{ return new esgPoint(Center.X - Radius, Center.Y + Radius, PointTypes.Vertex); } }

        /// <summary>
        /// The Right Top corner of the rectangle bounding box
        /// </summary>
        public esgPoint TopRight { get { return new esgPoint(Center.X + Radius, Center.Y + Radius, PointTypes.Vertex); } }

        /// <summary>
        /// The Left Bottom corner of the rectangle bounding box
        /// </summary>
        public esgPoint BottomLeft { get { return new esgPoint(Center.X - Radius, Center.Y - Radius, PointTypes.Vertex); } }

        /// <summary>
        /// The Right Bottom corner of the rectangle bounding box
        /// </summary>
        public esgPoint BottomRight { get { return new esgPoint(Center.X + Radius, Center.Y - Radius, PointTypes.Vertex); } }

        /// <summary>
        /// The width of the rectangle bounding box
        /// </summary>
        public double Width { get { return Radius*2; } set { Radius = (float)(value/2); } }

        /// <summary>
        /// The hieght of the Ellipse bounding box
        /// </summary>
        public double Height { get { return Radius*2; } set { Radius = (float)(value/2); } }

        /// <summary>
        /// IClone implementation. Return the geometry type name
        /// </summary>
        public override string GeometryTypeName
        {
            get
            {
                return "Circle";
            }
        }

        /// <summary>
        /// IClone implementation. Return TopLeft and Bottom Right corners 
        /// </summary>
        public override esgPoint[] BoundingPoints()
        {
            esgPoint[] @out = new esgPoint[2];
            @out[0] = TopLeft;
            @out[1] = BottomRight;
            return @out;
        }

        /// <summary>
        /// Scale the esgCircle
        /// </summary>
        /// <param name="RefPoint">Scale from this point</param>
        /// <param name="ScaleX">Scale Factor</param>
        /// <param name="ScaleY">Scale Factor</param>
        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            Center.Scale(RefPoint, ScaleX, ScaleY);
            // Only ScaleX is applied to the radius, so a circle stays round under a non-uniform
            // scale; ScaleY moves the center alone. Scaling by 2 from the center turns radius 5
            // into 10.
            Radius *= (float)ScaleX;
            Invalidate();
        }

        /// <summary>
        ///  Rotate the esgCircle
        /// </summary>
        /// <param name="RefPoint">Rotate from this point</param>
        /// <param name="Degrees">Rotation Angle</param>
        /// <param name="Direction">Ratation Direction</param>
        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            if (Direction == ArcDirections.Clockwise)
            {
                // Clockwise subtracts the angle and counter-clockwise adds it. FixAngle brings the
                // sum back into range, so 350 + 20 gives the same direction as 30. The radius is
                // left alone because a circle is unchanged by turning it about its own center.
                Center = RefPoint.Project(RefPoint.Distance(Center), esgMath.FixAngle(RefPoint.Angle(Center) - Degrees), PointTypes.Vertex);
            }
            else
            {
                Center = RefPoint.Project(RefPoint.Distance(Center), esgMath.FixAngle(RefPoint.Angle(Center) + Degrees), PointTypes.Vertex);
            }
            Invalidate();
        }

        /// <summary>
        /// Moce the esgCircle c, deltaX and detalaY
        /// </summary>
        public override void Move(double deltaX, double deltaY)
        {
            Center.X += deltaX;
            Center.Y += deltaY;
            Invalidate();
        }

        /// <summary>
        /// Create an interactive region under the object 
        /// </summary>
        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // The hit area is built in view pixels from the same rectangle Draw uses, so it has to
            // be rebuilt after any zoom or geometry change.
            AreaPath = new GraphicsPath();
            AreaPath.AddEllipse(ViewRectangle(Surface));
            // An unfilled circle can only be picked near its outline. Widening the path with
            // AreaPen turns the thin ellipse into a band.
            if (FillStyle == null)
            {
                try
                {
                    // A failed Widen is ignored and leaves the plain ellipse path as the hit area.
                    AreaPath.Widen(AreaPen);
                }
                catch { }
            }

            AreaRegion = new Region(AreaPath);
        }

        /// <summary>
        /// IClone implementation. Return the number of handles
        /// </summary>
        public override int HandleCount
        {
            get { return 2; }
        }

        /// <summary>
        /// IClone implementation. Return Handle points
        /// </summary>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            // Handle 1 is the center and drags the whole circle. Any other number is the radius
            // handle at angle 0, on the +X side of the center.
            if (handleNumber == 1)
            {
                return Center;
            }

            return Center.Project(Radius, 0, PointTypes.Vertex);
        }
        
        /// <summary>
        /// IClone implementation. Return the curson to dispaly when handle is pointed by mouse
        /// </summary>
        /// <returns>Cursors.Default, Cursors.SizeWE or Cursors.SizeAll</returns>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                    return Cursors.SizeAll;

                case 2:
                    return Cursors.SizeWE;

                default:
                    return Cursors.Default;
            }
        }
        
        /// <summary>
        /// IClone implementaion. Move  the handle to new position
        /// </summary>
        /// <param name="point">A new position</param>
        /// <param name="handleNumber">Cursors index</param>
        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            if (handleNumber == 1)
            {
                Center = point;
            }
            else
            {
                // Only the distance to the center counts, so the radius handle can be dragged in
                // any direction.
                Radius = (float)Center.Distance(point);
            }

            Invalidate();
        }

        /// <summary>
        /// IClone implementaion. Return a reference point for Ortho mode
        /// </summary>
        public override esgPoint OrthoRefPoint(int Handle)
        {
            return Center;
        }

        /// <summary>
        /// Return true if a esgLine intersect the circle
        /// </summary>
        public bool Intersect(ref esgLine TheLine, ref esgPoint IntersectPoint, ref esgPoint IntersectPoint2)
        {
            esgPoint ptIntercept1, ptIntercept2;
            // The candidates lie on the infinite line through the segment, not only between its
            // ends.
            if (IntersectCandidates(TheLine, out ptIntercept1, out ptIntercept2) == false)
            {
                return false;
            }

            double dist1 = esgMath.Distance(TheLine.Start, ptIntercept1);
            double dist2 = esgMath.Distance(TheLine.Start, ptIntercept2);
            if (!ptIntercept1.IsValid && !ptIntercept2.IsValid)
            {
                return false;
            }

            // IntersectPoint is the candidate nearer to TheLine.Start when it is valid. Otherwise
            // it is the other candidate, and IntersectPoint2 gets the remaining one.
            if (ptIntercept1.IsValid && (dist1 < dist2))
            {
                IntersectPoint = ptIntercept1;
                IntersectPoint2 = ptIntercept2;
            }
            else if (ptIntercept2.IsValid)
            {
                IntersectPoint = ptIntercept2;
                IntersectPoint2 = ptIntercept1;
            }
            else
            {
                IntersectPoint = ptIntercept1;
                IntersectPoint2 = ptIntercept2;
            }

            return true;
        }

    	public bool IntersectCandidates(esgLine TheLine, out esgPoint ptIntercept1, out esgPoint ptIntercept2)
		{
			ptIntercept1 = new esgPoint();
			ptIntercept2 = new esgPoint();

			//Rounding fixes intersections where radius is a huge min
			double m = (Math.Round(TheLine.End.Y, 13) - Math.Round(TheLine.Start.Y, 13)) / (Math.Round(TheLine.End.X, 13) - Math.Round(TheLine.Start.X, 13)); //the slope
			// Line form y = m·x + b. Substituting it into (x−cx)² + (y−cy)² = r² gives the
			// quadratic a·x² + tempb·x + tempc = 0 solved below.
			double b = TheLine.Start.Y - (m*TheLine.Start.X);
			double a = Math.Pow(m, 2) +1;
			double tempb = -2 * Center.X + m * (2 * (b - Center.Y));
			double tempc = Math.Pow(Center.X, 2) + Math.Pow((b - Center.Y), 2) - Math.Pow(Radius, 2);

			// A negative discriminant means the line misses the circle. Its square root is then
			// NaN, which is rejected further down.
			double under = Math.Pow(tempb, 2) - (4 * a * tempc);

			under = Math.Sqrt(under);
			// For a vertical line the slope is infinite, so the quadratic is solved in y at the
			// fixed x = Start.X instead.
			if (Double.IsInfinity(m))
			{
				a = 1;
				tempb = 2 * Center.Y;
				tempc = Math.Pow(TheLine.Start.X, 2) + TheLine.Start.X * -Center.X * 2 + Math.Pow(-Center.X, 2) + Math.Pow(-Center.Y, 2) - Math.Pow(Radius, 2);
				under = Math.Pow(tempb, 2) - (4 * a * tempc);
				under = Math.Sqrt(under);
			    ptIntercept1.X = TheLine.Start.X;
				ptIntercept1.Y = -(-tempb + under) / (2 * a);
				// Only the first root is checked for NaN. A miss makes both roots NaN together.
				if (double.IsNaN(ptIntercept1.Y)) return false;
				ptIntercept2.X = TheLine.Start.X;
				ptIntercept2.Y = -(-tempb - under) / (2 * a);
				return (true);
			}

			// A zero discriminant, where the line just touches the circle, is also reported as no
			// intersection.
			if (double.IsNaN(under) || under <= 0)
			{
				return false;
			}

			ptIntercept1.X = (-tempb - under) / (2 * a);
			ptIntercept1.Y = m * ptIntercept1.X + b;
			ptIntercept2.X = (-tempb + under) / (2 * a);
			ptIntercept2.Y = m * ptIntercept2.X + b;

			return true;
		}

        /// <summary>
        /// Return a esgLine perpendicular to the radius that passes through the intersect point
        /// </summary>
        /// <param name="Intersect"> esgPoint located on the tanget circle</param>
        /// <returns>esgLine perpendicular to the radius that passes through the intersect point</returns>
        public esgLine AngleCord(esgPoint Intersect)
        {
            //perpendicular to the radius passing through the intersection
            double TheAngle = esgMath.Angle(Center, Intersect);
            // The chord is two radii long, one radius on each side of the point. For radius 5 the
            // line is 10 long, centred on Intersect.
            double TheRadius = Radius;
            return new esgLine(
                Intersect.Project(TheRadius, TheAngle + 90, PointTypes.Vertex),
                Intersect.Project(TheRadius, TheAngle - 90, PointTypes.Vertex));
        }

        #region ISnapHelper Members

        /// <summary>
        /// Return true if a esgPoint was found in the proximity of the Center of the esgCircle 
        /// </summary>
        /// <param name="PointRef">esgPoint reference</param>
        /// <param name="Tolerance">Proximity Tolerance</param>
        /// <param name="PointSnap">Out argument. Return a esgPoint</param>
        /// <returns>True in case of success</returns>
        public bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            if (Center.Distance(PointRef) <= Tolerance)
            {
                PointSnap = Center;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return true if a esgPoint was found on the esgCircle  
        /// </summary>
        /// <param name="PointRef">esgPoint reference</param>
        /// <param name="Tolerance">Proximity Tolerance</param>
        /// <param name="PointSnap">Out argument. Return a esgPoint</param>
        /// <returns>True in case of success</returns>
        public bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            // A hit is a point whose distance from the center is within Tolerance of the radius.
            // For radius 10 and tolerance 1, anything from 9 to 11 away snaps.
            if (Math.Abs(Radius - Center.Distance(PointRef)) <= Tolerance)
            {
                // The snapped point is the projection of PointRef onto the circle along the ray
                // from the center.
                PointSnap = Center.Project(Radius, Center.Angle(PointRef), PointTypes.Vertex);
                return true;
            }

            return (false);
        }

        #endregion

        #region IClone Members

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            Rectangle rect = ViewRectangle(Surface);

            if (FillStyle != null)
            {
                dc.FillEllipse(FillStyle, rect);
            }

            dc.DrawEllipse(LineStyle,rect);
        }

        #endregion

        /// <summary>
        /// Convert a esgCircle to rectangular bounding box
        /// </summary>
        /// <returns>A Rectinagle bounding box</returns>
        protected Rectangle ViewRectangle(RenderSurface Surface)
        {
            PointF PointLT = Surface.TransWorldToView(TopLeft);
            // The world diameter is converted to a view length, so the rectangle is square in
            // pixels. The casts truncate toward zero.
            float fTemp = Surface.TransWorldToView(Radius * 2);
            return (new Rectangle((int)PointLT.X, (int)PointLT.Y, (int)fTemp, (int)fTemp));
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);

            sytarexXML.AddAttribute(Node, "Center", Center.XMLString);
            sytarexXML.AddAttribute(Node, "Radius", Radius);
        }

        /// <summary>
        /// Return the serialiazed esgCircle geometry from XML node
        /// </summary>
        public override void XMLNodeLoad(XmlElement Node)
        {
            // A fresh black pen is set before the base load, so a default exists if the base does
            // not set one.
            LineStyle = new Pen(Color.Black);
            base.XMLNodeLoad(Node);
            Center.XMLString = sytarexXML.GetAttribute(Node, "Center");
            // A missing Radius attribute loads as 0.
            Radius = sytarexXML.GetAttributeFloat(Node, "Radius", 0f);
        }

        #region IDXF Members

        public void DxfExport(StringBuilder Buffer)
        {
            Buffer.AppendLine("0");
            Buffer.AppendLine("CIRCLE");
            // CIRCLE entity: handle, layer code 8 with layer "0", center point, then group 40 with
            // the radius.
            Buffer.AppendLine(DXF.DatabaseHandle());
            Buffer.AppendLine("8");
            Buffer.AppendLine("0");
            Buffer.AppendLine(DXF.ExportPoint(0, Center));
            Buffer.AppendLine("40");
            // Width is Radius·2, so this writes the radius. The culture-default ToString controls
            // the decimal separator.
            Buffer.AppendLine((this.Width / 2).ToString());
        }
        #endregion

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            //Cancel if this geometry is not the same as the compare graphic's geometry
            if ((Compare is esgCircle) == false)
            {
                return (false);
            }

            esgCircle chk = (esgCircle)Compare;
            // This is exact float equality, with no tolerance.
            return (Center == chk.Center && Radius == chk.Radius);
        }
    }
}
