using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.Weld.Regions;

namespace ZennoRia
{
    /// <summary>
    /// The inspected piece and its weld. Lengths are in mm, velocities in mm/µs. In the side view
    /// the scanning surface lies on Y = 0 and the piece below it: a plate of Thickness, or a pipe
    /// wall between the OD and ID circles about IDODCenter, its top on the origin. The weld bevel
    /// is centred on X = IndexOffset on a plate and on X = 0 on a pipe; a custom piece is the
    /// reflective geometry the user draws on the side view, so it draws nothing of its own.
    /// </summary>
    public class Piece
    {
        private PieceTypeEnum _pieceMode = PieceTypeEnum.Plate;
        private float _thickness = 18f;
        private float _od = 300f;
        private float _id = 264f;
        private float _indexOffset = 0f;
        private float _capHeight = 2f;
        private float _rootCapHeight = 1f;
        private string _materialName = "Steel";
        private float _velocityLong = 5.89f;
        private float _velocityShear = 3.24f;
        private esgWeldBevel _weldGeometry;

        private static readonly Color PieceLineColor = Color.DimGray;
        private static readonly Color PieceFillColor = Color.FromArgb(30, Color.SteelBlue);
        private static readonly Color WeldFillColor = Color.FromArgb(30, Color.Gray);

        public Piece()
        {
            _weldGeometry = new esgAdvancedWeldBevel(_thickness, new WeldBevelRegionUpperFill(30), new WeldBevelRegionRoot(1.5f, 2f));
        }

        #region Dimensions

        public PieceTypeEnum PieceMode
        {
            get { return _pieceMode; }
            set
            {
                _pieceMode = value;
                ScaleWeld();
            }
        }

        /// <summary>
        /// The wall thickness: the plate's, or half the difference of OD and ID on a pipe, where
        /// setting it moves the ID.
        /// </summary>
        public float Thickness
        {
            get
            {
                if (_pieceMode == PieceTypeEnum.IDOD)
                    return (_od - _id) / 2;
                return _thickness;
            }
            set
            {
                if (_pieceMode == PieceTypeEnum.IDOD)
                    _id = _od - 2 * value;
                else
                    _thickness = value;
                ScaleWeld();
            }
        }

        public float ThicknessIN
        {
            get { return Thickness / 25.4f; }
        }

        /// <summary>
        /// The pipe's outside diameter.
        /// </summary>
        public float OD
        {
            get { return _od; }
            set
            {
                _od = value;
                ScaleWeld();
            }
        }

        public float ODIN
        {
            get { return _od / 25.4f; }
        }

        /// <summary>
        /// The pipe's inside diameter.
        /// </summary>
        public float ID
        {
            get { return _id; }
            set
            {
                _id = value;
                ScaleWeld();
            }
        }

        public float IDIN
        {
            get { return _id / 25.4f; }
        }

        /// <summary>
        /// The centre of the pipe's circles, below the origin where the OD meets the Y axis.
        /// </summary>
        public esgPoint IDODCenter
        {
            get { return new esgPoint(0, -_od / 2); }
        }

        /// <summary>
        /// The distance from X = 0, where probe positions are measured from, to the weld centre
        /// line of a plate.
        /// </summary>
        public float IndexOffset
        {
            get { return _indexOffset; }
            set { _indexOffset = value; }
        }

        /// <summary>
        /// How far the weld cap stands above the surface.
        /// </summary>
        public float CapHeight
        {
            get { return _capHeight; }
            set { _capHeight = value; }
        }

        /// <summary>
        /// How far the root bead stands below the back wall.
        /// </summary>
        public float RootCapHeight
        {
            get { return _rootCapHeight; }
            set { _rootCapHeight = value; }
        }

        /// <summary>
        /// How far the plate is drawn either side of the weld: far enough for beams of several
        /// skips.
        /// </summary>
        private double HalfLength
        {
            get { return Math.Max(12.0 * Thickness, 150.0); }
        }

        #endregion

        #region Material

        public string MaterialName
        {
            get { return _materialName; }
            set { _materialName = value; }
        }

        public float VelocityLong
        {
            get { return _velocityLong; }
            set { _velocityLong = value; }
        }

        public float VelocityShear
        {
            get { return _velocityShear; }
            set { _velocityShear = value; }
        }

        /// <summary>
        /// The velocity angle beams travel at in the piece: the shear velocity.
        /// </summary>
        public float Velocity
        {
            get { return _velocityShear; }
        }

        #endregion

        #region Display

        /// <summary>
        /// Draws the weld cap and root widths.
        /// </summary>
        public bool ShowCapDimensions { get; set; }

        /// <summary>
        /// Draws the index offset of a plate, and each probe's distance from the weld.
        /// </summary>
        public bool ShowIndexOffset { get; set; }

        public bool ShowPieceThickness { get; set; }

        /// <summary>
        /// Labels each sloped weld face with its angle from vertical.
        /// </summary>
        public bool ShowWeldAngles { get; set; }

        /// <summary>
        /// Probes draw their distance from the weld centre line: when the index offset is shown
        /// on a plate.
        /// </summary>
        public bool ShowOffsetDimension
        {
            get { return ShowIndexOffset && _pieceMode == PieceTypeEnum.Plate; }
        }

        #endregion

        #region Weld

        /// <summary>
        /// The weld bevel, centred on X = 0 with its top on the surface. Setting it fits it to
        /// the piece thickness.
        /// </summary>
        public esgWeldBevel WeldGeometry
        {
            get { return _weldGeometry; }
            set
            {
                _weldGeometry = value;
                ScaleWeld();
            }
        }

        /// <summary>
        /// Fits the weld bevel's depth to the piece thickness.
        /// </summary>
        public void ScaleWeld()
        {
            esgAdvancedWeldBevel advanced = _weldGeometry as esgAdvancedWeldBevel;
            if (advanced != null)
            {
                advanced.PieceThickness = Thickness;
                advanced.BuildGeometry();
            }
            else if (_weldGeometry != null && _weldGeometry.Points.Count > 3)
            {
                _weldGeometry.ScaleHeight(Thickness);
            }
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Adds the piece and its weld as seen from the side, with the dimensions its Show flags
        /// ask for unless Simple.
        /// </summary>
        public void RenderSideView(esgLayer Layer, bool Simple = false)
        {
            if (_pieceMode == PieceTypeEnum.Plate)
                RenderPlate(Layer, Simple);
            else if (_pieceMode == PieceTypeEnum.IDOD)
                RenderPipe(Layer, Simple);
        }

        /// <summary>
        /// The side view without dimensions, for previews.
        /// </summary>
        public void RenderSideViewSimple(esgLayer Layer)
        {
            RenderSideView(Layer, true);
        }

        /// <summary>
        /// Adds the surfaces beams reflect from: those of the piece and its weld, and those drawn
        /// on the side view, which make up the whole of a custom piece.
        /// </summary>
        public void AddReflectiveGeometries(esgLayer Layer)
        {
            esgLayer piece = new esgLayer("");
            RenderSideView(piece, true);
            foreach (esgGraphic graphic in piece)
            {
                if (graphic.Reflective)
                    Layer.Add(graphic);
            }
            if (Program.MainForm != null)
            {
                foreach (esgGraphic graphic in Program.MainForm.RedlinesSideView.Reflective)
                    Layer.Add(graphic);
            }
        }

        /// <summary>
        /// The weld alone with a stretch of plate either side, fully dimensioned, for the reports
        /// and the weld editor.
        /// </summary>
        public void RenderWeldProfile(esgLayer Layer)
        {
            double t = Thickness;
            esgWeldBevel bevel = (esgWeldBevel)_weldGeometry.Clone();
            double half = Math.Max(bevel.CapWidth, bevel.TopWidth) / 2 + t;
            Layer.Add(PieceOutline(new esgPoint(-half, 0), new esgPoint(half, 0), new esgPoint(half, -t), new esgPoint(-half, -t)));
            Layer.Add(bevel);
            AddCaps(Layer, bevel.TopLeftPoint, bevel.TopRightPoint, bevel.BottomLeftPoint, bevel.BottomRightPoint);
            AddCapDimensions(Layer, bevel.TopLeftPoint, bevel.TopRightPoint, bevel.BottomLeftPoint, bevel.BottomRightPoint);
            double xd = Math.Max(bevel.TopRightPoint.X, bevel.BottomRightPoint.X) + 5;
            Common.AddStandardDimension(Layer, new esgPoint(xd, 0), new esgPoint(xd, -t), 5f, 0.8f);
            AddWeldAngles(Layer, 0);
        }

        /// <summary>
        /// Adds the piece seen from above: its surface with the weld cap along the Y axis.
        /// </summary>
        public void RenderTopView(esgLayer Layer)
        {
            if (_pieceMode == PieceTypeEnum.Custom)
                return;
            double x0 = _pieceMode == PieceTypeEnum.Plate ? _indexOffset : 0;
            double half = HalfLength;
            double width = half / 2;
            esgCompositPolygon surface = PieceOutline(new esgPoint(x0 - half, width), new esgPoint(x0 + half, width), new esgPoint(x0 + half, -width), new esgPoint(x0 - half, -width));
            surface.Reflective = false;
            Layer.Add(surface);

            double capLeft = x0 + _weldGeometry.TopLeftPoint.X;
            double capRight = x0 + _weldGeometry.TopRightPoint.X;
            esgCompositPolygon cap = new esgCompositPolygon(new esgPoint[] { new esgPoint(capLeft, width), new esgPoint(capRight, width), new esgPoint(capRight, -width), new esgPoint(capLeft, -width) });
            cap.ClosePolygon();
            cap.LineStyle = new Pen(PieceLineColor, 1);
            cap.FillStyle = new SolidBrush(WeldFillColor);
            cap.Locked = true;
            Layer.Add(cap);

            esgLine centre = new esgLine(new Pen(PieceLineColor, 1), x0, width, x0, -width);
            centre.LineStyle.DashStyle = DashStyle.DashDot;
            centre.Locked = true;
            Layer.Add(centre);
        }

        private void RenderPlate(esgLayer Layer, bool Simple)
        {
            double x0 = _indexOffset;
            double t = _thickness;
            double half = HalfLength;
            Layer.Add(PieceOutline(new esgPoint(x0 - half, 0), new esgPoint(x0 + half, 0), new esgPoint(x0 + half, -t), new esgPoint(x0 - half, -t)));

            esgWeldBevel bevel = (esgWeldBevel)_weldGeometry.Clone();
            bevel.Move(x0, 0);
            Layer.Add(bevel);
            AddCaps(Layer, bevel.TopLeftPoint, bevel.TopRightPoint, bevel.BottomLeftPoint, bevel.BottomRightPoint);
            if (Simple)
                return;

            if (ShowPieceThickness)
            {
                double xd = Math.Max(bevel.TopRightPoint.X, bevel.BottomRightPoint.X) + 5;
                Common.AddStandardDimension(Layer, new esgPoint(xd, 0), new esgPoint(xd, -t), 5f, 0.8f);
            }
            if (ShowCapDimensions)
                AddCapDimensions(Layer, bevel.TopLeftPoint, bevel.TopRightPoint, bevel.BottomLeftPoint, bevel.BottomRightPoint);
            if (ShowWeldAngles)
                AddWeldAngles(Layer, x0);
            if (ShowIndexOffset && x0 != 0)
            {
                // Drawn left to right above the cap; NegativeValue keeps the sign of the offset.
                esgDimension offset = Common.AddStandardDimension(Layer, new esgPoint(Math.Min(0, x0), 0), new esgPoint(Math.Max(0, x0), 0), _capHeight + 10, 0.8f);
                offset.NegativeValue = x0 < 0;
            }
            AddZones(Layer, x0);
        }

        private void RenderPipe(esgLayer Layer, bool Simple)
        {
            esgPoint c = IDODCenter;
            double R = _od / 2;
            double r = _id / 2;
            double span = Math.Min(utMath.Degrees(HalfLength / R), 170);

            // The wall: along the OD over the top, in to the ID and back along it.
            esgCompositPolygon wall = new esgCompositPolygon();
            wall.Points.Add(c.Project(R, 90 + span));
            wall.Points.Add(ArcPoint(c.Project(R, 90)));
            wall.Points.Add(c.Project(R, 90 - span));
            wall.Points.Add(c.Project(r, 90 - span));
            wall.Points.Add(ArcPoint(c.Project(r, 90)));
            wall.Points.Add(c.Project(r, 90 + span));
            wall.Points.Add(wall.Points[0]);
            StylePiece(wall);
            Layer.Add(wall);

            // The bevel's ends pushed onto the circles; a bevel closing to a point at the root
            // has no ID chord to bend, so it is drawn as it is.
            esgWeldBevel bevel;
            if (_weldGeometry.BottomRightPoint.X - _weldGeometry.BottomLeftPoint.X > 1e-6)
                bevel = _weldGeometry.SnapWeldGeometry(this);
            else
                bevel = (esgWeldBevel)_weldGeometry.Clone();
            Layer.Add(bevel);

            esgPoint topLeft = c.Project(R, c.Angle(_weldGeometry.TopLeftPoint));
            esgPoint topRight = c.Project(R, c.Angle(_weldGeometry.TopRightPoint));
            esgPoint bottomLeft = c.Project(r, c.Angle(_weldGeometry.BottomLeftPoint));
            esgPoint bottomRight = c.Project(r, c.Angle(_weldGeometry.BottomRightPoint));
            AddCaps(Layer, topLeft, topRight, bottomLeft, bottomRight);
            if (Simple)
                return;

            if (ShowPieceThickness)
            {
                // Across the wall along a radius 5 mm to the right of the weld.
                double angle = c.Angle(topRight) - utMath.Degrees(5 / R);
                Common.AddStandardDimension(Layer, c.Project(R, angle), c.Project(r, angle), 3f, 0.8f);
            }
            if (ShowCapDimensions)
                AddCapDimensions(Layer, topLeft, topRight, bottomLeft, bottomRight);
            if (ShowWeldAngles)
                AddWeldAngles(Layer, 0);
            AddZones(Layer, 0);
        }

        private static esgPoint ArcPoint(esgPoint Point)
        {
            Point.PointType = PointTypes.Arc;
            return Point;
        }

        private esgCompositPolygon PieceOutline(params esgPoint[] Corners)
        {
            esgCompositPolygon outline = new esgCompositPolygon(Corners);
            outline.ClosePolygon();
            StylePiece(outline);
            return outline;
        }

        /// <summary>
        /// The piece reflects beams and carries its material for the ray trace; it is not
        /// editable on the drawing.
        /// </summary>
        private void StylePiece(esgCompositPolygon Outline)
        {
            Outline.LineStyle = new Pen(PieceLineColor, 1);
            Outline.FillStyle = new SolidBrush(PieceFillColor);
            Outline.Reflective = true;
            Outline.Locked = true;
            Outline.Tag = "Piece";
            Outline.MaterialName = _materialName;
            Outline.VelocityLong = _velocityLong;
            Outline.VelocityShear = _velocityShear;
        }

        /// <summary>
        /// The cap over the top of the weld and the root bead under it.
        /// </summary>
        private void AddCaps(esgLayer Layer, esgPoint TopLeft, esgPoint TopRight, esgPoint BottomLeft, esgPoint BottomRight)
        {
            if (_capHeight > 0 && TopRight.X - TopLeft.X > 1e-6)
                Layer.Add(StyleCap(new esgWeldCap(TopLeft.X, TopLeft.Y, TopRight.X, TopRight.Y, _capHeight)));
            // Right to left, so the arc bulges downward.
            if (_rootCapHeight > 0 && BottomRight.X - BottomLeft.X > 1e-6)
                Layer.Add(StyleCap(new esgWeldCap(BottomRight.X, BottomRight.Y, BottomLeft.X, BottomLeft.Y, _rootCapHeight)));
        }

        private static esgWeldCap StyleCap(esgWeldCap Cap)
        {
            Cap.LineStyle = new Pen(PieceLineColor, 1);
            Cap.FillStyle = new SolidBrush(WeldFillColor);
            Cap.Locked = true;
            return Cap;
        }

        /// <summary>
        /// The cap width above the cap and the root width below the root bead.
        /// </summary>
        private void AddCapDimensions(esgLayer Layer, esgPoint TopLeft, esgPoint TopRight, esgPoint BottomLeft, esgPoint BottomRight)
        {
            Common.AddStandardDimension(Layer, TopLeft, TopRight, _capHeight + 4, 0.8f);
            if (BottomRight.X - BottomLeft.X > 1e-6)
                Common.AddStandardDimension(Layer, BottomRight, BottomLeft, _rootCapHeight + 4, 0.8f);
        }

        /// <summary>
        /// Labels each sloped straight face of the bevel with its angle from vertical, outside
        /// the weld.
        /// </summary>
        private void AddWeldAngles(esgLayer Layer, double X0)
        {
            List<esgPoint> points = _weldGeometry.Points;
            int last = _weldGeometry.TopRightIndex;
            for (int i = 0; i < last; i++)
            {
                esgPoint a = points[i];
                esgPoint b = points[i + 1];
                if (a.PointType == PointTypes.Arc || b.PointType == PointTypes.Arc)
                    continue;
                double angle = Math.Abs(utMath.Degrees(Math.Atan2(b.X - a.X, b.Y - a.Y)));
                if (angle > 90)
                    angle = 180 - angle;
                if (angle < 0.5 || angle > 89.5)
                    continue;
                bool left = i < _weldGeometry.BottomLeftIndex;
                double x = X0 + (a.X + b.X) / 2 + (left ? -1.5 : 1.5);
                Layer.Add(new esgText(Program.Options.DimensionTextColor, x, (a.Y + b.Y) / 2, angle.ToString("0.#") + "°",
                    left ? TextAlignmentEnum.RightMiddle : TextAlignmentEnum.LeftMiddle, 0, 0.6f));
            }
        }

        /// <summary>
        /// The weld zones, when the bevel shows them.
        /// </summary>
        private void AddZones(esgLayer Layer, double X0)
        {
            esgAdvancedWeldBevel advanced = _weldGeometry as esgAdvancedWeldBevel;
            if (advanced == null || !advanced.ShowZones)
                return;
            esgLayer zones = new esgLayer("");
            advanced.AddWeldZonesToLayer(zones, true);
            foreach (esgGraphic zone in zones)
            {
                zone.Move(X0, 0);
                Layer.Add(zone);
            }
        }

        #endregion

        #region XML

        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("Piece");
            sytarexXML.AddAttribute(node, "PieceMode", _pieceMode);
            sytarexXML.AddAttribute(node, "Thickness", _thickness);
            sytarexXML.AddAttribute(node, "OD", _od);
            sytarexXML.AddAttribute(node, "ID", _id);
            sytarexXML.AddAttribute(node, "IndexOffset", _indexOffset);
            sytarexXML.AddAttribute(node, "CapHeight", _capHeight);
            sytarexXML.AddAttribute(node, "RootCapHeight", _rootCapHeight);
            sytarexXML.AddAttribute(node, "MaterialName", _materialName);
            sytarexXML.AddAttribute(node, "VelocityLong", _velocityLong);
            sytarexXML.AddAttribute(node, "VelocityShear", _velocityShear);
            sytarexXML.AddAttribute(node, "ShowCapDimensions", ShowCapDimensions);
            sytarexXML.AddAttribute(node, "ShowIndexOffset", ShowIndexOffset);
            sytarexXML.AddAttribute(node, "ShowPieceThickness", ShowPieceThickness);
            sytarexXML.AddAttribute(node, "ShowWeldAngles", ShowWeldAngles);
            node.AppendChild(_weldGeometry.BuildXMLNode(doc));
            return node;
        }

        /// <summary>
        /// Loads what BuildXMLNode saved; a workspace with the older simple bevel
        /// (WeldGeometry) keeps it.
        /// </summary>
        public void ParseXMLNode(XmlElement node)
        {
            _pieceMode = (PieceTypeEnum)sytarexXML.GetAttributeInt(node, "PieceMode", 0);
            _thickness = sytarexXML.GetAttributeFloat(node, "Thickness", 18f);
            _od = sytarexXML.GetAttributeFloat(node, "OD", 300f);
            _id = sytarexXML.GetAttributeFloat(node, "ID", 264f);
            _indexOffset = sytarexXML.GetAttributeFloat(node, "IndexOffset", 0f);
            _capHeight = sytarexXML.GetAttributeFloat(node, "CapHeight", 2f);
            _rootCapHeight = sytarexXML.GetAttributeFloat(node, "RootCapHeight", 1f);
            _materialName = sytarexXML.GetAttribute(node, "MaterialName", "Steel");
            _velocityLong = sytarexXML.GetAttributeFloat(node, "VelocityLong", 5.89f);
            _velocityShear = sytarexXML.GetAttributeFloat(node, "VelocityShear", 3.24f);
            ShowCapDimensions = sytarexXML.GetAttributeBool(node, "ShowCapDimensions", false);
            ShowIndexOffset = sytarexXML.GetAttributeBool(node, "ShowIndexOffset", false);
            ShowPieceThickness = sytarexXML.GetAttributeBool(node, "ShowPieceThickness", false);
            ShowWeldAngles = sytarexXML.GetAttributeBool(node, "ShowWeldAngles", false);

            XmlElement weld = sytarexXML.FindNode(node, "AdvancedWeldGeometry");
            if (weld != null)
            {
                _weldGeometry = new esgAdvancedWeldBevel();
                _weldGeometry.XMLNodeLoad(weld);
            }
            else if ((weld = sytarexXML.FindNode(node, "WeldGeometry")) != null)
            {
                _weldGeometry = new esgWeldBevel();
                _weldGeometry.XMLNodeLoad(weld);
            }
            ScaleWeld();
        }

        #endregion
    }
}
