namespace MiraRa
{
	/// <summary>
	/// The values are +1 and -1, so they can be used as signs. None (0) is what a file without a
	/// direction reads as.
	/// </summary>
	public enum ArcDirections
	{
		None = 0,
		Clockwise = 1,
		CounterClockwise = -1
	}
}
