namespace SYTAREX.UI.Services
{
    /// <summary>
    /// A control or component that localizes itself. The localization walk hands it the service
    /// instead of walking into its children.
    /// </summary>
    public interface ILocalize
    {
        void Localize(sytarexLocalization Service);
    }
}
