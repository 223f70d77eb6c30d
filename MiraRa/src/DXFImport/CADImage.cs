using System;
using System.Drawing;

namespace DXFImport
{
    /// <summary>
    /// Colour lookup for DXF drawings.
    /// </summary>
    public static class CADImage
    {
        private static readonly int[] Grays = { 51, 80, 105, 130, 190, 255 };
        private static readonly double[] Shades = { 1.0, 0.8, 0.6, 0.5, 0.3 };

        /// <summary>
        /// Colour of an AutoCAD colour index (group 62). 0 is by block, 256 by layer; a negative
        /// index (a layer switched off) gives the colour of its absolute value. 1 to 9 are the
        /// standard colours (7, white on a dark screen, is black here); 10 to 249 run through
        /// the hues in steps of 15 degrees, ten to a hue: five shades, each full and pale (odd
        /// index); 250 to 255 are grays.
        /// </summary>
        public static Color IntToColor(int Index)
        {
            Index = Math.Abs(Index);
            switch (Index)
            {
                case 0: return DXFConst.clByBlock;
                case 256: return DXFConst.clByLayer;
                case 1: return Color.FromArgb(255, 0, 0);
                case 2: return Color.FromArgb(255, 255, 0);
                case 3: return Color.FromArgb(0, 255, 0);
                case 4: return Color.FromArgb(0, 255, 255);
                case 5: return Color.FromArgb(0, 0, 255);
                case 6: return Color.FromArgb(255, 0, 255);
                case 7: return Color.FromArgb(0, 0, 0);
                case 8: return Color.FromArgb(128, 128, 128);
                case 9: return Color.FromArgb(192, 192, 192);
            }
            if (Index > 256)
                return DXFConst.clNone;
            if (Index >= 250)
                return Color.FromArgb(Grays[Index - 250], Grays[Index - 250], Grays[Index - 250]);

            double Hue = (Index / 10 - 1) * 15 / 60.0;
            double Value = Shades[(Index % 10) / 2];
            // Full saturation: the hue's sector gives which channel is at Value, which rises or
            // falls and which is 0.
            double Ramp = Value * (1 - Math.Abs(Hue % 2 - 1));
            double[] RGB;
            switch ((int)Hue)
            {
                case 0: RGB = new double[] { Value, Ramp, 0 }; break;
                case 1: RGB = new double[] { Ramp, Value, 0 }; break;
                case 2: RGB = new double[] { 0, Value, Ramp }; break;
                case 3: RGB = new double[] { 0, Ramp, Value }; break;
                case 4: RGB = new double[] { Ramp, 0, Value }; break;
                default: RGB = new double[] { Value, 0, Ramp }; break;
            }
            for (int i = 0; i < 3; i++)
            {
                // The pale shade lies halfway between the full colour and gray of the same value.
                if (Index % 2 == 1)
                    RGB[i] += (Value - RGB[i]) / 2;
                RGB[i] *= 255;
            }
            return Color.FromArgb((int)RGB[0], (int)RGB[1], (int)RGB[2]);
        }
    }
}
