/*
 * Draws a leader line from Start to End, with an optional arrowhead at Start and a text label
 * anchored at End. Draw, GetTextBoundingRectangle and BoundingPoints each make the same side
 * choice: when End lies left of Start, the text is right-aligned (Far) and the horizontal offsets
 * flip, so the label extends leftward from End instead of rightward. Text, colour, scale and the
 * two flags pass through Copy, XML save/load and the public properties. Hit testing builds a
 * widened path through Start, Center and End, and reuses it while AreaPath is non-null.
 */
using System;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// Line graphic with TextBox and arrowhead
    /// </summary>
    public class esgCallOut : esgLine, IGeometryText, IGeometryFill
    {
        protected Color _TextColor = Color.Green;
        /// <summary>
        /// Base size factor for the label. Draw multiplies it by 3 for the font size and text gap;
        /// BoundingPoints multiplies it by 2 for its measuring font.
        /// </summary>
        protected internal float _TextScale = 1F;
        public string Text = "Text";
  
        /// <summary>
        /// If true, shows arrow on tip of line. Default = true
        /// </summary>
        public bool ShowArrow = true;

        /// <summary>
        /// When true, Draw adds either a vertical bar at End or, if FillStyle is set, a filled and
        /// outlined box behind the text.
        /// </summary>
        public bool ShowDivider = true;

        public esgCallOut()
        {
            // Every constructor sets CanRayTrace to false.
            CanRayTrace = false;
        }

        public esgCallOut(double StartX, double StartY, double EndX, double EndY, string Text)
            : base(StartX, StartY, EndX, EndY)
        {
            this.Text = Text;
            CanRayTrace = false;
        }

        public esgCallOut(esgPoint Start, esgPoint End, string Text)
            : base(Start, End)
        {
            this.Text = Text;
            CanRayTrace = false;
        }

        public esgCallOut(Pen Pen, esgPoint Start, esgPoint End, string Text) : base(Pen, Start, End)
        {
            this.Text = Text;
            CanRayTrace = false;
        }

        public override esgGraphic Clone()
        {
            esgCallOut esgC = new esgCallOut();
            // Clone starts from a blank instance and takes every field through Copy.
            esgC.Copy(this);
            return esgC;
        }

        internal void Copy(esgCallOut Source)
        {
            // Line fields are copied by the base first, then the callout's own text fields and
            // flags.
            base.Copy(Source);
            _TextColor = Source._TextColor;
            _TextScale = Source._TextScale;
            Text = Source.Text;
            ShowArrow = Source.ShowArrow;
            ShowDivider = Source.ShowDivider;
        }

        public override esgPoint[] BoundingPoints()
        {
            SizeF Size;
            float Padding;
            esgRectangle TextRect;

            using (StringFormat sf = new StringFormat())
            {
                using (Graphics dc = Graphics.FromImage(new Bitmap(1, 1)))
                {
                    // The font is 2 * _TextScale pixels, measured on a throwaway 1x1 bitmap. The
                    // measured size is used directly as world units, so the box does not depend on
                    // the current zoom.
                    using (Font font = new Font("Arial Unicode MS", 2 * _TextScale, GraphicsUnit.Pixel))
                    {
                        if (End.X < Start.X)
                        {
                            sf.Alignment = StringAlignment.Far;
                        }
                        else
                        {
                            sf.Alignment = StringAlignment.Near;
                        }

                        sf.LineAlignment = StringAlignment.Center;
                        Size = dc.MeasureString(Text, font, new PointF(0, 0), sf);
                        Padding = 1.5F;
                        // The box runs from End.X to End.X + 1.5 times the text width, and one
                        // text height above and below End.Y. For example, width 10 and height 3
                        // give X from End.X to End.X+15 and Y from End.Y-3 to End.Y+3.
                        TextRect = new esgRectangle(End.X, (End.Y + Size.Height), (End.X + Size.Width * Padding),
                            (End.Y - Size.Height));
                        if (End.X < Start.X)
                        {
                            // On the left-pointing side, the box is shifted so that it ends at
                            // End.X instead of starting there.
                            TextRect.Move(-Size.Width * Padding, 0);
                        }

                        // The result is Start plus the four box corners. End is not listed
                        // separately because it lies on the box's left or right edge.
                        return new esgPoint[5] {Start, TextRect.TopLeft, TextRect.TopRight, TextRect.BottomLeft, 
                            TextRect.BottomRight};

                    }
                }
            }
        }

        // * PROPERTIES

        public override string GeometryTypeName
        {
            get { return "CallOut"; }
        }

        // * FUNCTIONS

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // The arrowhead size follows the surface's TransformScale, so the arrow grows and
            // shrinks with zoom.
            float ArrowScale = (float)(Surface.TransformScale * 1.2F);

            // The pen is cloned so that setting caps does not change the shared LineStyle.
            Pen Pen = (Pen)LineStyle.Clone();
            if (ShowArrow)
            {
                // The arrow goes on the start cap, which places it at Start, the end opposite the
                // label.
                Pen.CustomStartCap = new AdjustableArrowCap(ArrowScale, ArrowScale, false);
                Pen.EndCap = LineCap.Flat;
            }

            esgPoint s = (esgPoint)Surface.TransWorldToView(Start);
            esgPoint e = (esgPoint)Surface.TransWorldToView(End);
            dc.DrawLine(Pen, (Point)s, (Point)e);

            // Skip text if length of line is tiny
            if (Length < 1)
            {
                return;
            }

            using (StringFormat sf = new StringFormat())
            {
                // Reused as the horizontal pixel gap between End and the text. It is negated below
                // for left-pointing callouts, so the gap moves the text leftward.
                float TextScale = 3 * _TextScale;

                if (End.X < Start.X)
                {
                    sf.Alignment = StringAlignment.Far;
                    TextScale *= -1;
                }
                else
                {
                    sf.Alignment = StringAlignment.Near;
                }
                sf.LineAlignment = StringAlignment.Center;

                PointF p = Surface.TransWorldToView(End);

                // The font pixel size is pixels per world unit times 3 * _TextScale, so the label
                // zooms with the drawing. For example, a view 800 pixels wide showing 200 units
                // gives 4, and with _TextScale 1 the font is 12 pixels.
                using (Font font = new Font("Arial Unicode MS", (float)(Surface.Width / Surface.Extents.Width) * 
                    (3 * _TextScale), GraphicsUnit.Pixel))
                {
                    SizeF TextSize = dc.MeasureString(Text, font, new PointF(p.X, p.Y), sf);

                    using (Pen divPen = new Pen(Pen.Color, Pen.Width))
                    {
                        if (ShowDivider)
                        {
                            // If no fill style, draw a line, otherwise draw fill area

                            if (FillStyle == null)
                            {
                                // A vertical bar centred on End's view point, as tall as the
                                // measured text.
                                dc.DrawLine(divPen, (float)e.X, (float)e.Y - (TextSize.Height / 2), (float)e.X,
                                    (float)e.Y + (TextSize.Height / 2));
                            }
                            else
                            {
                                // The box starts at End's view point and is one text height tall,
                                // centred on End. Its width is the text width plus twice the gap;
                                // with _TextScale 1 on the right side, that is text width + 6.
                                Rectangle rect = new Rectangle((int)p.X, (int)(p.Y - (TextSize.Height / 2)),
                                    (int)(TextSize.Width + (TextScale * 2)), (int)TextSize.Height);

                                if (End.X < Start.X)
                                {
                                    // For left-pointing callouts the box is moved left by the text
                                    // width.
                                    rect.X = rect.X - (int)TextSize.Width;
                                }

                                dc.FillRectangle(FillStyle, rect);
                                dc.DrawRectangle(divPen, rect);
                            }
                        }
                    }

                    // The text is placed at End offset horizontally by the signed gap.
                    // LineAlignment Center centres it vertically on End.
                    dc.DrawString(Text, font, new SolidBrush(_TextColor), p.X + TextScale, p.Y, sf);
                }
            }
            
        }

        /// <summary>
        /// Returns a screen pixel rectangle that bounds the region the text occupies
        /// </summary>
        /// <param name="Surface"></param>
        /// <param name="dc"></param>
        /// <returns></returns>
        public Rectangle GetTextBoundingRectangle(RenderSurface Surface, Graphics dc)
        {
            using (StringFormat sf = new StringFormat())
            {
                float TextScale = 3 * _TextScale;

                if (End.X < Start.X)
                {
                    sf.Alignment = StringAlignment.Far;
                    TextScale *= -1;
                }
                else
                {
                    sf.Alignment = StringAlignment.Near;
                }
                sf.LineAlignment = StringAlignment.Center;

                PointF p = Surface.TransWorldToView(End);

                using (Font font = new Font("Arial Unicode MS", (float)(Surface.Width / Surface.Extents.Width) * (3 * _TextScale),
                    GraphicsUnit.Pixel))
                {
                    SizeF TextSize = dc.MeasureString(Text, font, new PointF(p.X, p.Y), sf);

                    // The measured width is doubled, so the returned rectangle is wider than the
                    // text itself.
                    TextSize.Width = TextSize.Width * 2;

                    // The pixel rectangle starts at End's view point and is centred vertically on
                    // it, using the same font and alignment choice as Draw.
                    Rectangle rect = new Rectangle((int)p.X, (int)(p.Y - (TextSize.Height / 2)), (int)TextSize.Width,
                        (int)TextSize.Height);

                    if (End.X < Start.X)
                    {
                        // On the left-pointing side, the rectangle is shifted so it ends at End's
                        // view X.
                        rect.X = rect.X - (int)TextSize.Width;
                    }
                    return rect;
                }
            }
        }

        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // The region is built only once, while AreaPath is null; after that, the cached path
            // and region are used.
            if (AreaPath == null)
            {
                esgPoint Start, End, Center;

                Start = (esgPoint)Surface.TransWorldToView(this.Start);
                End = (esgPoint)Surface.TransWorldToView(this.End);
                Center = (esgPoint)Surface.TransWorldToView(this.Center);

                AreaPath = new GraphicsPath();
                // Two segments through Center trace the same straight line from Start to End in
                // view coordinates.
                AreaPath.AddLine((float)Start.X, (float)Start.Y, (float)Center.X, (float)Center.Y);
                AreaPath.AddLine((float)Center.X, (float)Center.Y, (float)End.X, (float)End.Y);

                try
                {
                    // Widening with AreaPen turns the thin line into a clickable band. Any
                    // exception from Widen is swallowed, leaving the unwidened path.
                    AreaPath.Widen(esgGraphic.AreaPen);
                }
                catch { }

                AreaRegion = new Region(AreaPath);
            }
        }

        // * FILE FUNCTIONS

        public override void XMLNodeSave(XmlElement Node)
        {
            // The base line attributes are written first. Attribute names here must match those
            // read in XMLNodeLoad.
            base.XMLNodeSave(Node);
            sytarexXML.AddAttribute(Node, "Text", Text);
            sytarexXML.AddAttribute(Node, "TextScale", _TextScale);
            sytarexXML.AddAttribute(Node, "TextColor", _TextColor);
            sytarexXML.AddAttribute(Node, "ShowArrow", ShowArrow);
            sytarexXML.AddAttribute(Node, "ShowDivider", ShowDivider);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // Reads back the same five attributes written by XMLNodeSave.
            Text = sytarexXML.GetAttribute(Node, "Text");
            _TextScale = sytarexXML.GetAttributeFloat(Node, "TextScale");
            _TextColor = sytarexXML.GetAttributeColor(Node, "TextColor");
            ShowArrow = sytarexXML.GetAttributeBool(Node, "ShowArrow");
            ShowDivider = sytarexXML.GetAttributeBool(Node, "ShowDivider");
        }

        // * TEXT PROPERTIES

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

        public override void DxfExport(StringBuilder Buffer)
        {
        }

        /// <summary>
        /// Returns true if compared graphic is a duplicate of this. Different colors are not duplicates.
        /// </summary>
        /// <param name="Compare"></param>
        /// <returns></returns>
        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            // Only another callout can match. The base comparison then decides, and the text and
            // flags are not compared here.
            if (Compare is esgCallOut)
            {
                return base.IsGeometryDuplicate(Compare);
            }
            else
            {
                return false;
            }
        }
    }
}
