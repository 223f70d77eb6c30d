using System;

namespace DXFImport
{
    /// <summary>
    /// ARC entity (centre Point1, radius, counterclockwise from startAngle to endAngle in
    /// degrees); a CIRCLE is read as an arc whose angles are equal. A and B are the semi-axes,
    /// ACos and ASin the direction of A: for an arc both axes are the radius along X.
    /// </summary>
    public class DXFArc : DXFVisibleEntity
    {
        public float radius;
        public float startAngle;
        public float endAngle;
        public float A, B, ASin, ACos;

        public override void ReadProperty()
        {
            switch (Converter.FCode)
            {
                case 40: radius = Converter.FloatValue(); break;
                case 50: startAngle = Converter.FloatValue(); break;
                case 51: endAngle = Converter.FloatValue(); break;
                default: base.ReadProperty(); break;
            }
        }

        public override void Loaded()
        {
            Params();
        }

        public virtual void Params()
        {
            A = radius;
            B = radius;
            ASin = 0f;
            ACos = 1f;
        }

        /// <summary>
        /// The point of the curve at Angle degrees (for an ellipse, its parameter angle).
        /// </summary>
        public SFPoint PointAt(float Angle)
        {
            double T = Angle * Math.PI / 180.0;
            double X = A * Math.Cos(T);
            double Y = B * Math.Sin(T);
            return new SFPoint((float)(Point1.X + X * ACos - Y * ASin), (float)(Point1.Y + X * ASin + Y * ACos), Point1.Z);
        }
    }
}
