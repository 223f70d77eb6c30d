namespace ZennoRia
{
    /// <summary>
    /// A notification without arguments, e.g. a beamset's calculated values changed.
    /// </summary>
    public delegate void BasicEventHandler();
}
