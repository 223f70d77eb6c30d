using System;
using System.Xml;
using MiraRa;
using SYTAREX.Services;

namespace ZennoRia.UTObjects
{
    /// <summary>
    /// A probe placed on the piece: a transducer, usually on a wedge. Positions are millimetres on
    /// the drawing: FrontPosition runs along the piece surface from the weld index (an arc length
    /// when pinned to a pipe wall), FrontY is the height above the surface and SidePosition the
    /// offset across the piece in the top view.
    /// </summary>
    public abstract class Probe : IVRML, IDisposable
    {
        public string Name = "Probe";
        /// <summary>Identifies the probe in the workspace, e.g. as the catching probe of a beam.</summary>
        public string ID = Guid.NewGuid().ToString();
        public float FrontPosition = -30;
        public float FrontY = 0;
        public float SidePosition = 0;
        /// <summary>Tilt of the probe against the surface in degrees.</summary>
        public float OffsetAngle = 0;
        public ProbePinModes PinMode = ProbePinModes.PinNone;
        public ProbeWedgeModes WedgeMode = ProbeWedgeModes.Wedge;

        public bool DisplayOnDrawing = true;
        public bool ShowDimsWedge = false;
        public bool ShowDimPosition = false;
        public bool ShowProbeLabel = true;
        public bool ShowWedgePartNumber = false;
        public bool ShowTransducerPartNumber = false;

        /// <summary>The transducer sits on a wedge only in wedge mode.</summary>
        public bool HasWedge
        {
            get { return WedgeMode == ProbeWedgeModes.Wedge; }
        }

        public abstract Transducer TransducerBase { get; }
        public abstract Wedge WedgeBase { get; }

        public Transducer Transducer
        {
            get { return TransducerBase; }
        }

        public Wedge Wedge
        {
            get { return WedgeBase; }
        }

        public void Copy(Probe Source)
        {
            // The ID is not copied: a copy is another probe.
            Name = Source.Name;
            FrontPosition = Source.FrontPosition;
            FrontY = Source.FrontY;
            SidePosition = Source.SidePosition;
            OffsetAngle = Source.OffsetAngle;
            PinMode = Source.PinMode;
            WedgeMode = Source.WedgeMode;
            DisplayOnDrawing = Source.DisplayOnDrawing;
            ShowDimsWedge = Source.ShowDimsWedge;
            ShowDimPosition = Source.ShowDimPosition;
            ShowProbeLabel = Source.ShowProbeLabel;
            ShowWedgePartNumber = Source.ShowWedgePartNumber;
            ShowTransducerPartNumber = Source.ShowTransducerPartNumber;
        }

        public abstract XmlElement BuildXMLNode(XmlDocument doc);

        protected virtual void PopulateXMLNode(XmlElement node)
        {
            sytarexXML.AddAttribute(node, "Name", Name);
            sytarexXML.AddAttribute(node, "ID", ID);
            sytarexXML.AddAttribute(node, "FrontPosition", FrontPosition);
            sytarexXML.AddAttribute(node, "FrontY", FrontY);
            sytarexXML.AddAttribute(node, "SidePosition", SidePosition);
            sytarexXML.AddAttribute(node, "OffsetAngle", OffsetAngle);
            sytarexXML.AddAttribute(node, "PinMode", (int)PinMode);
            sytarexXML.AddAttribute(node, "WedgeMode", (int)WedgeMode);
            sytarexXML.AddAttribute(node, "DisplayOnDrawing", DisplayOnDrawing);
            sytarexXML.AddAttribute(node, "ShowDimsWedge", ShowDimsWedge);
            sytarexXML.AddAttribute(node, "ShowDimPosition", ShowDimPosition);
            sytarexXML.AddAttribute(node, "ShowProbeLabel", ShowProbeLabel);
            sytarexXML.AddAttribute(node, "ShowWedgePartNumber", ShowWedgePartNumber);
            sytarexXML.AddAttribute(node, "ShowTransducerPartNumber", ShowTransducerPartNumber);
        }

        public virtual void ParseXMLNode(XmlElement node)
        {
            Name = sytarexXML.GetAttribute(node, "Name", Name);
            ID = sytarexXML.GetAttribute(node, "ID", ID);
            FrontPosition = sytarexXML.GetAttributeFloat(node, "FrontPosition", FrontPosition);
            FrontY = sytarexXML.GetAttributeFloat(node, "FrontY", FrontY);
            SidePosition = sytarexXML.GetAttributeFloat(node, "SidePosition", SidePosition);
            OffsetAngle = sytarexXML.GetAttributeFloat(node, "OffsetAngle", OffsetAngle);
            PinMode = (ProbePinModes)sytarexXML.GetAttributeInt(node, "PinMode", (int)PinMode);
            WedgeMode = (ProbeWedgeModes)sytarexXML.GetAttributeInt(node, "WedgeMode", (int)WedgeMode);
            DisplayOnDrawing = sytarexXML.GetAttributeBool(node, "DisplayOnDrawing", true);
            ShowDimsWedge = sytarexXML.GetAttributeBool(node, "ShowDimsWedge", ShowDimsWedge);
            ShowDimPosition = sytarexXML.GetAttributeBool(node, "ShowDimPosition", ShowDimPosition);
            ShowProbeLabel = sytarexXML.GetAttributeBool(node, "ShowProbeLabel", ShowProbeLabel);
            ShowWedgePartNumber = sytarexXML.GetAttributeBool(node, "ShowWedgePartNumber", ShowWedgePartNumber);
            ShowTransducerPartNumber = sytarexXML.GetAttributeBool(node, "ShowTransducerPartNumber", ShowTransducerPartNumber);
        }

        /// <summary>Saves the probe alone to a file, to be loaded later as a default.</summary>
        public abstract void SaveProbeSet(string FileName);

        public abstract void LoadProbeSet(string FileName);

        /// <summary>Draws the wedge and transducer unplaced, with their dimensions, for reports.</summary>
        public abstract void RenderPreview(esgLayer Layer);

        /// <summary>Draws the probe on the side view; Simple leaves out labels and dimensions.</summary>
        public abstract void RenderSideView(esgLayer Layer, bool Simple = false);

        public abstract void RenderTopView(esgLayer Layer);

        public abstract string BuildVRML();

        public virtual void Dispose()
        {
        }
    }
}
