/*
 * Builds a Jet OLE DB connection string for the catalog file and creates an OleDbConnection for
 * it, which is disposed when the using block ends.
 */
using System.Windows.Forms;
using ZennoRia.PA;
using System.Data.OleDb;
using ZennoRia.Properties;
using SYTAREX.Services;

namespace ZennoRia
{
    static internal class AdminTools
    {
        internal static void ExportCatalogTablesToXml()
        {
            // Data Source takes the catalog file path returned by Common.CatalogFileSpec.
            string _strConnection = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", Common.CatalogFileSpec());
            using (OleDbConnection dbc = new OleDbConnection(_strConnection))
            {
            }
        }

        private static void ExportTableToXml(OleDbConnection dbc, string TableName, string XmlFilename)
        {
        }
    }
}
