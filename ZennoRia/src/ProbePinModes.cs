namespace ZennoRia
{
    /// <summary>
    /// How a probe sits on a pipe (IDOD) piece: free, or pinned to the inner or the outer wall.
    /// </summary>
    public enum ProbePinModes
    {
        PinNone,
        PinID,
        PinOD
    }
}
