namespace MiraRa
{
    /// <summary>
    /// The true side of a point seen along a line from Start to End: Left lies at Angle + 90.
    /// esgLine.PointOnSide names the sides the other way round (its Left lies at Angle - 90), so
    /// RelativeSide.Left is the LineSides value PointOnSide returns for a point on the true left.
    /// An arc whose handle is dragged to the true left turns Clockwise and bulges there.
    /// </summary>
    public static class RelativeSide
    {
        public const LineSides Left = LineSides.Right;
    }
}
