using System;
using System.Drawing;
using SYTAREX.Services;
using System.Xml;
using System.Drawing.Drawing2D;

namespace MiraRa
{
    /// <summary>
    /// Geometry object that represents a poly line that forms a closed shape.
    /// </summary>
    public class esgPolygon : esgPolyline, IGeometryFill
    {
        #region Constructors

        public esgPolygon() { }

        /// <summary>
        /// Creates a new esgPolygon
        /// </summary>
        /// <param name="StartPoint">esgPoint coordinate that is the start point.</param>
        public esgPolygon(esgPoint StartPoint)
            : base(StartPoint)
        {
        }

        /// <summary>
        /// Creates a new esgPolygon
        /// </summary>
        /// <param name="StartLine">esgLine that defines the first segment (the StartPoint and the end point NOT EndPoint).</param>
        public esgPolygon(esgLine StartLine)
            : base(StartLine)
        {
        }

        /// <summary>
        /// Creates a new esgPolygon.  Polygons are closed by default.
        /// </summary>
        /// <param name="ThePoints">A variant array of esgPoint objects.</param>
        public esgPolygon(params esgPoint[] ThePoints)
            : base(ThePoints)
        {
        }

        /// <summary>
        /// Creates a new esgPolygon.  Polygons are closed by default.  Because the optional 'closed' parameter on esgPolyline and esgArc are not in this routine, there is
        /// the opportunity for confusion when passing numeric values.  Please use explictly defined esgPoints if that is your intention.
        /// </summary>
        /// <param name="X">The x coordinate of the first esgPoint.</param>
        /// <param name="Y">The y coordinate of the first esgPoint.</param>
        public esgPolygon(double X, double Y) : base(X, Y) { }

        /// <summary>
        /// Creates a new esgPolygon.  Polygons are closed by default and are always filled.
        /// </summary>
        /// <param name="Color">Color to draw line segments.</param>
        /// <param name="Weight">Weight of line segments.</param>
        /// <param name="ThePoints">A variant array of esgPoint objects.</param>
        public esgPolygon(Color Color, float Weight, esgPoint[] ThePoints) : base(Color, Weight, ThePoints) { }

        /// <summary>
        /// Creates an esgPolygon from an esgPolyline.
        /// </summary>
        /// <param name="Polyline">esgPolyline to duplicate.</param>
        public esgPolygon(esgPolyline Polyline)
        {
            // Copies the source's points as they are. Nothing here adds a closing point, so the
            // closed-polygon rules below depend on the source already being closed.
            Copy(Polyline);
        }

        public esgPolygon(MaterialInfo Material)
        {
            base.MaterialName = Material.MaterialName;
            base.VelocityLong = Material.VelocityLong;
            base.VelocityShear = Material.VelocityShear;
        }

        #endregion

        #region esgGraphic Implementation

        public override esgGraphic Clone()
        {
            esgPolygon theNew = new esgPolygon();
            theNew.Copy(this);
            return theNew;
        }

        public override esgPolyline CloneGeometry()
        {
            // Keeps colour, weight, points, Reflective and Tag; other properties such as the fill
            // are not copied.
            esgPolygon theNew = new esgPolygon(base.Color, base.Weight, Points.ToArray());
            theNew.Reflective = Reflective;
            theNew.Tag = Tag;
            return theNew;
        }


        /// <summary>
        /// The Brush object to use when filling this object.
        /// </summary>
        public override System.Drawing.Brush FillStyle
        {
            get
            {
                return this._fillStyle;
            }
            set
            {
                _fillStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A text name of this type of geometry.
        /// </summary>
        public override string GeometryTypeName
        {
            get
            {
                return "Polygon";
            }
        }

        #endregion

        #region esgPolygon AREA_Specific Stuff

        /// <summary>
        /// Gets or sets the esgPoint value of the last point (EndPoint).
        /// </summary>
        public esgPoint EndPoint
        {
            // The polygon stores its first point again at the end to close it, so the user's last
            // vertex is at Count - 2. At least two points are needed.
            get
            {
                //the secondLast point is the same as the End.
                return Points[Points.Count - 2];
            }
            set
            {
                //the secondLast point is the same as the End.
                Points[Points.Count - 2] = value;
            }
        }

        public override esgPoint FirstPoint
        {
            get
            {
                return Points[0];
            }
            // The first and closing points must stay equal, so both are written together.
            set
            {
                Points[0] = value;
                Points[Points.Count - 1] = value;
            }
        }

        /// <summary>
        /// Returns a line segement of the last two points in the polygon.
        /// </summary>
        public esgLine SecondLastSegment
        {
            get
            {
                // For 2 or fewer segments this falls back to the first segment.
                if (NumSegments > 2)
                {
                    return Segment(NumSegments - 2);
                }
                else
                {
                    return FirstSegment();
                }
            }
        }

        /// <summary>
        /// Converts a Polygon object to an esgPolyline.
        /// </summary>

        public override esgPolyline Polyline()
        {
            // No conversion takes place; the same instance is returned, typed as its base class.
            return (esgPolyline)this;
        }

        /// <summary>
        /// Provides a text string to readout measurement information.
        /// </summary>
        /// <param name="Formatter">LENGTH UNITS formatter.</param>

        public override string Readout(IFormatReadout Formatter)
        {
            return "";
        }

        /// <summary>
        /// Draws the polygon.
        /// </summary>
        /// <param name="dc">GDI Graphics object to draw with.</param>
        public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
        {
            PointF[] thePoints = Surface.TransWorldToView(Points);
            if (thePoints.Length > 1)
            {
                if (FillStyle != null)
                {
                    dc.FillPolygon(FillStyle, thePoints);
                }
                // DrawLines on the stored points draws the outline closed only because the closing
                // point repeats the first.
                dc.DrawLines(LineStyle, thePoints);
            }
        }

       
        /// <summary>
        /// The number of handles that can be used to modify this object.
        /// </summary>
        public override int HandleCount
        {
            get
            {
                // The duplicated closing point gets no handle of its own. Handle n maps to
                // Points[n - 1].
                return Points.Count - 1;
            }
        }

        /// <summary>
        /// Moves the indicated handle to a new position.
        /// </summary>
        /// <param name="point">The new postion of the handle.</param>
        /// <param name="handleNumber">The handle number.</param>
        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            Points[handleNumber - 1] = point;
            if (handleNumber == 1)
            {
                // Moving handle 1 also moves the closing duplicate so the polygon stays closed.
                Points[Points.Count - 1] = point;
            }
            Invalidate();
        }

        /// <summary>
        /// Creates an interactive AreaPath and AreaRegion of this polygon.
        /// </summary>
        /// <param name="Surface">The RenderSurface that is connected to this polygon.</param>
        protected override void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = new GraphicsPath();
            AreaPath.StartFigure();

            // This stops at Count - 1 to add segments between stored points. The closing point
            // repeats the start, so CloseFigure adds no extra edge.
            for (int i = 0; i < Points.Count - 1; i++)
            {
                AreaPath.AddLine(Surface.TransWorldToView(Points[i]), Surface.TransWorldToView(Points[i + 1]));
            }

            AreaPath.CloseFigure();

            if (FillStyle == null)
            {
                try
                {
                    AreaPath.Widen(AreaPen);
                }
                catch
                {
                }
            }
            AreaRegion = new Region(AreaPath);
        }

        /// <summary>
        /// Adds a point to the end of this polygon.
        /// </summary>
        public override void AppendPoint()
        {
            // Inserts the midpoint of the last segment just before the closing point, keeping the
            // closing point last.
            Points.Insert(Points.Count - 1, LastSegment().Center);
        }

        /// <summary>
        /// Removes the last point from this poly AND CLOSES it automatically.
        /// </summary>
        public override void TruncatePoint()
        {
            // Keeps at least a start, one more vertex and the closing point. The removed point is
            // the last real vertex, so the closing point survives.
            if (Points.Count > 3)
            {
                Points.RemoveAt(Points.Count - 2); //remove the one in front of the last 
            }
        }

        /// <summary>
        /// Returns true if the passed object is the same type and contains the same geometry.
        /// </summary>
        /// <param name="Compare">An esgGraphic to compare for geometry.</param>
        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            if (!(Compare is esgPolygon))
            {
                return false;
            }
            esgPolygon theCompare = (esgPolygon)Compare;

            if (theCompare.Points.Count != Points.Count)
            {
                return false;
            }

            for (int i = 0; i < Points.Count; i++)
            {
                // Compares with !=, so the result depends on how esgPoint defines equality.
                if (Points[i] != theCompare.Points[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Even-odd ray casting: counts crossings of a ray going up in +Y from point. An odd count
        /// means inside. The stored closing point plus the explicit closing pair make a zero-length
        /// edge, which never counts because it cannot straddle point.X.
        /// </summary>
        public bool Contains(esgPoint point)
        {
            int cnt = 0;
            for (int i = 1; i < Points.Count; i++)
            {
                if (DoesIntersect(point, Points[i], Points[i - 1]))
                {
                    cnt++;
                }
            }
            if (DoesIntersect(point, Points[Points.Count - 1], Points[0]))
            {
                cnt++;
            }
            return !(cnt % 2 == 0 );
        }

        private bool DoesIntersect(esgPoint point, esgPoint point1, esgPoint point2)
        {
            double xi = point2.X;
            double yi = point2.Y;
            double xj = point1.X;
            double yj = point1.Y;
            // The half-open test (< on one side, >= on the other) counts a vertex exactly at
            // point.X only once. It also rules out vertical edges, so the division never sees xi
            // == xj.
            if (((xi < point.X) && (xj >= point.X)) || ((xi >= point.X) && (xj < point.X)))
            {
                double y = (yi - yj) / (xi - xj) * (point.X - xj) + yj;
                return y > point.Y;
            }
            return false;
        }

        
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
        }
        #endregion
    }
}
