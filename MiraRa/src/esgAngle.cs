/*
 * Represents a measured angle as three points: the base line's Start and End, plus a vertex
 * Center. It draws them as two legs from Center, an arc with arrowheads and a degree label. Sweep,
 * Length, ArcCenter and Readout derive the angle from the bearings of Start and End as seen from
 * Center. Handle edits keep both legs the same length by reprojecting points around Center. Draw
 * picks the shorter of the clockwise and counter-clockwise sweeps and stores that choice in
 * _arcDirection, which IsGeometryDuplicate later compares.
 */
using System;
using System.Xml;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Text;

using SYTAREX.Services;

namespace MiraRa
{
    public class esgAngle : esgLine, IGeometryText
    {
        /// <summary>
        /// Vertex of the angle; Start and End from the base line are the far ends of the two legs.
        /// The parameterless constructor leaves it unset until Copy or a caller assigns it.
        /// </summary>
        public esgPoint Center;
        /// <summary>
        /// Set by Draw to whichever direction gave the shorter sweep and read only by
        /// IsGeometryDuplicate, so an angle that has not been drawn keeps the clockwise default.
        /// </summary>
        private ArcDirections _arcDirection = ArcDirections.Clockwise;
        /// <summary>
        /// Colour and size multiplier of the degree label painted by Draw and Draw2; both are
        /// written to and read from XML.
        /// </summary>
        protected Color _TextColor = Color.Green;
        protected float _TextScale = 1.0F;
        /// <summary>
        /// Copied by Copy, but the draw routines here word and place the label themselves and read
        /// neither Alignment nor Text.
        /// </summary>
        public TextAlignmentEnum Alignment = TextAlignmentEnum.CC;
        public string Text = "";

        public esgAngle()
            : base()
        {
            // The white brush paints a box behind the degree label so the legs do not show through
            // the text.
            FillStyle = new SolidBrush(Color.White);
            CanRayTrace = false;
        }

        public esgAngle(double StartX, double StartY, double CenterX, double CenterY, double EndX, double EndY)
            : base(StartX, StartY, EndX, EndY)
        {
            // The base constructor has already built Start and End from the raw coordinates; only
            // the vertex is built here.
            Center = new esgPoint(CenterX, CenterY, PointTypes.Vertex);
            FillStyle = new SolidBrush(Color.White);

            CanRayTrace = false;
        }

        public esgAngle(esgPoint Start, esgPoint Center, esgPoint End)
            : base(Start, End)
        {
            this.Center = Center;
            FillStyle = new SolidBrush(Color.White);

            CanRayTrace = false;
        }

        public override esgGraphic Clone()
        {
            // The parameterless constructor leaves the vertex unset, so Copy must run before the
            // clone is used.
            esgAngle clone = new esgAngle();
            clone.Copy(this);
            return clone;
        }

        internal void Copy(esgAngle Source)
        {
            // Copies the base line state first, then the vertex and label settings; _arcDirection
            // is not copied, so the clone's next Draw sets it.
            base.Copy((esgLine)Source);
            Center = Source.Center;
            this._TextColor = Source._TextColor;
            this.Alignment = Source.Alignment;
            this._TextScale = Source._TextScale;
            this.Text = Source.Text;
        }

        public override void FlipH(esgPoint Center)
        {
            // Mirrors the vertex across the vertical line through the reference point, x' = 2·ref
            // − x: with the reference at 10, a vertex at 4 moves to 16. The parameter shadows the
            // field, hence this.Center for the vertex.
            this.Center.X = Center.X + (Center.X - this.Center.X);
            base.FlipH(Center);
        }

        public override void FlipV(esgPoint Center)
        {
            // Same mirroring as FlipH but on Y, across the horizontal line through the reference
            // point.
            this.Center.Y = Center.Y + (Center.Y - this.Center.Y);
            base.FlipV(Center);
        }

        public override esgLine[] Lines()
        {
            // The angle reports no line segments of its own, so callers collecting Lines() get
            // nothing from it.
            return new esgLine[0];
        }

        public override esgPoint[] BoundingPoints()
        {
            esgPoint[] A = new esgPoint[3];
            A[0] = Start;
            A[1] = End;
            A[2] = Center;
            return A;
        }

        #region "Properties"

        public override string GeometryTypeName
        {
            get { return "Angle"; }
        }

        /// <summary>
        /// Degrees from the Start bearing to the End bearing, always counted in the direction of
        /// increasing bearing and wrapped through 360. Start at 300 and End at 30 take the first
        /// branch: 30 + (360 − 300) = 90. Start at 30 and End at 120 give 120 − 30 = 90. Unlike
        /// Draw, this does not choose the shorter direction.
        /// </summary>
        public float Sweep
        {
            get
            {
                float SAngle;
                float EAngle;
                float dblSweep;

                SAngle = Center.Angle(Start);
                EAngle = Center.Angle(End);
                if ((SAngle > EAngle))
                {
                    dblSweep = EAngle + (360 - SAngle);
                }
                else
                    dblSweep = EAngle - SAngle;
                return dblSweep;
            }
        }

        public override double Length
        {
            get
            {
                // Arc length at the Start leg's radius, 2πr × Sweep/360: r = 10 with a 90° sweep
                // gives about 15.71. The End leg's length is not used.
                return 2 * Math.PI * Center.Distance(Start) * (Sweep / 360);
            }
        }

        public esgPoint ArcCenter
        {
            get
            {
                float Angle;
                Angle = Center.Angle(End);
                
                // Point halfway along the sweep, found by stepping back half of Sweep from the End
                // bearing at the Start leg's radius. Start at 30 and End at 120 give a bearing of
                // 120 − 45 = 75.
                return Center.Project(Center.Distance(Start), Angle - Sweep / 2, PointTypes.Vertex);
            }
        }

        #endregion

        #region "Quick Draw Routines"

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            float dblRadius;
            float dblSAngle;
            float dblEAngle;
            float dblTempRadius;

            dblRadius = (float) (esgMath.Distance(Center, Start));
            // An angle whose Start leg is under 4 world units is skipped entirely, legs included.
            if (dblRadius < 4F) return;
            
            dblSAngle = esgMath.Angle(Center, Start);
            dblEAngle = esgMath.Angle(Center, End);

            // The arc is drawn 2 world units inside the leg length so its arrowheads sit within
            // the legs.
            dblTempRadius = dblRadius - 2;

            float dblNewSAngle;

            esgPoint oCenter = (esgPoint)Surface.TransWorldToView(Center);
            esgPoint oOrigin = (esgPoint)Surface.TransWorldToView(Start);
            esgPoint oEndpoint = (esgPoint)Surface.TransWorldToView(End);

            // Both directions are measured and the smaller one is kept, so arc and label show the
            // narrower angle.
            float dblCSweep = esgMath.Sweep(dblSAngle, dblEAngle, ArcDirections.Clockwise);
            float dblCCSweep = esgMath.Sweep(dblSAngle, dblEAngle, ArcDirections.CounterClockwise);

            float dblSweep;
            // When clockwise wins, the arc starts at the Start bearing, otherwise at the End
            // bearing, so DrawArc can always be handed the same positive sweep.
            if (dblCSweep < dblCCSweep)
            {
                dblSweep = dblCSweep;
                _arcDirection = ArcDirections.Clockwise;
                dblNewSAngle = dblSAngle;
            }
            else
            {
                dblSweep = dblCCSweep;
                _arcDirection = ArcDirections.CounterClockwise;
                dblNewSAngle = dblEAngle;
            }

            // A full-turn sweep becomes 0 so that coincident legs do not draw a complete circle.
            if (dblSweep >= 360.0f) dblSweep = 0.0f;

            dc.DrawLine(LineStyle, (Point)oOrigin, (Point)oCenter);
            dc.DrawLine(LineStyle, (Point)oCenter, (Point)oEndpoint);

            // Converts the arc radius as a length into view units, then builds the square that
            // bounds the arc around the view-space vertex.
            dblTempRadius = Surface.TransWorldToView(dblTempRadius);
            Rectangle oRect = new Rectangle((int)(oCenter.X - dblTempRadius), (int)(oCenter.Y - dblTempRadius), (int)(dblTempRadius * 2), (int)(dblTempRadius * 2));
            // GDI+ DrawArc measures angles clockwise from the x-axis, so the world bearing is
            // mirrored as 360 − bearing and wrapped by FixAngle.
            dblNewSAngle = (float)esgMath.FixAngle(360 - dblNewSAngle);

            // A cloned pen carries the arrow caps, leaving the shared LineStyle pen unchanged.
            using (Pen oPen = (Pen)this.LineStyle.Clone())
            {
                // Arrow size follows the view's pixels per world unit (surface width over extents
                // width) times 0.8, so arrowheads scale with zoom.
                float dblArrowScale = (float)((Surface.Width / Surface.Extents.Width) * 0.8F);
                oPen.CustomStartCap = new AdjustableArrowCap(dblArrowScale, dblArrowScale, false);
                oPen.CustomEndCap = oPen.CustomStartCap;
                dc.DrawArc(oPen, oRect, dblNewSAngle, dblSweep);
            }           

            esgLine oLine = new esgLine(Start, End);
            double TextScaleFactor = _TextScale * 3;
            // The label is the chosen sweep to one decimal with a degree sign, not the Text field.
            string strTxt = string.Format("{0:0.0}°", dblSweep);

            using (StringFormat oFormat = new StringFormat())
            {
                oFormat.LineAlignment = StringAlignment.Center;
                oFormat.Alignment = StringAlignment.Center;
                // The label sits at the arc's radius, on the bearing from the vertex to the
                // midpoint of the Start–End chord.
                PointF oPt = (PointF)Surface.TransWorldToView(Center.Project(dblRadius - 2, Center.Angle(oLine.Center), PointTypes.Vertex));
                // Font height in pixels scales with zoom, with this angle's TextScale times 3 and
                // with the surface's TextScale.
                Font oFont = new Font("Arial Unicode MS", (float)(Surface.Width / Surface.Extents.Width * TextScaleFactor * Surface.TextScale), GraphicsUnit.Pixel);
                SizeF oSize = dc.MeasureString(strTxt, oFont);

                // Saves the current transform and moves the origin to the label point, so the
                // background box and the centred text are drawn around (0,0). The saved transform
                // is then put back.
                Matrix oMatrix = dc.Transform;
                dc.TranslateTransform(oPt.X, oPt.Y);
                if (FillStyle != null)
                    dc.FillRectangle(FillStyle, -oSize.Width / 2, -oSize.Height / 2, oSize.Width, oSize.Height);
                dc.DrawString(strTxt, oFont, new SolidBrush(_TextColor), 0, 0, oFormat);
                dc.ResetTransform();
                dc.Transform = oMatrix;

                oFormat.Dispose();
            }
        }

        /// <summary>
        /// Alternative renderer that works mostly in view coordinates and draws the Start leg 2
        /// pixels wide. Unlike Draw, it draws the legs even when the radius is under 4 world units.
        /// Its label shows the bearing from the vertex to the chord midpoint rather than the sweep.
        /// </summary>
        public void Draw2(RenderSurface Surface, Graphics dc)
        {
            Pen oPen = (Pen)LineStyle.Clone();
            oPen.Width = 2;
            dc.DrawLine(oPen, Surface.TransWorldToView(Start), Surface.TransWorldToView(Center));
            dc.DrawLine(LineStyle, Surface.TransWorldToView(Center), Surface.TransWorldToView(End));
            if (esgMath.Distance(Center, Start) < 4) return;

            double dblRadius = esgMath.Distance(Center, Start);
            double dblStartAngle = esgMath.Angle(Center, Start);
            double dblEndAngle = esgMath.Angle(Center, End);
            double dblDiffRadius = dblRadius - 2;

            esgPoint oMidPoint = new esgLine(Start, End).Center;
            double dblAngle = esgMath.FixAngle(esgMath.Angle(Center, oMidPoint));
            double dblAttitude = dblAngle;
            // A midpoint bearing of exactly 0 is replaced by the Start bearing for the label.
            if (dblAttitude == 0) dblAttitude = dblStartAngle;

            esgPoint p1 = (esgPoint)Surface.TransWorldToView(Center);
            esgPoint p2 = (esgPoint)Surface.TransWorldToView(Center.Project(dblDiffRadius, dblStartAngle, PointTypes.Vertex));
            esgPoint p3 = (esgPoint)Surface.TransWorldToView(Center.Project(dblDiffRadius, dblEndAngle, PointTypes.Vertex));

            // The radius is recomputed in view units from the projected start point, so the arc
            // rectangle matches the on-screen size.
            dblDiffRadius = esgMath.Distance(p1, p2);
            
            double dblDiameter = dblDiffRadius * 2;

            esgLine oLine1 = new esgLine(p1, p2);
            esgLine oLine2 = new esgLine(p1, p3);

            double dblStartAngle2;
            double dblScreenOnStart;
            double dblScreenSweep;
            // The screen start angle and sweep depend on which side of the vertex End lies, and,
            // when End is to the left, on which side Start lies. Each case combines the
            // ScreenAngle of the two view-space legs differently.
            if (p3.X >= p1.X)
            {
                if (p3.Y >= p1.Y)
                {
                    dblStartAngle2 = -esgMath.ScreenAngle(oLine1);
                    dblScreenOnStart = esgMath.ScreenAngle(oLine2);
                    dblScreenSweep = esgMath.ScreenAngle(oLine1) + (360 - dblScreenOnStart);
                }
                else
                {
                    dblStartAngle2 = -esgMath.ScreenAngle(oLine1);
                    dblScreenOnStart = esgMath.ScreenAngle(oLine2);
                    dblScreenSweep = esgMath.ScreenAngle(oLine1) - dblScreenOnStart;
                }
            }
            else
            {
                if (p2.Y >= p1.Y)
                {
                    dblStartAngle2 = (360 - esgMath.ScreenAngle(oLine1));
                    dblScreenOnStart = esgMath.ScreenAngle(oLine2);
                    dblScreenSweep = esgMath.ScreenAngle(oLine1) - dblScreenOnStart;
                }
                else
                {
                    dblStartAngle2 = -esgMath.ScreenAngle(oLine1);
                    dblScreenOnStart = esgMath.ScreenAngle(oLine2);
                    dblScreenSweep = esgMath.ScreenAngle(oLine1) + (360 - dblScreenOnStart);
                }
            }

            // A sweep above 360 is reduced by one turn; the arc is drawn only when the result is
            // under 360 and the rectangle has positive size.
            if (dblScreenSweep > 360) dblScreenSweep -= 360;

            Rectangle oRect = new Rectangle((int)(p1.X - dblDiffRadius), (int)(p1.Y - dblDiffRadius), (int)dblDiameter, (int)dblDiameter);

            if ((dblScreenSweep < 360) & (oRect.Width > 0) & (oRect.Height > 0))
            {
                Pen oArcPen = (Pen)LineStyle.Clone();
                float dblArrowScale = (float)((Surface.Width / Surface.Extents.Width) * 0.8F);
                oArcPen.CustomStartCap = new AdjustableArrowCap(dblArrowScale, dblArrowScale, false);
                oArcPen.CustomEndCap = oArcPen.CustomStartCap;
                dc.DrawArc(oArcPen, oRect, (float)(dblStartAngle2), (float)dblScreenSweep);
                oArcPen.Dispose();
            }

            double TextScaleFactor = _TextScale * 3;
            string strTxt = string.Format("{0:0.0}°", dblAttitude);

            using (StringFormat oFormat = new StringFormat())
            {
                oFormat.LineAlignment = StringAlignment.Center;
                oFormat.Alignment = StringAlignment.Center;
                // The label point is projected in view space from the view vertex at the view
                // radius, along the midpoint bearing converted with ScreenAngle.
                PointF oPt = (PointF)p1.Project(esgMath.Distance(p1, p2), esgMath.ScreenAngle(Center.Angle(oMidPoint)), PointTypes.Vertex);
                Font oFont = new Font("Arial Unicode MS", (float)(Surface.Width / Surface.Extents.Width * TextScaleFactor * Surface.TextScale), GraphicsUnit.Pixel);
                SizeF oSize = dc.MeasureString(strTxt, oFont);

                Matrix oMatrix = dc.Transform;
                dc.TranslateTransform(oPt.X, oPt.Y);
                if (FillStyle != null)
                    dc.FillRectangle(FillStyle, -oSize.Width / 2, -oSize.Height / 2, oSize.Width, oSize.Height);
                dc.DrawString(strTxt, oFont, new SolidBrush(_TextColor), 0, 0, oFormat);
                dc.ResetTransform();
                dc.Transform = oMatrix;

                oFormat.Dispose();
            }
        }

        #endregion
        #region "Graphic Imports"

        /// <summary>
        /// Three handles: 1 is the vertex, 2 is Start, 3 is End; GetHandle, OrthoRefPoint and
        /// MoveHandleTo all use this numbering.
        /// </summary>
        public override int HandleCount
        {
            get { return 3; }
        }

        public override void Move(double deltaX, double deltaY)
        {
            Center.X += deltaX;
            Center.Y += deltaY;
            base.Move(deltaX, deltaY);
        }

        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            // Any number outside 1 to 3 falls through to a new point at Start's coordinates; Scale
            // is not used.
            double x = Start.X;
            double y = Start.Y;

            switch (handleNumber)
            {
                case 1:         // Center
                    return Center;
                case 2:         // Start
                    return Start;
                case 3:         // End
                    return End;
            }

            return new esgPoint(x, y, PointTypes.Vertex);
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        /// <summary>
        /// Dragging Start or End uses the vertex as the orthogonal reference; handle 1 and any
        /// other number report EmptyPoint.
        /// </summary>
        public override esgPoint OrthoRefPoint(int Handle)
        {
            switch (Handle)
            {
                case 3:         // End
                case 2:         // Start
                    return Center;
            }
            return esgPoint.EmptyPoint;
        }

        /// <summary>
        /// Each handle edit leaves both legs equal in length. Moving the vertex carries both ends
        /// along their old bearings at the Start leg's length. Moving Start reprojects End on its
        /// own bearing at the new Start distance, and moving End does the same for Start. With the
        /// vertex at the origin and Start dragged out to 8 units, End slides along its ray to 8
        /// units.
        /// </summary>
        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            double attitude;
            double attitude2;
            double len2;

            switch (handleNumber)
            {
                case 1:         // Center
                    // Bearings and radius are read before Center changes, because they are
                    // relative to the old vertex.
                    attitude = esgMath.Angle(Center, Start);
                    attitude2 = esgMath.Angle(Center, End);
                    len2 = esgMath.Distance(Center, Start);
                    Center = point;
                    Start = Center.Project(len2, attitude, PointTypes.Vertex);
                    End = Center.Project(len2, attitude2, PointTypes.Vertex);
                    break;
                case 2:
                    Start = point;
                    End = Center.Project(esgMath.Distance(Center, Start), esgMath.Angle(Center, End), PointTypes.Vertex);
                    break;
                case 3:
                    End = point;
                    Start = Center.Project(esgMath.Distance(Center, End), esgMath.Angle(Center, Start), PointTypes.Vertex);
                    break;
            }
            Invalidate();
        }

        /// <summary>
        /// The hit region is built once and reused while AreaPath is set; it covers only the two
        /// legs, not the arc or the label.
        /// </summary>
        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            if (this.AreaPath != null) return;

            esgPoint s;
            esgPoint e1;
            esgPoint oCenter;

            s = (esgPoint)Surface.TransWorldToView(Start);
            e1 = (esgPoint)Surface.TransWorldToView(End);
            oCenter = (esgPoint)Surface.TransWorldToView(Center);

            AreaPath = new GraphicsPath();
            AreaPath.AddLine((float)s.X, (float)s.Y, (float)oCenter.X, (float)oCenter.Y);
            AreaPath.AddLine((float)oCenter.X, (float)oCenter.Y, (float)e1.X, (float)e1.Y);

            // If widening throws, the region is built from the thin, unwidened path.
            try
            {
                AreaPath.Widen(esgGraphic.AreaPen);
            }
            catch (System.Exception)
            {
            }
            AreaRegion = new Region(AreaPath);
        }

        /// <summary>
        /// Chooses the shorter sweep the same way Draw does but leaves _arcDirection alone; the
        /// bearings and sweep are formatted by the caller's formatter.
        /// </summary>
        public override string Readout(IFormatReadout Formatter)
        {
            float att1 = esgMath.Angle(Center, Start);
            float att2 = esgMath.Angle(Center, End);
            float swp;

            float swp1 = esgMath.Sweep(att1, att2, ArcDirections.Clockwise);
            float swp2 = esgMath.Sweep(att1, att2, ArcDirections.CounterClockwise);

            if (swp1 < swp2)
                swp = swp1;
            else
                swp = swp2;

            return string.Format("Start {0}  End {1}  Sweep {2}",
                Formatter.FormatAngle(att1),
                Formatter.FormatAngle(att2),
                Formatter.FormatAngle(swp));
        }

        #endregion
        #region "Import and Export"

        public override void XMLNodeSave(XmlElement Node)
        {
            // Adds the vertex and the label style to the base line's attributes; Text and
            // Alignment are not written.
            base.XMLNodeSave(Node);
            sytarexXML.AddAttribute(Node, "PointCenter", Center.XMLString);
            sytarexXML.AddAttribute(Node, "TextScale", this._TextScale);
            sytarexXML.AddAttribute(Node, "TextColor", this._TextColor);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            // Reads back the same three attribute names after the base load.
            base.XMLNodeLoad(Node);
            Center.XMLString = sytarexXML.GetAttribute((XmlNode)Node, "PointCenter");
            this._TextScale = sytarexXML.GetAttributeFloat((XmlNode)Node, "TextScale");
            this._TextColor = sytarexXML.GetAttributeColor((XmlNode)Node, "TextColor");
        }

        public Color TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; }
        }

        public float TextScale
        {
            get { return _TextScale; }
            set { _TextScale = value; }
        }
    
        #endregion

        public override void DxfExport(StringBuilder Buffer)
        {

        }
    

        /// <summary>
        /// Two angles match only when all three points are equal and their last drawn arc
        /// directions agree; any other graphic type never matches.
        /// </summary>
        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            bool T = false;
            if (!(Compare is esgAngle))
            {
                return T;
            }
            else
            {
                esgAngle A = (esgAngle)Compare;
                T = ((Start == A.Start) && (End == A.End) && (Center == A.Center) && (_arcDirection == A._arcDirection));
                return T;
            }
        }
        /// <summary>
        /// Each of the three points keeps its distance from RefPoint while its bearing drops by
        /// Degrees for clockwise or rises for counter-clockwise, then FixAngle normalises it. A
        /// point at bearing 10 turned 30 clockwise reaches −20 before FixAngle wraps it.
        /// </summary>
        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            if (Direction == ArcDirections.Clockwise)
            {
                Start = RefPoint.Project(RefPoint.Distance(Start), esgMath.FixAngle(RefPoint.Angle(Start) - Degrees), PointTypes.Vertex);
                End = RefPoint.Project(RefPoint.Distance(End), esgMath.FixAngle(RefPoint.Angle(End) - Degrees), PointTypes.Vertex);
                Center = RefPoint.Project(RefPoint.Distance(Center), esgMath.FixAngle(RefPoint.Angle(Center) - Degrees), PointTypes.Vertex);
            }
            else
            {
                Start = RefPoint.Project(RefPoint.Distance(Start), esgMath.FixAngle(RefPoint.Angle(Start) + Degrees), PointTypes.Vertex);
                End = RefPoint.Project(RefPoint.Distance(End), esgMath.FixAngle(RefPoint.Angle(End) + Degrees), PointTypes.Vertex);
                Center = RefPoint.Project(RefPoint.Distance(Center), esgMath.FixAngle(RefPoint.Angle(Center) + Degrees), PointTypes.Vertex);
            }
        }


    }
}
