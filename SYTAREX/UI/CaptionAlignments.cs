namespace SYTAREX.UI
{
    /// <summary>
    /// Where a caption sits in its column at the left of a value control: flush left, or flush
    /// right against the value.
    /// </summary>
    public enum CaptionAlignments
    {
        Left,
        Beginning = Left,
        LeftRight
    }
}
