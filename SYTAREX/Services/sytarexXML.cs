/*
 * Gives XmlNode extension methods that write values into attributes as invariant-culture text and
 * read them back typed. Writers pass through FormatValue, which picks the text form from the
 * value's runtime type. The typed readers all fetch raw text through GetAttribute with a null
 * default, so a missing attribute reaches their TryParse as null and falls through to the caller's
 * default. Each special encoding in FormatValue pairs with one reader: a Color as a signed ARGB
 * integer, a SizeF as "width;height", and floats and doubles in round-trip form.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace SYTAREX.Services
{
    /// <summary>
    /// Reads and writes typed XML attributes in the invariant culture. Each reader returns its
    /// default when the attribute is missing or does not parse.
    /// </summary>
    public static class sytarexXML
    {
        public static void AddAttribute(this XmlNode Node, string Name, object Value)
        {
            XmlAttribute attribute = (Node.OwnerDocument ?? (XmlDocument)Node).CreateAttribute(Name);
            attribute.Value = FormatValue(Value);
            // SetNamedItem replaces an attribute of the same name, so writing one name twice keeps
            // only the last value.
            Node.Attributes.SetNamedItem(attribute);
        }

        private static string FormatValue(object Value)
        {
            if (Value == null) return "";
            // GetAttributeColor reads this integer back through Color.FromArgb; for example,
            // opaque red (ARGB FF FF 00 00) is written as -65536.
            if (Value is Color) return ((Color)Value).ToArgb().ToString(CultureInfo.InvariantCulture);
            if (Value is SizeF)
            {
                SizeF size = (SizeF)Value;
                // The "R" format keeps enough digits for float parsing to give back the same width
                // and height.
                return size.Width.ToString("R", CultureInfo.InvariantCulture) + ";" + size.Height.ToString("R", CultureInfo.InvariantCulture);
            }
            // Float and double must be tested before the IFormattable fallback, which would format
            // them without "R".
            if (Value is float) return ((float)Value).ToString("R", CultureInfo.InvariantCulture);
            if (Value is double) return ((double)Value).ToString("R", CultureInfo.InvariantCulture);
            // An enum is written as its number, not its name, so GetAttributeInt is the reader for
            // it.
            if (Value is Enum) return Convert.ToInt32(Value).ToString(CultureInfo.InvariantCulture);
            IFormattable formattable = Value as IFormattable;
            // Other formattable values such as int or decimal use their default invariant format.
            // Values that aren't IFormattable use plain ToString.
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : Value.ToString();
        }

        public static XmlElement AddElement(this XmlNode ParentNode, string Name)
        {
            XmlDocument document = ParentNode.OwnerDocument ?? (XmlDocument)ParentNode;
            XmlElement element = document.CreateElement(Name);
            ParentNode.AppendChild(element);
            return element;
        }

        /// <summary>The first child element with this name, or null.</summary>
        public static XmlElement FindNode(this XmlNode ParentNode, string Name)
        {
            if (ParentNode == null) return null;
            foreach (XmlNode child in ParentNode.ChildNodes)
            {
                // Only direct children are searched, and the comparison is case-sensitive on the
                // full name, including any prefix.
                if (child is XmlElement && child.Name == Name) return (XmlElement)child;
            }
            return null;
        }

        public static string GetAttribute(this XmlNode Node, string Name, string Default = "")
        {
            // A null node, or one with no attribute collection, counts as having no such
            // attribute.
            XmlAttribute attribute = Node == null || Node.Attributes == null ? null : Node.Attributes[Name];
            return attribute == null ? Default : attribute.Value;
        }

        public static bool GetAttributeBool(this XmlNode Node, string Name, bool Default = false)
        {
            bool value;
            // bool.TryParse ignores case, so "True", "false" and "TRUE" all read.
            return bool.TryParse(GetAttribute(Node, Name, null), out value) ? value : Default;
        }

        public static int GetAttributeInt(this XmlNode Node, string Name, int Default = 0)
        {
            int value;
            return int.TryParse(GetAttribute(Node, Name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : Default;
        }

        public static float GetAttributeFloat(this XmlNode Node, string Name, float Default = 0f)
        {
            float value;
            return float.TryParse(GetAttribute(Node, Name, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : Default;
        }

        public static double GetAttributeDouble(this XmlNode Node, string Name, double Default = 0.0)
        {
            double value;
            return double.TryParse(GetAttribute(Node, Name, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : Default;
        }

        public static Color GetAttributeColor(this XmlNode Node, string Name, Color Default = default(Color))
        {
            int value;
            return int.TryParse(GetAttribute(Node, Name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? Color.FromArgb(value) : Default;
        }

        public static SizeF GetAttributeSizeF(this XmlNode Node, string Name, SizeF Default = default(SizeF))
        {
            // A missing attribute gives "", which splits into one part and fails the length test.
            // "1.5;2" gives width 1.5 and height 2, while "1;2;3" returns Default.
            string[] parts = GetAttribute(Node, Name, "").Split(';');
            float width, height;
            if (parts.Length == 2
                && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out width)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out height))
            {
                return new SizeF(width, height);
            }
            return Default;
        }
    }
}
