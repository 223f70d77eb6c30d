/*
 * Callback signature reporting progress as an integer percent complete value.
 */
namespace MiraRa
{
    public delegate void ProgressChangedHandler(int PercentComplete);
}
