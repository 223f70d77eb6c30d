namespace ZennoRia
{
    /// <summary>
    /// The wave mode a beam travels in through the piece, which picks the piece velocity it uses.
    /// Saved as its number: beamsets without the attribute read 1, Shear.
    /// </summary>
    public enum PieceVelocityMode
    {
        Longitudinal = 0,
        Shear = 1
    }
}
