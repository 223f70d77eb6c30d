namespace SYTAREX.UI
{
    /// <summary>
    /// What a value control measures. A length can be shown scaled (see UnitsScales); each mode
    /// gives the unit shown when the control has no UnitLabel of its own. The designers name the
    /// same modes under several names, which are kept as equal members.
    /// </summary>
    public enum UnitModes
    {
        /// <summary>A plain number: no unit of its own, never scaled.</summary>
        Unknown,
        Scalar = Unknown,
        Count = Unknown,
        Native = Unknown,

        /// <summary>A length, stored in millimetres.</summary>
        Length,
        Linear = Length,
        Dim = Length,
        Distance = Length,
        MilliMeters = Length,
        Metric = Length,
        Standard = Length,

        /// <summary>An angle in degrees.</summary>
        Angle,
        Angular = Angle,
        Deg = Angle,
        Degrees = Angle,
        FixedAngle = Angle,

        /// <summary>A level in decibels.</summary>
        Decibel
    }
}
