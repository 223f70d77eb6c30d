/*
 * Delegate signature for a procedure that takes one DXFEntity and returns nothing.
 */
namespace DXFImport
{
	public delegate void CADEntityProc(DXFEntity Ent);
}
