/*
 * Draws a filled polygon with a centered text label and saves and loads its amplitude. Draw sets
 * the fill brush from the surface palette's color for Amplitude and lets the base class draw the
 * shape. It then draws Text around TextCenter, shrinking the font until the text fits within the
 * shape's Length in view units. Text, TextCenter and Scale affect only drawing, while Amplitude is
 * the one field this class writes to and reads from XML.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using SYTAREX.Services;
using ESVisualizer;

namespace MiraRa
{
    public class esgPolygonIndication : esgCompositPolygon
    {
        //data
        protected float _amplitude;


        //constructors
        public esgPolygonIndication()
            : base()
        {
            _amplitude = 0;
        }

        public esgPolygonIndication(float amplitude)
            : base()
        {
            _amplitude = amplitude;
        }

        public esgPolygonIndication(float amplitude, esgPoint[] points)
            : base(points)
        {
            _amplitude = amplitude;
        }

        public esgPolygonIndication(float amplitude, double startX, double startY)
            : base(startX, startY)
        {
            _amplitude = amplitude;
        }

        public esgPolygonIndication(float amplitude, esgLine startLine)
            : base(startLine)
        {
            _amplitude = amplitude;
        }

        //accessors
        public override esgGraphic Clone()
        {
            esgPolygonIndication newGraphic = new esgPolygonIndication();
            newGraphic.Copy(this);
            // Amplitude is assigned after Copy, so the clone carries this class's own value as
            // well as whatever Copy transfers.
            newGraphic.Amplitude = Amplitude;
            return newGraphic;
        }

        public float Amplitude
        {
            get { return _amplitude; }
            set { _amplitude = value; }
        }

        public override string GeometryTypeName
        {
            get { return "PolyIndication"; }
        }

        string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
            }

        }


        private esgPoint? _textCenter;

        public esgPoint TextCenter
        {
            get
            {
                // With no center assigned, the center of MBR() is returned, computed fresh on each
                // read, so the label follows the shape until a value is set.
                if (!_textCenter.HasValue)
                {
                    return MBR().Center;
                }
                return _textCenter.Value;
            }
            set { _textCenter = value; }
        }

        /// <summary>
        /// Multiplies the font size, so 1 gives Surface.ScaleFactor times Surface.TextScale.
        /// </summary>
        float _scale = 1;

        public float Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }
        //drawing
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // A new brush is made on each draw, so the fill always matches the current Amplitude.
            FillStyle = new SolidBrush(Surface._PaletteService.ValueColor(this.Amplitude));

            base.Draw(Surface, dc);
            
            // Saved so the translation below can be undone at the end.
            Matrix m = dc.Transform;
            
            PointF trans = Surface.TransWorldToView(TextCenter);
            // After this translation the strings are drawn near the origin, and centered alignment
            // places them around TextCenter.
            dc.TranslateTransform(trans.X, trans.Y);
            float currentFontScale = Scale;
            float initialFontSize = (float)Surface.ScaleFactor;
            

            Font font = new Font("Arial Unicode MS", initialFontSize * currentFontScale * Surface.TextScale, GraphicsUnit.Pixel);
            SizeF fontSize = dc.MeasureString(Text, font);

            // Each pass cuts the working scale by 1% until the measured width fits. For example,
            // 200 px of text against a 150 px limit takes about 29 passes, since 0.99^29 ≈ 0.75.
            // The width > 1 test ends the loop for text that can never fit, and Scale itself is
            // left unchanged.
            while (fontSize.Width > Surface.TransWorldToView(Length)
                              && fontSize.Width > 1)
            {
                currentFontScale *= 0.99f;
                font.Dispose();
                font = new Font("Arial Unicode MS", initialFontSize * currentFontScale * Surface.TextScale, GraphicsUnit.Pixel);
                fontSize = dc.MeasureString(Text, font);                         
            }

            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // Bruk eg denne for å få mørk kontur rundt meldinga:
                dc.DrawString(Text, font, Brushes.Black, -1, 1, format);
                dc.DrawString(Text, font, Brushes.Black, 1, 1, format);
                dc.DrawString(Text, font, Brushes.Black, 1, -1, format);
                dc.DrawString(Text, font, Brushes.Black, -1, -1, format);
                // White goes last, over the four black copies offset one pixel diagonally.
                dc.DrawString(Text, font, Brushes.White, 0, 0, format);
            }


            font.Dispose();
            dc.ResetTransform();
            // Puts back the transform saved at entry, so later drawing on dc is not shifted.
            dc.Transform = m;
            
        }
        //persistence
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            sytarexXML.AddAttribute(Node, "Amplitude", _amplitude);

        }
        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // Reads the same "Amplitude" attribute that XMLNodeSave writes, passing 0 as the
            // fallback.
            _amplitude = sytarexXML.GetAttributeFloat(Node, "Amplitude", 0);
        }
    }
}
