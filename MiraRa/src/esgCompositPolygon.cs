namespace MiraRa
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The esgCompositPolygon .NET class defines a two-dimensional graphical polygon object that is composed of two or
    /// more esgLine or esgArc objects. This class parallels the interface of the esgPolygon class except that it allows
    /// two or more esgLine objects, esgArc objects, or a mix of both types of objects to define the polygon.
    /// </summary>
    public class esgCompositPolygon : esgCompositPolyline, IGeometryFill
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="esgCompositPolygon"/> class.
        /// </summary>
        public esgCompositPolygon()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="esgCompositPolygon"/> class. The esgCompositPolygon class
        /// composes its polygon from two or more esgLine or esgArc geometry objects.
        /// </summary>
        /// <param name="StartPoint"> This esgPoint object sets the starting point for the first line of the composite
        /// polygon.</param>
        public esgCompositPolygon(esgPoint StartPoint)
            : base(StartPoint)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="esgCompositPolygon"/> class. The esgCompositPolygon class
        /// composes its polygon from two or more esgLine or esgArc geometry objects.
        /// </summary>
        /// <param name="StartLine"> This esgLine object sets the starting line for the composite polygon. In effect, a
        /// copy of StartLine will be added to the composite polygon.</param>
        public esgCompositPolygon(esgLine StartLine)
            : base(StartLine)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="esgCompositPolygon"/> class. The esgCompositPolygon class
        /// composes its polygon from two or more esgLine or esgArc geometry objects.
        /// </summary>
        /// <param name="X"> This double value sets the starting X coordinate for the first line of the composite
        /// polygon.</param>
        /// <param name="Y"> This double value sets the starting Y coordinate for the first line of the composite
        /// polygon.</param>
        public esgCompositPolygon(double X, double Y)
            : base(X, Y)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="esgCompositPolygon"/> class.
        /// </summary>
        /// <param name="Polyline">   </param>
        public esgCompositPolygon(esgPolyline Polyline)
        {
            // Copy(esgCompositPolygon) cannot take an esgPolyline, so this call resolves to an
            // inherited Copy overload.
            Copy(Polyline);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="esgCompositPolygon"/> class.
        /// </summary>
        /// <param name="Material">   </param>
        public esgCompositPolygon(MaterialInfo Material)
        {
            // Only the material name and velocities are taken. The polygon has no points yet, and
            // a null Material throws here.
            MaterialName = Material.MaterialName;
            VelocityLong = Material.VelocityLong;
            VelocityShear = Material.VelocityShear;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="esgCompositPolygon"/> class.
        /// </summary>
        /// <param name="Color">      </param>
        /// <param name="Weight">     </param>
        /// <param name="ThePoints">  </param>
        public esgCompositPolygon(Color Color, float Weight, esgPoint[] ThePoints)
            : base(Color, Weight, ThePoints)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="esgCompositPolygon"/> class.
        /// </summary>
        /// <param name="ThePoints">  </param>
        public esgCompositPolygon(esgPoint[] ThePoints)
            : base(ThePoints)
        {
        }

        /// <summary>
        /// Get or set the interior fill style (default is None) Not supported for text and bitmaps A filled bitmap image
        /// is used to embellish the interior of the polygon. The FillStyle property can be inherited from the ParentNode
        /// associated with this object or assigned directly to the object.
        /// </summary>
        public override Brush FillStyle
        {
            get
            {
                return _fillStyle;
            }

            set
            {
                _fillStyle = value;
                // The fill decides whether the pick region is widened and whether Draw fills the
                // shape, so the object is invalidated whenever the fill changes.
                Invalidate();
            }
        }

        /// <summary>
        /// Defines a geometry type name for discrimination from other geometry types. For example, esgLine class returns
        /// "Line" and the esgPolygon class returns "Polygon". Like the esgObject, esgColorUtilites and other metadata
        /// classes, all fundamental esgGraphic classes have corresponding reader and writer classes that export
        /// properties in XML format.
        /// </summary>
        public override string GeometryTypeName
        {
            get
            {
                return "CompositPolygon";
            }
        }

        /// <summary>
        /// Creates a clone of this instance and returns the clone as an esgCompositPolygon object.
        /// </summary>
        /// <returns> As a new copy of esgCompositPolygon.</returns>
        public virtual esgCompositPolygon CloneGeometry()
        {
            // Only color, weight, points and Reflective reach the clone. Material name, velocities
            // and fill are not set here, unlike Clone, which goes through Copy.
            esgCompositPolygon clone =
                new esgCompositPolygon(Color, Weight, Points.ToArray());
            clone.Reflective = Reflective;
            return clone;
        }

        /// <summary>
        /// Creates a clone of this esgCompositPolygon object, initializes its properties in typical object cloning
        /// fashion, and returns the clone as a generic esgGraphic object. That is, this esgGraphic object is a replica
        /// of the current esgCompositPolygon object.
        /// </summary>
        /// <returns> As a new copy of esgCompositPolygon.</returns>
        public override esgGraphic Clone()
        {
            // The clone starts empty and receives every property through Copy, so properties added
            // to Copy reach clones automatically.
            esgCompositPolygon clone = new esgCompositPolygon();
            clone.Copy(this);
            return clone;
        }

        /// <summary>
        /// Copies the polygon properties and associated data of the Source polygon to the current instance
        /// (esgCompositPolygon object).
        /// </summary>
        /// <param name="Source"> This esgCompositPolygon object references the source polygon to be copied to the
        /// current instance.</param>
        public void Copy(esgCompositPolygon Source)
        {
            base.Copy(Source);
        }

        /// <summary>
        /// Called internally by the esgScene class during a mouse hittest or pick detection, this method constructs a
        /// GDI+ System.Drawing.Region object that represents the area covered by this esgCompositPolygon.
        /// </summary>
        /// <param name="Surface"> This RenderSurface object references the current rendering surface, which contains
        /// world-to-page transformation information.</param>
        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // The hit area is rebuilt from the current geometry on every call, so it follows edits
            // and fill changes.
            AreaPath = ConstructPath(Surface);
            // Closing the figure adds the edge from the last point back to the first, so that edge
            // counts toward picking too.
            AreaPath.CloseFigure();
            // An unfilled polygon is picked only near its outline. Widening by AreaPen turns the
            // path into a band as wide as the pen, so clicks inside an empty shape miss it.
            if (FillStyle == null)
            {
                try
                {
                    // If widening throws, the closed, unwidened path is kept, and the whole
                    // interior is still hittable.
                    AreaPath.Widen(AreaPen);
                }
                catch { }
            }

            AreaRegion = new Region(AreaPath);
        }

        /// <summary>
        /// Given a Surface that references the current RenderSurface schema and a dc that references the graphics
        /// methods for the appropriate device context, draw this esgCompositPolygon object based on current property
        /// settings assigned to the Geometry and any styling information assigned to the different properties.
        /// </summary>
        /// <param name="Surface"> This RenderSurface object references the current rendering surface, which contains
        /// world-to-page transformation information.</param>
        /// <param name="dc">      This Graphics object references the graphics services of the device context.</param>
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            GraphicsPath gp = ConstructPath(Surface);
            gp.CloseFigure();

            // The fill is painted before the outline so that the fill never covers the line.
            if (FillStyle != null)
            {
                dc.FillPath(FillStyle, gp);
            }
            dc.DrawPath(LineStyle, gp);
        }
    }
}
