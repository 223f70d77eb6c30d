using System.Xml;

namespace MiraRa
{
    /// <summary>
    /// Reads a KXL file into a layer. A KXL file is an XML document whose root element (of any
    /// name) holds one element per shape, in the form a layer is kept in a workspace or a .btrl
    /// redlines file (esgLayer.XMLAppend): Line, Arc3pt, Circle, Polyline, Polygon,
    /// CompositPolyline, CompositPolygon, Rectangle, Rectangle2, CenterRectangle, Ellipse, Text,
    /// TextBox, Group, ... Points are "X,Y" with a decimal point (Line: PointStart, PointEnd),
    /// PenColor an ARGB integer, PenWidth a number, Reflective true for piece geometry that rays
    /// reflect off. Elements of other names are skipped. For example:
    /// <code>
    /// &lt;KXL&gt;
    ///   &lt;Line PenColor="-16777216" PenWidth="1" Reflective="true" PointStart="0,0" PointEnd="100,0" /&gt;
    ///   &lt;Line PenColor="-16777216" PenWidth="1" Reflective="true" PointStart="0,-25" PointEnd="100,-25" /&gt;
    /// &lt;/KXL&gt;
    /// </code>
    /// </summary>
    public class KXL
    {
        /// <summary>
        /// Adds the file's shapes to Layer.
        /// </summary>
        public void Import(esgLayer Layer, string FileName)
        {
            XmlDocument Document = new XmlDocument();
            Document.XmlResolver = null;
            Document.Load(FileName);
            Layer.XMLAppend(Document.DocumentElement);
        }
    }
}
