/*
 * Defines a point struct and a Complex group entity that keeps child DXF entities in insertion
 * order and hands a callback to each of them through Invoke.
 */
using System.Collections;

namespace DXFImport
{
    public struct SFPoint
    {
        public float X;
        public float Y;
        public float Z;
        public SFPoint(float X, float Y, float Z)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
        }
    }

    public class DXFGroup : DXFEntity
    {
        public ArrayList Entities = new ArrayList();

        public DXFGroup()
        {
            this.Complex = true;
        }
        public override bool AddEntity(DXFEntity E)
        {
            Entities.Add(E);
            // A null child is still stored; the return value only reports whether it was non-null.
            return E != null;
        }
        public void Iterate(CADEntityProc Proc, CADIterate Params)
        {
            foreach (DXFEntity E in Entities)
            {
                E.Invoke(Proc, Params);
            }
        }
    }
}
