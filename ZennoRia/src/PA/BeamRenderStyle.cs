namespace ZennoRia.PA
{
    /// <summary>
    /// How a beamset's beams are drawn: as lines in the beamset's colours, with the band between
    /// neighbouring beams shaded in its fill colour, or each leg in the colour list of the options.
    /// </summary>
    public enum BeamRenderStyle
    {
        SolidBeam,
        Coverage,
        ColorList
    }
}
