namespace MiraRa.Geometry
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// Type converter for esgPoint. It reads "x,y" text and writes X and Y joined by the culture's
    /// list separator.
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
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            // A blank or whitespace-only string yields null, not a point.
            string text2 = text.Trim();
            if (text2.Length == 0)
            {
                return null;
            }
            if (culture == null)
            {
                culture = CultureInfo.CurrentCulture;
            }
            char ch = ',';
            char listSeparator = culture.TextInfo.ListSeparator[0];
            if (text2.IndexOf(listSeparator) >= 0)
            {
                ch = listSeparator;
            }
            // Splits on the culture's list separator when the text contains it and otherwise on a
            // comma, so each part must not itself contain the separator. Each part is parsed as a
            // double in the given culture.
            string[] strArray = text2.Split(new char[] { ch });
            double[] numArray = new double[strArray.Length];
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
            for (int i = 0; i < numArray.Length; i++)
            {
                numArray[i] = (double)converter.ConvertFromString(context, culture, strArray[i]);
            }
            // The count is checked only after every part is parsed. A non-numeric part throws from
            // the double converter first, while "1,2,3" parses and then fails here.
            if (numArray.Length != 2)
            {
                throw new ArgumentException("TextParseFailedFormat");
            }
            // Points parsed from text are always of type Vertex.
            return new esgPoint(numArray[0], numArray[1], PointTypes.Vertex);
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
                    // The separator is the list separator plus a space, for example "3, 4" when
                    // the list separator is a comma.
                    string separator = culture.TextInfo.ListSeparator + " ";
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
                    string[] textArray = new string[] { converter.ConvertToString(context, culture, p.X), converter.ConvertToString(context, culture, p.Y) };
                    return string.Join(separator, textArray);
                }
                if (destinationType == typeof(InstanceDescriptor))
                {
                    esgPoint p2 = (esgPoint)value;
                    // Produces a descriptor only if esgPoint has a constructor taking two ints.
                    // Otherwise control falls through to the base converter.
                    ConstructorInfo constructor = typeof(esgPoint).GetConstructor(new Type[] { typeof(int), typeof(int) });
                    if (constructor != null)
                    {
                        return new InstanceDescriptor(constructor, new object[] { p2.X, p2.Y });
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
            object obj2 = propertyValues["X"];
            object obj3 = propertyValues["Y"];
            // X and Y must both be boxed doubles. Ints or nulls are rejected.
            if (((obj2 == null) || (obj3 == null)) || !(obj2 is double) || !(obj3 is double))
            {
                throw new ArgumentException("PropertyValueInvalidEntry");
            }
            return new esgPoint((double)obj2, (double)obj3, PointTypes.Vertex);
        }

        /// <summary>
        /// Returning true lets a property grid rebuild the point through CreateInstance after X or
        /// Y is edited.
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(esgPoint), attributes);
            // Lists X before Y in the property grid.
            return properties.Sort(new string[] { "X", "Y" });
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
