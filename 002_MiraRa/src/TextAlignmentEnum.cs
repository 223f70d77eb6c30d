namespace MiraRa
{
    /// <summary>
    /// Listed by row (top, centre, bottom), then by column (left, centre, right), so each value is
    /// row times 3 plus column. For example, CR is 5.
    /// </summary>
    public enum TextAlignmentEnum
    {
        TL, TC, TR,
        CL, CC, CR,
        BL, BC, BR
    }
}
