/*
 * Holds the settings of one phased-array beam (first element, aperture size, refracted angle and
 * optional catch settings) and writes them out as a "Beam" XML element. Callers fill in the
 * properties, then call BuildXMLNode with the owning XmlDocument. The catch settings are written
 * only when a catch probe ID is set.
 */
using System;
using SYTAREX.Services;
using System.Xml;

namespace ZennoRia.PA
{
    public class PABeam
    {
        int _startElement;
        int _apertureElements;
        double _refractedAngle;
        double _catchAngle;
        int _catchElementStart;
        int _catchElementEnd;
        /// <summary>
        /// Null on a new beam, so by default no catch attributes are written.
        /// </summary>
        String _catchProbeID;

        public PABeam() { }

        #region PROPERTIES
        public int StartElement
        {
            get { return _startElement; }
            set { _startElement = value; }
        }
        public int ApertureElements
        {
            get { return _apertureElements; }
            set { _apertureElements = value; }
        }
        public double RefractedAngle
        {
            get { return _refractedAngle; }
            set { _refractedAngle = value; }
        }
        //the catch parameters only apply to beams referenced to multielement probes
        //beams are referenced to multiple element probes when they are set to catch a specific
        //angle of the returned wave
        public double CatchAngle
        {
            get { return _catchAngle; }
            set { _catchAngle = value; }
        }
        public int CatchElementStart
        {
            get { return _catchElementStart; }
            set { _catchElementStart = value; }
        }
        public int CatchElementEnd
        {
            get { return _catchElementEnd; }
            set { _catchElementEnd = value; }
        }
        public String CatchProbeID
        {
            get { return _catchProbeID; }
            set { _catchProbeID = value; }
        }
        #endregion

        /// <summary>
        /// Creates the element from doc but never appends it, so the caller must insert the
        /// returned node into the tree.
        /// </summary>
        public XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement el;

            el = doc.CreateElement("Beam");
            sytarexXML.AddAttribute(el, "StartElement", StartElement);
            sytarexXML.AddAttribute(el, "ApertureElements", ApertureElements);
            sytarexXML.AddAttribute(el, "RefractedAngle", RefractedAngle);
            // A null or empty probe ID means the beam has no catch probe, so the catch angle and
            // element range are left out even when they are nonzero.
            if (!String.IsNullOrEmpty(CatchProbeID))
            {
                sytarexXML.AddAttribute(el, "CatchProbeID", CatchProbeID);
                sytarexXML.AddAttribute(el, "CatchAngle", CatchAngle);
                sytarexXML.AddAttribute(el, "CatchElementStart", CatchElementStart);
                sytarexXML.AddAttribute(el, "CatchElementEnd", CatchElementEnd); 
            }

            return el;
        }
    }
}
