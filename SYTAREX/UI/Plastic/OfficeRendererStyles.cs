namespace SYTAREX.UI.Plastic
{
    /// <summary>The look a Plastic strip is drawn in.</summary>
    public enum OfficeRendererStyles
    {
        /// <summary>The application-wide renderer (ToolStripManager.Renderer).</summary>
        Default,
        /// <summary>The blue Office 2007 colours.</summary>
        Office2007,
        /// <summary>The Plastic shapes in the system colours.</summary>
        System,
        /// <summary>The silver Visio 2007 colours.</summary>
        Visio2007
    }
}
