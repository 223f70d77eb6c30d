/*
 * Text color and scale contract; esgGroup forwards both to members implementing it.
 */
using System.Drawing;

namespace MiraRa
{
	public interface IGeometryText
	{
		Color TextColor
		{
			get;
			set;
		}
		float TextScale
		{
			get;
			set;
		}
	}
}
