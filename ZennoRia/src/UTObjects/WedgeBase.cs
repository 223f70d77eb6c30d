using System.Xml;
using MiraRa;
using SYTAREX.Services;

namespace ZennoRia.UTObjects
{
    /// <summary>
    /// A wedge that carries its own placement: Position is the front bottom corner (Z across the
    /// piece), BaseAngle the tilt of its bottom, WedgeAngle the slope of the transducer face and
    /// Mirror turns it to face the other way.
    /// </summary>
    public class WedgeBase
    {
        public esgPoint3D Position = new esgPoint3D(0, 0, 0);
        public float BaseAngle = 0;
        public float WedgeAngle = 36;
        public float Height = 43;
        public float Width = 30;
        public float TransducerInset = 0;
        public bool Mirror = false;

        /// <summary>1 facing forward, -1 when mirrored.</summary>
        protected int _Flip
        {
            get { return Mirror ? -1 : 1; }
        }

        /// <summary>Where the transducer is mounted; the derived wedge places it on its face.</summary>
        public virtual esgPoint TransducerAnchor
        {
            get { return Position; }
        }

        public void Copy(WedgeBase Source)
        {
            Position = Source.Position;
            BaseAngle = Source.BaseAngle;
            WedgeAngle = Source.WedgeAngle;
            Height = Source.Height;
            Width = Source.Width;
            TransducerInset = Source.TransducerInset;
            Mirror = Source.Mirror;
        }

        public virtual void XMLNodeSave(XmlElement Node)
        {
            sytarexXML.AddAttribute(Node, "WedgeAngle", WedgeAngle);
            sytarexXML.AddAttribute(Node, "Height", Height);
            sytarexXML.AddAttribute(Node, "Width", Width);
            sytarexXML.AddAttribute(Node, "TransducerInset", TransducerInset);
            sytarexXML.AddAttribute(Node, "Mirror", Mirror);
        }

        public virtual void XMLNodeLoad(XmlElement Node)
        {
            WedgeAngle = sytarexXML.GetAttributeFloat(Node, "WedgeAngle", WedgeAngle);
            Height = sytarexXML.GetAttributeFloat(Node, "Height", Height);
            Width = sytarexXML.GetAttributeFloat(Node, "Width", Width);
            TransducerInset = sytarexXML.GetAttributeFloat(Node, "TransducerInset", TransducerInset);
            Mirror = sytarexXML.GetAttributeBool(Node, "Mirror", Mirror);
        }
    }
}
