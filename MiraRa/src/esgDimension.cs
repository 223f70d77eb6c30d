using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// Linear dimension of the distance from Start to End. The dimension line runs parallel to
    /// them, Height away on the left of Start to End (a negative Height puts it on the right),
    /// with extension lines from both points and the measured length written over its middle.
    /// </summary>
    public class esgDimension : esgLine, IGeometryText
    {
        public new double Height = 5.0;
        public bool NegativeValue;
        /// <summary>Written before the measured value.</summary>
        public string Text = "";
        protected Color _TextColor = Color.Green;
        protected float _TextScale = 1f;

        public esgDimension()
        {
            CanRayTrace = false;
        }

        public esgDimension(esgPoint Start, esgPoint End)
            : base(Start, End)
        {
            CanRayTrace = false;
        }

        public override string GeometryTypeName
        {
            get { return "Dimension"; }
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

        public override esgGraphic Clone()
        {
            esgDimension rval = new esgDimension();
            rval.Copy(this);
            return rval;
        }

        public void Copy(esgDimension Source)
        {
            base.Copy(Source);
            Height = Source.Height;
            NegativeValue = Source.NegativeValue;
            Text = Source.Text;
            _TextColor = Source._TextColor;
            _TextScale = Source._TextScale;
        }

        /// <summary>
        /// The dimension line, Height off the measured one.
        /// </summary>
        esgLine DimensionLine
        {
            get
            {
                float offsetAngle = Angle + 90;
                return new esgLine(Start.Project(Height, offsetAngle, PointTypes.Vertex), End.Project(Height, offsetAngle, PointTypes.Vertex));
            }
        }

        /// <summary>
        /// The extension lines reach 2 units past the dimension line.
        /// </summary>
        esgLine[] ExtensionLines()
        {
            float offsetAngle = Angle + 90;
            double reach = Height + (Height < 0 ? -2 : 2);
            return new esgLine[]
            {
                new esgLine(Start, Start.Project(reach, offsetAngle, PointTypes.Vertex)),
                new esgLine(End, End.Project(reach, offsetAngle, PointTypes.Vertex))
            };
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            foreach (esgLine l in ExtensionLines())
                dc.DrawLine(LineStyle, Surface.TransWorldToView(l.Start), Surface.TransWorldToView(l.End));

            esgLine dim = DimensionLine;
            // Arrowheads and text keep their size in world units, as in esgArcDimension.
            float viewScale = (float)(Surface.Width / Surface.Extents.Width);
            float capSize = viewScale * 0.8f;
            using (Pen pen = (Pen)LineStyle.Clone())
            {
                pen.CustomStartCap = new AdjustableArrowCap(capSize, capSize, false);
                pen.CustomEndCap = new AdjustableArrowCap(capSize, capSize, false);
                dc.DrawLine(pen, Surface.TransWorldToView(dim.Start), Surface.TransWorldToView(dim.End));
            }

            if (_TextScale <= 0)
                return;
            string text = Text + Surface.GetDimensionFormat((float)(NegativeValue ? -Length : Length));
            using (StringFormat format = new StringFormat())
            using (Font font = new Font("Arial Unicode MS", viewScale * _TextScale * 3f * Surface.TextScale, GraphicsUnit.Pixel))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                SizeF textSize = dc.MeasureString(text, font);
                PointF at = Surface.TransWorldToView(dim.Center);
                Matrix transform = dc.Transform;
                dc.TranslateTransform(at.X, at.Y);
                // The text follows the line and is turned to stay upright.
                float angle = Angle;
                if (angle > 90 && angle <= 270)
                    angle -= 180;
                dc.RotateTransform(-angle);
                if (FillStyle != null)
                    dc.FillRectangle(FillStyle, -textSize.Width / 2, -textSize.Height / 2, textSize.Width, textSize.Height);
                using (SolidBrush brush = new SolidBrush(_TextColor))
                    dc.DrawString(text, font, brush, 0f, 0f, format);
                dc.Transform = transform;
            }
        }

        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = new GraphicsPath();
            foreach (esgLine l in ExtensionLines())
            {
                AreaPath.StartFigure();
                AreaPath.AddLine(Surface.TransWorldToView(l.Start), Surface.TransWorldToView(l.End));
            }
            esgLine dim = DimensionLine;
            AreaPath.StartFigure();
            AreaPath.AddLine(Surface.TransWorldToView(dim.Start), Surface.TransWorldToView(dim.End));
            try
            {
                AreaPath.Widen(AreaPen);
            }
            catch
            {
            }
            AreaRegion = new Region(AreaPath);
        }

        public override esgPoint[] BoundingPoints()
        {
            esgLine dim = DimensionLine;
            return new esgPoint[] { Start, End, dim.Start, dim.End };
        }

        /// <summary>
        /// No edges to snap to or trace.
        /// </summary>
        public override esgLine[] Lines()
        {
            return new esgLine[0];
        }

        /// <summary>
        /// A note, not geometry: nothing goes to DXF (as esgAngle and esgCallOut).
        /// </summary>
        public override void DxfExport(StringBuilder Buffer)
        {
        }

        public override string Readout(IFormatReadout Formatter)
        {
            return Formatter.FormatDistance(Math.Round(Length, 1));
        }

        /// <summary>
        /// Handles 1 and 2 are Start and End; 3, the middle of the dimension line, sets Height.
        /// </summary>
        public override int HandleCount
        {
            get { return 3; }
        }

        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            if (handleNumber == 3)
                return DimensionLine.Center;
            return base.GetHandle(handleNumber, Scale);
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            if (handleNumber == 3)
            {
                // Signed distance of the point from the measured line, positive on its left.
                double dx = End.X - Start.X, dy = End.Y - Start.Y;
                if (Length > 0)
                    Height = (dx * (point.Y - Start.Y) - dy * (point.X - Start.X)) / Length;
                Invalidate();
                return;
            }
            base.MoveHandleTo(point, handleNumber);
        }

        /// <summary>
        /// Mirroring turns the side over, so the dimension line mirrors with the points.
        /// </summary>
        public override void FlipH(esgPoint Center)
        {
            base.FlipH(Center);
            Height = -Height;
        }

        public override void FlipV(esgPoint Center)
        {
            base.FlipV(Center);
            Height = -Height;
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            sytarexXML.AddAttribute(Node, "Height", Height);
            sytarexXML.AddAttribute(Node, "NegativeValue", NegativeValue);
            sytarexXML.AddAttribute(Node, "Text", Text);
            sytarexXML.AddAttribute(Node, "Scale", _TextScale);
            sytarexXML.AddAttribute(Node, "TextColor", _TextColor);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Height = sytarexXML.GetAttributeDouble(Node, "Height", 5.0);
            NegativeValue = sytarexXML.GetAttributeBool(Node, "NegativeValue");
            Text = sytarexXML.GetAttribute(Node, "Text");
            _TextScale = sytarexXML.GetAttributeFloat(Node, "Scale", 1f);
            _TextColor = sytarexXML.GetAttributeColor(Node, "TextColor", Color.Green);
        }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            esgDimension d = Compare as esgDimension;
            return d != null && Start == d.Start && End == d.End && Height == d.Height;
        }
    }
}
