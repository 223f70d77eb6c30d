namespace ZennoRia
{
    /// <summary>
    /// An object that can describe itself as a VRML scene fragment for the 3D export.
    /// </summary>
    public interface IVRML
    {
        string BuildVRML();
    }
}
