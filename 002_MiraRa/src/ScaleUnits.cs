namespace MiraRa
{
    /// <summary>
    /// Metric is the zero value and therefore the default.
    /// </summary>
    public enum ScaleUnits
    {
        Metric,
        Imperial
    }
}
