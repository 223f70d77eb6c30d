using System.Globalization;

namespace SYTAREX.Services
{
    /// <summary>Converts typed-in text to numbers without throwing: text that does not parse gives 0.</summary>
    public static class SafeDataCaster
    {
        /// <summary>The number in the text, read in the current culture; 0 when it is not a number.</summary>
        public static float ToFloat(string Text)
        {
            float value;
            return float.TryParse(Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value) ? value : 0f;
        }
    }
}
