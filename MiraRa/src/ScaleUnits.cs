namespace MiraRa
{
    /// <summary>
    /// Metric is the zero value and therefore the default. SU_Meter is Metric.
    /// </summary>
    public enum ScaleUnits
    {
        Metric,
        Imperial,
        SU_Meter = Metric
    }
}
