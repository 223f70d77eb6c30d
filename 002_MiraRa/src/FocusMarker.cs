namespace MiraRa
{
    /// <summary>
    /// None is the zero value, so an unset field means no marker.
    /// </summary>
    public enum FocusMarker
    {
        None,
        Depth,
        Projection,
        HalfPath
    }
}
