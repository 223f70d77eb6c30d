namespace MiraRa
{
    /// <summary>
    /// Listed by row (top, centre, bottom), then by column (left, centre, right), so each value is
    /// row times 3 plus column. For example, CR is 5. The long names are the same values (Base is
    /// the bottom row).
    /// </summary>
    public enum TextAlignmentEnum
    {
        TL, TC, TR,
        CL, CC, CR,
        BL, BC, BR,
        TopLeft = TL, TopCenter = TC, TopRight = TR,
        MiddleLeft = CL, LeftMiddle = CL, Center = CC, MiddleCenter = CC, RightMiddle = CR,
        BottomLeft = BL, BottomCenter = BC, BottomRight = BR,
        BaseLeft = BL, BaseRight = BR
    }
}
