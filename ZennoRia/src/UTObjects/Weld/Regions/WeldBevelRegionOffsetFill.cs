/*
 * Describes an offset-fill weld bevel region by a contact angle, a fill angle, a fill height and a
 * mirror flag, and exposes them as properties and through the editor returned by GetParamUI.
 * BuildXMLNode writes these values plus Name as attributes of an OffsetFill element. XMLNodeLoad
 * reads them back, falling back to the same defaults the fields start with. Prefix is neither
 * written nor read.
 */
using SYTAREX.Services;

namespace ZennoRia.UTObjects.Weld.Regions
{
    /// <summary>
    /// Offset Region
    /// </summary>
    public class WeldBevelRegionOffsetFill : WeldBevelRegion
    {
        private bool _mirror;
        /// <summary>
        /// These initial values match the fallbacks in XMLNodeLoad, so keep the two in step.
        /// </summary>
        private float _contactAngle = 45;
        private float _fillAngle = 45;
        private float _fillHeight = 5;
        private string _name = "Offset Fill";
        private string _prefix = "F";

        /// <summary>
        /// Keeps the initializer defaults: contact 45, fill 45, height 5, unmirrored.
        /// </summary>
        public WeldBevelRegionOffsetFill()
        { }

        /// <summary>
        /// Name and Prefix keep their default values here.
        /// </summary>
        public WeldBevelRegionOffsetFill(float contactAngle, float fillAngle, float fillHeight, bool mirror)
        {
            _contactAngle = contactAngle;
            _fillAngle = fillAngle;
            _fillHeight = fillHeight;
            _mirror = mirror;
        }

        public float ContactAngle { get { return _contactAngle; } set { _contactAngle = value; } }
        public float FillAngle { get { return _fillAngle; } set { _fillAngle = value; } }
        public float FillHeight { get { return _fillHeight; } set { _fillHeight = value; } }
        /// <summary>
        /// Divides by 25.4, so the stored height is taken to be in millimetres; e.g. the default 5
        /// gives about 0.197 inches.
        /// </summary>
        public float FillHeightIN { get { return _fillHeight / 25.4f; } }
        public bool Mirror { get { return _mirror; } set { _mirror = value; } }

        public override string Name { get { return _name; } set { _name = value; } }
        public override string Prefix { get { return _prefix; } set { _prefix = value; } }

        /// <summary>
        /// Return the Param UI for this region type
        /// </summary>
        public override WeldBevelRegionParams GetParamUI()
        {
            // The editor is handed this instance, so it works on this region's values.
            return new WeldBevelRegionParamsOffsetFill(this);
        }
        public System.Xml.XmlElement BuildXMLNode(System.Xml.XmlDocument doc)
        {
            // The element is only created, not appended to doc, so the caller must attach it.
            System.Xml.XmlElement Node = doc.CreateElement("OffsetFill");

            sytarexXML.AddAttribute(Node, "ContactAngle", _contactAngle);
            sytarexXML.AddAttribute(Node, "FillAngle", _fillAngle);
            sytarexXML.AddAttribute(Node, "FillHeight", _fillHeight);
            sytarexXML.AddAttribute(Node, "Mirror", _mirror);
            sytarexXML.AddAttribute(Node, "Name", _name);

            return Node;
        }
        /// <summary>
        /// Overwrites all five persisted fields, including Name; Prefix stays as it was.
        /// </summary>
        public void XMLNodeLoad(System.Xml.XmlElement Node)
        {
            _contactAngle = sytarexXML.GetAttributeFloat(Node, "ContactAngle", 45);
            _fillAngle = sytarexXML.GetAttributeFloat(Node, "FillAngle", 45);
            _fillHeight = sytarexXML.GetAttributeFloat(Node, "FillHeight", 5);
            _mirror = sytarexXML.GetAttributeBool(Node, "Mirror", false);
            _name = sytarexXML.GetAttribute(Node, "Name", "Offset Fill");
        }

    }
}
