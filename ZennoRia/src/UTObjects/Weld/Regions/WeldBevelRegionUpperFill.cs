/*
 * Models the upper fill region of a weld bevel as an angle plus a display name and prefix. It
 * supplies an editor object built from the instance and round-trips the angle and name through an
 * XML element.
 */
using System.Xml;
using System.Drawing;
using SYTAREX.Services;

namespace ZennoRia.UTObjects.Weld.Regions
{
    public class WeldBevelRegionUpperFill : WeldBevelRegion
    {
        public static readonly Color Color = Color.LemonChiffon;

        /// <summary>
        /// These defaults match the fallbacks XMLNodeLoad uses, so a node missing an attribute
        /// loads the same values as a new instance.
        /// </summary>
        private float _angle = 10;
        private string _name = "Upper Fill";
        private string _prefix = "F";

        public WeldBevelRegionUpperFill()
            : base()
        {
        }

        public WeldBevelRegionUpperFill(float angle)
        {
            Angle = angle;
        }


        public float Angle
        {
            get
            {
                return _angle;
            }
            set
            {
                _angle = value;
            }
        }


        public override string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public override string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }


        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsUpperFill(this);
        }


        /// <summary>
        /// Prefix is not written, so after a save and load it keeps its "F" default.
        /// </summary>
        public System.Xml.XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement("UpperFill");
            sytarexXML.AddAttribute(e, "Angle", _angle);
            sytarexXML.AddAttribute(e, "Name", _name);
            return e;
        }


        public void XMLNodeLoad(XmlElement Node)
        {
            _angle = sytarexXML.GetAttributeFloat(Node, "Angle", 10);
            _name = sytarexXML.GetAttribute(Node, "Name", "Upper Fill");
        }
    }
}
