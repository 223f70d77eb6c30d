namespace DXFImport
{
    /// <summary>
    /// Vertex of a polyline. Bulge (group 42) bends the segment to the next vertex into an arc:
    /// the tangent of a quarter of its angle, positive counterclockwise; 0 is straight.
    /// </summary>
    public class DXFVertex : DXFCustomVertex
    {
        public float Bulge;

        public override void ReadProperty()
        {
            if (Converter.FCode == 42)
                Bulge = Converter.FloatValue();
            else
                base.ReadProperty();
        }
    }
}
