namespace SYTAREX.UI
{
    /// <summary>
    /// How a length (UnitModes.Length) is shown: as stored, in millimetres, or in inches
    /// (stored millimetres divided by 25.4). Other modes are always shown as stored.
    /// </summary>
    public enum UnitsScales
    {
        /// <summary>Shown as stored, with the control's UnitLabel.</summary>
        None,
        none = None,
        Normal = None,
        Linear = None,
        Scale_1_0 = None,

        /// <summary>Shown in millimetres.</summary>
        mm,

        /// <summary>Shown in inches.</summary>
        US
    }
}
