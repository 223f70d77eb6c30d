namespace MiraRa
{
    /// <summary>
    /// CenterMouse is the zero value and therefore the default.
    /// </summary>
    public enum MouseZoomModes
    {
        CenterMouse = 0,
        CenterScreen = 1,
        None = 2
    }
}
