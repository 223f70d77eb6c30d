/*
 * Queries an Aladdin HASP protection key to answer two questions: whether a given feature can be
 * logged into, and what ID the attached key reports. Each query logs in with the shared vendor
 * code and logs out once it has its answer. A failed feature login still counts as success when
 * the key's session info reports haspid 0, which the code treats as a master key. Login and XML
 * parsing failures become false or an empty string rather than exceptions.
 */
using System;
using System.Xml;
using Aladdin.HASP;

namespace HASP
{
    static class HASPService
    {
        private const string vendorCodeString = "YOUR_HASP_VENDOR_CODE";
        public static bool KeyHasFeature(EclipseFeatures Feature)
        {
            // The enum is cast to int, so its numeric values must equal the feature IDs programmed
            // on the key.
            HaspFeature feature = HaspFeature.FromFeature((int)Feature);
            Hasp hasp = new Hasp(feature);

            HaspStatus status = hasp.Login(vendorCodeString);
            // check the status code
            if (status == HaspStatus.StatusOk)
            {
                // The session is closed at once, so a successful check leaves no key session open.
                hasp.Logout();
                return true;
            }
            else
            {
                // Check for master key
                if (MasterKeyAttached) return true;
                return false;
            }
        }
        /// <summary>
        /// Logs in with the default feature, reads the KeyInfo session XML, logs out, then extracts
        /// the haspid text; any failed step yields an empty string.
        /// </summary>
        public static string KeyID
        {
            get
            {

                // Set up the hasp
                Hasp hasp;
                string sessionInfo="";
                try
                {
                    hasp = HaspLogin();
                }
                catch
                {
                    return "";
                }

                try
                {
                    // Get the session information.
                    hasp.GetSessionInfo(Hasp.KeyInfo, ref sessionInfo);
                    hasp.Logout();
                }
                catch
                {
                    return "";
                }

                XmlDocument doc;
                XmlNode node;
                
                try
                {
                    doc = new XmlDocument();
                    doc.LoadXml(sessionInfo);
                    // The // XPath matches the first haspid element anywhere in the XML; if there
                    // is none, node is null and the exception is caught below, giving an empty
                    // string.
                    node = doc.SelectSingleNode("//haspid");
                    return node.InnerText;
                }
                catch
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Used only as the fallback in KeyHasFeature; it reads the same haspid value that KeyID
        /// reads.
        /// </summary>
        private static bool MasterKeyAttached
        {
            get {
                // Set up the hasp
                Hasp hasp;
                string sessionInfo="";
                
                try
                {
                    hasp = HaspLogin();
                }
                catch
                {
                    return false;
                }

                // Get the session information.
                hasp.GetSessionInfo(Hasp.KeyInfo, ref sessionInfo);
                hasp.Logout();

                XmlDocument doc;
                XmlNode node;
                
                // Check for key id 0 - defines the master key
                try
                {
                    doc = new XmlDocument();
                    doc.LoadXml(sessionInfo);
                    node = doc.SelectSingleNode ("//haspid");
                    // Compared as text, so the ID must be exactly "0", with no padding.
                    return (node.InnerText == "0");
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Logs in with the default feature rather than a specific one and throws with the status
        /// name as the message on any non-OK status. On success the caller owns the open session
        /// and must call Logout.
        /// </summary>
        private static Hasp HaspLogin()
        {
            Hasp hasp = new Hasp(HaspFeature.Default);
            HaspStatus status;
            status = hasp.Login(vendorCodeString);
            // check the status code
            if (status != HaspStatus.StatusOk)
            {
                throw new Exception(status.ToString());
            }
            return hasp;
        }
    }
}
