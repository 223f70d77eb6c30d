namespace MiraRa
{
    /// <summary>
    /// esgGroup creates its handles as Vertex points. Beam, Clear, Normal and utPoint are plain
    /// vertices under the names the beam, weld and probe code give them.
    /// </summary>
    public enum PointTypes
    {
        Vertex,
        Arc,
        Beam = Vertex,
        Clear = Vertex,
        Normal = Vertex,
        utPoint = Vertex
    }
}
