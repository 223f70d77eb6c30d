/*
 * Converts esgPoint values to and from text for designers and property grids, and lets them
 * rebuild a point from edited X and Y values. Text input is split into parts, each parsed as a
 * double in the given culture, and exactly two parts make a Vertex point. Text output joins X and
 * Y with the culture's list separator and a space. CreateInstance and GetProperties work together
 * so a grid can list X before Y and build a new point from them.
 */
namespace MiraRa.Geometry
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// Type converter for esgPoint. It reads X and Y joined by the culture's list separator or a
    /// comma, and writes them joined by the list separator.
    /// </summary>
    public class PointPConverter : TypeConverter
    {
        // Methods
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string input goes to the base class, which throws for types it cannot convert.
            // Blank or whitespace-only text yields null rather than a point.
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            string trimmed = text.Trim();
            if (trimmed.Length == 0)
            {
                return null;
            }
            if (culture == null)
            {
                culture = CultureInfo.CurrentCulture;
            }
            // Example: in a culture whose list separator is ';', "1,5;2" splits on ';' and parses
            // as 1.5 and 2. Text with no ';' falls back to splitting on the comma.
            char separator = ',';
            char listSeparator = culture.TextInfo.ListSeparator[0];
            if (trimmed.IndexOf(listSeparator) >= 0)
            {
                separator = listSeparator;
            }
            // Splits on the culture's list separator when the text contains it and otherwise on a
            // comma, so each part must not itself contain the separator. Each part is parsed as a
            // double in the given culture.
            string[] parts = trimmed.Split(new char[] { separator });
            double[] values = new double[parts.Length];
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
            for (int i = 0; i < values.Length; i++)
            {
                // Parsing runs before the count check, so a non-numeric part fails in the double
                // converter. A well-formed but wrong-sized input such as "1,2,3" parses all three
                // parts and then throws below.
                values[i] = (double)converter.ConvertFromString(context, culture, parts[i]);
            }
            if (values.Length != 2)
            {
                throw new ArgumentException("TextParseFailedFormat");
            }
            return new esgPoint(values[0], values[1], PointTypes.Vertex);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            if (value is esgPoint)
            {
                if (destinationType == typeof(string))
                {
                    esgPoint p = (esgPoint)value;
                    if (culture == null)
                    {
                        culture = CultureInfo.CurrentCulture;
                    }
                    string separator = culture.TextInfo.ListSeparator + " ";
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
                    string[] parts = new string[] { converter.ConvertToString(context, culture, p.X), converter.ConvertToString(context, culture, p.Y) };
                    return string.Join(separator, parts);
                }
                // The InstanceDescriptor is built only if esgPoint has a constructor taking two
                // ints; otherwise the call falls through to the base ConvertTo.
                if (destinationType == typeof(InstanceDescriptor))
                {
                    esgPoint p = (esgPoint)value;
                    ConstructorInfo constructor = typeof(esgPoint).GetConstructor(new Type[] { typeof(int), typeof(int) });
                    if (constructor != null)
                    {
                        return new InstanceDescriptor(constructor, new object[] { p.X, p.Y });
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            if (propertyValues == null)
            {
                throw new ArgumentNullException("propertyValues");
            }
            // Both entries must be present and boxed as double. A null entry, or another numeric
            // type such as a boxed int, throws ArgumentException.
            object x = propertyValues["X"];
            object y = propertyValues["Y"];
            if (((x == null) || (y == null)) || !(x is double) || !(y is double))
            {
                throw new ArgumentException("PropertyValueInvalidEntry");
            }
            return new esgPoint((double)x, (double)y, PointTypes.Vertex);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Sorting by the names X and Y lists those two first, in that order, when a property
            // grid expands the point.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(esgPoint), attributes);
            return properties.Sort(new string[] { "X", "Y" });
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
