/*
 * A two-dimensional point value type with double coordinates, where NaN in both coordinates marks
 * it as empty. It converts to and from the System.Drawing point types, supports adding and
 * subtracting points, projects by distance and angle in degrees, measures angles, scales about a
 * reference point and reads and writes a culture-neutral "x,y!type" text form. The main
 * constructor turns NaN into 0, so NaN coordinates come only from EmptyPoint, Invalidate or the
 * XMLString setter. Equality compares X and Y exactly and ignores PointType.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;

namespace MiraRa
{
    /// <summary>
    /// Sequential layout keeps the fields in declaration order: PointType, then _X, then _Y.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct esgPoint : IEquatable<esgPoint>
    {
        [System.ComponentModel.Description("The horizontal location of the point.")]
        public double X { get { return _X; } set { _X = value; } }
        [System.ComponentModel.Description("The vertical location of the point.")]
        public double Y { get { return _Y; } set { _Y = value; } }
        public PointTypes PointType;

        double _X;
        double _Y;

        /// <summary>
        /// NaN arguments become 0 through Validate, so this constructor never produces an empty
        /// point.
        /// </summary>
        public esgPoint(double X, double Y,PointTypes PointType = PointTypes.Vertex)
        {
            _X = X; 
            _Y = Y;
            this.PointType = PointType;
            this.Validate();
        }
        /// <summary>
        /// true gives an empty point with NaN coordinates; false gives the origin.
        /// </summary>
        public esgPoint(bool Empty)
        {
            PointType = PointTypes.Vertex;
            if (Empty)
            {
                _X = double.NaN;
                _Y = double.NaN;
                return;
            }
            _X = 0;
            _Y = 0;
        }

        public static esgPoint EmptyPoint { get { return new esgPoint(true); } }
        /// <summary>
        /// Needs both coordinates to be NaN. A point with only one NaN is neither empty nor valid.
        /// </summary>
        public bool IsEmpty 
        { 
            get
            {
                return (double.IsNaN(_X) && double.IsNaN(_Y));
            }          
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsValid
        {
            get
            {
                return !(double.IsNaN(_X) || double.IsNaN(_Y));
            }
        }
        /// <summary>
        /// NaN never equals NaN, so an empty point is not equal even to another empty point.
        /// </summary>
        public bool Equals(esgPoint esgPoint)
        {
            return (this._X == esgPoint._X) && (this._Y == esgPoint._Y);
        }
        public static implicit operator esgPoint(PointF Value)
        {
            return new esgPoint(Value.X,Value.Y,PointTypes.Vertex);
        }
        /// <summary>
        /// Converting to PointF narrows the coordinates to float precision.
        /// </summary>
        public static implicit operator PointF(esgPoint Value)
        {
            return new PointF((float)Value.X, (float)Value.Y);
        }
        public static implicit operator esgPoint(Point Value)
        {
            return new esgPoint(Value.X, Value.Y, PointTypes.Vertex);
        }
        /// <summary>
        /// The int cast truncates toward zero. For example, (2.7, -2.7) becomes (2, -2).
        /// </summary>
        public static implicit operator Point(esgPoint Value)
        {
            return new Point((int)Value.X,(int)Value.Y);
        }

        public static bool operator == (esgPoint left,esgPoint right)
        {
            return ((left.X == right.X) && (left.Y == right.Y));
        }
        public static bool operator != (esgPoint left,esgPoint right)
        {
            return !(left == right);
        }
        /// <summary>
        /// The results of both operators use the default Vertex point type.
        /// </summary>
        public static esgPoint operator - (esgPoint left,esgPoint right)
        {
            return new esgPoint(left.X - right.X,left.Y - right.Y);
        }
        public static esgPoint operator + (esgPoint left,esgPoint right)
        {
            return new esgPoint(left.X + right.X,left.Y + right.Y);
        }

        public override bool Equals(object obj)
        {
            if (obj is esgPoint)
            {
                return Equals((esgPoint)obj);
            }
            else return false;
        }
        /// <summary>
        /// Equal points have equal X and Y, so they hash the same, which keeps this consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return (X.GetHashCode() + (29 * Y.GetHashCode()));
        }
        /// <summary>
        /// Two decimals in the current culture, for example (1.234, 5) gives "(1.23,5.00)". The
        /// decimal separator follows the culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format("({0},{1})", X.ToString("0.00"), Y.ToString("0.00"));
        }
        public esgPoint Offset(esgPoint Point)
        {
            return new esgPoint(X + Point.X, Y + Point.Y,PointType);
        }
        public esgPoint Offset(double X, double Y)
        {
            return new esgPoint(_X + X, _Y + Y, PointType);
        }

        /// <summary>
        /// Meant to be called for each candidate point in turn. Each closer match narrows the
        /// tolerance, so after the loop XAlign and YAlign hold the nearest candidate coordinates
        /// within the starting tolerance. Ties keep the earlier match.
        /// </summary>
        public void AlignHelper(esgPoint PointRef,
                                ref double XTollerance,
                                ref double YTollerance,
                                ref double XAlign,
                                ref double YAlign)
        {
            double Xdif = Math.Abs(PointRef.X - this.X);
            if (Xdif < XTollerance)
            {
                XAlign = this.X;
                XTollerance = Xdif;
            }
            double Ydif = Math.Abs(PointRef.Y - this.Y);
            if (Ydif < YTollerance)
            {
                YAlign = this.Y;
                YTollerance = Ydif;
            }
        }

        /// <summary>
        /// The angle is first brought into [0, 360), so 450 acts as 90 (Y + Distance) and -90 acts
        /// as 270. The exact axis angles skip trigonometry and return Vertex points, ignoring the
        /// PointType argument.
        /// </summary>
        public esgPoint Project(double Distance, double Angle, PointTypes PointType = PointTypes.Vertex)
        {
            while (Angle >= 360) Angle -= 360;
            while (Angle < 0) Angle += 360;
            if (Angle == 0) return new esgPoint(_X + Distance, _Y,PointTypes.Vertex);
            if (Angle == 270) return new esgPoint(_X, _Y - Distance,PointTypes.Vertex);
            if (Angle == 180) return new esgPoint(_X - Distance, _Y,PointTypes.Vertex);
            if (Angle == 90) return new esgPoint(_X, _Y + Distance,PointTypes.Vertex);

            return new esgPoint(_X + Distance * Math.Cos(Angle * Math.PI / 180),
                                _Y + Distance * Math.Sin(Angle * Math.PI / 180),
                                PointType);
        }
        /// <summary>
        /// There is no angle normalisation here, so -90 or 450 go through cos and sin instead of
        /// the exact axis shortcuts.
        /// </summary>
        public static esgPoint Project(double X, double Y, double Distance, float Angle, PointTypes PointType = PointTypes.Vertex)
        {
            if (Angle == 0) return new esgPoint(X + Distance, Y,PointTypes.Vertex);
            if (Angle == 180) return new esgPoint(X - Distance, Y,PointTypes.Vertex);
            if (Angle == 90) return new esgPoint(X, Y + Distance,PointTypes.Vertex);
            if (Angle == 270) return new esgPoint(X, Y - Distance,PointTypes.Vertex);
            return new esgPoint(X + Distance * Math.Cos(Angle * Math.PI / 180),
                                Y + Distance * Math.Sin(Angle * Math.PI / 180), PointType);
        }
        public static esgPoint Project(esgPoint Point, double Distance, float Angle, PointTypes PointType = PointTypes.Vertex)
        {
            if (Angle == 0) return new esgPoint(Point.X + Distance, Point.Y,PointTypes.Vertex);
            if (Angle == 180) return new esgPoint(Point.X - Distance, Point.Y,PointTypes.Vertex);
            if (Angle == 90) return new esgPoint(Point.X, Point.Y + Distance,PointTypes.Vertex);
            if (Angle == 270) return new esgPoint(Point.X, Point.Y - Distance,PointTypes.Vertex);
            return new esgPoint(Point.X + Distance * Math.Cos(Angle * Math.PI / 180),
                                Point.Y + Distance * Math.Sin(Angle * Math.PI / 180), PointType);
        }
        public double Distance(esgPoint RefPoint)
        {
            return esgMath.Distance(this, RefPoint);
        }
        public double Distance(ref esgPoint RefPoint)
        {
            return esgMath.Distance(this, RefPoint);
        }
        /// <summary>
        /// Computes the angle from this point to RefPoint in degrees. The atan2 of the absolute
        /// differences gives 0 to 90, which is then mirrored into the right quadrant. From (0,0),
        /// the point (-1,1) gives 135, (1,0) gives 360 rather than 0, and an identical point gives
        /// 180.
        /// </summary>
        public double Angle(ref esgPoint RefPoint)
        {
            double X = Math.Abs(_X - RefPoint.X);
            double Y = Math.Abs(_Y - RefPoint.Y);
            double A = (180/Math.PI)*(Math.Atan2(Y , X));

            if ((RefPoint.X <= _X) && (RefPoint.Y >= _Y)) A = 180 - A;
            else if ((RefPoint.X <= _X) && (RefPoint.Y <= _Y)) A = 180 + A;
            else if ((RefPoint.X >= _X) && (RefPoint.Y <= _Y)) A = 360 - A;

            return A;
        }
        /// <summary>
        /// Uses the same quadrant logic as the ref overload, returned as a float.
        /// </summary>
        public float Angle(esgPoint RefPoint)
        {
            double X = Math.Abs(_X - RefPoint.X);
            double Y = Math.Abs(_Y - RefPoint.Y);
            double A = (180/Math.PI)*(Math.Atan2(Y , X));

            if ((RefPoint.X <= _X) && (RefPoint.Y >= _Y)) A = 180 - A;
            else if ((RefPoint.X <= _X) && (RefPoint.Y <= _Y)) A = 180 + A;
            else if ((RefPoint.X >= _X) && (RefPoint.Y <= _Y)) A = 360 - A;

            return (float)A;
        }

        /// <summary>
        /// Replaces each NaN coordinate with 0 separately.
        /// </summary>
        public void Validate()
        {
            if (double.IsNaN(_X)) _X = 0;
            if (double.IsNaN(_Y)) _Y = 0;
            
        }
        /// <summary>
        /// Makes the point empty, so IsEmpty becomes true.
        /// </summary>
        public void Invalidate()
        {
            _X = double.NaN;
            _Y = double.NaN;
        }
        
        /// <summary>
        /// The edges count as inside.
        /// </summary>
        public bool InRectangle(RectangleF rect)
        {
            return (_X >= rect.Left && _X <= rect.Right && _Y >= rect.Top && _Y <= rect.Bottom);
        }

        /// <summary>
        /// Scales about RefPoint in place, for example (2,3) about (0,0) with 2 and 0.5 gives
        /// (4,1.5). Because this is a struct, calling it on a copy leaves the original unchanged.
        /// </summary>
        public void Scale(esgPoint RefPoint,double ScaleX,double ScaleY)
        {
            if (_X != RefPoint.X) _X = RefPoint.X + (this.X - RefPoint.X) * ScaleX;
            if (_Y != RefPoint.Y) _Y = RefPoint.Y + (this.Y - RefPoint.Y) * ScaleY;
        }

        /// <summary>
        /// The format is "x,y!type", with PointType as an integer.
        /// </summary>
        internal string XMLString
        {
            get
            {
                return string.Format("{0},{1}!{2}",
                    _X.ToString(esgMath.NeutralNumberFormat),
                    _Y.ToString(esgMath.NeutralNumberFormat),
                    (int)PointType);  
            }
            set
            {
                string[] wrds;
                // The "!type" part is optional; without it, PointType keeps its current value.
                if (value.Contains("!"))
                {
                    wrds = value.Split('!');
                    PointType = (PointTypes)int.Parse(wrds[1]);
                    value = wrds[0];
                }
                // Malformed text throws: a missing comma gives an index error, and a bad number
                // gives a FormatException.
                wrds = value.Split(',');  
                _X = double.Parse(wrds[0],esgMath.NeutralNumberFormat);
                _Y = double.Parse(wrds[1],esgMath.NeutralNumberFormat);             
            }
        }
    }
}
