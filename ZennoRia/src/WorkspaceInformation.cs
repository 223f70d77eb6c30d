using System.Xml;
using MiraRa.Geometry;
using SYTAREX.Services;

namespace ZennoRia
{
    /// <summary>
    /// The workspace's document information (Program.DrawingInfo), edited in frmWorkspaceInfo:
    /// who the plan is for and by, the company logo, and the instrument that will run it. The
    /// report templates name these fields as [[Tags]]. The instrument's channel counts bound
    /// the elements a beamset may use.
    /// </summary>
    internal class WorkspaceInformation
    {
        public string Title = "";
        public string Company = "";
        public string Client = "";
        public string Project = "";
        public string Location = "";
        public string Inspector = "";
        public string Date = "";
        public string Description = "";
        public CompressedImage CompanyLogo = new CompressedImage();

        public string InstrumentName = "";
        public string InstrumentSerialNumber = "";
        /// <summary>The elements the instrument can address in all.</summary>
        public int InstrumentPAChannels = 128;
        /// <summary>The elements the instrument can fire in one focal law.</summary>
        public int InstrumentLawChannels = 32;

        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("DrawingInfo");
            sytarexXML.AddAttribute(node, "Title", Title);
            sytarexXML.AddAttribute(node, "Company", Company);
            sytarexXML.AddAttribute(node, "Client", Client);
            sytarexXML.AddAttribute(node, "Project", Project);
            sytarexXML.AddAttribute(node, "Location", Location);
            sytarexXML.AddAttribute(node, "Inspector", Inspector);
            sytarexXML.AddAttribute(node, "Date", Date);
            sytarexXML.AddAttribute(node, "Description", Description);
            sytarexXML.AddAttribute(node, "InstrumentName", InstrumentName);
            sytarexXML.AddAttribute(node, "InstrumentSerialNumber", InstrumentSerialNumber);
            sytarexXML.AddAttribute(node, "InstrumentPAChannels", InstrumentPAChannels);
            sytarexXML.AddAttribute(node, "InstrumentLawChannels", InstrumentLawChannels);
            string logo = CompanyLogo.Base64;
            if (logo.Length > 0)
                sytarexXML.AddElement(node, "CompanyLogo").InnerText = logo;
            return node;
        }

        public void ParseXMLNode(XmlElement node)
        {
            Title = sytarexXML.GetAttribute(node, "Title");
            Company = sytarexXML.GetAttribute(node, "Company");
            Client = sytarexXML.GetAttribute(node, "Client");
            Project = sytarexXML.GetAttribute(node, "Project");
            Location = sytarexXML.GetAttribute(node, "Location");
            Inspector = sytarexXML.GetAttribute(node, "Inspector");
            Date = sytarexXML.GetAttribute(node, "Date");
            Description = sytarexXML.GetAttribute(node, "Description");
            InstrumentName = sytarexXML.GetAttribute(node, "InstrumentName");
            InstrumentSerialNumber = sytarexXML.GetAttribute(node, "InstrumentSerialNumber");
            InstrumentPAChannels = sytarexXML.GetAttributeInt(node, "InstrumentPAChannels", 128);
            InstrumentLawChannels = sytarexXML.GetAttributeInt(node, "InstrumentLawChannels", 32);
            CompanyLogo = new CompressedImage();
            XmlElement logo = sytarexXML.FindNode(node, "CompanyLogo");
            if (logo != null)
                CompanyLogo.Base64 = logo.InnerText;
        }
    }
}
