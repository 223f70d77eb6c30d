namespace MiraRa
{
	/// <summary>
	/// The values are +1 and -1, so they can be used as signs.
	/// </summary>
	public enum ArcDirections
	{
		Clockwise = 1,
		CounterClockwise = -1
	}
}
