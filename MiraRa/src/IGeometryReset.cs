/*
 * Contract with one parameterless Reset method and no other members.
 */
namespace MiraRa
{
	public interface IGeometryReset
	{
		void Reset();
	}
}
