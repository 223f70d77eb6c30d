using System.Collections.Generic;

namespace DXFImport
{
    /// <summary>
    /// POLYLINE (Complex: its VERTEX entities follow it up to SEQEND) or LWPOLYLINE (not
    /// Complex: the vertices are its own groups 10, 20 and 42). Bit 1 of group 70 closes it.
    /// </summary>
    public class DXFPolyline : DXFVisibleEntity
    {
        public List<DXFVertex> Vertices = new List<DXFVertex>();
        public bool Closed;

        public override void ReadProperty()
        {
            switch (Converter.FCode)
            {
                case 70:
                    Closed = ((int)Converter.FloatValue() & 1) == 1;
                    break;
                case 10:
                    if (Complex)
                    {
                        base.ReadProperty();
                        break;
                    }
                    // Each group 10 of an LWPOLYLINE starts a new vertex.
                    DXFVertex V = new DXFVertex();
                    V.point.X = Converter.FloatValue();
                    Vertices.Add(V);
                    break;
                case 20:
                    if (Complex || Vertices.Count == 0)
                        base.ReadProperty();
                    else
                        Vertices[Vertices.Count - 1].point.Y = Converter.FloatValue();
                    break;
                case 42:
                    if (!Complex && Vertices.Count > 0)
                        Vertices[Vertices.Count - 1].Bulge = Converter.FloatValue();
                    break;
                default:
                    base.ReadProperty();
                    break;
            }
        }

        public override bool AddEntity(DXFEntity E)
        {
            if (!(E is DXFVertex))
                return false;
            Vertices.Add((DXFVertex)E);
            return true;
        }
    }
}
