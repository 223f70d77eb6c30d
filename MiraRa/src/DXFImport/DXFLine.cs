/*
 * Reads a DXF line's end point from group codes 11 and 21 and draws the segment from the converted
 * start to end point with a one-pixel pen in the entity's color when visible.
 */
using System;

namespace DXFImport {

    public class DXFLine : DXFVisibleEntity {
        new public SFPoint Point2 = new SFPoint();
	public override void Draw(System.Drawing.Graphics G) {
		SFPoint P1, P2;
        System.Drawing.Color Color = DXFConst.EntColor(this, Converter.FParams.Insert);
		P1 = Converter.GetPoint(Point1);
		P2 = Converter.GetPoint(Point2);
        if (FVisible) G.DrawLine(new System.Drawing.Pen(Color, 1), P1.X, P1.Y, P2.X, P2.Y);
	}

    public override void ReadProperty()
    {
        switch (Converter.FCode)
        {
            case 11:
                Point2.X = Convert.ToSingle(Converter.FValue, Converter.N);  break;
            case 21:
                Point2.Y = Convert.ToSingle(Converter.FValue, Converter.N);  break;
            // Every other group code, including the start point, goes to the base reader.
            default:                   
                base.ReadProperty();   break;
	    }
    }

  }
}
