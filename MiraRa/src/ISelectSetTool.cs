namespace MiraRa
{
    /// <summary>
    /// Marks a tool that works on the selection set or the view (pointer, pan, window, rotate,
    /// move) instead of drawing a new graphic. While one is active, a double click on the surface
    /// reports the selected graphic through RenderSurface.GeometryDoubleClick.
    /// </summary>
    interface ISelectSetTool
    {
    }
}
