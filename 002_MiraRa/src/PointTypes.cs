namespace MiraRa
{
    /// <summary>
    /// esgGroup creates its handles as Vertex points.
    /// </summary>
    public enum PointTypes
    {
        Vertex,
        Arc,
    }
}
