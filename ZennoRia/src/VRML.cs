/*
 * Builds VRML text fragments as strings: materials from System.Drawing colours, and extrusions and
 * line sets from esgPolyline data. ExtrudeLayer walks a layer and, for each polyline, emits an
 * IndexedLineSet when it has no fill style, or otherwise an Extrusion whose opacity comes from the
 * fill brush's alpha. Other graphic types are skipped. Colours are scaled from 0–255 to 0–1, and
 * 2D points X,Y become X 0 Y, so shapes lie in the XZ plane and extrusions run along Y.
 */
using System.Drawing;
using System.Text;
using MiraRa;

namespace ZennoRia
{
    /// <summary>
    /// Classes and tools to make VRML objects
    /// </summary>
    public static class VRML
    {

        public static string VRMLColor(Color theColor)
        {
            // Scales each 0–255 channel to 0–1; e.g. R 255, G 128, B 0 gives 1, about 0.502 and 0.
            float dRed = (1.0f / 255.0f) * theColor.R;
            float dGreen = (1.0f / 255.0f) * theColor.G;
            float dBlue = (1.0f / 255.0f) * theColor.B;

            return dRed + " " + dGreen + " " + dBlue;
        }
        public static float Factor(float Max, float Value)
        {
            // Returns Value as a fraction of Max; under float rules a Max of zero gives infinity
            // or NaN.
            return (1.0f / Max) * Value;
        }

        public static string Appearance(float Transparancy, Color diffuseColor)
        {
            return Appearance(Transparancy, diffuseColor, 0.5f);
        }
        public static string Appearance(float Transparancy, Color diffuseColor, float ambientIntensity)
        {
            StringBuilder f = new StringBuilder();

            // Writes 1 minus the argument as VRML transparency, so the argument acts as opacity:
            // ExtrudeLayer passes alpha/255, so alpha 255 gives transparency 0 and alpha 64 gives
            // about 0.75.
            f.Append("      material Material {transparency " + ((float)(1.0f - Transparancy)));
            f.Append(" diffuseColor " + VRMLColor(diffuseColor));
            f.AppendLine(" ambientIntensity " + ambientIntensity + "}");

            return f.ToString();
        }
        public static string ExtrudeGeometry(float Transparancy, Color diffuseColor, float Thickness, string VRMLPoints, bool CounterClockWise)
        {
            // Uses the default ambient intensity of 0.5.
            return ExtrudeGeometry(Appearance(Transparancy, diffuseColor), Thickness, VRMLPoints, CounterClockWise);
        }
        public static string ExtrudeGeometry(string Appearance, float Thickness, string VRMLPoints, bool CounterClockWise)
        {

            // Halving makes the spine run from -Thickness/2 to +Thickness/2 along Y, centring the
            // extrusion; e.g. Thickness 10 gives spine [0 -5 0 , 0 5 0 ].
            Thickness /= 2;

            StringBuilder f = new StringBuilder();

            f.AppendLine("Transform");
            f.AppendLine("  {");
            f.AppendLine("  children Shape");
            f.AppendLine("    { ");
            f.AppendLine("    appearance Appearance");
            f.AppendLine("      { ");
            f.AppendLine("      " + Appearance);
            f.AppendLine("      }");
            f.AppendLine("    geometry Extrusion");
            // ccw is written as the negation of CounterClockWise, so passing true produces ccw
            // FALSE.
            f.AppendLine("      { ccw " + VRMLBool(!CounterClockWise));
            f.AppendLine("      solid TRUE ");
            // VRMLPoints is inserted verbatim, so it must already be a bracketed 2D point list.
            f.AppendLine("      crossSection " + VRMLPoints);
            f.AppendLine("      spine [0 " + (-Thickness) + " 0 , 0 " + (Thickness) + " 0 ]");
            f.AppendLine("      }");
            f.AppendLine("    }");
            f.AppendLine("  }");

            return f.ToString();
        }
        public static string IndexedLineSet(esgPolyline Polyline, Color LineColor)
        {
            StringBuilder f = new StringBuilder();
            int i;
            f.AppendLine("Transform");
            f.AppendLine("  {");
            f.AppendLine("  children Shape");
            f.AppendLine("    { ");

            f.AppendLine("    geometry IndexedLineSet");
            f.AppendLine("      {");
            // The points come from VRMLPolyline, so the indices below follow its point order.
            f.AppendLine("      coord Coordinate {point " + VRMLPolyline(Polyline) + "}");
            f.Append("      coordIndex [");
            // The indices 0 to Count-1 join consecutive points into one line; e.g. three points
            // give [0, 1, 2].
            for (i = 0; i < Polyline.Points.Count; i++)
            {
                if (i > 0) f.Append(", ");
                f.Append(i.ToString());
            }
            f.AppendLine("]");
            // With colorPerVertex FALSE, each polyline takes one colour, and colorIndex [ 0 ]
            // selects the single colour entry.
            f.AppendLine("      colorPerVertex FALSE ");
            f.AppendLine("      color Color");
            f.AppendLine("        {");
            f.AppendLine("        color [ " + VRMLColor(LineColor) + "]");
            f.AppendLine("        }");
            f.AppendLine("      colorIndex [ 0 ]");
            f.AppendLine("      }");
            f.AppendLine("    }");
            f.AppendLine("  }");

            return f.ToString();
        }
        public static string VRMLPolyline(esgPolyline Polyline)
        {
            StringBuilder f = new StringBuilder();
            int i;
            for (i = 0; i < Polyline.Points.Count; i++)
            {
                if (f.Length > 0) f.Append(", ");
                // Each 2D point becomes X 0 Y; e.g. (3, 4) gives "3 0 4".
                f.Append(Polyline.Points[i].X + " 0 " + Polyline.Points[i].Y);
            }
            // An empty polyline still yields brackets with nothing between them.
            return " [ " + f + " ] ";
        }
        public static string ExtrudeLayer(esgLayer Layer, float Thickness, bool CounterClockWise = false)
        {
            StringBuilder g = new StringBuilder();
            foreach (esgGraphic e in Layer)
            {
                if (e is esgPolyline)
                {
                    // A VRML comment line naming the graphic comes before its node.
                    g.AppendLine("#esgPolyline " + e._Name);
                    esgPolyline ePoly = (esgPolyline)e;
                    if (e.FillStyle == null)
                    {
                        g.Append(IndexedLineSet(ePoly, e.Color));
                    }
                    else
                    {
                        // FillStyle is cast to SolidBrush; the brush's alpha, scaled by Factor,
                        // sets the opacity, and its RGB sets the diffuse colour.
                        System.Drawing.SolidBrush sb = (System.Drawing.SolidBrush)(e.FillStyle);
                        g.Append(ExtrudeGeometry(Appearance(Factor(255, sb.Color.A), sb.Color, 0.5f), Thickness, ePoly.VRML(), CounterClockWise));
                    }
                }
            }
            return g.ToString();
        }

        /// <summary>
        /// VRML boolean literals are upper case, unlike bool.ToString().
        /// </summary>
        private static string VRMLBool(bool Value)
        {
            if (Value)
            {
                return "TRUE";
            }
            else
            {
                return "FALSE";
            }
        }
        /// <summary>
        /// Builds a new unnamed layer from Invert() of each element; the foreach casts each element
        /// to esgPolyline.
        /// </summary>
        public static esgLayer InvertLayer(esgLayer Layer)
        {
            esgLayer retVal = new esgLayer("");
            foreach (esgPolyline ePoly in Layer)
            {
                retVal.Add(ePoly.Invert());
            }
            return retVal;
        }

    }
}
