/*
 * Abstract base for hot-pass bevel regions that gives every such region one shared display colour
 * and requires each subclass to write and read its own XML element.
 */
using System.Xml;
using ZennoRia.Beams.Geometry;
using ZennoRia.Beams.Radiography;
using ZennoRia.MathBase;
using SYTAREX.Services;

namespace ZennoRia.UTObjects.Weld.Regions
{
	public abstract class WeldBevelRegionHotPass : WeldBevelRegion
	{
		public WeldBevelRegionHotPass ()
		{
		}

		public static readonly System.Drawing.Color Color = System.Drawing.Color.LavenderBlush;


		public abstract XmlElement BuildXMLNode(XmlDocument doc);

		public abstract void XMLNodeLoad(XmlElement Node);
	}
}
