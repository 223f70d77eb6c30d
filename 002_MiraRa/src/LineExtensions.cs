namespace MiraRa
{
    /// <summary>
    /// Start and End combined with a bitwise OR equal Both, so the values can be tested as bits.
    /// </summary>
    public enum LineExtensions
    {
        Start = 1,
        End = 2,
        Both = 3
    }
}
