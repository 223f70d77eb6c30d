namespace ZennoRia
{
    /// <summary>
    /// The drawing's point of view: the side (cross section) or the top of the piece.
    /// </summary>
    public enum ViewModes
    {
        Side,
        Top
    }
}
