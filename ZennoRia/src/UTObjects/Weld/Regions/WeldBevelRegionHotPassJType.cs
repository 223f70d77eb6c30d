using System.Xml;
using SYTAREX.Services;

namespace ZennoRia.UTObjects.Weld.Regions
{
    /// <summary>
    /// J-type hot pass: from the root a flat landing of LandingWidth, then a curve of Radius rising
    /// Height. With AutoHeight the curve rises until it runs on at the angle of the region above.
    /// Lengths in mm.
    /// </summary>
    public class WeldBevelRegionHotPassJType : WeldBevelRegionHotPass
    {
        private float _radius = 3;
        private float _landingWidth = 1;
        private float _height = 1.5f;
        private bool _autoHeight = true;
        private string _name = "Hot Pass - J-Type";
        private string _prefix = "HP";

        public WeldBevelRegionHotPassJType()
        {
        }

        public WeldBevelRegionHotPassJType(float radius, float landingWidth, float height, bool autoHeight)
        {
            _radius = radius;
            _landingWidth = landingWidth;
            _height = height;
            _autoHeight = autoHeight;
        }

        public float Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public float LandingWidth
        {
            get { return _landingWidth; }
            set { _landingWidth = value; }
        }

        /// <summary>
        /// The rise of the curve; the bevel writes it here when AutoHeight works it out.
        /// </summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public bool AutoHeight
        {
            get { return _autoHeight; }
            set { _autoHeight = value; }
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
            return new WeldBevelRegionParamsHotPassJType(this);
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("HotPass");
            sytarexXML.AddAttribute(node, "Type", "J");
            sytarexXML.AddAttribute(node, "Radius", _radius);
            sytarexXML.AddAttribute(node, "LandingWidth", _landingWidth);
            sytarexXML.AddAttribute(node, "Height", _height);
            sytarexXML.AddAttribute(node, "AutoHeight", _autoHeight);
            sytarexXML.AddAttribute(node, "Name", _name);
            return node;
        }

        /// <summary>
        /// Missing attributes fall back to the field defaults, so a bare node loads as a new region.
        /// </summary>
        public override void XMLNodeLoad(XmlElement Node)
        {
            _radius = sytarexXML.GetAttributeFloat(Node, "Radius", 3);
            _landingWidth = sytarexXML.GetAttributeFloat(Node, "LandingWidth", 1);
            _height = sytarexXML.GetAttributeFloat(Node, "Height", 1.5f);
            _autoHeight = sytarexXML.GetAttributeBool(Node, "AutoHeight", true);
            _name = sytarexXML.GetAttribute(Node, "Name", "Hot Pass - J-Type");
        }
    }
}
