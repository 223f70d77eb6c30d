namespace ZennoRia
{
    /// <summary>
    /// The kind of piece the weld is in: a flat plate, a pipe wall between its inside and outside
    /// diameters, or geometry the user draws. Saved as its number in the workspace.
    /// </summary>
    public enum PieceTypeEnum
    {
        Plate = 0,
        IDOD = 1,
        Custom = 2
    }
}
