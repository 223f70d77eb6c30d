/*
 * Defines interactive drawing tools and a text graphic. esgTool is the shared base. Init clears
 * the completion flag, and the mouse and key handlers do nothing unless overridden, except that
 * Escape calls Stop and then Finalize. Finalize marks the tool complete, gives the surface back
 * its DefaultTool, clears the tooltip and prompt, and repaints. esgToolMove is a two-click tool:
 * the first release fixes a reference point, mouse movement stretches an arrowed green line from
 * it, and the second release shifts every selected redline graphic by that line's vector. esgText
 * holds an anchored, rotated, scaled string; it measures its box, draws itself with GDI+, and
 * saves and loads itself as XML attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;


namespace MiraRa
{
    /// <summary>
    /// The surface's ActiveTool is one of these; a tool hands control back by calling Finalize,
    /// which installs the surface's DefaultTool.
    /// </summary>
    abstract class esgTool
    {
        /// <summary>
        /// False from Init until Finalize runs; Stop overrides read it to tell an abandoned
        /// operation from a finished one.
        /// </summary>
        protected bool _blnComplete;
        abstract public void Stop(RenderSurface Surface);
        abstract public esgPoint LastPoint();

        /// <summary>
        /// Builds one instance per tool slot, and the array index is the slot number. Every slot
        /// from 0 to 22 is filled, so the order of the assignments below does not matter, but
        /// changing an index moves a tool to another slot.
        /// </summary>
        public static esgTool[] BuildToolList()
        {
            var objAnswer = new esgTool[23];
            objAnswer[1] = new esgToolPan(); //Tools.toolPAN
            objAnswer[10] = new esgToolWindow();
            objAnswer[0] = new esgToolArrow();
            objAnswer[2] = new esgToolDrawLine();
            objAnswer[3] = new esgToolDrawPolyline();
            objAnswer[4] = new esgToolDrawPolygon();
            objAnswer[5] = new esgToolDrawRectangle2();
            objAnswer[6] = new esgToolDrawEllipse();
            objAnswer[7] = new esgToolDrawText();
            objAnswer[9] = new esgToolDrawSymbol();
            objAnswer[8] = new esgToolDrawDimension();
            objAnswer[11] = new esgToolRotate();
            objAnswer[12] = new esgToolDrawArc();
            objAnswer[13] = new esgToolDrawBitmap2();
            objAnswer[14] = new esgToolDrawAngle();
            objAnswer[15] = new esgToolDrawPolyDimension();
            objAnswer[16] = new esgToolDrawArcDimension();
            objAnswer[17] = new esgToolDrawCallOut();
            objAnswer[18] = new esgToolDrawCircle();
            objAnswer[19] = new esgToolDrawCenterRectangle();
            objAnswer[20] = new esgToolDrawCompositPolyline();
            objAnswer[21] = new esgToolDrawCompositPolygon();
            objAnswer[22] = new esgToolMove();
            return objAnswer;
        }
        public virtual Cursor ToolCursor()
        {
            return Cursors.Default;
        }

        /// <summary>
        /// Overrides must call this so that _blnComplete is reset each time the tool is activated
        /// again.
        /// </summary>
        public virtual void Init(RenderSurface Surface)
        {
            _blnComplete = false;
        }
        public virtual void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
        }
        public virtual void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
        }
        public virtual void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
        }
        public virtual void OnKeyPress(RenderSurface Surface, KeyPressEventArgs e)
        {
        }
        /// <summary>
        /// Escape cancels. Stop runs first so the subclass can discard partial work while
        /// _blnComplete is still false, and then Finalize hands control back; in the other order
        /// Stop would see a completed tool.
        /// </summary>
        public virtual void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            if (key == Keys.Escape)
            {
                //Stop and Finalize, turning off the graphics
                this.Stop(Surface);
                Finalize(Surface);
            }
        }
        public virtual void OnKeyDown(RenderSurface Surface, KeyEventArgs e)
        {
        }
        public virtual void OnDoubleClick(RenderSurface Surface, EventArgs e)
        {
        }
        public virtual bool ShowConstructionMarkers()
        {
            return true;
        }
        public virtual esgPoint CurrentPoint()
        {
            return esgPoint.EmptyPoint;
        }

        /// <summary>
        /// Sets _blnComplete before switching tools, then clears the tooltip and prompt and
        /// repaints so that no construction graphics stay on screen.
        /// </summary>
        protected void Finalize(RenderSurface Surface)
        {
            _blnComplete = true;
            Surface.ActiveTool = Surface.DefaultTool;
            Surface.ToolTipText("");
            Surface.RaisePrompt();
            Surface.InvalidateDrawing();
        }
    }
    /// <summary>
    /// Moves the current redline selection by a vector picked with two clicks; intPoints counts
    /// accepted releases: 0 before the first, 1 while waiting, 2 to finish.
    /// </summary>
    class esgToolMove : esgTool, ISelectSetTool
    {
        /// <summary>
        /// Set by a left press and consumed by the next release, so a release without a preceding
        /// left press is ignored.
        /// </summary>
        private bool _blnMouseDown;
        private int intPoints;
        /// <summary>
        /// Stretching arrow from the reference point to the cursor; it sits in the current redline
        /// layer only while the tool runs.
        /// </summary>
        private esgLine theLine; //active line

        public override Cursor ToolCursor()
        {
            // Each call builds a new Cursor from a resource embedded alongside this type.
            return new Cursor(this.GetType(), "Cursors.curDrawLine.cur");
        }
        public override void Init(RenderSurface Surface)
        {
            Surface.AllowSnapSelected = true;
            base.Init(Surface);
            intPoints = 0;
            _blnMouseDown = false;
            // A fresh line is made on each activation, because the previous one was removed by
            // Stop, by Escape or by the second click.
            theLine = new esgLine();
            theLine.LineStyle = new Pen(Color.Green);
            theLine.LineEndCap = LineCap.Custom;
            // The arrowhead scales with the surface's ScaleFactor; for example, a ScaleFactor of 2
            // gives an unfilled cap 3.6 wide and 3.6 high.
            var arrowSize = (float)(Surface.ScaleFactor * 1.8f);
            theLine.LineStyle.CustomEndCap = new AdjustableArrowCap(arrowSize, arrowSize, false);
            // The line joins the layer at once, before any point is picked, so every way out of
            // the tool has to remove it.
            Surface.Redlines.CurrentLayer.Add(theLine);
            theLine.InEdit = true;
            Surface.RaisePrompt("Select the move reference point.");
        }
        public override void Stop(RenderSurface Surface)
        {
            // After the second click the line is already gone and _blnComplete is true, so nothing
            // is done here.
            if (!_blnComplete)
            {
                //Remove the line if the move hasn't been completed
                Surface.Redlines.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }
        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _blnMouseDown = true;
        }
        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            // Only once the reference point is fixed does the line follow the snapped cursor and
            // the tooltip show its readout.
            if (intPoints == 1)
            {
                theLine.End = e.Snap;
                Surface.ToolTipText(theLine.Readout(Surface));
            }
        }
        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (!_blnMouseDown)
            {
                return;
            }
            _blnMouseDown = false;
            // Each accepted release counts as one picked point.
            intPoints += 1;
            if (intPoints == 1)
            {
                // Start and End both take the snapped point, so the arrow has zero length until
                // the mouse moves.
                theLine.Start = e.Snap;
                theLine.End = e.Snap;
                Surface.RaisePrompt("Select point to move reference point to.");
            }
            else if (intPoints == 2)
            {
                Surface.Redlines.CurrentLayer.Remove(theLine);
                foreach (esgGraphic objGraphic in Surface.Redlines.Selection)
                {
                    // End holds the last position set in OnMouseMove, not this release's snap
                    // point. Each selected graphic shifts by End minus Start; with Start (10, 5)
                    // and End (13, 9), each one moves by (3, 4).
                    objGraphic.Move(theLine.End.X - theLine.Start.X, theLine.End.Y - theLine.Start.Y);
                }
                // Finalize runs before the change event, so listeners already see the default tool
                // active and _blnComplete set.
                Finalize(Surface);
                Surface.RaiseRedlineChanged("Move Geometries"); //raise changed event
            }
        }
        /// <summary>
        /// Unlike the base handler, this removes the line itself and does not call Stop.
        /// </summary>
        public override void OnKeyUp(RenderSurface Surface, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            if (key == Keys.Escape)
            {
                Surface.Redlines.CurrentLayer.Remove(theLine);
                Finalize(Surface);
            }
        }
        /// <summary>
        /// Reports the reference point only while waiting for the second click; before the first
        /// click and after finishing, it returns EmptyPoint.
        /// </summary>
        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
            {
                return theLine.Start;
            }
            return esgPoint.EmptyPoint;
        }
    }

    #region Text
    /// <summary>
    /// A text annotation anchored at Point, where Alignment names which corner, edge midpoint or
    /// centre of the text box sits on the anchor; Angle is in degrees, and Scale sizes the font
    /// according to ScaleMode.
    /// </summary>
    public class esgText : esgGraphic
    {
        #region Constructors
        //=======================
        public esgText()
        {
            //Needed for deserialization
            this.CanRayTrace = false;
        }
        /// <summary>
        /// Builds the anchor as a vertex point and validates it; the four- and five-argument
        /// constructors chain here with alignment BL, angle 0 and scale 1 when those are not given.
        /// </summary>
        public esgText(Color Color, double X, double Y, string Text, TextAlignmentEnum Alignment, float Angle, float Scale)
        {
            this.Color = Color;
            this.Text = Text;
            this.Point = new esgPoint(X, Y, PointTypes.Vertex);
            this.Alignment = Alignment;
            this.Angle = Angle;
            this.Scale = Scale;
            this.Point.Validate();
            this.CanRayTrace = false;
        }
        /// <summary>
        /// Same as the full constructor, except that Scale keeps its field default of 1.
        /// </summary>
        public esgText(Color Color, double X, double Y, string Text, TextAlignmentEnum Alignment, float Angle)
        {
            this.Color = Color;
            this.Text = Text;
            this.Point = new esgPoint(X, Y, PointTypes.Vertex);
            this.Alignment = Alignment;
            this.Angle = Angle;
            this.Point.Validate();
            this.CanRayTrace = false;
        }
        public esgText(Color Color, double X, double Y, string Text)
            : this(Color, X, Y, Text, TextAlignmentEnum.BL, 0, 1)
        {
            this.CanRayTrace = false;
        }
        public esgText(Color Color, double X, double Y, string Text, TextAlignmentEnum Alignment)
            : this(Color, X, Y, Text, Alignment, 0, 1)
        {
            this.CanRayTrace = false;
        }
        #endregion
        //=====================

        #region Class Variables
        //======================
        public esgPoint Point;
        public string Text;
        public float Angle;
        public TextAlignmentEnum Alignment = TextAlignmentEnum.BL;
        /// <summary>
        /// World mode sizes text in drawing units, so it zooms with the view; Screen mode uses
        /// Scale directly as a point size whatever the view extents.
        /// </summary>
        public TextScaleModes ScaleMode;
        public float Scale = 1;
        public bool AutoOrient;
        #endregion
        //======================

        //===========================
        public override esgGraphic Clone()
        {
            // Creates an empty instance and lets Copy fill the base and text fields, so any new
            // field must be added to Copy to survive Clone.
            var objAnswer = new esgText();
            objAnswer.Copy(this);
            return objAnswer;
        }
        public void Copy(esgText Source)
        {
            // Base fields are copied first, then the text-specific ones.
            base.Copy(Source);
            this.Point = Source.Point;
            this.Text = Source.Text;
            this.Angle = Source.Angle;
            this.Alignment = Source.Alignment;
            this.Scale = Source.Scale;
            this.ScaleMode = Source.ScaleMode;
            this.AutoOrient = Source.AutoOrient;
        }
        //======================

        public override string GeometryTypeName
        {
            get
            {
                return "Text";
            }
        }
        //===========================================
        public override esgPoint[] BoundingPoints()
        {
            var ptMin = new esgPoint();
            var ptMax = new esgPoint();
            // A 1x1 bitmap supplies a Graphics object only for MeasureString; nothing is drawn on
            // it.
            using (Bitmap image = new Bitmap(1, 1))
            {
                using (Graphics dc = Graphics.FromImage(image))
                {
                    // World mode measures at 3*Scale pixels, the same 3*Scale factor Draw applies
                    // per world unit; Screen mode measures at Scale/3 points.
                    Font objFont = new Font("Arial Unicode MS", 3.0F * Scale, System.Drawing.GraphicsUnit.Pixel);
                    if (ScaleMode == TextScaleModes.Screen)
                        objFont = new Font("Arial Unicode MS", Scale / 3, System.Drawing.GraphicsUnit.Point);
                    SizeF textSize = dc.MeasureString(Text, objFont);
                    // ptMin takes the left-most x and the top edge, and ptMax the right-most x and
                    // the bottom edge; for a BL anchor at (0, 0) and a measured size of 20 by 6,
                    // ptMin is (0, 6) and ptMax is (20, 0). An Alignment not listed leaves both as
                    // new empty points.
                    switch (Alignment)
                    {
                        case TextAlignmentEnum.TL: //top left
                            ptMin = Point;
                            ptMax = Point.Offset(textSize.Width, -textSize.Height);
                            break;
                        case TextAlignmentEnum.TC: //top center
                            ptMin = Point.Offset(-textSize.Width / 2, 0);
                            ptMax = Point.Offset(textSize.Width / 2, -textSize.Height);
                            break;
                        case TextAlignmentEnum.TR: //top right
                            ptMin = Point.Offset(-textSize.Width, 0);
                            ptMax = Point.Offset(0, -textSize.Height);
                            break;
                        case TextAlignmentEnum.CL: //Center Left
                            ptMin = Point.Offset(0, textSize.Height / 2);
                            ptMax = Point.Offset(textSize.Width, -textSize.Height / 2);
                            break;
                        case TextAlignmentEnum.CC: //Centered
                            ptMin = Point.Offset(-textSize.Width / 2, textSize.Height / 2);
                            ptMax = Point.Offset(textSize.Width / 2, -textSize.Height / 2);
                            break;
                        case TextAlignmentEnum.CR: //Center Right
                            ptMin = Point.Offset(-textSize.Width, textSize.Height / 2);
                            ptMax = Point.Offset(0, -textSize.Height / 2);
                            break;
                        case TextAlignmentEnum.BL: //Bottom Left
                            ptMin = Point.Offset(0, textSize.Height);
                            ptMax = Point.Offset(textSize.Width, 0);
                            break;
                        case TextAlignmentEnum.BC: //Bottom Center
                            ptMin = Point.Offset(-textSize.Width / 2, textSize.Height);
                            ptMax = Point.Offset(textSize.Width / 2, 0);
                            break;
                        case TextAlignmentEnum.BR: //Bottom Right
                            ptMin = Point.Offset(-textSize.Width, textSize.Height);
                            ptMax = Point.Offset(0, 0);
                            break;
                    }
                }
            }
            return new[] { ptMin, ptMax };
        }
        //==============
        public override bool IsValid()
        {
            return true;
        }
        //===============
        //Used for positioning
        public override void Move(double deltaX, double deltaY)
        {
            //Positions can be set in esgPoints directly
            Point.X += deltaX;
            Point.Y += deltaY;
            Invalidate();
        }
        //=================
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            using (StringFormat format = new StringFormat())
            {
                // Horizontal placement: right-hand alignments use Far, centred ones Center and
                // left ones Near, so drawing at the origin puts the anchor on the matching side of
                // the text.
                if (Alignment == TextAlignmentEnum.TR || Alignment == TextAlignmentEnum.CR || Alignment == TextAlignmentEnum.BR)
                {
                    format.Alignment = StringAlignment.Far;
                }
                else if (Alignment == TextAlignmentEnum.TC || Alignment == TextAlignmentEnum.CC || Alignment == TextAlignmentEnum.BC)
                {
                    format.Alignment = StringAlignment.Center;
                }
                else
                {
                    format.Alignment = StringAlignment.Near;
                }
                // Vertical placement: bottom alignments use Far and middle rows use Center, so the
                // named edge of the text sits on the anchor.
                if (Alignment == TextAlignmentEnum.BR || Alignment == TextAlignmentEnum.BC || Alignment == TextAlignmentEnum.BL)
                {
                    format.LineAlignment = StringAlignment.Far;
                }
                else if (Alignment == TextAlignmentEnum.CR || Alignment == TextAlignmentEnum.CC || Alignment == TextAlignmentEnum.CL)
                {
                    format.LineAlignment = StringAlignment.Center;
                }
                else
                {
                    format.LineAlignment = StringAlignment.Near;
                }
                SolidBrush brush = new SolidBrush(Color);
                PointF objPoint = Surface.TransWorldToView(Point);
                Matrix objOriginalTransform = dc.Transform;
                // Moving the origin to the anchor's view position makes the rotation turn the text
                // about the anchor and lets DrawString use (0, 0).
                dc.TranslateTransform(objPoint.X, objPoint.Y);
                // Angles are negated because GDI+ rotates clockwise for positive degrees, so a
                // positive Angle turns the text counterclockwise on screen. With AutoOrient,
                // angles from 90 up to but not including 270 get an extra 180-degree turn; for
                // Angle 150 the rotation is -330, the same as drawing at -30. Exactly 270 rotates
                // by 90, the same net turn as -270.
                if (AutoOrient)
                {
                    if (Angle == 270f)
                    {
                        dc.RotateTransform(90f);
                    }
                    else if ((Angle >= 90f) && (Angle <= 270f))
                    {
                        dc.RotateTransform(-(Angle) - 180);
                    }
                    else
                    {
                        dc.RotateTransform(-(Angle));
                    }
                }
                else
                {
                    dc.RotateTransform(-(Angle));
                }

                //Need to adjust fonts to display in screen space
                if (ScaleMode == TextScaleModes.World)
                {
                    // Pixels per world unit times 3*Scale gives the font height in pixels; an
                    // 800-pixel-wide surface showing 400 units with Scale 1 gives 6 pixels, so the
                    // text grows and shrinks with zoom.
                    Font objFont = new Font("Arial Unicode MS", (float)(Surface.Width / Surface.Extents.Width) * (3 * Scale), System.Drawing.GraphicsUnit.Pixel);
                    dc.DrawString(Text, objFont, brush, 0f, 0f, format);
                }
                else //Screen
                {
                    // Screen mode ignores the view extents; Scale is the point size.
                    Font objFont = new Font("Arial Unicode MS", Scale, System.Drawing.GraphicsUnit.Point);
                    dc.DrawString(Text, objFont, brush, 0f, 0f, format);
                }
                // Restoring the saved transform keeps this text's translation and rotation out of
                // the graphics drawn after it.
                dc.ResetTransform();
                dc.Transform = objOriginalTransform;
            }
        }

        //Writes value to node
        //===========================
        public override void XMLNodeSave(XmlElement Node)
        {
            // The attribute names here must match the ones read in XMLNodeLoad.
            base.XMLNodeSave(Node); //Send to the base, which does appropriate stuff
            sytarexXML.AddAttribute(Node, "Text", Text);
            sytarexXML.AddAttribute(Node, "Scale", Scale);
            sytarexXML.AddAttribute(Node, "AutoOrient", AutoOrient);
            sytarexXML.AddAttribute(Node, "Point", Point.XMLString);
            sytarexXML.AddAttribute(Node, "Angle", Angle);
            sytarexXML.AddAttribute(Node, "Alignment", (int)Alignment);
        }

        //=======================
        public override void XMLNodeLoad(XmlElement Node)
        {

            base.XMLNodeLoad(Node); //Base class processes color
            this.Text = sytarexXML.GetAttribute(Node, "Text");
            this.Scale = sytarexXML.GetAttributeFloat(Node, "Scale");
            this.Angle = sytarexXML.GetAttributeFloat(Node, "Angle");
            this.AutoOrient = sytarexXML.GetAttributeBool(Node, "AutoOrient");
            // Point is parsed from the same XMLString form that XMLNodeSave writes.
            Point.XMLString = sytarexXML.GetAttribute(Node, "Point");
            // Alignment is stored as its integer value and cast back to the enum.
            Alignment = (TextAlignmentEnum)sytarexXML.GetAttributeInt(Node, "Alignment");
        }
    }
    #endregion
}
