namespace MiraRa
{
    /// <summary>
    /// Center is the zero value, so an unset field means centred. Screen_Center is the same fit;
    /// Beam_Index fits the drawing with the index point (world X = 0) at the middle of the view.
    /// </summary>
    public enum FitAlignment
    {
        Center = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
        Screen_Center = Center,
        Beam_Index = 5
    }
}
