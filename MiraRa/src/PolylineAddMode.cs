namespace MiraRa
{
    /// <summary>
    /// Normal is the zero value and therefore the default (Default). The other values are bits:
    /// esgLayer adds a polyline in any mode but Default as one graphic per segment.
    /// </summary>
    public enum PolylineAddMode
    {
        Normal = 0,
        Explode = 1,
        ExplodeCopy = 2,
        Default = Normal,
        AddReflectiveElements = 4,
        NewData = 8,
        ReverseOrder = 16
    }
}
