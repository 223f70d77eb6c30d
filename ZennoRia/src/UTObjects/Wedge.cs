using System.Drawing;
using System.Xml;
using SYTAREX.Services;

namespace ZennoRia.UTObjects
{
    /// <summary>
    /// The block the transducer is mounted on: its sound velocity (mm/µs), width across the piece,
    /// the inset of the transducer into the sloped face, the depth of the damping groove at its
    /// back, part number and drawing colours. The side shape is given by the derived wedge.
    /// </summary>
    public abstract class Wedge : IVRML
    {
        /// <summary>Longitudinal velocity of the wedge material; 2.33 is Rexolite.</summary>
        public float Velocity = 2.33f;
        public float Width = 30;
        public float TransducerInset = 0;
        public float DampingGrooveDepth = 0;
        public string PartNumber = "";
        public Color FillColor = Color.FromArgb(20, Color.Blue);
        public Color LineColor = Color.Navy;

        public void Copy(Wedge Source)
        {
            Velocity = Source.Velocity;
            Width = Source.Width;
            TransducerInset = Source.TransducerInset;
            DampingGrooveDepth = Source.DampingGrooveDepth;
            PartNumber = Source.PartNumber;
            FillColor = Source.FillColor;
            LineColor = Source.LineColor;
        }

        public abstract XmlElement BuildXMLNode(XmlDocument doc);

        protected virtual void PopulateXMLNode(XmlElement node)
        {
            sytarexXML.AddAttribute(node, "Velocity", Velocity);
            sytarexXML.AddAttribute(node, "Width", Width);
            sytarexXML.AddAttribute(node, "TransducerInset", TransducerInset);
            sytarexXML.AddAttribute(node, "DampingGrooveDepth", DampingGrooveDepth);
            sytarexXML.AddAttribute(node, "PartNumber", PartNumber);
            sytarexXML.AddAttribute(node, "FillColor", FillColor);
            sytarexXML.AddAttribute(node, "LineColor", LineColor);
        }

        public virtual void ParseXMLNode(XmlElement node)
        {
            Velocity = sytarexXML.GetAttributeFloat(node, "Velocity", Velocity);
            Width = sytarexXML.GetAttributeFloat(node, "Width", Width);
            TransducerInset = sytarexXML.GetAttributeFloat(node, "TransducerInset", TransducerInset);
            DampingGrooveDepth = sytarexXML.GetAttributeFloat(node, "DampingGrooveDepth", DampingGrooveDepth);
            PartNumber = sytarexXML.GetAttribute(node, "PartNumber", PartNumber);
            FillColor = sytarexXML.GetAttributeColor(node, "FillColor", FillColor);
            LineColor = sytarexXML.GetAttributeColor(node, "LineColor", LineColor);
        }

        public abstract string BuildVRML();
    }
}
