namespace MiraRa
{
    /// <summary>
    /// An event that carries only its sender, such as a selection or material change.
    /// </summary>
    public delegate void SimpleEventHandler(object Sender);
}
