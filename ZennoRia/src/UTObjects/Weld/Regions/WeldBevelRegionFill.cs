/*
 * Holds the settings of the fill region of a weld bevel, an angle and a height, and saves them to
 * or loads them from a 'Fill' XML element. GetParamUI hands this instance to a
 * WeldBevelRegionParamsFill for editing.
 */
using SYTAREX.Services;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.UTObjects.Weld.Regions;
using MiraRa.BaseComponents;
using System.Xml;

namespace ZennoRia.UTObjects.Weld.Regions
{
    public class WeldBevelRegionFill : WeldBevelRegion
    {
        public static readonly Color Color = Color.Azure;

        private string _name = "Fill";
        private string _prefix = "F";

        /// <summary>
        /// These defaults of 10 and 5 match the fallbacks XMLNodeLoad uses, so an element missing
        /// an attribute loads like a new instance.
        /// </summary>
        private float _angle = 10;
        private float _height = 5;

        public WeldBevelRegionFill()
        {

        }

        public WeldBevelRegionFill(float angle, float height)
        {
            this.Angle = angle;
            this.Height = height;
        }

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Divides by 25.4, the number of millimetres in an inch, so Height is taken as
        /// millimetres; the default 5 gives about 0.197.
        /// </summary>
        public float HeightIN
        {
            get { return _height / 25.4f; }
        }

        public override string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public override string Prefix
        {
            get
            {
                return _prefix;
            }
            set
            {
                _prefix = value;
            }
        }

        public override WeldBevelRegionParams GetParamUI()
        {
            return new WeldBevelRegionParamsFill(this);
        }

        #region XML Members

        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement Node;
            Node = doc.CreateElement("Fill");
            sytarexXML.AddAttribute(Node, "Angle", _angle);
            sytarexXML.AddAttribute(Node, "Height", _height);
            sytarexXML.AddAttribute(Node, "Name", _name);
            return Node;
        }

        /// <summary>
        /// Reads only Angle, Height and Name; Prefix is neither written by BuildXMLNode nor read
        /// here, so it keeps its current value.
        /// </summary>
        public void XMLNodeLoad(XmlElement Node)
        {
            _angle = sytarexXML.GetAttributeFloat(Node, "Angle", 10);
            _height = sytarexXML.GetAttributeFloat(Node, "Height", 5);
            _name = sytarexXML.GetAttribute(Node, "Name", "Fill");
        }

        #endregion
    }
}
