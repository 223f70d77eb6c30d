/*
 * Maps a number onto a blue-to-red colour ramp and builds straight blends between two colours.
 * ValueColor scales the value by ValueMin and ValueMax into 0..1 and picks one of four hue
 * segments. BlendColors is static and uses no instance state.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
namespace MiraRa {
    public class ColorSpectrum {
        public float ValueMax = 256F;
        public float ValueMin = 1F;
        public bool WrapSpectrum = true;

        public Color ValueColor(int Value) {
            return ValueColor((float)Value);
        }

        /// <summary>
        /// Amplitude colour: ValueMin is blue and ValueMax red, through cyan, green and yellow.
        /// With WrapSpectrum a value past either end wraps round into the range, else it clamps.
        /// </summary>
        public Color ValueColor(float Value) {
            float range = ValueMax - ValueMin;
            // A zero or negative range sends every value to 0, which is blue. With the defaults,
            // Value 128.5 gives f = 127.5 / 255 = 0.5, which is pure green.
            float f = range > 0 ? (Value - ValueMin) / range : 0;
            if (WrapSpectrum && (f < 0 || f > 1))
                f = f - (float)System.Math.Floor(f);
            f = System.Math.Max(0, System.Math.Min(1, f));
            // Hue runs from 240 (blue) down to 0 (red) in four equal steps of 60.
            float h = (1 - f) * 4;
            // f = 0 gives h = 4, which is capped to segment 3 with up = 255, so the result is (0,
            // 0, 255).
            int i = (int)System.Math.Min(3, System.Math.Floor(h));
            int up = (int)((h - i) * 255);
            switch (i) {
                case 3: return Color.FromArgb(0, 255 - up, 255);
                case 2: return Color.FromArgb(0, 255, up);
                case 1: return Color.FromArgb(255 - up, 255, 0);
                default: return Color.FromArgb(255, up, 0);
            }
        }

        public static Color[] BlendColors(Color ColorStart, Color ColorEnd, int Steps) {
            if (Steps < 2)
                Steps = 2;
            Color[] ca = new Color[Steps];
            int colorStart_R = ColorStart.R;
            int colorStart_G = ColorStart.G;
            int colorStart_B = ColorStart.B;
            // Each step is the difference divided by Steps, not Steps - 1. Red from 0 to 255 over
            // 4 steps gives 0, 63, 127, then 255, which is set directly.
            float stepR = (float)(ColorEnd.R - colorStart_R) / Steps;
            float stepG = (float)(ColorEnd.G - colorStart_G) / Steps;
            float stepB = (float)(ColorEnd.B - colorStart_B) / Steps;
            ca[0] = ColorStart;
            ca[Steps - 1] = ColorEnd;

            for (int i = 1; i < Steps - 1; i++) {
                // Interior colours are built from RGB alone, so they are opaque, and each channel
                // is truncated.
                ca[i] = Color.FromArgb((int)(colorStart_R + (stepR * i)),
                      (int)(colorStart_G + (stepG * i)),
                      (int)(colorStart_B + (stepB * i)));
            }
            return ca;
        }
    }
}
