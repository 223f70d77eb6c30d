/*
 * Align takes a reference point and buffer, returning four values through ref arguments.
 */
namespace MiraRa
{
    public interface IAlignmentHelper
    {
        void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign, ref double YAlign);
    }
}
