namespace ZennoRia
{
    /// <summary>
    /// How the transducer couples to the piece: directly, through water, or through a wedge.
    /// </summary>
    public enum ProbeWedgeModes
    {
        Contact,
        Immersion,
        Wedge
    }
}
