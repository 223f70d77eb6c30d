using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ZennoRia.PA;
using ZennoRia.UTObjects.Base;
using SYTAREX.Data;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.Licensing;

namespace ZennoRia.Reporting
{
    public class ReportService
    {

        // Builds an html table listing the properties and fields of a certain object.
        public static string BuildObjectTable(object SourceObject)
        {
            Type ObjType = SourceObject.GetType();
            sytarexHTML ht = new sytarexHTML();

            ht.H3(ObjType.Name);
            ht.Table();
            foreach (var p in ObjType.GetProperties())
            {
                ht.TableRow();
                ht.TableCell(p.Name);
                ht.TableCell("[[" + p.Name + "]]");
                ht.TableRow_();
            }

            foreach (var f in ObjType.GetFields())
            {
                ht.TableRow();
                ht.TableCell(f.Name);
                ht.TableCell("[[" + f.Name + "]]");
                ht.TableRow_();
            }
            ht.Table_();

            return ht.ToString();
        }

        /// <summary>
        /// Replaces all "[[.*]]" occurrances in the report with the propert/field value of that name.
        /// </summary>
        /// <param name="sourceHTML">Raw report.</param>
        /// <param name="sourceObject">Object used to provide property/field values.</param>
        /// <returns></returns>
        public static string FillHTML(string sourceHTML, object sourceObject)
        {
            // A null object gives an empty report and drops the template entirely.
            if (sourceObject == null) return "";
            Dictionary<string, string> PropertyList = CreatePropertyList(sourceObject);

            StringBuilder sb = new StringBuilder(sourceHTML.Length);
            int startIndex = 0;
            int foundIndex = 0;
            bool foundFinal = false;
            while (!foundFinal)
            {
                string Tag = FindNextTag(sourceHTML, startIndex, ref foundIndex);
                if (Tag == "")
                {
                    foundFinal = true;
                }
                else
                {
                    // Append everything up to the tag.
                    sb.Append(sourceHTML.Substring(startIndex, foundIndex - startIndex));

                    // Enter the value of the tag if it exists
                    if (PropertyList.ContainsKey(Tag)) sb.Append(PropertyList[Tag]); else sb.Append("[[" + Tag + "]]");

                    // strip off the [[, TAG, and ]]
                    startIndex = foundIndex + Tag.Length + 4;

                    // max out check.
                    foundFinal = startIndex >= sourceHTML.Length;
                }
            }
            // Finish up with any HTML that was left after the tag.
            sb.Append(sourceHTML.Substring(startIndex, sourceHTML.Length - startIndex));
            return sb.ToString();
        }

        /// <summary>
        /// Returns a dictionary of property/field names to their string values from a source object.
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <returns></returns>
        private static Dictionary<string, string> CreatePropertyList(object sourceObject)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();

            Type t = sourceObject.GetType();
            foreach (PropertyInfo p in t.GetProperties())
            {
                // Every public property getter runs, except indexed properties, which throw
                // when called with no arguments.
                if (p.GetIndexParameters().Length > 0) continue;
                object value = p.GetValue(sourceObject, null);
                // The first name wins, so fields later in the list cannot overwrite a property of
                // the same name.
                if (!d.ContainsKey(p.Name)) d.Add(p.Name, FormatValue(value));
            }

            foreach (FieldInfo f in t.GetFields())
            {
                if (f.Name == "CompanyLogo")
                {
                    // The logo field becomes an image tag pointing at the temp-folder file. Unlike
                    // other fields it is added without a duplicate check, so a property of the
                    // same name makes Add throw.
                    d.Add("CompanyLogo", "<img src=\"" + CompanyLogoPath + "\" />");
                }
                else
                {
                    object value = f.GetValue(sourceObject);
                    if (!d.ContainsKey(f.Name)) d.Add(f.Name, FormatValue(value));
                }
            }

            return d;
        }

        /// <summary>
        /// Scans the source text for the next tag, returns the tag name.
        /// </summary>
        /// <param name="text">Text to scan.</param>
        /// <param name="startIndex">Index to start scanning from.</param>
        /// <param name="foundIndex">Index of the opening brackets of the tag found.</param>
        /// <returns>The property name/tag is returned.</returns>
        private static string FindNextTag(string text, int startIndex, ref int foundIndex)
        {
            int OpenIndex = text.IndexOf("[[", startIndex);
            // No opening or closing pair means no tags are left, and an empty string is returned.
            // "[[]]" also yields an empty tag, which ends the scan.
            if (OpenIndex == -1) return "";

            int CloseIndex = text.IndexOf("]]", OpenIndex);
            if (CloseIndex == -1) return "";

            string tag = text.Substring(OpenIndex + 2, CloseIndex - OpenIndex - 2);
            foundIndex = OpenIndex;
            return tag;
        }

        /// <summary>
        /// Properly formats each value.
        /// </summary>
        /// <param name="value">Value to be converted into a string.</param>
        /// <returns></returns>
        private static string FormatValue(object value)
        {
            if (value == null) return "";
            if (value is Color) return ColorTranslator.ToHtml((Color)value);
            string fxdvalue = value.ToString();
            double d;
            // Any non-string value that parses as a number is reformatted to at most two
            // decimals under the current culture. Example: 3.14159 becomes 3.14, and 2.0 becomes
            // 2.
            if (!(value is string) && double.TryParse(fxdvalue, out d)) fxdvalue = d.ToString("0.##");
            return fxdvalue;
        }

        /// <summary>
        /// The logo file in the temp folder. Path.GetTempPath already ends with a separator, and a
        /// backslash added to it would end up in the file name where Image.Save writes it (Mono).
        /// </summary>
        public static string CompanyLogoPath { get { return Path.Combine(Path.GetTempPath(), "CompanyLogo.png"); } }
    }
}
