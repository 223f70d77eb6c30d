namespace DXFImport
{
    /// <summary>
    /// INSERT entity: the block named BlockName placed at Point1, scaled by Scale and turned by
    /// Rotation degrees.
    /// </summary>
    public class DXFInsert : DXFVisibleEntity
    {
        public string BlockName;
        public SFPoint Scale = new SFPoint(1f, 1f, 1f);
        public float Rotation;

        public override void ReadProperty()
        {
            switch (Converter.FCode)
            {
                case 2: BlockName = Converter.FValue; break;
                case 41: Scale.X = Converter.FloatValue(); break;
                case 42: Scale.Y = Converter.FloatValue(); break;
                case 43: Scale.Z = Converter.FloatValue(); break;
                case 50: Rotation = Converter.FloatValue(); break;
                default: base.ReadProperty(); break;
            }
        }

        /// <summary>
        /// Hands the block's entities to Proc with this insert's transform put before the one of
        /// the inserts it lies in.
        /// </summary>
        public override void Invoke(CADEntityProc Proc, CADIterate Params)
        {
            DXFBlock Block = Converter.BlockByName(BlockName);
            if (Block == null || (layer != null && !layer.visible))
                return;
            CADIterate Inner = Params;
            Inner.matrix = DXFMatrix.Insert(Point1, Scale, Rotation).Multiply(Params.matrix);
            Inner.Scale = new SFPoint(Params.Scale.X * Scale.X, Params.Scale.Y * Scale.Y, Params.Scale.Z * Scale.Z);
            Inner.Insert = this;
            Block.Iterate(Proc, Inner);
        }
    }
}
