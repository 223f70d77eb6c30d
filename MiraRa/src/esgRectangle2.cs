using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Rectangle stored as a line plus a thickness. Start and End are the midpoints of the left and
    /// right sides. Height is split evenly on both sides of that line, and Angle (Start to End)
    /// gives the rotation.
    /// </summary>
    public class esgRectangle2 : esgLine, IDXF, IGeometryFill, IGeometryReset
    {
        public esgRectangle2()
        {
        }

        /// <summary>
        /// Height is left at 0 by the line constructors, so the shape is flat until Height is set.
        /// </summary>
        public esgRectangle2(System.Drawing.Color Color, float Weight, double StartX, double StartY, double EndX, double EndY)
            : base(Color, Weight, StartX, StartY, EndX, EndY)
        { 
            
        }

        public esgRectangle2(double StartX, double StartY, double EndX, double EndY)
            : base(StartX, StartY, EndX, EndY)
        { 
        
        }

        public esgRectangle2(esgPoint Start, esgPoint End)
            : base(Start, End)
        { }

        public esgRectangle2(System.Drawing.Color Color, float Weight, esgPoint Start, esgPoint End)
            : base(Color, Weight, Start, End)
        { }

        public esgRectangle2(System.Drawing.RectangleF rect)
        {
            // Another convenience constructor.  The RectangleF object does the job here...
            CanRayTrace = true;
            this.Start.X = rect.X;
            this.Start.Y = rect.Y + rect.Height / 2;
            this.End.X = rect.X + rect.Width;
            this.End.Y = rect.Y + rect.Height / 2;
            this.Height = rect.Height;
        }

        public override esgGraphic Clone()
        {
            esgRectangle2 newGraphic = new esgRectangle2();
            newGraphic.Copy(this);
            return newGraphic;
        }

        /// <summary>
        /// The line part (Start, End, styles) comes from the base copy. Height has to be copied on
        /// top of it.
        /// </summary>
        public void Copy(esgRectangle2 Source)
        {
            // First copy the line portion
            base.Copy(Source);

            // Now copy the Rectangle object properties
            this.Height = Source.Height;
        }

        #region IGeometry Implementations

        /// <summary>
        /// Full distance between the top and bottom sides, measured perpendicular to Start-End. It
        /// is not part of the line state, so Copy, XML save/load and Scale each set it separately.
        /// </summary>
        public double Height;

        /// <summary>
        /// returns the esgPoint for the rotation handle, 10 pixels past the rect
        /// </summary>
        public esgPoint RotateHandle
        {
            get
            {
                // The handle sits 10 screen units beyond the top side. Dividing by the screen
                // scale turns those units into world units, so a scale of 2 puts it 5 world units
                // out. The scale is only refreshed by Draw and by GetHandle(10).
                return Center.Project(Height / 2 + 10 / _fltScreenScale, Angle + 90, PointTypes.Vertex);
            }
            set
            {
                // Turns the shape by the angle the handle was dragged through, measured around
                // Center. Dragging from 90 to 120 degrees adds 30 to Angle.
                Angle += Center.Angle(value) - Center.Angle(RotateHandle);
            }
        }
        private double _fltScreenScale;

        /// <summary>
        /// returns the esgPoint for the top left corner of the rect
        /// </summary>
        public esgPoint TopLeft
        {
            get
            {
                return Start.Project(Height / 2, Angle + 90, PointTypes.Vertex);
            }
            set
            {
                // The opposite corner is read before anything changes and stays fixed. The current
                // Angle is kept, so a corner drag resizes without rotating.
                ConstructRectangle(BottomRight, value);
            }
        }

        /// <summary>
        /// returns the esgPoint for the top right corner of the rect
        /// </summary>
        public esgPoint TopRight
        {
            get
            {
                return End.Project(Height / 2, Angle + 90, PointTypes.Vertex);
            }
            set
            {
                ConstructRectangle(BottomLeft, value);
            }
        }

        public void ConstructRectangle(esgPoint pt1, esgPoint pt2)
        {
            ConstructRectangle(pt1, pt2, Angle);
        }

        /// <summary>
        /// Fits the rectangle between two opposite corners, with its sides parallel and
        /// perpendicular to BaseAngle. In every quadrant Start-End ends up running along BaseAngle,
        /// so Angle and the corner names keep their meaning. Example: BaseAngle 0, pt1 (0,0), pt2
        /// (4,2) gives width 4 and height 2, with Start (0,1), End (4,1) and Height 2.
        /// </summary>
        public void ConstructRectangle(esgPoint pt1, esgPoint pt2, float BaseAngle)
        {
            // Coincident corners collapse the shape to zero width and height and skip the
            // construction below.
            if (pt1 == pt2)
            {
                Width = 0;
                Height = 0;
                Invalidate();
                return;
            }

            esgLine BaseLine;        	
        	esgLine LineConstruct;
        	
        	// The four directions are BaseAngle plus 0, 90, 180 and 270 degrees.
        	float sideAngleCCW = BaseAngle;
        	float topAngleCCW = (float) (sideAngleCCW + 90);
        	float sideAngleCW = (float) (topAngleCCW + 90);
        	float topAngleCW = (float) (sideAngleCW + 90);
        	
        	// Direction of pt2 as seen from pt1, relative to the base. Its quadrant decides which
        	// way pt2 is dropped onto the construction lines and which of Start or End is placed
        	// first.
        	float baseToP2Angle = (float) esgMath.FixAngle(pt1.Angle(pt2) - sideAngleCCW);
       	
        	// Each intersection lies no farther from pt1 or pt2 than their distance, so lines
        	// twice that long always reach it.
        	double startingLength = pt1.Distance(pt2) * 2;
        	
        	// Passes through pt1, perpendicular to the base. Dropping pt2 onto it along the base
        	// direction gives the height.
        	BaseLine = new esgLine( pt1.Project(startingLength, sideAngleCCW + 90, PointTypes.Vertex), 
        		                    pt1.Project(startingLength, sideAngleCCW - 90, PointTypes.Vertex));
        	// Passes through pt1, along the base. Dropping pt2 onto it perpendicular to the base
        	// gives the width.
        	LineConstruct = new esgLine( pt1.Project(startingLength, sideAngleCCW, PointTypes.Vertex), 
        		                         pt1.Project(startingLength, sideAngleCCW + 180, PointTypes.Vertex));
        	
        	// If an intersection is not found, the length stays 0 and the rectangle comes out flat
        	// in that direction.
        	double LengthA = 0;
        	double LengthB = 0;
        	
        	esgPoint TempPoint;
        	esgLine TempGraphic;
        	
        	// When pt2 is ahead of pt1 along the base, pt2 is on the End side: End is found half
        	// the height from pt2 and Start is projected back. The branches where pt2 is behind
        	// pt1 place Start first and project End forward instead.
        	if (baseToP2Angle < 90)
        	{
        		TempGraphic = new esgLine(pt2, pt2.Project(startingLength, sideAngleCW, PointTypes.Vertex));
        		if (BaseLine.Intersect(ref TempGraphic, out TempPoint))
        		{
        			LengthB = pt1.Distance(TempPoint);
        		}
        		
        		TempGraphic = new esgLine(pt2, pt2.Project(startingLength, topAngleCW, PointTypes.Vertex));
        		if (LineConstruct.Intersect(ref TempGraphic, out TempPoint))
        		{
        			LengthA = pt1.Distance(TempPoint);
        		}
        		
        		End = pt2.Project(LengthB / 2, topAngleCW, PointTypes.Vertex);
        		Start = End.Project(LengthA, sideAngleCW, PointTypes.Vertex);
        		Height = LengthB;
        	}
        	else if (baseToP2Angle < 180)
        	{
        		TempGraphic = new esgLine(pt2, pt2.Project(startingLength, sideAngleCCW, PointTypes.Vertex));
        		if (BaseLine.Intersect(ref TempGraphic, out TempPoint))
        		{
        			LengthB = pt1.Distance(TempPoint);
        		}
        		
        		TempGraphic = new esgLine(pt2, pt2.Project(startingLength, topAngleCW, PointTypes.Vertex));
        		if (LineConstruct.Intersect(ref TempGraphic, out TempPoint))
        		{
        			LengthA = pt1.Distance(TempPoint);
        		}
        		
        		Start = pt2.Project(LengthB / 2, topAngleCW, PointTypes.Vertex);
        		End = Start.Project(LengthA, sideAngleCCW, PointTypes.Vertex);
        		Height = LengthB;
        	}
        	else if (baseToP2Angle < 270)
        	{
        		TempGraphic = new esgLine(pt2, pt2.Project(startingLength, sideAngleCCW, PointTypes.Vertex));
        		if (BaseLine.Intersect(ref TempGraphic, out TempPoint))
        		{
        			LengthB = pt1.Distance(TempPoint);
        		}
        		
        		TempGraphic = new esgLine(pt2, pt2.Project(startingLength, topAngleCCW, PointTypes.Vertex));
        		if (LineConstruct.Intersect(ref TempGraphic, out TempPoint))
        		{
        			LengthA = pt1.Distance(TempPoint);
        		}
        		
        		Start = pt2.Project(LengthB / 2, topAngleCCW, PointTypes.Vertex);
        		End = Start.Project(LengthA, sideAngleCCW, PointTypes.Vertex);
        		Height = LengthB;
        	}
        	else if (baseToP2Angle < 360)
        	{
        		TempGraphic = new esgLine(pt2, pt2.Project(startingLength, sideAngleCW, PointTypes.Vertex));
        		if (BaseLine.Intersect(ref TempGraphic, out TempPoint))
        		{
        			LengthB = pt1.Distance(TempPoint);
        		}
        		
        		TempGraphic = new esgLine(pt2, pt2.Project(startingLength, topAngleCCW, PointTypes.Vertex));
        		if (LineConstruct.Intersect(ref TempGraphic, out TempPoint))
        		{
        			LengthA = pt1.Distance(TempPoint);
        		}
        		
        		End = pt2.Project(LengthB / 2, topAngleCCW, PointTypes.Vertex);
        		Start = End.Project(LengthA, sideAngleCW, PointTypes.Vertex);
        		Height = LengthB;
        	}
        	
            Invalidate();
        }

        /// <summary>
        /// returns the esgPoint for the bottom left corner of the rect
        /// </summary>
        public esgPoint BottomLeft
        {
            get
            {
                return Start.Project(Height / 2, Angle - 90, PointTypes.Vertex);
            }
            set
            {
                ConstructRectangle(TopRight, value);
            }
        }

        /// <summary>
        /// returns the esgPoint for the bottom right corner of the rect
        /// </summary>
        public esgPoint BottomRight
        {
            get
            {
                return End.Project(Height / 2, Angle - 90, PointTypes.Vertex);
            }
            set
            {
                ConstructRectangle(TopLeft, value);
            }
        }

        /// <summary>
        /// returns the esgPoint for the top side of the rect
        /// </summary>
        public esgPoint CenterTop
        {
            get
            {
                return Center.Project(Height / 2, Angle + 90, PointTypes.Vertex);
            }
            set
            {
                // The bottom side stays put. The new height is the straight-line distance from it,
                // so a sideways drag also counts. The centerline shifts by half the change, e.g.
                // Height 4 dragged to 6 moves it by 1.
                double fltOffset = CenterBottom.Distance(value);
                esgLine glLine = new esgLine(Start, End);
                glLine = glLine.ParallelLine(-(fltOffset - Height) / 2);
                Start = glLine.Start;
                End = glLine.End;
                Height = fltOffset;
            }
        }

        /// <summary>
        /// returns the esgPoint for the bottom side of the rect
        /// </summary>
        public esgPoint CenterBottom
        {
            get
            {
                return Center.Project(Height / 2, Angle - 90, PointTypes.Vertex);
            }
            set
            {
                double fltOffset = CenterTop.Distance(value);
                esgLine glLine = new esgLine(Start, End);
                // Same as CenterTop with the shift in the opposite direction, keeping the top side
                // fixed.
                glLine = glLine.ParallelLine((fltOffset - Height) / 2);
                Start = glLine.Start;
                End = glLine.End;
                Height = fltOffset;
            }
        }

        /// <summary>
        /// returns the esgPoint for the right side of the rect
        /// </summary>
        public esgPoint CenterRight
        {
            get
            {
                return End;
            }
            set
            {
                // Keeps Start and Angle. Only the length changes, to the distance from Start to
                // the dragged point.
                End = Start.Project(Start.Distance(value), Angle, PointTypes.Vertex);
            }
        }
        /// <summary>
        /// returns the esgPoint for the left side of the rect
        /// </summary>
        public esgPoint CenterLeft
        {
            get
            {
                return Start;
            }
            set
            {
                // Keeps End and the current direction. Only the length changes.
                Start = End.Project(End.Distance(value), End.Angle(Start), PointTypes.Vertex);
            }
        }

        #endregion

        /// <summary>
        /// Provides the name of this object
        /// </summary>
        public override string GeometryTypeName
        {
            get
            {
                return "Rectangle2";
            }
        }

        /// <summary>
        /// Provides Width as double. The Width property returns Length
        /// </summary>
        public double Width
        {
            get
            {
                return Length;
            }
            set
            {
                // Save off so we can scale from the center
                esgPoint deltaX = Center.Project(value / 2, Center.Angle(Start), PointTypes.Vertex);
                // Start's new position was computed above from the old Center. Center depends on
                // Start and End, so End must not move before that.
                End = Center.Project(value / 2, Center.Angle(End), PointTypes.Vertex);
                //  Update the Start Point
                Start = deltaX;
            }
        }

        /// <summary>
        /// Supports Drawing the object
        /// </summary>
        /// <param name="Surface"></param>
        /// <param name="dc"></param>
        public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
        {
            // Transform object points to view co-ordinates
            // First make sure the local scale  variable is updated (used for rotation handle)
            _fltScreenScale = Surface.ScaleFactor;

            // Now draw the polygon associated with these bounding points
            System.Drawing.PointF[] glPoints = DrawPath(Surface);

            // If we're filling this rectangle, take care of that here
            if (FillStyle != null)
            {
                // Filled before the outline is drawn, so the outline stays visible over the fill.
                dc.FillPolygon(FillStyle, glPoints);
            } 

            // Finally draw the outline for this polygon
            dc.DrawPolygon(this._Pen, glPoints);
        }

        /// <summary>
        /// Supports the drawing routine and the creation of a graphics region
        /// </summary>
        /// <param name="Surface"></param>
        /// <returns></returns>
        protected System.Drawing.PointF[] DrawPath(RenderSurface Surface)
        {
            // Get the bounding points for this esgPoly
            System.Drawing.PointF[] glPoints = new System.Drawing.PointF[4] 
                                  { Surface.TransWorldToView(TopLeft), 
                                    Surface.TransWorldToView(TopRight), 
                                    Surface.TransWorldToView(BottomRight), 
                                    Surface.TransWorldToView(BottomLeft) };
            // Corners are in loop order (TL, TR, BR, BL) so the polygon does not cross itself.
            // BoundingPoints, Lines and Polyline use the same order.
            return glPoints;
        }

        /// <summary>
        /// Supports Readout by providing a string describing this object
        /// </summary>
        /// <param name="Formatter"></param>
        /// <returns></returns>
        public override string Readout(IFormatReadout Formatter)
        {
            // Values are rounded to one decimal before the formatter sees them.
            return string.Format("w:{0}   h:{1}", Formatter.FormatDistance(Math.Round(Width,1)), Formatter.FormatDistance(Math.Round(Height,1)));
        }

        /// <summary>
        /// Provides the bounding points for this object... important for IGraphic implementation
        /// </summary>
        /// <returns></returns>
        public override esgPoint[] BoundingPoints()
        {
            esgPoint[] glPoints = new esgPoint[] { TopLeft, TopRight, BottomRight, BottomLeft };
            return glPoints;
        }

        /// <summary>
        /// Supports IGeometry implementation
        /// </summary>
        /// <returns></returns>
        public override esgPolyline Polyline()
        {
            esgPolygon glPoly = new esgPolygon(TopLeft);
            glPoly.AddPoint(TopRight);
            glPoly.AddPoint(BottomRight);
            glPoly.AddPoint(BottomLeft);
            glPoly.ClosePolygon();
            // Styles are copied so the polygon looks the same as this shape.
            glPoly.FillStyle = FillStyle;
            glPoly.LineStyle = LineStyle;
            glPoly.Reflective = Reflective;
            return glPoly;
        }

        /// <summary>
        /// Supports IGraphic Implementation
        /// </summary>
        /// <returns></returns>
        protected esgLine[] ConvertToLines()
        {
            return this.Lines();
        }

        /// <summary>
        /// Supports IGraphic Implementation
        /// </summary>
        /// <returns></returns>
        public override esgLine[] Lines()
        {
            esgPoint glPoint1 = TopLeft;
            esgPoint glPoint2 = TopRight;
            esgPoint glPoint3 = BottomRight;
            esgPoint glPoint4 = BottomLeft;
            esgLine[] glLines = new esgLine[] {
                                new esgLine(glPoint1, glPoint2),
                                new esgLine(glPoint2, glPoint3),
                                new esgLine(glPoint3, glPoint4),
                                new esgLine(glPoint4, glPoint1) };
            return glLines;
        }

        /// <summary>
        /// Supports IGraphic implementation
        /// </summary>
        /// <returns></returns>
        public override esgPoint[] SnapPoints()
        {
            return this.BoundingPoints();
        }

        /// <summary>
        /// Supports IGraphic implementation
        /// </summary>
        /// <param name="RefPoint"></param>
        /// <param name="ScaleX"></param>
        /// <param name="ScaleY"></param>
        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            // Scale this object's bounding points
            esgPolygon glPoly = new esgPolygon(new esgPoint[]{ TopLeft, BottomLeft, BottomRight, TopRight });
            // The corner order TL, BL, BR, TR makes FirstSegment the left side. Its midpoint
            // becomes the new Start and its length the new Height.
            glPoly.Scale(RefPoint, ScaleX, ScaleY);
            this.Start = glPoly.FirstSegment().Center;
            this.End = glPoly.Segment(2).Center;
            this.Height = glPoly.FirstSegment().Length;
            this.Invalidate();
        }

        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            base.Rotate(RefPoint, Degrees, Direction);
            Invalidate();
        }

        public override void Move(double deltaX, double deltaY)
        {
            base.Move(deltaX, deltaY);
            this.Invalidate();
        }

        /// <summary>
        /// Supports IGeometryReset
        /// </summary>
        public void Reset()
        {
            esgPoint Cntr = Center;
            double Dist = Length/2;

            // Straightens the shape to angle 0 around its current center. Width and Height are
            // kept.
            Start = Cntr.Project(Dist, 180, PointTypes.Vertex);
            End = Cntr.Project(Dist, 0, PointTypes.Vertex);
        }

        /// <summary>
        /// Supports Creating the Interactive Region for this object
        /// </summary>
        /// <param name="Surface"></param>
        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            base.AreaPath = new System.Drawing.Drawing2D.GraphicsPath();
            base.AreaPath.AddPolygon(DrawPath(Surface));
            if (this.FillStyle == null)
            {
                // make this an empty area...
                try
                {
                    // Without a fill, only a band along the outline is hit-testable. If Widen
                    // throws, the whole polygon area is used instead.
                    AreaPath.Widen(esgGraphic.AreaPen);
                }
                catch
                {
                    //ignore
                }
            }
            base.AreaRegion = new System.Drawing.Region(AreaPath);
        }

        /// <summary>
        /// Supports Grip points and is used for editing
        /// </summary>
        public override int HandleCount
        {
            get
            {
                // Must match the handle numbers 1 to 10 served by GetHandle and MoveHandleTo.
                return 10;
            }
        }

        /// <summary>
        /// Supports Grip points and is used for editing
        /// Handling Points
        /// 1          - Center Point
        /// 2          - Center-Top Point
        /// 3          - Center-Right Point
        /// 4          - Center-Bottom Point
        /// 5          - Center-Left Point
        /// 6          - Corner Point  (opposite corner points are referenced for quick exit in each case here)
        /// 7          - Corner Point  (opposite corner points are referenced for quick exit in each case here)
        /// 8          - Corner Point  (opposite corner points are referenced for quick exit in each case here)
        /// 9          - Corner Point  (opposite corner points are referenced for quick exit in each case here)
        /// 10         - Rotate Handle
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <param name="Scale"></param>
        /// <returns></returns>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            switch (handleNumber)
            {
                case 1:
                    return Center;
                case 2:
                    return CenterTop;
                case 3:
                    return CenterRight;
                case 4:
                    return CenterBottom;
                case 5:
                    return CenterLeft;
                case 6:
                    return TopLeft;
                case 7:
                    return TopRight;
                case 8:
                    return BottomLeft;
                case 9:
                    return BottomRight;
                case 10:
                    // Stores the caller's scale so the rotate handle's 10-unit offset matches the
                    // current zoom.
                    _fltScreenScale = Scale;
                    return RotateHandle;
            }
            // Any number outside 1 to 10 falls back to the center handle.
            return Center;
        }

        /// <summary>
        /// Supports Grip points
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                // Loads the cursor from a resource named relative to this type, creating a new
                // Cursor on each call. Every other handle uses the move cursor.
                case 10:
                    //rotate
                    return new System.Windows.Forms.Cursor(GetType(), "Cursors.curRotate.cur");
                default:
                    return Cursors.SizeAll;
            }
        }

        /// <summary>
        /// Supports Grip points & mouse editing
        /// </summary>
        /// <param name="point"></param>
        /// <param name="handleNumber"></param>
        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            // Bitmaps get a different behavior: corner handles scale proportionally
            if (this.GetType().Name == "esgBitmap2")
            {
                // Sets up two items used in each case below
                esgPoint ptAnchor = new esgPoint();
                // The dragged handle's position is captured before the shape changes. It is the
                // old corner for the ratios below.
                esgPoint ptRef = GetHandle(handleNumber);
                double dblTempX = 1.0;
                double dblTempY = 1.0;

                switch (handleNumber)
                {
                    case 1:
                        // The bitmap moves by the offset between the point and its current center.
                        Move(point.X - GetHandle(1).X, point.Y - GetHandle(1).Y);
                        break;
                    case 2:
                        this.CenterTop = point;
                        break;
                    case 3:
                        this.CenterRight = point;
                        break;
                    case 4:
                        this.CenterBottom = point;
                        break;
                    case 5:
                        this.CenterLeft = point;
                        break;
                    case 6:
                        ptAnchor = GetHandle(9);
                        esgRectangle glOld1 = new esgRectangle(ptAnchor, ptRef);
                        esgRectangle glTemp1 = new esgRectangle(ptAnchor, point);
                        dblTempX = glTemp1.Width / glOld1.Width;
                        dblTempY = glTemp1.Height / glOld1.Height;

                        // Both axes take the larger of the two ratios, so the bitmap keeps its
                        // proportions while the opposite corner stays anchored.
                        if (dblTempY < dblTempX)
                        {
                            dblTempY = dblTempX;
                        }
                        else
                        {
                            dblTempX = dblTempY;
                        }

                        this.Scale(ptAnchor, dblTempX, dblTempY);
                        break;
                    case 7:
                        ptAnchor = GetHandle(8);
                        esgRectangle glOld2 = new esgRectangle(ptAnchor, ptRef);
                        esgRectangle glTemp2 = new esgRectangle(ptAnchor, point);
                        dblTempX = glTemp2.Width / glOld2.Width;
                        dblTempY = glTemp2.Height / glOld2.Height;

                        if (dblTempY < dblTempX)
                        {
                            dblTempY = dblTempX;
                        }
                        else
                        {
                            dblTempX = dblTempY;
                        }

                        this.Scale(ptAnchor, dblTempX, dblTempY);
                        break;
                    case 8:
                        ptAnchor = GetHandle(7);
                        esgRectangle glOld3 = new esgRectangle(ptAnchor, ptRef);
                        esgRectangle glTemp3 = new esgRectangle(ptAnchor, point);
                        dblTempX = glTemp3.Width / glOld3.Width;
                        dblTempY = glTemp3.Height / glOld3.Height;

                        if (dblTempY < dblTempX)
                        {
                            dblTempY = dblTempX;
                        }
                        else
                        {
                            dblTempX = dblTempY;
                        }

                        this.Scale(ptAnchor, dblTempX, dblTempY);
                        break;
                    case 9:
                        ptAnchor = GetHandle(6);
                        esgRectangle glOld = new esgRectangle(ptAnchor, ptRef);
                        esgRectangle glTemp = new esgRectangle(ptAnchor, point);
                        dblTempX = glTemp.Width / glOld.Width;
                        dblTempY = glTemp.Height / glOld.Height;

                        if (dblTempY < dblTempX)
                        {
                            dblTempY = dblTempX;
                        }
                        else
                        {
                            dblTempX = dblTempY;
                        }

                        this.Scale(ptAnchor, dblTempX, dblTempY);
                        break;
                    case 10:
                        RotateHandle = point;
                        break;
                }
            }
            else
            {
                // In this case, this object is being edited
                switch (handleNumber)
                {
                    case 1:
                        // For other shapes each handle maps straight onto its property setter, so
                        // corner drags may change the proportions.
                        this.Center = point;
                        break;
                    case 2:
                        this.CenterTop = point;
                        break;
                    case 3:
                        this.CenterRight = point;
                        break;
                    case 4:
                        this.CenterBottom = point;
                        break;
                    case 5:
                        this.CenterLeft = point;
                        break;
                    case 6:
                        this.TopLeft = point;
                        break;
                    case 7:
                        this.TopRight = point;
                        break;
                    case 8:
                        this.BottomLeft = point;
                        break;
                    case 9:
                        this.BottomRight = point;
                        break;
                    case 10:
                        this.RotateHandle = point;
                        break;
                }
            }
            // Runs for every handle, including numbers that matched no case.
            this.Invalidate();
        }

        /// <summary>
        /// Provides the correct reference point for the ortho cursor rubber band point for the handle passed in
        /// </summary>
        /// <param name="Handle"></param>
        /// <returns></returns>
        public override esgPoint OrthoRefPoint(int Handle)
        {
            return Center;
        }

        /// <summary>
        /// Supports Snapping
        /// </summary>
        /// <param name="PointRef"></param>
        /// <param name="Tolerance"></param>
        /// <param name="PointSnap"></param>
        /// <returns></returns>
        public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            esgPoint TempPoint;
            // Starting at twice the tolerance lets any edge midpoint within tolerance win when the
            // center was not picked. Once the center is picked, an edge midpoint has to be
            // strictly closer to replace it.
            double TempDist = Tolerance * 2;
            esgLine[] Edges;
            if (Center.Distance(PointRef) <= Tolerance)
            {
                PointSnap = Center;
                TempDist = Center.Distance(PointRef);
            }

            Edges = ConvertToLines();
            foreach (esgLine TempGraphic in Edges)
            {
                if (TempGraphic.SnapMiddle(PointRef, Tolerance, out TempPoint))
                {
                    if (PointRef.Distance(TempPoint) < TempDist)
                    {
                        TempDist = PointRef.Distance(TempPoint);
                        PointSnap = TempPoint;
                    }
                }
            }

            // Reports whether any candidate was found. PointSnap is still the empty point when
            // none was.
            return PointSnap.IsValid;
        }

        /// <summary>
        /// Supports Snapping
        /// </summary>
        /// <param name="PointRef"></param>
        /// <param name="Tolerance"></param>
        /// <param name="PointSnap"></param>
        /// <returns></returns>
        public override bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            esgPoint TempPoint;
            // Only the four edges are tested. The nearest hit within tolerance wins.
            double TempDist = Tolerance * 2;
            esgLine[] Edges = ConvertToLines();
            foreach (esgLine TempGraphic in Edges)
            {
                if (TempGraphic.SnapNearest(PointRef, Tolerance, out TempPoint))
                {
                    if (PointRef.Distance(TempPoint) < TempDist)
                    {
                        TempDist = PointRef.Distance(TempPoint);
                        PointSnap = TempPoint;
                    }
                }
            }

            return PointSnap.IsValid;
        }

        /// <summary>
        /// Support DXF export
        /// </summary>
        /// <param name="Buffer"></param>
        public override void DxfExport(StringBuilder Buffer)
        {
            //----------------------- Export Rectangle
            esgLine[] Edges = ConvertToLines();
            if (Edges == null)
            {
                return;
            }
            // Written as four separate line entities, not as one closed polyline.
            foreach (esgLine TempGraphic in Edges)
            {
                //Edges are objects, and will implement IDXF accordingly
                TempGraphic.DxfExport(Buffer);
            }
        }

        public override void XMLNodeSave(System.Xml.XmlElement Node)
        {
            base.XMLNodeSave(Node);

            // Height is saved alongside the line attributes so the thickness is restored on load.
            SYTAREX.Services.sytarexXML.AddAttribute(Node, "Height", Height);
        }

        public override void XMLNodeLoad(System.Xml.XmlElement Node)
        {
            base.XMLNodeLoad(Node);

            // A missing attribute loads as 0, which gives a flat shape.
            Height = SYTAREX.Services.sytarexXML.GetAttributeFloat(Node, "Height", 0f);
        }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            // This function returns true if the esgGraphic object being compared to this one
            // represents the same geometry.  If the Compare object is something other than
            // an esgRectangle2, we can return false.
            if (!(Compare is esgRectangle2))
            {
                // Only another esgRectangle2 can match. Everything else is left to the line
                // comparison.
                return false; // stop processing now
            }
            else
            {
                // Otherwise the line comparison and the Height decide.
                return (base.IsGeometryDuplicate(Compare) && ((esgRectangle2)Compare).Height == Height);
            }
        }
    }
}
