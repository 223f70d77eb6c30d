namespace MiraRa
{
    /// <summary>
    /// None is the zero value, so an unset field means no marker. NoFocusMarker and Off are None.
    /// </summary>
    public enum FocusMarker
    {
        None,
        Depth,
        Projection,
        HalfPath,
        NoFocusMarker = None,
        Off = None
    }
}
