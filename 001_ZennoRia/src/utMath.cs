using System;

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
            return Degrees * Math.PI / 180.0;
        }

        /// <summary>
        /// Radians to degrees: pi / 2 gives 90.
        /// </summary>
        public static double Degrees(double Radians)
        {
            return Radians * 180.0 / Math.PI;
        }
    }
}
