namespace SYTAREX.UI
{
    /// <summary>
    /// The unit that lengths are preferably shown in: millimetres or inches.
    /// </summary>
    public enum ValueScaleUnit
    {
        MM,
        IN
    }
}
