/*
 * The two sides of a line; Right is zero, the default.
 */
namespace MiraRa
{
    public enum LineSides
    {
        Right,
        Left
    }
}
