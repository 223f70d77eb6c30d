namespace MiraRa
{
    /// <summary>
    /// Normal is the zero value and therefore the default.
    /// </summary>
    public enum PolylineAddMode
    {
        Normal = 0,
        Explode = 1,
        ExplodeCopy = 2
    }
}
