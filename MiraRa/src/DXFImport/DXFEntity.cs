/*
 * Reads DXF layer and entity records, one group code at a time: each ReadProperty call switches on
 * the current code in Converter.FCode and parses Converter.FValue, ignoring codes it does not
 * list. DXFLayer then derives its visibility from its flags in Loaded.
 */
using System;
using System.Drawing;

namespace DXFImport
{
  public class DXFLayer:DXFEntity
  {
    public Byte flags = 0;
    public Color color = DXFConst.clByLayer;
    public String name = "";
    public bool visible = false;

    public override void ReadProperty()
    {
      switch (Converter.FCode)
      {
        case 70: //Flags
          flags = (Byte)Converter.FloatValue();
          break;
        case 2: //LayerName
          // A null value becomes an empty name, so name is never null.
          name = Converter.FValue ?? "";
          break;
        case 62: //COLOR
          color = CADImage.IntToColor(Convert.ToInt32(Converter.FValue, Converter.N));
          break;
      }
    }

    public override void Loaded()
    {
      // Only the lowest flag bit is tested: flags 0 or 2 give visible = true, while flags 1 or 3
      // give visible = false.
      if ((flags & 1) == 0)
        visible = true;
      else
        visible = false;
    }
  }

  public class DXFVisibleEntity: DXFEntity
  {
    public SFPoint Point1 = new SFPoint();

    public override void ReadProperty()
    {
      switch (Converter.FCode)
      {
        case 8: //LayerName
          // The layer is resolved by name through the converter, not stored as text.
          layer = Converter.LayerByName((string)Converter.FValue);
          break;
        case 10: //X
          Point1.X = Convert.ToSingle(Converter.FValue, Converter.N);
          break;
        case 20: //Y
          Point1.Y = Convert.ToSingle(Converter.FValue, Converter.N);
          break;
        case 62: //COLOR
          FColor = CADImage.IntToColor(Convert.ToInt32(Converter.FValue, Converter.N));
          break;
        // Case 9 does nothing, which has the same effect as an unlisted code.
        case 9: //Variable name for Header Section
          break;
      }
    }
  }
}
