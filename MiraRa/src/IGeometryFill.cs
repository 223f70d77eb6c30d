namespace MiraRa
{
	/// <summary>
	/// Marks a shape whose inside takes the fill colour (its FillStyle), so the fill colour
	/// control is enabled when one is selected.
	/// </summary>
	public interface IGeometryFill
	{
	}
}
