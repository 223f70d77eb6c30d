/*
 * Draws a polyline with an arrowhead at its final point. It labels the last segment with a length
 * string formatted by the RenderSurface, placed at that segment's midpoint and rotated along it.
 * Colour and scale are copied, saved and loaded alongside the base polyline data; the scale is
 * stored under the attribute name "Scale". Only another esgPolyDimension can count as a geometric
 * duplicate.
 */
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;

using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// Polyline graphic with text and arrowhead
    /// </summary>
    public class esgPolyDimension : esgPolyline, IGeometryText
    {
  
        protected Color _TextColor = Color.Green;
        /// <summary>
        /// Label size factor. A value of zero or below suppresses the length label. The font size
        /// is this value times pixels per world unit times Surface.TextScale.
        /// </summary>
        protected float _TextScale = 1F;

        public esgPolyDimension()
        {
            // Every constructor sets CanRayTrace to false.
            CanRayTrace = false;
        }

        public esgPolyDimension(esgPoint StartPoint)
            : base(StartPoint)
        {
            CanRayTrace = false;
        }

        public esgPolyDimension(esgLine StartLine)
            : base(StartLine)
        {
            CanRayTrace = false;
        }

        public esgPolyDimension(Color Color, float Weight, esgPoint StartPoint) : base(Color, Weight, StartPoint)
        {
            CanRayTrace = false;
        }

        public esgPolyDimension(double X, double Y) : base(X, Y)
        {
            CanRayTrace = false;
        }

        public esgPolyDimension(Color Color, float Weight, double X, double Y): base(Color, Weight, X, Y)
        {
            CanRayTrace = false;
        }

        public esgPolyDimension(Color Color, float Weight, params esgPoint[] ThePoints):base(Color, Weight, ThePoints)
        {
            CanRayTrace = false;
        }

        public esgPolyDimension(params esgPoint[] ThePoints): base(ThePoints)
        {
            CanRayTrace = false;
        }

        // * COPY FUNCTIONS

        public override esgGraphic Clone()
        {
            esgPolyDimension esgD = new esgPolyDimension();
            esgD.Copy(this);
            return esgD;
        }

        /// <summary>
        /// Text colour and scale are copied before the base polyline data.
        /// </summary>
        public void Copy(esgPolyDimension Source)
        {
            _TextColor = Source._TextColor;
            _TextScale = Source._TextScale;  
            base.Copy(Source);

        }

        // * PROPERTIES

        public override string GeometryTypeName
        {
            get { return "PolyDimension"; }
        }

        // * FUNCTIONS

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            AdjustableArrowCap adjCap;
            float cWidth;

            using (Pen dPen = (Pen)LineStyle.Clone())
            {
                dPen.EndCap = LineCap.Custom;
                // The arrowhead is 0.8 world units expressed in pixels, so it scales with zoom.
                cWidth = (float)(Surface.Width / Surface.Extents.Width * 0.8F);
                adjCap = new AdjustableArrowCap(cWidth, cWidth, false);
                dPen.CustomEndCap = adjCap;
                adjCap.Dispose();

                PointF[] Pts = Surface.TransWorldToView(Points);

                // DrawLines needs at least two points, so a single-point polyline draws nothing.
                if (Pts.Length > 1)
                {
                    dc.DrawLines(dPen, Pts);
                }
            }

            // The label needs a last segment to exist, which requires at least two points.
            if (Points.Count > 1)
            {
                PointF Pt = Surface.TransWorldToView(LastSegment().Center);
                float PxSc = (float)(Surface.Width / Surface.Extents.Width);
                // The current transform is saved so that the translate and rotate below can be
                // undone.
                Matrix mtx = dc.Transform;

                // The origin moves to the midpoint of the last segment, so the text is drawn at
                // (0,0).
                dc.TranslateTransform(Pt.X, Pt.Y);

                float ang = LastSegment().Angle;

                // The angle is negated to follow the segment. For angles from 90 to 270, an extra
                // 180 keeps the text upright: 30 gives -30, and 135 gives -315, which equals +45.
                // Exactly 270 is handled first and rotates by 90.
                if (ang == 270)
                {
                    dc.RotateTransform(90);
                }
                else if (ang >= 90 && ang <= 270)
                {
                    dc.RotateTransform(-ang - 180);
                }
                else
                {
                    dc.RotateTransform(-ang);
                }

                if (TextScale > 0)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        string LengthText = Surface.GetPolyDimensionFormat(Length);

                        using (Font font = new Font("Arial Unicode MS", PxSc * _TextScale * Surface.TextScale,
                            GraphicsUnit.Pixel))
                        using (SolidBrush brush = new SolidBrush(_TextColor))
                        {
                            // Centred horizontally with Far line alignment, the text sits above
                            // the segment with its bottom edge on the midpoint.
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Far;

                            dc.DrawString(LengthText, font, brush, 0, 0, sf);
                        }
                    }
                }

                // The identity transform is set first and then replaced by the saved matrix, so
                // the rotation does not affect later drawing.
                dc.ResetTransform();
                dc.Transform = mtx;
            }
        }

        // * FILE FUNCTIONS

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // The scale is written as "Scale", and XMLNodeLoad reads the same name.
            sytarexXML.AddAttribute(Node, "Scale", _TextScale);
            sytarexXML.AddAttribute(Node, "TextColor", _TextColor);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            _TextScale = sytarexXML.GetAttributeFloat(Node, "Scale");
            _TextColor = sytarexXML.GetAttributeColor(Node, "TextColor");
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

        /// <summary>
        /// Returns true if compared graphic is a duplicate of this. Different colors are not duplicates.
        /// </summary>
        /// <param name="Compare"></param>
        /// <returns></returns>
        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            // Only another esgPolyDimension can match. The base comparison then decides, and text
            // colour and scale are not compared here.
            if (Compare is esgPolyDimension)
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
