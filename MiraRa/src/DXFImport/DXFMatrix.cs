using System;

namespace DXFImport
{
    /// <summary>
    /// Plane transform of the points of a block insert: X' = X * M11 + Y * M21 + DX and
    /// Y' = X * M12 + Y * M22 + DY.
    /// </summary>
    public class DXFMatrix
    {
        public double M11, M12, M21, M22, DX, DY;

        public DXFMatrix(double M11, double M12, double M21, double M22, double DX, double DY)
        {
            this.M11 = M11;
            this.M12 = M12;
            this.M21 = M21;
            this.M22 = M22;
            this.DX = DX;
            this.DY = DY;
        }

        public static DXFMatrix Identity
        {
            get { return new DXFMatrix(1, 0, 0, 1, 0, 0); }
        }

        /// <summary>
        /// Scales by Scale, turns counterclockwise by Rotation degrees, then moves to Position:
        /// the transform of an INSERT.
        /// </summary>
        public static DXFMatrix Insert(SFPoint Position, SFPoint Scale, float Rotation)
        {
            double Angle = Rotation * Math.PI / 180.0;
            double Cos = Math.Cos(Angle);
            double Sin = Math.Sin(Angle);
            return new DXFMatrix(Scale.X * Cos, Scale.X * Sin, -Scale.Y * Sin, Scale.Y * Cos, Position.X, Position.Y);
        }

        /// <summary>
        /// This transform followed by M.
        /// </summary>
        public DXFMatrix Multiply(DXFMatrix M)
        {
            return new DXFMatrix(
                M11 * M.M11 + M12 * M.M21, M11 * M.M12 + M12 * M.M22,
                M21 * M.M11 + M22 * M.M21, M21 * M.M12 + M22 * M.M22,
                DX * M.M11 + DY * M.M21 + M.DX, DX * M.M12 + DY * M.M22 + M.DY);
        }

        public SFPoint PtXMat(SFPoint P)
        {
            return new SFPoint((float)(P.X * M11 + P.Y * M21 + DX), (float)(P.X * M12 + P.Y * M22 + DY), P.Z);
        }
    }
}
