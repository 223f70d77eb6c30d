/*
 * A weld bevel region for the root fill that holds an angle and a height, with defaults of 45 and
 * 2, plus a name and prefix. It writes angle, height and name to a "RootFill" XML element and
 * reads them back with the same defaults. It supplies a parameter editor bound to itself.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using SYTAREX.Services;
using ZennoRia.UTObjects;
using ZennoRia.UIObjects;
using System.Drawing.Design;

namespace ZennoRia.UTObjects.Weld.Regions
{
    [Serializable] 
    public class WeldBevelRegionRootFill : WeldBevelRegion
	{
        /// <summary>
        /// A static colour for this region kind, shared by all instances.
        /// </summary>
        public static readonly Color Color = Color.Linen;

		#region Region Properties

		private float _angle = 45;
		private float _height = 2;

        private string _name = "Root Fill";
        /// <summary>
        /// The prefix is not written by BuildXMLNode, so it reverts to "R" on a new instance.
        /// </summary>
        private string _prefix = "R";

        public WeldBevelRegionRootFill()
		{
		}

        public WeldBevelRegionRootFill(float angle, float height)
        {
            _angle = angle;
            _height = height;
        }

		public System.Single Height
		{
			set
			{
				_height = value;
			}
			get
			{
				return _height;
			}
		}

		public System.Single HeightIN
		{
			get
			{
				// Divides by 25.4, the millimetres per inch, so the default 2 gives about 0.0787.
				return _height / 25.4f;
			}
		}

		public System.Single Angle
		{
			set
			{
				_angle = value;
			}
			get
			{
				return _angle;
			}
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


		#endregion
			
		#region Region Class Methods

        public override WeldBevelRegionParams GetParamUI()
        {
            // The editor gets this instance, so edits made through it apply to this region.
            return new WeldBevelRegionParamsRootFill(this);
        }


		public System.Xml.XmlElement BuildXMLNode(XmlDocument doc)
		{
			System.Xml.XmlElement Node;
			Node = doc.CreateElement("RootFill");
			sytarexXML.AddAttribute(Node,"Angle", _angle);
			sytarexXML.AddAttribute(Node,"Height", _height);
            sytarexXML.AddAttribute(Node, "Name", _name); 

			return Node;
		}

		public void XMLNodeLoad(System.Xml.XmlElement Node)
		{
			// Missing attributes fall back to the same values as the field initialisers, so
			// loading an element without attributes gives a default region.
			_angle = sytarexXML.GetAttributeFloat(Node,"Angle", 45);
			_height = sytarexXML.GetAttributeFloat(Node,"Height",2);
            _name = sytarexXML.GetAttribute(Node, "Name", "Root Fill");
        }

		#endregion
		
    }
}
