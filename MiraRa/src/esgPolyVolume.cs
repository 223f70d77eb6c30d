/*
 * Shows a set of composite polygons as one filled shape. Each polygon builds its own path for the
 * current surface, and the paths are merged into one region filled with the fill brush. Draw only
 * fills and does not outline. Every constructor sets FitIgnore.
 */
using MiraRa.Geometry;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MiraRa
{
    public class esgPolyVolume : esgGraphic
    {
        /// <summary>
        /// The Polygons property returns this same list, so polygons added through either one are
        /// drawn.
        /// </summary>
        public List<esgCompositPolygon> _Polygons = new List<esgCompositPolygon>();

        public esgPolyVolume()
        {
            FitIgnore = true;
        }

        public esgPolyVolume(ref esgCompositPolygon[] Polygons)
        {
            FitIgnore = true;
            _Polygons.AddRange(Polygons);
        }

        public esgPolyVolume(params esgCompositPolygon[] Polygons)
        {
            FitIgnore = true;
            _Polygons.AddRange(Polygons);
        }

        public override Brush FillStyle
        {
            get { return _fillStyle; }
            set
            {
                // Changing the brush invalidates the graphic so the next draw uses the new brush.
                _fillStyle = value;
                Invalidate();
            }
        }

        public override string GeometryTypeName
        {
            get { return "esgPolyVolume"; }
        }

        public List<esgCompositPolygon> Polygons
        {
            get { return _Polygons; }
        }

        /// <summary>
        /// Draws nothing when there are no polygons. The first path seeds the region and the rest
        /// are unioned into it, so areas where polygons overlap are filled once.
        /// </summary>
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            Region r = null;
            foreach (esgCompositPolygon Item in _Polygons)
            {
                var gp = Item.ConstructPath(Surface);
                if (r == null)
                {
                    r = new Region(gp);
                }
                else
                {
                    r.Union(gp);
                }
            }
            if (r == null)
            {
                return;
            }
            dc.FillRegion(_fillStyle, r);
        }
    }
}
