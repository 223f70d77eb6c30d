/*
 * Describes a K-shaped fill region as upper and lower angle/height pairs plus a mirror flag, saves
 * them as attributes of a KFill XML element, and restores them from one. Both XML methods handle
 * the same attribute names. GetParamUI binds a parameter editor to this instance.
 */
using System.Xml;
using ZennoRia.Beams.Geometry;
using ZennoRia.Beams.Radiography;
using ZennoRia.MathBase;
using SYTAREX.Services;

namespace ZennoRia.UTObjects.Weld.Regions
{
	public class WeldBevelRegionKFill : WeldBevelRegion
	{
		/// <summary>
		/// These initial values (45, 5, 45, 5, false, "K Fill") match the third arguments passed in
		/// XMLNodeLoad.
		/// </summary>
		private bool _mirror = false;
		private float _upperAngle = 45;
		private float _upperHeight = 5;	
		private float _lowerAngle = 45;
		private float _lowerHeight = 5;	
		private string _name = "K Fill";
		private string _prefix = "F";
		
		public WeldBevelRegionKFill()
		{
		
		}
		
		/// <summary>
		/// Name and Prefix are not parameters here, so they keep "K Fill" and "F".
		/// </summary>
		public WeldBevelRegionKFill(float upperAngle, float upperHeight, float lowerAngle, float lowerHeight, bool mirror)
		{
			_upperAngle = upperAngle;
			_upperHeight = upperHeight;
			_lowerAngle = lowerAngle;
			_lowerHeight = lowerHeight;
			_mirror = mirror;
		}
		
		public float UpperAngle
		{
			get{return _upperAngle;}
			set{_upperAngle = value;}
		}
		
		public float UpperHeight
		{
			get{return _upperHeight;}
			set{_upperHeight = value;}
		}
		
		/// <summary>
		/// Divides the stored height by 25.4, reading it as millimetres; the default 5 gives about
		/// 0.197.
		/// </summary>
		public float UpperHeightIN
		{
			get{return _upperHeight/25.4f;}
		}
		
		public float LowerAngle
		{
			get{return _lowerAngle;}
			set{_lowerAngle = value;}
		}
		
		public float LowerHeight
		{
			get{return _lowerHeight;}
			set{_lowerHeight = value;}
		}
		
		public float LowerHeightIN
		{
			get{return _lowerHeight/25.4f;}
		}
		
		public bool Mirror
		{
			get{return _mirror;}
			set{_mirror=value;}
		}
		
		public override string Name
		{
			get{return _name;}
			set{_name=value;}
		}
		
		public override string Prefix
		{
			get{return _prefix;}
			set{_prefix=value;}
		}
		
		
		/// <summary>
		/// A new parameter object is created on each call and bound to this region.
		/// </summary>
		public override WeldBevelRegionParams GetParamUI()
		{
			return new WeldBevelRegionParamsKFill(this);
		}
	
			
		/// <summary>
		/// Prefix is not written to the element, so a region rebuilt from it keeps its initial "F".
		/// </summary>
		public XmlElement BuildXMLNode(XmlDocument doc)
		{
			XmlElement mySelectNode = doc.CreateElement("KFill");
			
			sytarexXML.AddAttribute(mySelectNode, "UpperAngle", _upperAngle);
			sytarexXML.AddAttribute(mySelectNode, "UpperHeight", _upperHeight);
			sytarexXML.AddAttribute(mySelectNode, "LowerAngle", _lowerAngle);
			sytarexXML.AddAttribute(mySelectNode, "LowerHeight", _lowerHeight);
			sytarexXML.AddAttribute(mySelectNode, "Mirror", _mirror);		
			
			sytarexXML.AddAttribute(mySelectNode, "Name", _name);

			
			return mySelectNode;	
		}
		
		/// <summary>
		/// Attribute names must match those written by BuildXMLNode; Prefix is left unchanged.
		/// </summary>
		public void XMLNodeLoad(XmlElement Node)
		{
			_upperAngle = sytarexXML.GetAttributeFloat(Node, "UpperAngle", 45);
			_upperHeight = sytarexXML.GetAttributeFloat(Node, "UpperHeight", 5);
			_lowerAngle = sytarexXML.GetAttributeFloat(Node, "LowerAngle", 45);
			_lowerHeight = sytarexXML.GetAttributeFloat(Node, "LowerHeight", 5);
			_mirror = sytarexXML.GetAttributeBool(Node, "Mirror", false);		

			_name = sytarexXML.GetAttribute(Node, "Name", "K Fill");			
		}
		
	}
}
