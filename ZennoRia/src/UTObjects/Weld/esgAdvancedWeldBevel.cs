using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using ZennoRia.UTObjects.Weld.Regions;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// A weld bevel built from its regions, listed from the cap down (upper fill, fills, hot pass,
    /// root, root fills). The regions stack up from the back wall at -PieceThickness; the upper
    /// fill takes what is left up to the surface at Y = 0. The root's walls stand at half its gap
    /// either side of X = 0 (a bevel without a root closes to X = 0 at the bottom of its lowest
    /// region) and every other region widens away from the root by its angles, measured from
    /// vertical. Each straight wall is a weld face, cut into zones for the zonal solver.
    /// </summary>
    public class esgAdvancedWeldBevel : esgWeldBevel
    {
        /// <summary>
        /// The longest stretch of face one fusion zone covers, in mm.
        /// </summary>
        private const double ZoneLength = 3.0;

        /// <summary>
        /// The regions, from the cap down. BuildGeometry makes the outline from them.
        /// </summary>
        public List<WeldBevelRegion> Regions = new List<WeldBevelRegion>();

        private bool _showZones;
        private List<WeldFace> _leftFaces = new List<WeldFace>();
        private List<WeldFace> _rightFaces = new List<WeldFace>();
        private List<WeldZone> _volumetricZones = new List<WeldZone>();

        public esgAdvancedWeldBevel()
            : base()
        {
            _Name = "esgAdvancedWeldBevel";
        }

        public esgAdvancedWeldBevel(double Thickness, params WeldBevelRegion[] Regions)
            : this()
        {
            PieceThickness = Thickness;
            this.Regions.AddRange(Regions);
            BuildGeometry();
        }

        /// <summary>
        /// The weld zones are drawn with the piece and listed in reports.
        /// </summary>
        public bool ShowZones
        {
            get { return _showZones; }
            set { _showZones = value; }
        }

        /// <summary>
        /// The zones of the left fusion faces, which a probe on the left inspects.
        /// </summary>
        public List<WeldZone> LeftZones
        {
            get { return ZonesOf(_leftFaces); }
        }

        public List<WeldZone> RightZones
        {
            get { return ZonesOf(_rightFaces); }
        }

        /// <summary>
        /// One zone per region on the weld axis, for the volume of the weld: VR for root regions,
        /// V for the hot pass, VF for fills, numbered from the bottom.
        /// </summary>
        public List<WeldZone> VolumetricZones
        {
            get { return new List<WeldZone>(_volumetricZones); }
        }

        #region Geometry

        /// <summary>
        /// Rebuilds the outline, the faces and the volumetric zones from the regions and
        /// PieceThickness.
        /// </summary>
        public void BuildGeometry()
        {
            int n = Regions.Count;
            float[] height = new float[n];
            double[] yBottom = new double[n];
            double[] yTop = new double[n];
            for (int i = 0; i < n; i++)
                height[i] = RegionHeight(i);

            double y = -PieceThickness;
            for (int i = n - 1; i >= 0; i--)
            {
                if (Regions[i] is WeldBevelRegionUpperFill)
                    height[i] = (float)Math.Max(0, -y);
                yBottom[i] = y;
                y += height[i];
                yTop[i] = y;
            }

            int anchor = Regions.FindIndex(r => r is WeldBevelRegionRoot);
            if (anchor < 0)
                anchor = n;

            List<esgPoint>[] leftWalls = BuildWalls(true, height, yBottom, yTop, anchor);
            List<esgPoint>[] rightWalls = BuildWalls(false, height, yBottom, yTop, anchor);

            List<esgPoint> left = JoinWalls(leftWalls);
            List<esgPoint> right = JoinWalls(rightWalls);
            if (n == 0)
            {
                left.Add(new esgPoint(0, 0));
                left.Add(new esgPoint(0, -PieceThickness));
                right.AddRange(left);
            }

            // Top left down the left wall, back up the right wall to the top right, closed.
            Points.Clear();
            Points.AddRange(left);
            right.Reverse();
            Points.AddRange(right);
            Points.Add(Points[0]);

            _leftFaces = FacesOf(leftWalls);
            _rightFaces = FacesOf(rightWalls);
            _volumetricZones = VolumetricZonesOf(leftWalls, rightWalls, yBottom, yTop);
            Invalidate();
        }

        /// <summary>
        /// The height of region i; an upper fill's is set by BuildGeometry. A J hot pass with
        /// AutoHeight rises until its curve runs on at the angle of the region above, and gets
        /// that height written back.
        /// </summary>
        private float RegionHeight(int i)
        {
            WeldBevelRegion region = Regions[i];
            if (region is WeldBevelRegionRoot)
                return ((WeldBevelRegionRoot)region).Height;
            if (region is WeldBevelRegionRootFill)
                return ((WeldBevelRegionRootFill)region).Height;
            if (region is WeldBevelRegionFill)
                return ((WeldBevelRegionFill)region).Height;
            if (region is WeldBevelRegionHotPassVType)
                return ((WeldBevelRegionHotPassVType)region).Height;
            if (region is WeldBevelRegionKFill)
                return ((WeldBevelRegionKFill)region).UpperHeight + ((WeldBevelRegionKFill)region).LowerHeight;
            if (region is WeldBevelRegionOffsetFill)
                return ((WeldBevelRegionOffsetFill)region).FillHeight;
            if (region is WeldBevelRegionHotPassJType)
            {
                WeldBevelRegionHotPassJType j = (WeldBevelRegionHotPassJType)region;
                if (j.AutoHeight)
                {
                    float angleAbove = i > 0 ? LowerWallAngle(Regions[i - 1]) : 0;
                    j.Height = (float)(j.Radius * (1 - Math.Sin(utMath.Radians(angleAbove))));
                }
                return j.Radius > 0 ? Math.Min(j.Height, j.Radius) : j.Height;
            }
            return 0;
        }

        /// <summary>
        /// The angle a region's wall starts at from its bottom, which a J curve below it runs
        /// into.
        /// </summary>
        private static float LowerWallAngle(WeldBevelRegion Region)
        {
            if (Region is WeldBevelRegionKFill)
                return ((WeldBevelRegionKFill)Region).LowerAngle;
            if (Region is WeldBevelRegionOffsetFill)
                return ((WeldBevelRegionOffsetFill)Region).FillAngle;
            return WallAngle(Region, true);
        }

        /// <summary>
        /// The angle from vertical of a straight region's wall on one side.
        /// </summary>
        private static float WallAngle(WeldBevelRegion Region, bool Left)
        {
            if (Region is WeldBevelRegionUpperFill)
                return ((WeldBevelRegionUpperFill)Region).Angle;
            if (Region is WeldBevelRegionFill)
                return ((WeldBevelRegionFill)Region).Angle;
            if (Region is WeldBevelRegionRootFill)
                return ((WeldBevelRegionRootFill)Region).Angle;
            if (Region is WeldBevelRegionHotPassVType)
                return ((WeldBevelRegionHotPassVType)Region).Angle;
            if (Region is WeldBevelRegionOffsetFill)
            {
                // The fill angle is on the left, the contact angle on the right; Mirror swaps them.
                WeldBevelRegionOffsetFill offset = (WeldBevelRegionOffsetFill)Region;
                return (Left != offset.Mirror) ? offset.FillAngle : offset.ContactAngle;
            }
            return 0;
        }

        /// <summary>
        /// The wall of region i on one side as offsets (outward, away from the root) from its end
        /// nearest the root, that end first. Both sides of a region give the same number of
        /// points, so the outline keeps its mirrored layout.
        /// </summary>
        private List<esgPoint> WallProfile(int i, bool Left, bool Above, float Height)
        {
            WeldBevelRegion region = Regions[i];
            List<esgPoint> profile = new List<esgPoint>();
            profile.Add(new esgPoint(0, 0));
            if (region is WeldBevelRegionKFill)
            {
                // The bevelled (K) side is the left one unless mirrored; the other side is square.
                WeldBevelRegionKFill k = (WeldBevelRegionKFill)region;
                bool kSide = Left != k.Mirror;
                float nearHeight = Above ? k.LowerHeight : k.UpperHeight;
                double nearWiden = kSide ? Tan(Above ? k.LowerAngle : k.UpperAngle) * nearHeight : 0;
                double farWiden = kSide ? Tan(Above ? k.UpperAngle : k.LowerAngle) * (Height - nearHeight) : 0;
                profile.Add(new esgPoint(nearWiden, nearHeight));
                profile.Add(new esgPoint(nearWiden + farWiden, Height));
            }
            else if (region is WeldBevelRegionHotPassJType)
            {
                // The landing, then a curve that starts level and rises Height: phi is the part of
                // the circle it turns through.
                WeldBevelRegionHotPassJType j = (WeldBevelRegionHotPassJType)region;
                double landing = j.LandingWidth;
                double r = j.Radius;
                profile.Add(new esgPoint(landing, 0));
                if (r > 0 && Height > 0)
                {
                    double phi = Math.Acos(1 - Height / r);
                    profile.Add(new esgPoint(landing + r * Math.Sin(phi / 2), r * (1 - Math.Cos(phi / 2)), PointTypes.Arc));
                    profile.Add(new esgPoint(landing + r * Math.Sin(phi), Height));
                }
                else
                {
                    profile.Add(new esgPoint(landing, Height));
                }
            }
            else
            {
                profile.Add(new esgPoint(Tan(WallAngle(region, Left)) * Height, Height));
            }
            return profile;
        }

        /// <summary>
        /// The walls of every region on one side in bevel coordinates, each listed from its top
        /// down. The root stands at half its gap; the regions above it are built upward from it,
        /// the regions below it downward.
        /// </summary>
        private List<esgPoint>[] BuildWalls(bool Left, float[] Height, double[] YBottom, double[] YTop, int Anchor)
        {
            int n = Regions.Count;
            double sign = Left ? -1 : 1;
            double anchorX = Anchor < n ? ((WeldBevelRegionRoot)Regions[Anchor]).GapWidth / 2.0 : 0;
            List<esgPoint>[] walls = new List<esgPoint>[n];

            double x = anchorX;
            for (int i = Math.Min(Anchor, n - 1); i >= 0; i--)
            {
                List<esgPoint> wall = new List<esgPoint>();
                List<esgPoint> profile = WallProfile(i, Left, true, Height[i]);
                foreach (esgPoint p in profile)
                    wall.Add(new esgPoint(sign * (x + p.X), YBottom[i] + p.Y, p.PointType));
                x += profile[profile.Count - 1].X;
                wall.Reverse();
                walls[i] = wall;
            }

            x = anchorX;
            for (int i = Anchor + 1; i < n; i++)
            {
                List<esgPoint> wall = new List<esgPoint>();
                List<esgPoint> profile = WallProfile(i, Left, false, Height[i]);
                foreach (esgPoint p in profile)
                    wall.Add(new esgPoint(sign * (x + p.X), YTop[i] - p.Y, p.PointType));
                x += profile[profile.Count - 1].X;
                walls[i] = wall;
            }
            return walls;
        }

        /// <summary>
        /// One side from the top down: each region's wall starts where the one above ends.
        /// </summary>
        private static List<esgPoint> JoinWalls(List<esgPoint>[] Walls)
        {
            List<esgPoint> side = new List<esgPoint>();
            for (int i = 0; i < Walls.Length; i++)
            {
                for (int p = (i == 0 ? 0 : 1); p < Walls[i].Count; p++)
                    side.Add(Walls[i][p]);
            }
            return side;
        }

        private static double Tan(float Degrees)
        {
            return Math.Tan(utMath.Radians(Degrees));
        }

        #endregion

        #region Faces and zones

        private static WeldZone.ZoneTypes ZoneTypeOf(WeldBevelRegion Region)
        {
            if (Region is WeldBevelRegionRoot)
                return WeldZone.ZoneTypes.Root;
            if (Region is WeldBevelRegionHotPass)
                return WeldZone.ZoneTypes.HotPass;
            if (Region is WeldBevelRegionUpperFill)
                return WeldZone.ZoneTypes.UpperFill;
            return WeldZone.ZoneTypes.Fill;
        }

        /// <summary>
        /// The fusion faces of one side, from the bottom up: every sloped or upright stretch of
        /// wall. A J curve is one face along its chord, aimed at the middle of the curve; its flat
        /// landing is no face.
        /// </summary>
        private List<WeldFace> FacesOf(List<esgPoint>[] Walls)
        {
            List<WeldFace> faces = new List<WeldFace>();
            for (int i = Walls.Length - 1; i >= 0; i--)
            {
                WeldBevelRegion region = Regions[i];
                WeldZone.ZoneTypes type = ZoneTypeOf(region);
                // Walls are listed from the top; faces run from their lower end up.
                List<esgPoint> wall = new List<esgPoint>(Walls[i]);
                wall.Reverse();
                for (int p = 0; p < wall.Count - 1; p++)
                {
                    esgPoint start = wall[p];
                    esgPoint end = wall[p + 1];
                    if (end.PointType == PointTypes.Arc && p + 2 < wall.Count)
                    {
                        faces.Add(new WeldFace(start, wall[p + 2], region.Prefix, double.MaxValue, end, type));
                        p++;
                    }
                    else if (end.Y - start.Y > 1e-6)
                    {
                        faces.Add(new WeldFace(start, end, region.Prefix, ZoneLength, type));
                    }
                }
            }
            return faces;
        }

        /// <summary>
        /// The zones of the faces: each face cut into equal stretches no longer than its
        /// MaxZoneLength, named by prefix and numbered from the bottom (F1, F2...).
        /// </summary>
        private static List<WeldZone> ZonesOf(List<WeldFace> Faces)
        {
            List<WeldZone> zones = new List<WeldZone>();
            Dictionary<string, int> numbers = new Dictionary<string, int>();
            foreach (WeldFace face in Faces)
            {
                int parts = (int)Math.Max(1, Math.Ceiling(face.Length / face.MaxZoneLength - 1e-9));
                float angle = (float)utMath.Degrees(Math.Atan2(face.Start.X - face.End.X, face.End.Y - face.Start.Y));
                for (int k = 0; k < parts; k++)
                {
                    esgLine part = new esgLine(face.PercentAlongLine(k / (double)parts), face.PercentAlongLine((k + 1) / (double)parts));
                    esgPoint target = parts == 1 ? face.Target : part.Center;
                    zones.Add(new WeldZone(NextName(numbers, face.Name), face.Type, part, target, angle));
                }
            }
            return zones;
        }

        /// <summary>
        /// One zone per region on the line halfway between its walls.
        /// </summary>
        private List<WeldZone> VolumetricZonesOf(List<esgPoint>[] LeftWalls, List<esgPoint>[] RightWalls, double[] YBottom, double[] YTop)
        {
            List<WeldZone> zones = new List<WeldZone>();
            Dictionary<string, int> numbers = new Dictionary<string, int>();
            for (int i = Regions.Count - 1; i >= 0; i--)
            {
                if (YTop[i] - YBottom[i] <= 1e-6)
                    continue;
                WeldZone.ZoneTypes type = ZoneTypeOf(Regions[i]);
                string prefix = "VF";
                if (type == WeldZone.ZoneTypes.HotPass)
                    prefix = "V";
                else if (Regions[i].Prefix == "R")
                    prefix = "VR";

                double x = 0;
                foreach (esgPoint p in LeftWalls[i])
                    x += p.X / LeftWalls[i].Count / 2;
                foreach (esgPoint p in RightWalls[i])
                    x += p.X / RightWalls[i].Count / 2;
                esgLine axis = new esgLine(new esgPoint(x, YBottom[i]), new esgPoint(x, YTop[i]));
                zones.Add(new WeldZone(NextName(numbers, prefix), WeldZone.ZoneTypes.Volumetric, axis, axis.Center, 0));
            }
            return zones;
        }

        private static string NextName(Dictionary<string, int> Numbers, string Prefix)
        {
            int number;
            Numbers.TryGetValue(Prefix, out number);
            Numbers[Prefix] = ++number;
            return Prefix + number;
        }

        private static Color ZoneColor(WeldZone.ZoneTypes Type)
        {
            switch (Type)
            {
                case WeldZone.ZoneTypes.Root: return Color.Red;
                case WeldZone.ZoneTypes.HotPass: return Color.DarkOrange;
                case WeldZone.ZoneTypes.UpperFill: return Color.Green;
                case WeldZone.ZoneTypes.Volumetric: return Color.Purple;
                default: return Color.RoyalBlue;
            }
        }

        /// <summary>
        /// Draws every zone as a thick stretch of its face in its type's colour, with its name
        /// beside it when Labels is set.
        /// </summary>
        public void AddWeldZonesToLayer(esgLayer Layer, bool Labels)
        {
            AddZones(Layer, LeftZones, Labels, TextAlignmentEnum.RightMiddle, -1);
            AddZones(Layer, RightZones, Labels, TextAlignmentEnum.LeftMiddle, 1);
            AddZones(Layer, VolumetricZones, Labels, TextAlignmentEnum.Center, 0);
        }

        private static void AddZones(esgLayer Layer, List<WeldZone> Zones, bool Labels, TextAlignmentEnum Alignment, int Side)
        {
            foreach (WeldZone zone in Zones)
            {
                Color color = ZoneColor(zone.Type);
                esgLine line = new esgLine(color, 3, zone.Face.Start, zone.Face.End);
                line.Locked = true;
                Layer.Add(line);
                if (Labels)
                    Layer.Add(new esgText(color, zone.Target.X + Side * 1.0, zone.Target.Y, zone.Name, Alignment, 0, 0.4f));
            }
        }

        #endregion

        #region Copy and storage

        public override esgGraphic Clone()
        {
            esgAdvancedWeldBevel NewGraphic = new esgAdvancedWeldBevel();
            NewGraphic.Copy(this);
            NewGraphic.PieceThickness = PieceThickness;
            NewGraphic.Mirror = Mirror;
            NewGraphic.Regions = new List<WeldBevelRegion>(Regions);
            NewGraphic._showZones = _showZones;
            NewGraphic._leftFaces = new List<WeldFace>(_leftFaces);
            NewGraphic._rightFaces = new List<WeldFace>(_rightFaces);
            NewGraphic._volumetricZones = new List<WeldZone>(_volumetricZones);
            return NewGraphic;
        }

        /// <summary>
        /// Saves the regions, not the outline, which BuildGeometry makes again on load.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement Node = doc.CreateElement("AdvancedWeldGeometry");
            sytarexXML.AddAttribute(Node, "Thickness", PieceThickness);
            sytarexXML.AddAttribute(Node, "ShowZones", _showZones);
            foreach (WeldBevelRegion region in Regions)
            {
                XmlElement regionNode = null;
                if (region is WeldBevelRegionUpperFill) regionNode = ((WeldBevelRegionUpperFill)region).BuildXMLNode(doc);
                else if (region is WeldBevelRegionFill) regionNode = ((WeldBevelRegionFill)region).BuildXMLNode(doc);
                else if (region is WeldBevelRegionKFill) regionNode = ((WeldBevelRegionKFill)region).BuildXMLNode(doc);
                else if (region is WeldBevelRegionOffsetFill) regionNode = ((WeldBevelRegionOffsetFill)region).BuildXMLNode(doc);
                else if (region is WeldBevelRegionHotPass) regionNode = ((WeldBevelRegionHotPass)region).BuildXMLNode(doc);
                else if (region is WeldBevelRegionRoot) regionNode = ((WeldBevelRegionRoot)region).BuildXMLNode(doc);
                else if (region is WeldBevelRegionRootFill) regionNode = ((WeldBevelRegionRootFill)region).BuildXMLNode(doc);
                if (regionNode != null)
                    Node.AppendChild(regionNode);
            }
            return Node;
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            PieceThickness = sytarexXML.GetAttributeDouble(Node, "Thickness", 18.0);
            _showZones = sytarexXML.GetAttributeBool(Node, "ShowZones", false);
            Regions.Clear();
            foreach (XmlNode child in Node.ChildNodes)
            {
                XmlElement regionNode = child as XmlElement;
                if (regionNode == null)
                    continue;
                switch (regionNode.Name)
                {
                    case "UpperFill":
                        WeldBevelRegionUpperFill upperFill = new WeldBevelRegionUpperFill();
                        upperFill.XMLNodeLoad(regionNode);
                        Regions.Add(upperFill);
                        break;
                    case "Fill":
                        WeldBevelRegionFill fill = new WeldBevelRegionFill();
                        fill.XMLNodeLoad(regionNode);
                        Regions.Add(fill);
                        break;
                    case "KFill":
                        WeldBevelRegionKFill kFill = new WeldBevelRegionKFill();
                        kFill.XMLNodeLoad(regionNode);
                        Regions.Add(kFill);
                        break;
                    case "OffsetFill":
                        WeldBevelRegionOffsetFill offsetFill = new WeldBevelRegionOffsetFill();
                        offsetFill.XMLNodeLoad(regionNode);
                        Regions.Add(offsetFill);
                        break;
                    case "HotPass":
                        WeldBevelRegionHotPass hotPass;
                        if (sytarexXML.GetAttribute(regionNode, "Type", "V") == "J")
                            hotPass = new WeldBevelRegionHotPassJType();
                        else
                            hotPass = new WeldBevelRegionHotPassVType();
                        hotPass.XMLNodeLoad(regionNode);
                        Regions.Add(hotPass);
                        break;
                    case "Root":
                        WeldBevelRegionRoot root = new WeldBevelRegionRoot();
                        root.XMLNodeLoad(regionNode);
                        Regions.Add(root);
                        break;
                    case "RootFill":
                        WeldBevelRegionRootFill rootFill = new WeldBevelRegionRootFill();
                        rootFill.XMLNodeLoad(regionNode);
                        Regions.Add(rootFill);
                        break;
                }
            }
            BuildGeometry();
        }

        #endregion
    }
}
