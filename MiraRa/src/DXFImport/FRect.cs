/*
 * Rectangle struct holding scalar edges, two z values and two corner points; nothing here keeps
 * them in step.
 */
namespace DXFImport
{
	public struct FRect
	{
		public float left;
		public float top;
		public float z1;
		public float right;
		public float bottom;
		public float z2;
		public SFPoint topLeft;
		public SFPoint bottomRight;
	}
}
