/*
 * Internal contract with parameterless AppendPoint and TruncatePoint methods, nothing else.
 */
namespace MiraRa
{
    interface IPolyHelper
    {
        void AppendPoint();
        void TruncatePoint();
    }
}
