/*
 * Base class for drawable geometry objects, holding pen and brush styling, material and velocity
 * values, and edit state such as Selected and Locked. Most virtual members return neutral defaults
 * (null, empty, false, no handles), which subclasses override with real geometry. Hit testing runs
 * through CreateInteractiveRegion, which fills the cached AreaPath and AreaRegion that Invalidate
 * later disposes; handles are numbered from 1 to HandleCount and tested as 6x6 boxes in view
 * coordinates. Copy and the XML save and load methods carry the shared styling and material
 * properties between objects or to and from XML.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    public class esgGraphic
    {
        //Constants
        protected const double SNAP_BUFFER = 2.0;
        protected const double SNAP_TOLERANCE = 35.0;

        //Graphics Properties
        protected Brush _fillStyle;
        /// <summary>
        /// Created lazily by the LineStyle getter or the Color setter, so it can be null until one
        /// of them runs; several methods below read it directly after first going through
        /// LineStyle.
        /// </summary>
        protected Pen _Pen;
        protected internal bool _Reflective = false;
        protected internal bool _Refractive = false;

        public string _Name = "";
        public string Tag = "";
        public string MaterialName = "";
        public string UUID = "";
        public bool AbsorbRay = false;
        public bool CanRayTrace = false;
        public bool FitIgnore = false;
        public bool InEdit = false;
        public bool Locked = false;
        public bool LockAspectRatio = true;
        public bool Selected = false;
        public float VelocityLong = 0;
        public float VelocityShear = 0;

        //Rendering Properties
        internal System.Drawing.Drawing2D.GraphicsPath AreaPath;
        /// <summary>
        /// Cached hit-test shapes for the current surface. CreateInteractiveRegion sets them, and
        /// Invalidate disposes and clears them.
        /// </summary>
        internal Region AreaRegion;
        /// <summary>
        /// Shared by all instances as a 7-unit-wide pen, so a click near a path's outline counts as
        /// a hit even outside the filled region.
        /// </summary>
        internal static Pen AreaPen = new Pen(Color.Black, 7);

        //Constructors

        public esgGraphic()
        {
            ;
        }

        //Destructors

        public virtual void Dispose()
        {
            ;
        }

        //Properties

        [Browsable(false)]
        public Color Color
        {
            // Reading Color goes through LineStyle, so it creates a black pen if none exists yet.
            get { return LineStyle.Color; }
            set
            {
                // A pen created here uses the default Pen width of 1.
                if (_Pen == null)
                    _Pen = new Pen(value);
                else
                    _Pen.Color = value;
            }
        }
        public virtual string GeometryTypeName { get { return "Geometry"; } }
        public virtual Brush FillStyle
        {
            get { return _fillStyle; }
            set { _fillStyle = value; }
        }
        [Browsable(false)]
        public virtual Pen LineStyle
        {
            get
            {
                if (_Pen == null) _Pen = new Pen(Color.Black);
                return _Pen;
            }
            set { _Pen = value; }
        }
        public virtual bool Reflective
        {
            get { return _Reflective; }
            set { _Reflective = value; }
        }
        public virtual bool Refractive
        {
            get { return _Refractive; }
            set { _Refractive = value; }
        }

        #region Public Methods

        public virtual bool IsValid()
        {
            return true;
        }

        public virtual void Draw(RenderSurface Surface, Graphics dc)
        {
            return;
        }

        /// <summary>
        /// Handles are 1-based. With the base HandleCount of 0 the loop never runs, so the result
        /// is false.
        /// </summary>
        public bool HandleInRectangle(RectangleF rect)
        {
            for (int Cntr = 1; Cntr <= HandleCount; Cntr++)
            {
                if (rect.Contains((PointF)GetHandle(Cntr)))
                    return true;
            }
            return false;
        }

        #endregion

        #region esgCommon Interface

        public virtual esgPoint[] BoundingPoints()
        {
            return null;
        }
        public virtual esgGraphic Clone()
        {
            return null;
        }
        /// <summary>
        /// Pen and brush are cloned rather than shared, so disposing or restyling the copy leaves
        /// the source alone. Fields not assigned here, such as UUID, MaterialName and InEdit, keep
        /// the target's own values.
        /// </summary>
        protected internal void Copy(esgGraphic Source)
        {
            Color = Source.Color;
            _Name = Source._Name;
            Tag = Source.Tag;
            Selected = Source.Selected;
            Reflective = Source.Reflective;
            Refractive = Source.Refractive;
            VelocityLong = Source.VelocityLong;
            VelocityShear = Source.VelocityShear;
            Locked = Source.Locked;
            FitIgnore = Source.FitIgnore;
            AbsorbRay = Source.AbsorbRay;

            if (Source.LineStyle != null)
                LineStyle = (Pen)Source.LineStyle.Clone();
            if (Source.FillStyle != null)
                FillStyle = (Brush)Source.FillStyle.Clone();
        }
        public virtual esgPolyline Polyline()
        {
            return null;
        }
        public virtual esgLine[] Lines()
        {
            return null;
        }
        public virtual string Readout(IFormatReadout Formatter)
        {
            return "";
        }

        public virtual esgPoint[] SnapPoints() { return null; }

        /// <summary>
        /// Example with Tolerance 10: minDist starts at 20, and points at distances 15 and then 8
        /// make PointSnap the 15 point and then the 8 point. The method returns true because 8 &lt;
        /// 10. With only the 15 point, PointSnap is still set but the result is false, so callers
        /// must check the return value and not PointSnap.
        /// </summary>
        public virtual bool SnapPoint(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            //Default is to snap to points
            PointSnap = esgPoint.EmptyPoint;
            esgPoint[] Points = SnapPoints();
            // With no snap points, PointSnap stays EmptyPoint and the result is false.
            if (Points == null) return false;
            double Dist;
            double minDist = Tolerance * SNAP_BUFFER;
            if (Points != null)
            {
                foreach (esgPoint pt in Points)
                {
                    Dist = PointRef.Distance(pt);
                    if (Dist < minDist)
                    {
                        PointSnap = pt;
                        minDist = Dist;
                    }
                }
            }
            return (minDist < Tolerance);
        }
        /// <summary>
        /// Built from BoundingPoints, so a subclass gets an MBR by overriding that method alone.
        /// </summary>
        public virtual esgRegion MBR() { return new esgRegion(BoundingPoints()); }

        public virtual void FlipH(esgPoint Center) { return; }
        public virtual void FlipV(esgPoint Center) { return; }
        public virtual esgPoint OrthoRefPoint(int Handle) { return esgPoint.EmptyPoint; }

        public virtual int HandleCount { get { return 0; } }
        public virtual esgPoint GetHandle(int handleNumber)
        {
            // The single-argument form always asks for scale 1.
            return GetHandle(handleNumber, 1);
        }

        public virtual esgPoint GetHandle(int handleNumber, double Scale)
        {
            return new esgPoint(0, 0, PointTypes.Vertex);
        }
        public virtual Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.Default;
        }

        /// <summary>
        /// Runs before every hit test and is given the surface, so an override can rebuild the
        /// region for the current view transform. The base version leaves both fields null, which
        /// makes hit tests fail.
        /// </summary>
        protected virtual void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = null;
            AreaRegion = null;
        }
        /// <summary>
        /// PointView is in view coordinates. Any exception from the region or path test is caught
        /// and reported as a miss.
        /// </summary>
        public virtual bool PointInInteractiveRegion(esgPoint PointView, RenderSurface Surface)
        {
            CreateInteractiveRegion(Surface);
            if (AreaRegion == null) return false;
            try
            {
                // Mono's GraphicsPath.Widen leaves the path as it is, so the outline is also
                // tested against the pen.
                return AreaRegion.IsVisible((Point)PointView) || (AreaPath != null && AreaPath.IsOutlineVisible((Point)PointView, AreaPen));
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the first handle number whose 6x6 view box, centred on the handle, contains the
        /// point, or -1. Example: a handle at view (100,50) gives the box X 97..103 and Y 47..53.
        /// RectangleF.Contains excludes the right and bottom edges, so (102,52) hits and (103,50)
        /// misses.
        /// </summary>
        internal int PointOnHandle(esgPoint PointWorld, RenderSurface Surface)
        {
            RectangleF r = new RectangleF(0, 0, 6, 6);
            esgPoint p;
            esgPoint PointView = (esgPoint)Surface.TransWorldToView(PointWorld);

            for (int Cntr = 1; Cntr <= HandleCount; Cntr++)
            {
                p = (esgPoint)Surface.TransWorldToView(GetHandle(Cntr));
                r.X = (float)p.X - 3f;
                r.Y = (float)p.Y - 3f;

                if (r.Contains((PointF)PointView))
                    return Cntr;
            }

            return -1;
        }
        /// <summary>
        /// Same box test as above, but for one given handle number only.
        /// </summary>
        internal bool PointOnHandle(int PointNum, esgPoint PointWorld, RenderSurface Surface)
        {
            RectangleF r = new RectangleF(0, 0, 6, 6);
            esgPoint p;
            esgPoint PointView = (esgPoint)Surface.TransWorldToView(PointWorld);

            p = (esgPoint)Surface.TransWorldToView(GetHandle(PointNum));
            r.X = (float)p.X - 3f;
            r.Y = (float)p.Y - 3f;

            if (r.Contains((PointF)PointView))
                return true;

            return false;
        }
        /// <summary>
        /// The rectangle is converted to view coordinates before testing. Region.IsVisible is true
        /// when any part of it overlaps the region, so the rectangle does not need to contain the
        /// whole shape.
        /// </summary>
        internal virtual bool IntersectsWith(RectangleF rectangle, RenderSurface Surface)
        {
            esgRectangle myR = new esgRectangle(rectangle);
            CreateInteractiveRegion(Surface);
            if (AreaRegion == null) return false;
            return AreaRegion.IsVisible(myR.ViewRectangle(Surface));
        }
        public virtual void Move(double deltaX, double deltaY)
        {
            ;
        }
        public virtual void Scale(esgPoint RefPoint, double ScaleX, double ScaleY) { return; }
        /// <summary>
        /// Uniform scaling passes the same factor for X and Y to the virtual overload.
        /// </summary>
        public void Scale(esgPoint RefPoint, double Scale) { this.Scale(RefPoint, Scale, Scale); }
        public virtual void MoveHandleTo(esgPoint point, int handleNumber) { return; }
        public virtual void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction) { return; }

        /// <summary>
        /// Releases the GDI objects behind the cached hit-test shapes and nulls them. Hit tests
        /// then miss until CreateInteractiveRegion assigns them again.
        /// </summary>
        protected internal void Invalidate()
        {
            if (AreaPath != null)
            {
                AreaPath.Dispose();
                AreaPath = null;
            }

            if (AreaRegion != null)
            {
                AreaRegion.Dispose();
                AreaRegion = null;
            }
        }
    
        public virtual void XMLNodeSave(XmlElement Node)
        {
            Node.InnerText = " ";
            sytarexXML.AddAttribute(Node, "PenColor", LineStyle.Color);
            // _Pen is non-null here because the LineStyle read on the line above creates it when
            // missing. Dash style and caps are stored as ints and cast back to their enums in
            // XMLNodeLoad.
            sytarexXML.AddAttribute(Node, "PenWidth", _Pen.Width);
            sytarexXML.AddAttribute(Node, "PenDashStyle", (int)_Pen.DashStyle);
            sytarexXML.AddAttribute(Node, "PenStartCap", (int)_Pen.StartCap);
            sytarexXML.AddAttribute(Node, "PenEndCap", (int)_Pen.EndCap);

            sytarexXML.AddAttribute(Node, "Reflective", Reflective);
            sytarexXML.AddAttribute(Node, "Refractive", Refractive);
            sytarexXML.AddAttribute(Node, "VelocityLong", VelocityLong);
            sytarexXML.AddAttribute(Node, "VelocityShear", VelocityShear);
            sytarexXML.AddAttribute(Node, "MaterialName", MaterialName);
            sytarexXML.AddAttribute(Node, "Tag", Tag);

            // Only the brush color is written, and XMLNodeLoad rebuilds it as a SolidBrush.
            if (this._fillStyle != null)
                sytarexXML.AddAttribute(Node, "FillColor", (this.FillStyle as SolidBrush).Color);
        }
        public virtual void XMLNodeLoad(XmlElement Node)
        {
            FitIgnore = false;
            // Going through LineStyle first makes sure _Pen exists before the following lines
            // write to it directly.
            LineStyle.Color = sytarexXML.GetAttributeColor(Node, "PenColor");
            _Pen.Width = sytarexXML.GetAttributeFloat(Node, "PenWidth");
            _Pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)sytarexXML.GetAttributeInt(Node, "PenDashStyle");
            _Pen.StartCap = (System.Drawing.Drawing2D.LineCap)sytarexXML.GetAttributeInt(Node, "PenStartCap");
            _Pen.EndCap = (System.Drawing.Drawing2D.LineCap)sytarexXML.GetAttributeInt(Node, "PenEndCap");

            Reflective = sytarexXML.GetAttributeBool(Node, "Reflective");
            // When an attribute is missing, these calls fall back to Refractive false,
            // VelocityLong 5.89, VelocityShear 3.24, MaterialName "Steel" and an empty Tag.
            Refractive = sytarexXML.GetAttributeBool(Node, "Refractive", false);
            VelocityLong = sytarexXML.GetAttributeFloat(Node, "VelocityLong",5.89f);
            VelocityShear = sytarexXML.GetAttributeFloat(Node, "VelocityShear", 3.24f);
            MaterialName = sytarexXML.GetAttribute(Node, "MaterialName", "Steel");
            Tag = sytarexXML.GetAttribute(Node, "Tag", "");

            // Without a FillColor attribute the existing FillStyle is kept, not cleared.
            if (Node.HasAttribute("FillColor")) FillStyle = new SolidBrush(sytarexXML.GetAttributeColor(Node, "FillColor"));
        }
        public virtual string SVG(XmlDocument doc = null, RenderSurface Surface = null)
        {
            return "";
        }
        internal void SGVStyle(XmlElement svgNode)
        {
            string myStyle = "";
            // Example: a pen color of (255,0,0) and width 2 give
            // "stroke:rgb(255,0,0);stroke-width:2". The values come from the LineColor and
            // LineWidth properties, so overrides of those are honoured.
            myStyle = string.Format("stroke:rgb({0},{1},{2});stroke-width:{3}", LineColor.R, LineColor.G, LineColor.B, LineWidth);
            svgNode.SetAttribute("style", myStyle);
        }
        #endregion
    

    #region Custom Methods

        /// <summary>
        /// The base getter returns EmptyPoint and the setter discards the value.
        /// </summary>
        public virtual esgPoint Center { get { return esgPoint.EmptyPoint; } set { return;} }
        /// <summary>
        /// Velocity is another name for VelocityLong; VelocityShear has no such alias.
        /// </summary>
        public float Velocity { get { return VelocityLong; } set { VelocityLong = value; } }
        /// <summary>
        /// These accessors all go through LineStyle, so reading or setting any of them creates the
        /// black default pen if needed.
        /// </summary>
        public virtual Color LineColor { get { return LineStyle.Color; } set{LineStyle.Color=value;} }
        public virtual float LineWidth { get { return LineStyle.Width; } set { LineStyle.Width = value; } }
        public virtual System.Drawing.Drawing2D.DashStyle LineDashStyle { get { return LineStyle.DashStyle; } set{LineStyle.DashStyle=value;} }
        public virtual System.Drawing.Drawing2D.LineCap LineStartCap { get { return LineStyle.StartCap; } set{LineStyle.StartCap=value;} }
        public virtual System.Drawing.Drawing2D.LineCap LineEndCap { get { return LineStyle.EndCap; } set { LineStyle.EndCap = value; } }
    
        /// <summary>
        /// The base class never reports a duplicate; only overrides compare geometry.
        /// </summary>
        public virtual bool IsGeometryDuplicate(esgGraphic Compare)
        {
            return false;
        }

    #endregion

 
  }
}
