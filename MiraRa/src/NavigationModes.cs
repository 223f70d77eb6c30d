/*
 * Navigation choices; Pan is zero and therefore the default value.
 */
namespace MiraRa
{
    public enum NavigationModes
    {
        Pan = 0,
        Window = 1,
    }
}
