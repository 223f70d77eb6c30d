namespace MiraRa
{
    /// <summary>
    /// Center is the zero value, so an unset field means centred.
    /// </summary>
    public enum FitAlignment
    {
        Center = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4
    }
}
