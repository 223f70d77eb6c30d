namespace MiraRa
{
    /// <summary>
    /// The side of a point seen along a line from Start to End, as esgLine.PointOnSide returns
    /// it: Left lies at Angle + 90. An arc whose handle is dragged to the left turns Clockwise
    /// and bulges there.
    /// </summary>
    public static class RelativeSide
    {
        public const LineSides Left = LineSides.Left;
    }
}
