/*
 * Text scale modes; World is zero and therefore the default value.
 */
namespace MiraRa
{
    public enum TextScaleModes
    {
        World,
        Screen
    }
}
