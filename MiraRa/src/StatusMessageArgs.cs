/*
 * Callback signature carrying a single status message string, returning nothing.
 */
namespace MiraRa
{
    public delegate void StatusMessageArgs(string Message);
}
