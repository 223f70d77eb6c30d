/*
 * Draws a point marker at Center, built from circle, filled dot and cross parts chosen by the
 * Style flags. When Scaled is set, the parts are sized from Radius through the render surface's
 * world-to-view transform; otherwise they use fixed pixel sizes. Clone goes through Copy to carry
 * every marker field. XML save and load persist the same four fields, with Style written as an
 * integer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
   /// <summary>
    /// esgMarker
    /// </summary>
    class esgMarker : esgGraphic
    {
        public esgPoint Center;
        /// <summary>
        /// This default of 2 applies only through the parameterless constructor; the other
        /// constructors default Radius to 1.
        /// </summary>
        public float Radius = 2;
        public bool Scaled;
		/// <summary>
		/// Used as bit flags: Draw tests each part separately with a bitwise AND, so one Style
		/// value can enable several parts.
		/// </summary>
		public MarkerDrawStyles Style = MarkerDrawStyles.Target;

        public esgMarker()
        {
            // Every constructor sets CanRayTrace to false.
            CanRayTrace = false;
        }

        public esgMarker(esgPoint Center, float Radius = 1, bool Scaled = false)
        {
            CanRayTrace = false;
            this.Center = Center;
            this.Radius = Radius;
            this.Scaled = Scaled;
        }

        
        /// <summary>
        /// Constructor with mandatory parameters
        /// </summary>
        /// <param name="Color">Drawing line color</param>
        /// <param name="Weight">Line weight</param>
        /// <param name="Scaled">Marker is scaled with map if true. Default is false</param>
        public esgMarker(Color Color, esgPoint Center, float Radius = 1, float Weight = 1, bool Scaled = false)
        {
            CanRayTrace = false;
            this.Center = Center;
            this.Radius = Radius;
            this.Scaled = Scaled;
            _Pen = new Pen(Color, Weight);
        }


        /// <summary>
        /// IClone implementation. Make a copy of itself
        /// </summary>
        /// <returns>A clone instance if esgMarker</returns>
        public virtual esgMarker CloneGeometry()
        {
            // Only Center and Radius are passed on, so the new marker keeps the default Scaled
            // value (false) and the default Style (Target).
            esgMarker newMarker = new esgMarker(Center, Radius);
            return(newMarker);
        }
        
        /// <summary>
        /// IClone implementation. Make a copy of itself
        /// </summary>
        /// <returns>A clone instance if esgMarker</returns>
        public override esgGraphic Clone()
        {
            esgMarker newMarker = new esgMarker();
            newMarker.Copy(this);
            return (newMarker);
        }


        public void Copy(esgMarker Source)
        {
            Center = Source.Center;
            Radius = Source.Radius;
            Scaled = Source.Scaled;
            Style = Source.Style;
            // The marker's own fields are copied first, then the base class copies its shared
            // state.
            base.Copy(Source);
        }

        public override string GeometryTypeName
        {
            get
            {
                return "Marker";
            }
        }

		/// <summary>
		/// World Y grows upward here, so the top edge is Center.Y + Radius; ViewRectangle maps this
		/// corner into view coordinates.
		/// </summary>
		public esgPoint TopLeft { get { return new esgPoint(Center.X - Radius, Center.Y + Radius, PointTypes.Vertex); } }

       
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
			if (Scaled)
			{
				Rectangle rect = ViewRectangle(Surface);

				if ((Style & MarkerDrawStyles.Circle) == MarkerDrawStyles.Circle)
				{
					dc.DrawEllipse(LineStyle, rect);
				}
                
				if ((Style & MarkerDrawStyles.Center) == MarkerDrawStyles.Center)
				{
					// The dot is shrunk by 2 pixels on each side so that it sits inside the circle
					// outline. For example, a 20x20 rectangle becomes 16x16, offset by 2.
					if (rect.Width > 8)
					{
						rect.Inflate(-2, -2);
					}
					else if (rect.Width > 8)
					{
						rect.Inflate(-1, -1);
					}
					dc.FillEllipse(new System.Drawing.SolidBrush(Color), rect);
				}
                

				PointF pointC = Surface.TransWorldToView(Center);
				// Each cross arm extends Scale * Radius pixels from the center. For example, a
				// TransformScale of 1.5 and a Radius of 2 give arms of 6 pixels.
				double Scale = Surface.TransformScale * 2;

				if ((Style & MarkerDrawStyles.Cross) == MarkerDrawStyles.Cross)
				{
					dc.DrawLine(LineStyle, (float)pointC.X, (float)(pointC.Y - Scale * Radius), (float)pointC.X, (float)(pointC.Y + Scale * Radius));
					dc.DrawLine(LineStyle, (float)(pointC.X - Scale * Radius), (float)pointC.Y, (float)(pointC.X + Scale * Radius), (float)pointC.Y);
				}
			}
			else
			{
				// In unscaled mode, Radius is ignored: the circle is 8 pixels across, the dot is 4
				// pixels across, and each cross arm is 8 pixels long.
				PointF pointC = Surface.TransWorldToView(Center);
				if ((Style & MarkerDrawStyles.Circle) == MarkerDrawStyles.Circle)
				{
					dc.DrawEllipse(LineStyle, pointC.X - 4, pointC.Y - 4, 8, 8);
				}

                if ((Style & MarkerDrawStyles.Center) == MarkerDrawStyles.Center)
                {
                    dc.FillEllipse(new System.Drawing.SolidBrush(Color), pointC.X - 2, pointC.Y - 2, 4, 4);
                }
                
				if ((Style & MarkerDrawStyles.Cross) == MarkerDrawStyles.Cross)
				{
					dc.DrawLine(LineStyle, pointC.X, pointC.Y - 8, pointC.X, pointC.Y + 8);
					dc.DrawLine(LineStyle, pointC.X - 8, pointC.Y, pointC.X + 8, pointC.Y);
				}
			}
        }

        /// <summary>
        /// Convert a esgMarker to rectangular bounding box
        /// </summary>
        /// <returns>A Rectinagle bounding box</returns>
        protected Rectangle ViewRectangle(RenderSurface Surface)
        {
            PointF PointLT = Surface.TransWorldToView(TopLeft);
            // The diameter is converted to a view length, and both it and the corner are truncated
            // to whole pixels.
            float fTemp = Surface.TransWorldToView(Radius * 2);
            return (new Rectangle((int)PointLT.X, (int)PointLT.Y, (int)fTemp, (int)fTemp));
        }
        
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);

            sytarexXML.AddAttribute(Node, "Center", Center.XMLString);
            sytarexXML.AddAttribute(Node, "Radius", Radius);
            sytarexXML.AddAttribute(Node, "Scaled", Scaled);
			sytarexXML.AddAttribute(Node, "Style", (int)Style);
        }

		public override void XMLNodeLoad(XmlElement Node)
        {
            // A black pen is set before the base load, which may replace it.
            LineStyle = new Pen(Color.Black);
            base.XMLNodeLoad(Node);
            Center.XMLString = sytarexXML.GetAttribute(Node, "Center");
            Radius = sytarexXML.GetAttributeFloat(Node, "Radius", 0f);
            Scaled = sytarexXML.GetAttributeBool(Node, "Scaled");
			// Style is read through the float getter, defaulting to 5 when the attribute is
			// absent, then cast to int and to the enum.
			Style = (MarkerDrawStyles)(int)sytarexXML.GetAttributeFloat(Node, "Style", 5f);
        }
    }
}
