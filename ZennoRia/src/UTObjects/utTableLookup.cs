/*
 * Loads a table of dB drop values and their K factors from an embedded XML resource once, in the
 * constructor, and answers lookups from it.
 */
using System.Collections.Generic;
using System.Xml;
using SYTAREX.Services;
using System.Globalization;

namespace ZennoRia.UTObjects
{
    class utTableLookup
    {
        #region KFACTOR
        private Dictionary<int, float> colKFactors = new Dictionary<int, float>();

        public utTableLookup()
        {
            CultureInfo enUS = new CultureInfo("en-US");
            enUS.NumberFormat.NumberDecimalSeparator = ".";

            colKFactors = new Dictionary<int, float>();
            var colXML = new XmlDocument();
            colXML.LoadXml(Properties.Resources.DBDropKFactorSquare);
            foreach (XmlNode node in colXML.FirstChild)
            {
                // Each child node supplies an integer DB key and a float KFACTOR. A repeated DB
                // value makes Add throw and stops construction.
                colKFactors.Add(node.GetAttributeInt("DB"), node.GetAttributeFloat("KFACTOR"));
            }
        }

        public Dictionary<int, float>.KeyCollection DBDropVaues
        {
            get {
                return colKFactors.Keys;
            }
        }

        public float GetKFactor(int DBDrop)
        {
            // Any failure, such as a dB drop that is not in the table, is caught and returns 0.
            try
            {
                return colKFactors[DBDrop];
            }
            catch { }

            return 0;
        }

        #endregion
    }
}
