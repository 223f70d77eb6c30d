namespace MiraRa
{
    /// <summary>
    /// CenterMouse is the zero value and therefore the default. MouseWheelClickZoom zooms one step
    /// per wheel click about the mouse, as CenterMouse does.
    /// </summary>
    public enum MouseZoomModes
    {
        CenterMouse = 0,
        CenterScreen = 1,
        None = 2,
        MouseWheelClickZoom = CenterMouse
    }
}
