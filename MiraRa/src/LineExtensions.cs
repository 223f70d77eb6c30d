namespace MiraRa
{
    /// <summary>
    /// Start and End combined with a bitwise OR equal Both, so the values can be tested as bits.
    /// At extends the end only; ExtendBothDirections is Both.
    /// </summary>
    public enum LineExtensions
    {
        Start = 1,
        End = 2,
        Both = 3,
        At = End,
        ExtendBothDirections = Both
    }
}
