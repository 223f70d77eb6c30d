namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// The look of a GroupBox caption: Caption, a framed box with its caption on the frame; Flat,
    /// the caption over a rule; Header, the caption in a shaded band.
    /// </summary>
    public enum GroupBoxStyles
    {
        Caption,
        Flat,
        Header
    }
}
