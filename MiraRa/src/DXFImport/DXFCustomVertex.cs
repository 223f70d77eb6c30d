/*
 * Parses one group code at a time into a vertex position, storing codes 10, 20 and 30 as the
 * point's X, Y and Z.
 */
namespace DXFImport
{
    public class DXFCustomVertex : DXFVisibleEntity
    {
        #region Public Fields

        public SFPoint point;

        #endregion Public Fields

        public override void ReadProperty()
        {
            switch (Converter.FCode)
            {
                case 10: point.X = Converter.FloatValue(); break;

                case 20: point.Y = Converter.FloatValue(); break;

                case 30: point.Z = Converter.FloatValue(); break;

                // Other codes go to the base reader, so shared entity properties are still parsed.
                default: base.ReadProperty(); break;
            }
        }
    }
}
