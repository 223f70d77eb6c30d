/*
 * A rotatable rectangle stored only as a Center point, a Size and an Angle in degrees; its corners
 * and edge midpoints are derived on demand by projecting from the center. There are six editing
 * handles: center, rotation and the four edge midpoints. MoveHandleTo writes each handle move back
 * into Center, Size or Angle and then calls Invalidate. Drawing, hit regions, snapping, lines and
 * polygon conversion all start from the same four corners, in TopLeft, TopRight, BottomRight,
 * BottomLeft order. Scale, Rotate and Move change only the three stored values, and XML save and
 * load round-trip those same three attributes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Xml;
using SYTAREX.Services;

using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// A rectangle gemoetry object specified by a center and heigth and width handles instead of corner to corner definition.
    /// </summary>
    internal class esgCenterRectangle : esgGraphic, IGeometryFill
    {
        #region Constructors

        public esgCenterRectangle()
        {
            CanRayTrace = true;
        }

        public esgCenterRectangle(esgPoint Center, SizeF Size)
        {
            CanRayTrace = true;
            this.Center = Center;
            this.Size = Size;
        }

        public esgCenterRectangle(esgPoint Center, SizeF Size, float Angle)
        {
            CanRayTrace = true;
            this.Center = Center;
            this.Size = Size;
            this.Angle = Angle;
        }

        /// <summary>
        /// Only the constructors that take a colour create _Pen; the others leave the pen to the
        /// base class.
        /// </summary>
        public esgCenterRectangle(System.Drawing.Color Color, float Weight, esgPoint Center, SizeF Size)
        {
            CanRayTrace = true;
            this.Center = Center;
            this.Size = Size;
            _Pen = new Pen(Color, Weight);
        }

        public esgCenterRectangle(System.Drawing.Color Color, float Weight, esgPoint Center, SizeF Size, float Angle)
        {
            CanRayTrace = true;
            this.Center = Center;
            this.Size = Size;
            this.Angle = Angle;
            _Pen = new Pen(Color, Weight);
        }

        #endregion

        #region Public Variables

        /// <summary>
        /// The center point of the rectangle.
        /// </summary>
        public esgPoint Center;
        /// <summary>
        /// The size of the rectangle.
        /// </summary>
        public System.Drawing.SizeF Size;

        /// <summary>
        /// Rotation in degrees. It is subtracted from every projection angle below, so 0 keeps the
        /// edges aligned with the projection axes.
        /// </summary>
        public float Angle;

        #endregion

        #region Private Functions

        public float CordLength
        {
            get
            {
                // Half the diagonal, which is the distance from Center to every corner. Example: a
                // 6 x 8 size gives sqrt(3² + 4²) = 5.
                return (float)Math.Sqrt(Math.Pow(Size.Width / 2, 2) + Math.Pow(Size.Height / 2, 2));
            }
        }

        private esgPoint AngleHandlePoint
        {
            get
            {
                // Sits 2 units beyond the top edge midpoint, along the rotated vertical axis, so
                // it never coincides with handle 3.
                return Center.Project(Size.Height / 2 + 2, 90 - Angle, PointTypes.Vertex);
            }
        }

        #endregion

        #region Friend Functions

        /// <summary>
        /// The third handle point of the rectangle
        /// </summary>
        internal esgPoint DrawHandlePoint
        {
            set
            {
                // Uses the axis-aligned offsets from Center and ignores Angle, keeping the center
                // fixed. Example: center (0,0) and point (3,-2) give a size of 6 x 4.
                Size.Width = (float)(Math.Abs(Center.X - value.X) * 2);
                Size.Height = (float)(Math.Abs(Center.Y - value.Y) * 2);
            }
        }

        #endregion

        #region Public Functions (Properties)

        public esgPoint TopLeft
        {
            get
            {
                // Each corner lies CordLength from Center at atan(halfHeight / halfWidth) off the
                // horizontal axis, mirrored into the matching quadrant and shifted by -Angle.
                // Example: a 4 x 2 size at Angle 0 gives atan(0.5) ≈ 26.57°. TopRight is then at
                // 26.57°, TopLeft at 153.43°, BottomLeft at 206.57° and BottomRight at 333.43°,
                // each about 2.236 from the center. A width of 0 with a positive height makes the
                // float division infinite and atan 90°, so all corners fall on the vertical axis.
                float theta = (float)esgMath.FixAngle(180 - esgMath.Degrees(Math.Atan(Size.Height / 2 / (Size.Width / 2))) - Angle);
                return Center.Project(CordLength, theta, PointTypes.Vertex);
            }
        }

        public esgPoint TopRight
        {
            get
            {
                return Center.Project(CordLength, esgMath.FixAngle(esgMath.Degrees(Math.Atan(Size.Height / 2 / (Size.Width / 2)))) - Angle, PointTypes.Vertex);
            }
        }

        public esgPoint BottomLeft
        {
            get
            {
                return Center.Project(CordLength, esgMath.FixAngle(180 + esgMath.Degrees(Math.Atan(Size.Height / 2 / (Size.Width / 2)))) - Angle, PointTypes.Vertex);
            }
        }

        public esgPoint BottomRight
        {
            get
            {
                return Center.Project(CordLength, esgMath.FixAngle(360 - esgMath.Degrees(Math.Atan(Size.Height / 2 / (Size.Width / 2)))) - Angle, PointTypes.Vertex);
            }
        }

        public esgPoint CenterTop
        {
            get
            {
                return Center.Project(Size.Height / 2, 90 - Angle, PointTypes.Vertex);
            }
            set
            {
                // Doubling the distance keeps Center fixed, so dragging one edge handle moves the
                // opposite edge by the same amount. The top and bottom setters give the same
                // result, as do left and right.
                Size.Height = (float)(Center.Distance(value) * 2);
            }
        }

        public esgPoint CenterBottom
        {
            get
            {
                return Center.Project(Size.Height / 2, 270 - Angle, PointTypes.Vertex);
            }
            set
            {
                Size.Height = (float)(Center.Distance(value) * 2);
            }
        }

        public esgPoint CenterRight
        {
            get
            {
                return Center.Project(Size.Width / 2, -Angle, PointTypes.Vertex);
            }
            set
            {
                Size.Width = (float)(Center.Distance(value) * 2);
            }
        }

        public esgPoint CenterLeft
        {
            get
            {
                return Center.Project(Size.Width / 2, 180 - Angle, PointTypes.Vertex);
            }
            set
            {
                Size.Width = (float)(Center.Distance(value) * 2);
            }
        }

        public float Width
        {
            get
            {
                return Size.Width;
            }
            set
            {
                Size.Width = value;
            }
        }

        public float Height
        {
            get
            {
                return Size.Height;
            }
            set
            {
                Size.Height = value;
            }
        }

        #endregion

        #region Graphic Members        
        /// <summary>
        /// A text name of this type of geometry.
        /// </summary>
        public override string GeometryTypeName
        {
            get
            {
                return "CenterRectangle";
            }
        }

        /// <summary>
        /// Creates an interactive AreaPath and AreaRegion of this rectangle.
        /// </summary>
        /// <param name="Surface">The RenderSurface that is connected to this rectangle.</param>
        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = new GraphicsPath();
            AreaPath.AddPolygon(DrawPath(Surface));
            // With no fill, the path is widened by AreaPen so only a band around the outline
            // responds to the pointer; with a fill, the whole interior does. If Widen throws, the
            // exception is swallowed and the plain outline path is used.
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

        public override int HandleCount
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// A handle for modifying the rectangle geometry.
        /// </summary>
        /// <param name="handleNumber">The handle number.</param>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            // Handle numbers run from 1 to HandleCount (6); any other number returns Center.
            switch (handleNumber)
            {
                case 1:
                    return Center;
                case 2:
                    return AngleHandlePoint;
                case 3:
                    return CenterTop;
                case 4:
                    return CenterRight;
                case 5:
                    return CenterBottom;
                case 6:
                    return CenterLeft;
                default:
                    return Center;
            }
        }


        public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber)
        {
            // Only the rotation handle 2 shows an up arrow; all others, the center included, show
            // the move cursor.
            switch (handleNumber)
            {
                case 2:
                    return Cursors.UpArrow;
                default:
                    return Cursors.SizeAll;
            }
        }

        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                    Center = point;
                    break;
                case 2:
                    // Inverts the 90 - Angle used by AngleHandlePoint, so the rotation handle
                    // lands on the line from Center toward the pointer.
                    Angle = (float)(90 - Center.Angle(point));
                    break;
                case 3:
                    CenterTop = point;
                    break;
                case 4:
                    CenterRight = point;
                    break;
                case 5:
                    CenterBottom = point;
                    break;
                case 6:
                    CenterLeft = point;
                    break;
            }
            // Runs for every handle number, including ones the switch ignores.
            Invalidate();
        }

        /// <summary>
        /// An orthogonal reference for a handle.
        /// </summary>
        /// <param name="Handle">The handle number.</param>
        public override esgPoint OrthoRefPoint(int Handle)
        {
            // Every handle uses the center as its orthogonal reference.
            return Center;
        }

        /// <summary>
        /// Draws the rectangle.
        /// </summary>
        /// <param name="dc">GDI Graphics object to draw with.</param>
        public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
        {
            PointF[] Path = DrawPath(Surface);
            // The fill comes first so the outline is drawn over it.
            if (FillStyle != null)
            {
                dc.FillPolygon(FillStyle, Path);
            }
            dc.DrawPolygon(_Pen, Path);
        }

        private PointF[] DrawPath(RenderSurface Surface)
        {
            // Corners are converted to view coordinates in perimeter order. DrawPolygon and
            // AddPolygon close the shape back to TopLeft themselves.
            PointF[] theArray = new PointF[4];
            theArray[0] = Surface.TransWorldToView(TopLeft);
            theArray[1] = Surface.TransWorldToView(TopRight);
            theArray[2] = Surface.TransWorldToView(BottomRight);
            theArray[3] = Surface.TransWorldToView(BottomLeft);
            return theArray;
        }

        /// <summary>
        /// Provides a list of snapable points for this rectangle.
        /// </summary>
        public override esgPoint[] BoundingPoints()
        {
            esgPoint[] theArray = new esgPoint[4];
            theArray[0] = TopLeft;
            theArray[1] = TopRight;
            theArray[2] = BottomRight;
            theArray[3] = BottomLeft;

            return theArray;
        }

        /// <summary>
        /// Converts this rectangle to a closed esgPolygon.
        /// </summary>
        public override esgPolyline Polyline()
        {
            // Produces a closed polygon with the same corners, and copies fill, line style and
            // Reflective so the result draws and traces like the rectangle.
            esgPolygon thePoly = new esgPolygon(TopLeft);
            thePoly.AddPoint(TopRight);
            thePoly.AddPoint(BottomRight);
            thePoly.AddPoint(BottomLeft);
            thePoly.ClosePolygon();
            thePoly.FillStyle = FillStyle;
            thePoly.LineStyle = LineStyle;
            thePoly.Reflective = Reflective;
            return thePoly;
        }

        protected esgLine[] ConvertToLines()
        {
            return Lines();
        }

        /// <summary>
        /// Returns a set of esgLines representing this object.
        /// </summary>
        public override esgLine[] Lines()
        {
            // Each corner property recomputes its trigonometry, so every corner is read once here
            // and shared. Adjacent lines share endpoints, so the four lines form a closed loop.
            esgPoint tl = TopLeft;
            esgPoint tr = TopRight;
            esgPoint br = BottomRight;
            esgPoint bl = BottomLeft;

            esgLine[] theArray = new esgLine[4];
            theArray[0] = new esgLine(tl, tr);
            theArray[1] = new esgLine(tr, br);
            theArray[2] = new esgLine(br, bl);
            theArray[3] = new esgLine(bl, tl);

            return theArray;
        }

        /// <summary>
        /// Returns an array of esgPoint objects that can be used to snap onto.
        /// </summary>
        public override esgPoint[] SnapPoints()
        {
            return BoundingPoints();
        }

        /// <summary>
        /// Scales the rectangle by a drawing-type scaling factor.
        /// </summary>
        /// <param name="RefPoint">Reference point for scaling.</param>
        /// <param name="ScaleX">X scaling value.</param>
        /// <param name="ScaleY">Y scaling value.</param>
        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            // The center is scaled about RefPoint, and the size along the rectangle's own sides.
            // Angle is unchanged, so on a rotated rectangle ScaleX and ScaleY act along its width
            // and height, not the world axes. Example: ScaleX 2 turns a 4 x 2 size into 8 x 2.
            Center.Scale(RefPoint, ScaleX, ScaleY);
            Size.Width *= (float)ScaleX;
            Size.Height *= (float)ScaleY;
            Invalidate();
        }

        /// <summary>
        /// Rotates the rectangle about a given point.
        /// </summary>
        /// <param name="RefPoint">Rotation center.</param>
        /// <param name="Degrees">Number of degrees to rotate.</param>
        /// <param name="Direction">Clockwise or counter-clockwise.</param>
        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            // Rotates the horizontal mid-line instead of the corners. The line's rotated center
            // becomes the new Center and its negated angle the new Angle, while Size stays
            // unchanged.
            esgLine theLine = new esgLine(CenterLeft, CenterRight);
            theLine.Rotate(RefPoint, Degrees, Direction);
            Center = theLine.Center;
            Angle = (float)(esgMath.FixAngle(-theLine.Angle));
            Invalidate();
        }

        /// <summary>
        /// Moves the rectangle by a delta x and y value (translate).
        /// </summary>
        /// <param name="deltaX">Delta X value to move.</param>
        /// <param name="deltaY">Delta Y value to move.</param>
        public override void Move(double deltaX, double deltaY)
        {
            Center.X += deltaX;
            Center.Y += deltaY;
            Invalidate();
        }

        /// <summary>
        /// Carries only Center, Size, Angle and Reflective; the pen, fill and other base properties
        /// are not copied, unlike Clone, which goes through Copy.
        /// </summary>
        public virtual esgCenterRectangle CloneGeometry()
        {
            esgCenterRectangle theRect = new esgCenterRectangle(Center, Size, Angle);
            theRect.Reflective = Reflective;
            return theRect;
        }

        public override esgGraphic Clone()
        {
            esgCenterRectangle theRect = new esgCenterRectangle();
            theRect.Copy(this);
            return theRect;
        }

        /// <summary>
        /// Duplicates a rectangle.
        /// </summary>
        /// <param name="Source">Rectangle to duplicate.</param>
        public void Copy(esgCenterRectangle Source)
        {
            // The rectangle's own fields are set before base.Copy fills in the shared graphic
            // properties.
            Center = Source.Center;
            Size = Source.Size;
            Angle = Source.Angle;
            base.Copy(Source);
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // These attribute names must match the ones XMLNodeLoad reads.
            sytarexXML.AddAttribute(Node, "Center", Center.XMLString);
            sytarexXML.AddAttribute(Node, "Size", Size);
            sytarexXML.AddAttribute(Node, "Angle", Angle);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            // Sets a black pen before the base load runs, so the shape still has a pen if the
            // loaded node does not replace it.
            base.LineStyle = new System.Drawing.Pen(System.Drawing.Color.Black);
            base.XMLNodeLoad(Node);
            Center.XMLString = sytarexXML.GetAttribute(Node, "Center");
            Size = sytarexXML.GetAttributeSizeF(Node, "Size");
            // A missing Angle attribute loads as 0.
            Angle = sytarexXML.GetAttributeFloat(Node, "Angle", 0f);
        }
        #endregion
    }
}
