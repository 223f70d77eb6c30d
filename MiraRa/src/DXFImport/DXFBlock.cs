/*
 * Reads a DXF block's properties: group code 2 sets Name, and every other code is left to the
 * DXFGroup handling.
 */
using System;

namespace DXFImport
{
    public class DXFBlock : DXFGroup
    {
        public string Name;

        public override void ReadProperty()
        {
            switch (base.Converter.FCode)
            {
                case 2:
                    this.Name = base.Converter.FValue;
                    break;
                default:
                    base.ReadProperty();
                    return;
            }
        } 
    }
}
