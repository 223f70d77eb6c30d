/*
 * Snap queries that return success and give the snapped point through out.
 */
namespace MiraRa
{
    public interface ISnapHelper
    {
        bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap);
        bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap);
    }
}
