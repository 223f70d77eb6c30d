using MiraRa;

namespace ZennoRia
{
    /// <summary>
    /// Angle conversions for the UT calculations.
    /// </summary>
    public static class utMath
    {
        /// <summary>
        /// Degrees to radians: 180 gives pi.
        /// </summary>
        public static double Radians(double Degrees)
        {
            return esgMath.Radians(Degrees);
        }

        /// <summary>
        /// Radians to degrees: pi / 2 gives 90.
        /// </summary>
        public static double Degrees(double Radians)
        {
            return esgMath.Degrees(Radians);
        }
    }
}
