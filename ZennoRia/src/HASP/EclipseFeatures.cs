namespace HASP
{
    /// <summary>
    /// Feature ids programmed on the HASP key.
    /// </summary>
    public enum EclipseFeatures
    {
        ZennoRia4_Standard = 1,
        ZennoRiaModuleZonal = 2
    }
}
