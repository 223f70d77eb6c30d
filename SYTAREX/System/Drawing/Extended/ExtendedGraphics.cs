/*
 * Wraps a Graphics to fill rounded rectangles by building a closed path of four corner arcs.
 */
using System.Drawing.Drawing2D;

namespace System.Drawing.Extended
{
    /// <summary>Drawing that Graphics lacks, done on a Graphics.</summary>
    public class ExtendedGraphics
    {
        private Graphics _graphics;

        public ExtendedGraphics(Graphics Graphics)
        {
            _graphics = Graphics;
        }

        /// <summary>Fills a rectangle whose corners are rounded with the radius.</summary>
        public void FillRoundRectangle(Brush Brush, float X, float Y, float Width, float Height, float Radius)
        {
            // The corner diameter is capped by the shorter side so that opposite arcs never
            // overlap. For example, a 40 by 20 rectangle with radius 15 gets d = 20, so its ends
            // become semicircles.
            float d = Math.Min(2 * Radius, Math.Min(Width, Height));
            using (GraphicsPath path = new GraphicsPath())
            {
                // Arcs run clockwise from the top-left. The path joins each arc to the one before
                // it with a straight line, and these lines form the edges.
                path.AddArc(X, Y, d, d, 180, 90);
                path.AddArc(X + Width - d, Y, d, d, 270, 90);
                path.AddArc(X + Width - d, Y + Height - d, d, d, 0, 90);
                path.AddArc(X, Y + Height - d, d, d, 90, 90);
                path.CloseFigure();
                _graphics.FillPath(Brush, path);
            }
        }
    }
}
