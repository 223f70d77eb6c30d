/*
 * Models an angled probe wedge whose side profile comes from the front-bottom corner, the Angle
 * slope, and the X, Xt, Z and Height sizes. Every drawing path starts from PointFrontBottom, which
 * sits on a flat line or on the ID or OD circle of the piece, and from the shared Probe's
 * position, Flip and BaseAngle. RawWedgeOutline builds the unrotated profile; WedgeOutline rotates
 * and mirrors it for the side view, damping groove and VRML extrusion. IsWedgeValid tests the
 * unrotated profile. The XML methods add these sizes to what the base class stores and reads back.
 */
using System;
using SYTAREX.UI;
using MiraRa;
using System.Xml;
namespace ZennoRia.PA
{
    public class PAWedge : UTObjects.Wedge
    {
        /// <summary>
        /// Flag values can be combined; the dimension code only tests the Labels bit.
        /// </summary>
        [Flags()]
        public enum WedgeLabelEnum
        {
            Labels = 1,
            Measurents = 2
        }
        /// <summary>
        /// Shared with the probe, not copied: Clone passes the same instance, and Copy leaves it
        /// unchanged.
        /// </summary>
        public PAProbe Probe;
        public float Angle = 36;
        public float Height = 43;
        /// <summary>
        /// The size fields are in millimetres, since each *IN property divides by 25.4. X runs from
        /// the front face to the Z point, and Xt runs from there to the back.
        /// </summary>
        public float X = 58.6f;
        public float Xt = 10;
        public float Z = 11;
        public PAWedge(PAProbe Probe)
        {
            this.Probe = Probe;
        }
        /// <summary>
        /// The clone keeps the same Probe reference, then takes the base and local values from
        /// Copy.
        /// </summary>
        public PAWedge Clone()
        {
            PAWedge NewWedge = new PAWedge(Probe);
            NewWedge.Copy(this);
            return NewWedge;
        }
        public void Copy(PAWedge Source)
        {
            // The base state is copied first, then the five local sizes; Probe is not assigned
            // here.
            base.Copy(Source);
            this.Angle = Source.Angle;
            this.Height = Source.Height;
            this.X = Source.X;
            this.Xt = Source.Xt;
            this.Z = Source.Z;
        }
        public float Length
        {
            get
            {
                // With the defaults, 58.6 + 10 gives 68.6, which LengthIN turns into about 2.70.
                return X + Xt
                ;
            }
        }
        public float BackPosition
        {
            get
            {
                // With Flip 1 and the defaults, the back sits 68.6 before FrontPosition; with Flip
                // -1 it sits after it.
                return Probe.FrontPosition - (this.Length * Probe.Flip);
            }
        }
        public float HeightIN
        {
            get
            {
                return Height / 25.4f;
            }
        }

        public float ZIN
        {
            get
            {
                return Z / 25.4f;
            }
        }

        public float XIN
        {
            get
            {
                return X / 25.4f;
            }
        }

        public float XtIN
        {
            get
            {
                return Xt / 25.4f;
            }
        }
        public float LengthIN
        {
            get
            {
                return Length / 25.4f;
            }
        }
        public void RenderTopView(esgLayer Layer)
        {
            // The wedge extends from the front position in the Flip direction, reversed when the
            // probe is ID-pinned.
            float X1 = Length * Probe.Flip;
            if (Probe.IsIDPinned)
                X1 = -X1;
            esgRectangle Rect = new esgRectangle(Probe.FrontPosition, Probe.SidePosition + (Width / 2), Probe.FrontPosition - X1, Probe.SidePosition - (Width / 2));
            Rect.Color = LineColor;
            Rect.FillStyle = new System.Drawing.SolidBrush(FillColor);
            Layer.Add(Rect);
        }
        public void RenderSideView(esgLayer Layer)
        {
            // A copy of the outline without its first point, PointFrontBottom, is drawn as a
            // separate line over the filled polygon.
            esgPolygon WdgOutline = WedgeOutline();
            esgPolyline Outline2 = (esgPolyline)WdgOutline.Clone();
            Outline2.Points.RemoveAt(0);
            // An invalid profile is drawn with a wide red dotted line over a red diamond hatch so
            // it stands out.
            if (IsWedgeValid() == false)
            {
                Outline2.LineStyle = new System.Drawing.Pen(System.Drawing.Color.Red, 5);
                Outline2.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                WdgOutline.FillStyle = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond, System.Drawing.Color.Red, FillColor);
            }
            else
            {
                Outline2.LineStyle = new System.Drawing.Pen(LineColor);
                WdgOutline.FillStyle = new System.Drawing.SolidBrush(FillColor);
                WdgOutline.LineStyle = new System.Drawing.Pen(System.Drawing.Color.White);
            }
            Layer.Add(WdgOutline);
            Layer.Add(Outline2);
            // This uses the same test as ConstructDamper, so the groove is only added when a real
            // groove polygon is built.
            if (DampingGrooveDepth > 0 && Angle > 0)
            {
                AddDampingToLayer(Layer, WdgOutline);
            }
        }
        System.Drawing.Color ColorBlend(System.Drawing.Color Color1, System.Drawing.Color Color2)
        {
            // Each channel is the integer mean; blending (255,0,0) with (0,0,255) gives
            // (127,0,127).
            return System.Drawing.Color.FromArgb((Color1.A + Color2.A) / 2,
                (Color1.R + Color2.R) / 2,
                (Color1.G + Color2.G) / 2,
                (Color1.B + Color2.B) / 2);
        }
        public void AddDampingToLayer(esgLayer Layer, esgPolygon WedgeOutline)
        {
            esgPolygon Wdg = ConstructDamper();
            Layer.Add(Wdg);
            // Segment 1 joins the point DampingGrooveDepth along the bottom to the set-back point,
            // so the dashed line marks the inner edge of the groove.
            esgLine L1 = Wdg.Segment(1);
            L1.LineStyle = new System.Drawing.Pen(LineColor);
            L1.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            Layer.Add(L1);
        }
        public esgPolygon ConstructDamper()
        {
            esgPolygon PolyOutline = WedgeOutline();
            esgPolygon Wdg;
            if (DampingGrooveDepth > 0 && Angle > 0)
            {
                // The groove starts at the outline's first point and goes DampingGrooveDepth along
                // segment 0. Segments are counted from the end of the outline, so this follows the
                // rotated and mirrored shape.
                Wdg = new esgPolygon((esgPoint)PolyOutline.Points[0]);
                Wdg.Append(PolyOutline.Segment(0).ClipToLength(DampingGrooveDepth).End);
                esgLine L2 = PolyOutline.Segment(PolyOutline.NumSegments - 2);
                esgLine L1 = PolyOutline.Segment(PolyOutline.NumSegments - 3);

                // This point is DampingGrooveDepth back from the end of the third-from-last
                // segment, moving toward its start.
                Wdg.Append(L1.End.Project(DampingGrooveDepth, L1.End.Angle(L1.Start)));
                Wdg.Append(L2.Start);
                Wdg.Append(L2.End);
                Wdg.ClosePolygon();
                // Fill and border both use the wedge fill colour, so the groove only shows through
                // the dashed line added by AddDampingToLayer.
                Wdg.FillStyle = new System.Drawing.SolidBrush(FillColor);
                Wdg.LineStyle = new System.Drawing.Pen(FillColor);
            }
            else
            {
                // Without a groove, only a two-point polygon is returned, from the first outline
                // point to the point at NumSegments - 1.
                Wdg = new esgPolygon(new esgPoint[] { (esgPoint)PolyOutline.Points[0], (esgPoint)PolyOutline.Points[PolyOutline.NumSegments - 1] });
            }
            return Wdg;
        }
        public void RenderFrontView(esgLayer Layer)
        {
            // The front view is a Width by Height rectangle starting 10 units from the origin and
            // sitting on FrontY. Its dimension measures the bottom edge, which is the width.
            esgRectangle Rect = new esgRectangle(LineColor, 1, 10, Height + Probe.FrontY, 10 + Width, Probe.FrontY);
            Rect.FillStyle = new System.Drawing.SolidBrush(FillColor);
            Common.AddStandardDimension(Layer, Rect.BottomRight, Rect.BottomLeft, 3, 0.5f);
            Layer.Add(Rect);
        }

        esgPolygon WedgeOutline()
        {
            esgPolygon Wdg = RawWedgeOutline();
            // Rotation and mirroring both pivot on the first point, the front-bottom corner, so
            // that corner stays fixed.
            if (Probe.BaseAngle != 0)
            {
                Wdg.Rotate(Wdg.FirstPoint, Probe.BaseAngle);
            }
            if (Probe.WedgeMirrored)
                ((esgGraphic)Wdg).FlipH(Wdg.FirstPoint);
            Wdg._Name = "WedgeOutline";
            return Wdg;
        }
        esgPolygon RawWedgeOutline()
        {
            esgPoint PointStart = PointFrontBottom;


            // L0 is X back from the front along the bottom; L1 is Z above it; L2 is
            // TransducerInset off that point, perpendicular to the slope.
            esgPoint L0 = PointStart.Project(X, 180);
            esgPoint L1 = L0.Project(Z, 90);
            esgPoint L2 = L1.Project(TransducerInset, Angle + 90);

            esgPoint L3 = PointStart.Project(Height, 90);

            // P2 is where the slope through L2 reaches the top at Height; P5 is where it meets the
            // back face at Length.
            esgPoint P2 = new esgPoint(L2.X + (Math.Abs(L3.Y - L2.Y) / Math.Tan(utMath.Radians(Angle))), L3.Y);

            esgPoint P4 = PointStart.Project(Length, 180);
            esgPoint P5 = new esgPoint(P4.X, L2.Y - (Math.Abs(P4.X - L2.X) * Math.Tan(utMath.Radians(Angle))));

            esgPolygon Polygon = new esgPolygon(PointStart);
            Polygon.AddPoint(P4);
            // A flat wedge has no sloped face, so it becomes a rectangle of height Z with four
            // points. Otherwise the order is front-bottom, back-bottom, back-top, slope-top and
            // front-top, which IsWedgeValid indexes.
            if (Angle == 0)
            {
                L3 = new esgPoint(PointStart.X, L1.Y);
                P5 = new esgPoint(P4.X, L3.Y);
                Polygon.AddPoint(P5);
            }
            else
            {
                Polygon.AddPoint(P5);
                Polygon.AddPoint(P2);
            }


            Polygon.AddPoint(L3);
            Polygon.ClosePolygon();

            return Polygon;
        }

        public void AddPartNumberToLayer(esgLayer Layer)
        {
            TextAlignmentEnum Alignment = TextAlignmentEnum.BaseLeft;
            // Mirrored wedges right-align the text so it still grows away from the front-top
            // corner.
            if (Probe.WedgeMirrored)
                Alignment = TextAlignmentEnum.BaseRight;
            esgPoint FrontPoint = PointFrontTop;
            // The text angle is the base angle minus 90, adjusted for Flip, so the part number
            // runs along the front face.
            esgText Txt = new esgText(Program.Options.LabelTextColor, FrontPoint.X, FrontPoint.Y, PartNumber, Alignment, Probe.BaseAngle * Probe.Flip - 90, 0.6f);
            Layer.Add(Txt);
        }
        public void AddWedgeDimensionsTopView(esgLayer Layer, WedgeLabelEnum Options = WedgeLabelEnum.Measurents)
        {
            // The first dimension measures length along one side edge; the second measures width
            // across the back. The offset sign follows Flip so both sit outside the wedge.
            Common.AddStandardDimension(Layer, new esgPoint(BackPosition, Probe.SidePosition + (Width / 2)), new esgPoint(Probe.FrontPosition, Probe.SidePosition + (Width / 2)), 3 * Probe.Flip, 0.5f);
            Common.AddStandardDimension(Layer, new esgPoint(BackPosition, Probe.SidePosition + (Width / 2)), new esgPoint(BackPosition, Probe.SidePosition - (Width / 2)), -3 * Probe.Flip, 0.5f);
        }

        public void AddWedgeDimensionsToLayer(esgLayer Layer, WedgeLabelEnum Options = WedgeLabelEnum.Measurents)
        {
            esgDimension D = Common.AddStandardDimension(Layer, this.PointZTop, this.PointZBottom, 3 * Probe.Flip,0.8f);
            // With the Labels bit set, each dimension's text becomes the size name followed by a
            // newline.
            if ((Options & WedgeLabelEnum.Labels) == 
                WedgeLabelEnum.Labels) D.Text = "Z\n";

            D = Common.AddStandardDimension(Layer, this.PointBackBottom, this.PointZBottom, -3 * Probe.Flip,0.8f);
            if ((Options & WedgeLabelEnum.Labels) == 
                WedgeLabelEnum.Labels) D.Text = "Xt\n";

            D = Common.AddStandardDimension(Layer, PointZBottom, PointFrontBottom, -3 * Probe.Flip ,0.8f);
            if ((Options & WedgeLabelEnum.Labels) == 
                WedgeLabelEnum.Labels) D.Text = "X\n";
            // A flat wedge's front top is at height Z, which the Z dimension already covers, so
            // Height is only dimensioned when there is a slope.
            if (Angle > 0)
            {
                D = Common.AddStandardDimension(Layer, PointFrontTop, PointFrontBottom, 3 * Probe.Flip,0.8f);
                if ((Options & WedgeLabelEnum.Labels) == 
                    WedgeLabelEnum.Labels)
                    D.Text = "Height\n";
            }
        }

        public esgPoint PointBackBottom
        {
            get
            {
                // The direction is BaseAngle + 180 with Flip 1 and -BaseAngle with Flip -1, so the
                // back lies opposite the Flip direction.
                return this.PointFrontBottom.Project(Length, Probe.BaseAngle * Probe.Flip + 90 + 90 * Probe.Flip);
            }
        }
        public esgPoint PointBackTop
        {
            get
            {
                return this.PointBackBottom.Project(BackHeight, Probe.BaseAngle * Probe.Flip + 90);
            }
        }

        public esgPoint PointFrontBottom
        {
            get
            {
                // On an ID/OD piece, FrontPosition is treated as arc length on the pinned circle
                // and turned into degrees by 360·s/(2πr). With OD 200 and FrontPosition 50, that
                // is 28.65°, so the point is at 61.35° on the radius-100 circle.
                if (Program.Piece.PieceMode == PieceTypeEnum.IDOD && Probe.PinMode == ProbePinModes.PinOD)
                {
                    esgPoint ODCtr = Program.Piece.IDODCenter;
                    float D1 = Program.Piece.OD;
                    float Rad = D1 / 2;
                    return ODCtr.Project(Rad, (float)((90) - (360 * Probe.FrontPosition) / (2 * Math.PI * Rad)));
                }
                else
                    if (Program.Piece.PieceMode == PieceTypeEnum.IDOD && Probe.PinMode == ProbePinModes.PinID)
                    {
                        esgPoint ODCtr = Program.Piece.IDODCenter;
                        float D1 = Program.Piece.ID;
                        float Rad = D1 / 2;
                        return ODCtr.Project(Rad, (float)((90) - (360 * Probe.FrontPosition) / (2 * Math.PI * Rad)));
                    }
                    else
                        return new esgPoint(Probe.FrontPosition, Probe.FrontY);
            }
        }

        public esgPoint PointFrontTop
        {
            get
            {
                // With no slope, BackHeight reduces to Z, so the front top is Z high instead of
                // Height.
                if (Angle == 0)
                    return this.PointFrontBottom.Project(BackHeight, Probe.BaseAngle * Probe.Flip + 90);
                else
                return this.PointFrontBottom.Project(Height, Probe.BaseAngle * Probe.Flip + 90);
            }
        }
        public esgPoint PointZBottom
        {
            get
            {
                return this.PointFrontBottom.Project(X, Probe.BaseAngle * Probe.Flip + 90 + 90 * Probe.Flip);
            }
        }
        public esgPoint PointZTop
        {
            get
            {
                return this.PointZBottom.Project(Z, Probe.BaseAngle * Probe.Flip + 90);
            }
        }

        public float BackHeight
        {
            get
            {
                // This simplifies to Z − Xt·tan(Angle): the slope drops from Z by Xt over the back
                // section. With the defaults, 11 − 10·tan 36° gives about 3.73.
                return (float)((0 - X - Xt - (-X)) * Math.Tan((float)MiraRa.esgMath.Radians(Angle)) + Z);
            }
        }

        public void ProjectHeight()
        {
            // For a slope, Height becomes Z + X·tan(Angle) − 0.1, just under where the slope would
            // meet the front face. With the defaults that is about 53.47.
            if (Angle == 0)
                this.Height = Z;
            else
                this.Height = (float)((Math.Tan(MiraRa.esgMath.Radians(Angle)) * Length) + BackHeight - 0.1f);
        }

        float WedgeBottomY()
        {
            return (float)((0 - X - Xt - (-X)) * Math.Tan((float)MiraRa.esgMath.Radians(Angle)) + Z);
        }
        float WedgeTopX(float FrontPosition)
        {
            // The run from the Z point to where the slope reaches Height, less X, gives an offset
            // from the front face; Flip sets its direction before it is added to FrontPosition.
            float Result = (float)((Height - Z) / Math.Tan((float)MiraRa.esgMath.Radians(Angle)) - X) * Probe.Flip;
            return Result + FrontPosition;
        }

        float WedgeCapLenth()
        {
            float Result = (float)((Height - Z) / Math.Tan((float)MiraRa.esgMath.Radians(Angle)) - X);
            return Result;
        }

        public bool IsWedgeValid()
        {
            // The unrotated profile is used so that X and Y comparisons mean front and back, and
            // top and bottom, whatever BaseAngle or mirroring is set.
            esgPolygon Wedge = RawWedgeOutline();
            if (Angle > 0)
            {
                esgPoint P1 = Wedge.Points[3];
                // It is invalid if the top of the slope passes the front-top corner, or if the
                // slope meets the back below the bottom edge.
                if (P1.X > (Wedge.Points[4].X))
                {
                    return false;
                }
                else
                {
                    esgPoint P2 = Wedge.Points[2];
                    if (P2.Y < Wedge.Points[1].Y)
                        return false;
                }
            }

            return true;
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement Node = doc.CreateElement("Wedge");

            PopulateXMLNode(Node);

            return Node;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);
            SYTAREX.Services.sytarexXML.AddAttribute(node, "X", this.X);
            SYTAREX.Services.sytarexXML.AddAttribute(node, "Xt", this.Xt);
            SYTAREX.Services.sytarexXML.AddAttribute(node, "Z", this.Z);
            SYTAREX.Services.sytarexXML.AddAttribute(node, "Height", this.Height);
            SYTAREX.Services.sytarexXML.AddAttribute(node, "Width", this.Width);
            SYTAREX.Services.sytarexXML.AddAttribute(node, "Angle", this.Angle);
        }
        public override void ParseXMLNode(XmlElement node)
        {

            // A null node leaves every value as it was, including the base state.
            if (node == null)
            {
                return;
            }

            // The base state is read first, then the six sizes written by PopulateXMLNode.
            base.ParseXMLNode(node);

            this.X = SYTAREX.Services.sytarexXML.GetAttributeFloat(node, "X");
            this.Xt = SYTAREX.Services.sytarexXML.GetAttributeFloat(node, "Xt");
            this.Z = SYTAREX.Services.sytarexXML.GetAttributeFloat(node, "Z");
            this.Height = SYTAREX.Services.sytarexXML.GetAttributeFloat(node, "Height");
            this.Width = SYTAREX.Services.sytarexXML.GetAttributeFloat(node, "Width");
            this.Angle = SYTAREX.Services.sytarexXML.GetAttributeFloat(node, "Angle");

        }

        public override string BuildVRML()
        {
            MiraRa.esgLayer Layer = new esgLayer("");
            // The VRML model is the side view on a fresh layer, extruded by Width and mirrored to
            // match the probe.
            RenderSideView(Layer);
            Layer.LabelGraphics("Wedge");
            return VRML.ExtrudeLayer(Layer, Width, Probe.WedgeMirrored);
        }

    }
}
