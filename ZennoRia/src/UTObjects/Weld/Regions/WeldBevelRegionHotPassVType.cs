/*
 * Describes a V-type hot pass region of a weld bevel by an angle and a height in mm, plus a
 * display name and a prefix. BuildXMLNode writes a "HotPass" element with Type "V", angle, height
 * and name. XMLNodeLoad reads those three values back and falls back to the field defaults for any
 * that are absent. GetParamUI hands this instance to its editing panel.
 */
using System;
using System.Xml;
using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.Services;

namespace ZennoRia.UTObjects.Weld.Regions
{
	public class WeldBevelRegionHotPassVType : WeldBevelRegionHotPass
	{
		private float _angle = 45;
		private float _height = 3;
		private string _name = "Hot Pass - V-Type";
        private string _prefix = "HP";

		public WeldBevelRegionHotPassVType()
		{
		}

		/// <summary>
		/// Sets only angle and height, so name and prefix keep their field defaults.
		/// </summary>
		public WeldBevelRegionHotPassVType(float angle, float height)
		{
			this.Angle = angle;
            this.Height = height;
		}

        /// <summary>
        /// Angle of this region.
        /// </summary>
		public float Angle
		{
			get {return _angle;}
			set {_angle = value;}
		}

        /// <summary>
        /// Height of this region, in mm.
        /// </summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Height of this region, in inch.
        /// </summary>
        public float HeightIN
        {
            // Converts millimetres to inches: the default 3 mm gives 3 / 25.4, about 0.118 in.
            get { return _height / 25.4f; }
        }

		public override string Name 
		{
			get{ return _name; }
			set{ _name = value; }
		}

        public override string Prefix
        {
            get{ return _prefix;}
            set{ _prefix = value;}
        }

        /// <summary>
        /// This method returns the UI to be used for editing this region.
        /// </summary>
        /// <returns></returns>
        public override WeldBevelRegionParams GetParamUI()
		{
			return new WeldBevelRegionParamsHotPassVType((WeldBevelRegion)this);
		}

		public override System.Xml.XmlElement BuildXMLNode(XmlDocument doc)
		{
			XmlElement node = doc.CreateElement("HotPass");

			// The element name alone does not identify the V shape, so this attribute carries it.
			sytarexXML.AddAttribute(node, "Type", "V");
			sytarexXML.AddAttribute(node, "Angle", _angle);
            sytarexXML.AddAttribute(node, "Height", _height);
			sytarexXML.AddAttribute(node, "Name", _name);

			return node;
		}

        public override void XMLNodeLoad(System.Xml.XmlElement Node)
        {
            // These fallbacks match the field initializers, so missing attributes give the same
            // values as a freshly constructed instance.
            _angle = sytarexXML.GetAttributeFloat(Node, "Angle", 45);
            _height = sytarexXML.GetAttributeFloat(Node, "Height", 3);
            _name = sytarexXML.GetAttribute(Node,"Name","Hot Pass - V-Type");
        }
	}
}
