/*
 * Models a phased-array transducer's element geometry and turns it into drawings, XML and a VRML
 * solid. The pitch, element count and element width yield the derived sizes: gap, aperture, array
 * length and their inch forms. TransducerBaseline places the element line from the owning probe's
 * first element point and angle. The side-view outline, part-number label, dimension and VRML
 * export all build on that line, while the top view builds a rectangle from the same sizes. Layout
 * depends on the shared Probe state: mirroring, wedge, flip and pin mode.
 */
using System;
using System.Drawing;
using ZennoRia.UTObjects;
using MiraRa;
using System.Xml;
using SYTAREX.Services;

namespace ZennoRia.PA
{
    public class PATransducer : Transducer
    {
        /// <summary>
        /// Owning probe; every geometry method reads its angles, positions and flags, so it must be
        /// set before drawing.
        /// </summary>
        public PAProbe Probe;

        /// <summary>
        /// When set, the array is laid out in the opposite direction from the first element point.
        /// </summary>
        public bool TransducerReversed = false;

        public float ElementPitch = 0.6f;
        public float ElementPassiveWidth = 10f;
        public int TotalElements = 64;

        private float _fltElementWidth = 0.5f;
        /// <summary>
        /// Each inch property divides a millimetre value by 25.4; for example, the default pitch of
        /// 0.6 gives about 0.0236.
        /// </summary>
        public float ElementPitchIN
        {
            get { return ElementPitch / 25.4f; }
        }
        public float ElementPassiveWidthIN
        {
            get { return ElementPassiveWidth / 25.4f; }
        }
        public float TotalApertureIN
        {
            get { return TotalAperture / 25.4f; }
        }
        public float ElementWidthIN
        {
            get { return _fltElementWidth / 25.4f; }
        }
        public float ElementGapIN
        {
            get { return ElementGap / 25.4f; }
        }



        // Equal to Pitch * # of Elements
        public float TotalAperture
        {
            get { return ElementPitch * TotalElements; }
        }
        public float ElementWidth
        {
            get
            {
                return _fltElementWidth;
            }
            // A width wider than the pitch is not kept as given but replaced by 90% of the pitch;
            // with pitch 0.6, setting 0.8 stores 0.54.
            set
            {
                _fltElementWidth = value;
                if (_fltElementWidth > ElementPitch)
                {
                    _fltElementWidth = ElementPitch * 0.9f;
                }
            }
        }
        public float ElementGap
        {
            get
            {
                return ElementPitch - _fltElementWidth;
            }
            // Setting a gap keeps the element width and moves the pitch instead; width 0.5 with
            // gap 0.1 gives pitch 0.6, and a non-positive sum is ignored.
            set
            {
                float fltNewWidth = ElementWidth + value;

                if (fltNewWidth > 0)
                    ElementPitch = fltNewWidth;
            }
        }

        // Equals Total Array Length
        public float Length
        {
            // Distance from the first element's start to the last element's end; 64 elements at
            // pitch 0.6 and width 0.5 give 0.6*63+0.5 = 38.3.
            get { return ElementPitch * (TotalElements - 1) + ElementWidth; }
        }

        public PATransducer(PAProbe p)
        {
            Probe = p;
        }

        public void AddTransducerBaseLineToLayer(esgLayer Layer)
        {
            AddTransducerBodyToLayer(Layer);
        }

        private bool IsValid()
        {
            return true;
        }
        private void AddTransducerBodyToLayer(esgLayer Layer)
        {
            esgPolygon poly = TransducerOutline();
            if (IsValid())
            {
                poly.LineStyle = new Pen(LineColor);
                poly.FillStyle = new SolidBrush(FillColor);
            }
            else
            {
                poly.LineStyle = new Pen(Color.Red, 5);
                poly.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                poly.FillStyle = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond, Color.Red, FillColor);
            }
            poly._Name = "TransducerOutline";
            Layer.Add(poly);
        }

        /// <summary>
        /// With a wedge, the line runs from the first element along the probe angle, and reversing
        /// only swaps its end points. Without a wedge, reversing turns the angle by 180 so the
        /// array extends the other way from the first element. A mirrored wedge reflects the angle
        /// as 180 minus it.
        /// </summary>
        public override esgLine TransducerBaseline()
        {
            esgLine line = new esgLine();

            float angle = Probe.TotalTransducerAngle;

            if (Probe.WedgeMirrored)
                angle = 180 - angle;

            // Start at First element
            esgPoint Pt = Probe.FirstElementPoint;
            if (Probe.HasWedge)
            {
                esgPoint Pt2 = Pt.Project(Length, angle);
                if (TransducerReversed)
                {
                    line = new esgLine(Pt2, Pt);
                }
                else
                {
                    line = new esgLine(Pt, Pt2);
                }
            }
            else
            {
                if (TransducerReversed)
                    angle -= 180;

                esgPoint Pt2 = Pt.Project(Length, angle);
                line = new esgLine(Pt, Pt2);
            }

            return line;
        }

        private esgPolygon TransducerOutline()
        {
            esgLine line = TransducerBaseline();
            // Inverting here brings a reversed line back to a consistent direction so the bevel
            // logic below can rely on Start and End.
            if (TransducerReversed)
                line = line.Invert();

            // Adding one pitch at each end leaves a margin beyond the outer elements.
            line.Extend(ElementPitch, LineExtensions.ExtendBothDirections);

            // Start at the left-most point and move counter-clockwise
            esgPolygon poly = new esgPolygon(line.Start);
            // Probe.Flip multiplies the perpendicular angle and so picks which side of the line
            // the body is drawn on; the offset is 5 plus the probe's inset.
            poly.AddPoint(line.Start.Project(5 + Probe.TransducerInset, line.Angle + 90 * Probe.Flip));
            esgPoint edge2 = line.End.Project(5 + Probe.TransducerInset, line.Angle + 90 * Probe.Flip);
            // Skip the bevels if the transducer is too small.
            if (line.Length > 20)
            {
                if (TransducerReversed == false)
                {
                    poly.AddRelativePoint(5, 45 * Probe.Flip);
                    poly.AddRelativePoint(10, -90 * Probe.Flip);
                    poly.AddRelativePoint(5, -90 * Probe.Flip);
                }
                else
                {
                    // For a reversed array the same notch is built forward from the far edge, then
                    // its points are added in reverse so the polygon keeps its winding order.
                    esgLine line1 = new esgLine(line.End, edge2);
                    esgPoint pt1 = line1.End.Project(5, line1.Angle - 45 * Probe.Flip);
                    line1 = new esgLine(line1.End, pt1);
                    esgPoint pt2 = line1.End.Project(10, line1.Angle + 90 * Probe.Flip);
                    line1 = new esgLine(line1.End, pt2);
                    poly.AddPoint(line1.End.Project(5, line1.Angle + 90 * Probe.Flip));
                    poly.AddPoint(pt2);
                    poly.AddPoint(pt1);
                }
            }
            // Closing runs back along the far edge and the baseline to the starting point.
            poly.AddPoint(edge2);
            poly.AddPoint(line.End);
            poly.AddPoint(line.Start);
            poly._Name = "TransducerOutline";
            return poly;
        }

        public void AddPartNumberToLayer(esgLayer Layer)
        {
            float angle = Probe.TotalTransducerAngle;
            TextAlignmentEnum alignment = TextAlignmentEnum.BottomRight;
            // The label's angle and alignment come from Mirrored XOR IsIDPinned, then pinning
            // turns the text by 180. Not mirrored, not pinned gives angle T with BottomRight.
            // Mirrored, not pinned gives -T with BottomLeft. Pinned, not mirrored gives -T-180
            // with TopRight. Both set gives T-180 with TopLeft.
            if ((Probe.Mirrored ^ Probe.IsIDPinned))
            {
                angle = -Probe.TotalTransducerAngle;
                alignment = TextAlignmentEnum.BottomLeft;
            }
            if (Probe.IsIDPinned == true)
            {
                angle -= 180;
                alignment = TextAlignmentEnum.TopLeft;
                if ((Probe.Mirrored ^ Probe.IsIDPinned))
                    alignment = TextAlignmentEnum.TopRight;
            }


            esgPoint pt = Probe.FirstElementPoint;
            esgText txt = new esgText(Program.Options.LabelTextColor, pt.X, pt.Y, PartNumber, alignment, angle, 0.6f);
            Layer.Add(txt);
        }
        public void AddSideViewDimensions(esgLayer Layer)
        {
            esgLine line = TransducerBaseline();
            // Dimension runs from the baseline centre straight down to Y = 0 at the same X.
            esgDimension dim = Common.AddStandardDimension(Layer, line.Center.X, line.Center.Y, line.Center.X, 0);
            Layer.Add(dim);
        }

        public void RenderTopView(esgLayer Layer)
        {
            esgRectangle poly = ConstructTopViewOutline();
            poly.LineStyle = new Pen(LineColor);
            poly.FillStyle = new SolidBrush(FillColor);

            Layer.Add(poly);
        }

        public esgRectangle ConstructTopViewOutline()
        {
            double x = Probe.FrontPosition;
            double y = Probe.SidePosition;
            if (Probe.HasWedge)
            {
                ProbePinModes mode = Probe.PinMode;
                float offsetangle = Probe.OffsetAngle;
                // Pin mode and offset angle are cleared only while the baseline is built, so the
                // top view uses the unpinned, unrotated position; both are restored right after.
                Probe.PinMode = ProbePinModes.PinNone;
                Probe.OffsetAngle = 0.0f;
                esgLine line = TransducerBaseline();
                Probe.PinMode = mode;
                Probe.OffsetAngle = offsetangle;

                // Undoing the reversal swap makes x come from the first element end of the line.
                if (TransducerReversed)
                    line = line.Invert();

                x = line.Start.X;
            }

            double StartY = x;

            esgPoint pt1 = new esgPoint();
            esgPoint pt2 = new esgPoint();

            //                        Y (side)
            //
            //                        [ pt2 ]
            //
            // X (Front)      |--|--|--|--|--|--|
            //
            //         Pt1
            // 
            //         |--|--|--|--|--|--|
            //
            if ((TransducerReversed && !Probe.HasWedge) ^ Probe.Mirrored)
            {
                pt1 = new esgPoint(StartY - Length - ElementPitch, y - ElementPassiveWidth / 2f - ElementPitch);
                pt2 = new esgPoint(StartY + ElementPitch, y + ElementPassiveWidth / 2f + ElementPitch);
            }
            else
            {
                pt1 = new esgPoint(StartY - ElementPitch, y - ElementPassiveWidth / 2f - ElementPitch);
                pt2 = new esgPoint(StartY + Length + ElementPitch, y + ElementPassiveWidth / 2f + ElementPitch);
            }

            return new esgRectangle(pt1, pt2);
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement eleTransducer = doc.CreateElement("Transducer");
            PopulateXMLNode(eleTransducer);
            return eleTransducer;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            // Base attributes are written first, then the array geometry.
            base.PopulateXMLNode(node);
            sytarexXML.AddAttribute(node, "TotalElements", TotalElements);
            sytarexXML.AddAttribute(node, "ElementPitch", ElementPitch);
            sytarexXML.AddAttribute(node, "ElementWidth", ElementWidth);
            sytarexXML.AddAttribute(node, "ElementPassiveWidth", ElementPassiveWidth);
            sytarexXML.AddAttribute(node, "TransducerReversed", TransducerReversed);
        }

        public override void ParseXMLNode(XmlElement node)
        {
            base.ParseXMLNode(node);

            TotalElements = sytarexXML.GetAttributeInt(node, "TotalElements");
            // Pitch must be read before width because the ElementWidth setter clamps against the
            // current pitch. A missing width defaults to 1, which with pitch 0.6 is stored as
            // 0.54.
            ElementPitch = sytarexXML.GetAttributeFloat(node, "ElementPitch");
            ElementWidth = sytarexXML.GetAttributeFloat(node, "ElementWidth", 1);
            ElementPassiveWidth = sytarexXML.GetAttributeFloat(node, "ElementPassiveWidth", 10);
            TransducerReversed = sytarexXML.GetAttributeBool(node, "TransducerReversed", false);
        }

        public PATransducer Clone()
        {
            // The clone shares the same Probe object rather than a copy of it.
            PATransducer newProbe = new PATransducer(Probe);
            newProbe.Copy(this);
            return newProbe;
        }
        public void Copy(PATransducer Source)
        {
            base.Copy(Source);
            this.ElementPitch = Source.ElementPitch;
            this.ElementPassiveWidth = Source.ElementPassiveWidth;
            this.TotalElements = Source.TotalElements;
            this.TransducerReversed = Source.TransducerReversed;
            // The backing field is copied directly, so the width is taken as is without the clamp
            // in the setter.
            this._fltElementWidth = Source._fltElementWidth;
        }

        public override string BuildVRML()
        {
            // The body outline is drawn into a temporary layer and extruded to a depth of 5. The
            // wedge-mirrored flag is passed on to the extrusion.
            esgLayer layer = new esgLayer("");
            AddTransducerBodyToLayer(layer);
            layer.LabelGraphics("Transducer");
            return VRML.ExtrudeLayer(layer, 5f, Probe.WedgeMirrored);
        }
    }
}
