/*
 * Bundles a scale point, a DXFMatrix and a DXFInsert into one struct.
 */
namespace DXFImport
{
	public struct CADIterate
	{
		public SFPoint Scale;
		public DXFMatrix matrix;
		public DXFInsert Insert;
	}
}
