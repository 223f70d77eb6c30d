/*
 * Holds the root region of a weld bevel: its height and gap width, editable names, a parameter
 * form, and XML save and load. Values set through the constructor or properties are stored as
 * given, with no clamping or checks. The IN properties divide the stored values by 25.4 to give
 * inches.
 */
using System.Xml;
using SYTAREX.Services;
using System.Drawing;

namespace ZennoRia.UTObjects.Weld.Regions
{
    public class WeldBevelRegionRoot : WeldBevelRegion
    {
        /// <summary>
        /// These defaults of 2 and 0 match the fallbacks in XMLNodeLoad, so a node missing those
        /// attributes loads like a new instance.
        /// </summary>
        float _height = 2;
        float _gapWidth = 0;
        string _name = "Root";
        string _prefix = "R";
        public WeldBevelRegionRoot() { }

        public WeldBevelRegionRoot(float height, float gapWidth)
        {
            Height = height;
            GapWidth = gapWidth;
        }


        
        public float Height
        {
            set { _height = value; }
            get { return _height; }
        }

        public float HeightIN
        {
            get
            {
                return _height / 25.4f;
            }
        }
        
        public float GapWidth
        {
            set { _gapWidth = value; }
            get { return _gapWidth; }
        }

        public float GapWidthIN
        {
            get
            {
                return _gapWidth / 25.4f;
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
            var form = new WeldBevelRegionParamsRoot(this);
            return form;
        }

        #region Storage
        /// <summary>
        /// Writes height, gap width and name under a "Root" element. Prefix is not written, so
        /// after a load it keeps its field value.
        /// </summary>
        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            var node = doc.CreateElement("Root");
            node.AddAttribute("Height", _height);
            node.AddAttribute("GapWidth", _gapWidth);
            node.AddAttribute("Name", _name);
            return node;
        }

        public void XMLNodeLoad(XmlElement Node)
        {
            _height = Node.GetAttributeFloat("Height", 2f);
            _gapWidth = Node.GetAttributeFloat("GapWidth", 0f);
            _name = Node.GetAttribute("Name", "Root");
        }
        #endregion

        public static readonly Color Color = Color.Honeydew;

    }
}
