using System.Drawing;
using System.Xml;
using MiraRa;
using SYTAREX.Services;

namespace ZennoRia.UTObjects
{
    /// <summary>
    /// The active part of a probe: its frequency (MHz), part number and drawing colours. The
    /// geometry of the element face is given by TransducerBaseline.
    /// </summary>
    public abstract class Transducer : IVRML
    {
        public float Frequency = 5;
        public string PartNumber = "";
        public Color FillColor = Color.FromArgb(20, Color.Blue);
        public Color LineColor = Color.Navy;

        public void Copy(Transducer Source)
        {
            Frequency = Source.Frequency;
            PartNumber = Source.PartNumber;
            FillColor = Source.FillColor;
            LineColor = Source.LineColor;
        }

        /// <summary>The emitting face on the side view, from the first element to the last.</summary>
        public abstract esgLine TransducerBaseline();

        public abstract XmlElement BuildXMLNode(XmlDocument doc);

        protected virtual void PopulateXMLNode(XmlElement node)
        {
            sytarexXML.AddAttribute(node, "Frequency", Frequency);
            sytarexXML.AddAttribute(node, "PartNumber", PartNumber);
            sytarexXML.AddAttribute(node, "FillColor", FillColor);
            sytarexXML.AddAttribute(node, "LineColor", LineColor);
        }

        public virtual void ParseXMLNode(XmlElement node)
        {
            Frequency = sytarexXML.GetAttributeFloat(node, "Frequency", Frequency);
            PartNumber = sytarexXML.GetAttribute(node, "PartNumber", PartNumber);
            FillColor = sytarexXML.GetAttributeColor(node, "FillColor", FillColor);
            LineColor = sytarexXML.GetAttributeColor(node, "LineColor", LineColor);
        }

        public abstract string BuildVRML();
    }
}
