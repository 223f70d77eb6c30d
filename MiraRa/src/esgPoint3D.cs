using System;
using System.Drawing;

namespace MiraRa
{
	/// <summary>
	/// Being a struct, default(esgPoint3D) holds 0,0,0 and reports IsValid true; only
	/// esgPoint3D(true) produces the empty NaN state.
	/// </summary>
	public struct esgPoint3D:IEquatable<esgPoint3D>
	{
		private double _X;
		private double _Y;
		private double _Z;

		/// <summary>
		/// Create a new esgPoint3D structure
		/// </summary>
		/// <param name="X">horizontal coordinate</param>
		/// <param name="Y">vertical coordinate</param>
		/// <param name="Z">depth coordinate</param>
		public esgPoint3D(double X, double Y, double Z)
		{
			_X = X;
			_Y = Y;
			_Z = Z;
			// Validate turns a NaN X or Y into 0 but leaves a NaN Z alone, so this constructor
			// never yields an invalid point.
			this.Validate();
		}
		/// <summary>
		/// Create a new esgPoint3D structure
		/// </summary>
		/// <param name="Empty">If true no coordinates were given and so the structure is empty. The X, Y, and Z properties are NaN;
		/// otherwise they are 0.0.
		/// </param>
		public esgPoint3D(bool Empty)
		{
			// Validate is not called here, so the NaN values survive.
			if (Empty)
			{
				_X = double.NaN;
				_Y = double.NaN;
				_Z = double.NaN;
			}
			else
			{
				_X = 0;
				_Y = 0;
				_Z = 0;
			}
		}

		#region Attributes


		/// <summary>Returns or sets the horizontal coordinate of the point</summary>
		[System.ComponentModel.Description("The horizontal location of the point.")]
		public double X
		{
			get { return _X; }
			set { _X = value; }
		}
		/// <summary>Returns or sets the vertical coordinate of the point</summary>
		[System.ComponentModel.Description("The vertical location of the point.")]
		public double Y
		{
			get { return _Y; }
			set { _Y = value; }
		}
		/// <summary>Returns or sets the Z coordinate of the point</summary>
		[System.ComponentModel.Description("The Z location of the point.")]
		public double Z
		{
			get { return _Z; }
			set { _Z = value; }
		}

		/// <summary>
		/// Indicates if the point has been given x and y coordinates.
		/// <br>When False the point is empty, the x and y values will be NaN.</br>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsValid
		{
			// Z is not checked, so a point with only Z set to NaN still counts as valid.
			get { return !double.IsNaN(this._X) && !double.IsNaN(this._Y); }
		}
		public static esgPoint NullPoint()
		{
			esgPoint p = new esgPoint(double.NaN, double.NaN, PointTypes.Vertex);
			return p;
		}
		#endregion

		#region Functions & Methods

		public bool Equals(esgPoint3D esgPoint)
		{
			// Z takes part here. Two empty points are never equal, because NaN compares unequal to
			// itself.
			return _X == esgPoint._X && _Y == esgPoint._Y && _Z == esgPoint._Z;
		}

		public static implicit operator esgPoint3D(esgPoint Value)
		{
			// The depth coordinate is set to 0, and it is dropped again when converting back.
			return new esgPoint3D(Value.X, Value.Y, 0);
		}
		public static implicit operator esgPoint(esgPoint3D Value)
		{
			return new esgPoint(Value.X, Value.Y, PointTypes.Vertex);
		}
		public static implicit operator esgPoint3D(PointF Value)
		{
			return new esgPoint3D(Value.X, Value.Y, 0);
		}
		public static implicit operator PointF(esgPoint3D Value)
		{
			return new PointF((float)Value.X, (float)Value.Y);
		}
		public static implicit operator esgPoint3D(Point Value)
		{
			return new esgPoint3D(Value.X, Value.Y, 0);
		}
		public static implicit operator Point(esgPoint3D Value)
		{
			// The int cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
			return new Point((int)Value.X, (int)Value.Y);
		}
		public static bool operator ==(esgPoint3D left, esgPoint3D right)
		{
			// Only X and Y are compared, so this can return true where Equals returns false
			// because Z differs.
			return left.X == right.X && left.Y == right.Y;
		}
		public static bool operator !=(esgPoint3D left, esgPoint3D right)
		{
			return !(left == right);
		}
		/// <summary>
		/// The result is a flat esgPoint; Z takes no part.
		/// </summary>
		public static esgPoint operator -(esgPoint3D left, esgPoint3D right)
		{
			return new esgPoint(left.X - right.X, left.Y - right.Y, PointTypes.Vertex);
		}
		public static esgPoint operator +(esgPoint3D left, esgPoint3D right)
		{
			return new esgPoint(left.X + right.X, left.Y + right.Y, PointTypes.Vertex);
		}



		/// <summary>Compares two esgPoints to see if they are equivalent and returns true if they are.
		/// <para>This overrides the basic Equals function</para></summary>
		/// <param name="obj">another object to be compared with this esgPoint</param>
		/// <returns>True if the objects are equivalent false if not.</returns>
		public override bool Equals(object obj)
		{
			// A boxed esgPoint or PointF returns false; the implicit conversions do not apply to
			// an is test.
			if (!(obj is esgPoint3D))
			{
				return false;
			}
			return this.Equals((esgPoint3D)obj);
		}
		/// <summary>
		/// Gets a hash code for this object
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Z is left out, so points that differ only in depth share a hash code. Equals stays
			// consistent because it is stricter.
			return _X.GetHashCode() + 29 * _Y.GetHashCode();
		}


		/// <summary>Returns a comma-delimited string containing the x and y values.
		/// <para>Overrides the basic ToString function</para></summary>
		public override string ToString()
		{
			// Z is omitted, and the current culture decides the decimal separator. Use XMLString
			// for text that must be read back.
			return string.Format("({0},{1})", _X.ToString("0.00"), _Y.ToString("0.00"));
		}

		/// <summary>
		/// Creates a new esgPoint by offseting the x and y coordinate by the amount given by another esgPoint.
		/// </summary>
		/// <param name="Point">The esgPoint that has the offset values.</param>
		/// <returns>New esgPoint with offset x,y values</returns>
		public esgPoint Offset(esgPoint Point)
		{
			return new esgPoint(this.X + Point.X, this.Y + Point.Y, PointTypes.Vertex);

		}
		/// <summary>
		/// Creates a new esgPoint by offseting the x and y coordinate.
		/// </summary>
		/// <param name="X">The x distance to offset.</param>
		/// <param name="Y">The y distance to offset.</param>
		/// <returns>New esgPoint with offset x,y values</returns>
		public esgPoint Offset(double X, double Y)
		{

			return new esgPoint(this._X + X, this._Y + Y, PointTypes.Vertex);

		}

		/// <summary> Calculates a new esgPoint that is a given distance and angle from this point
		/// <para>Angle is given in degrees from 0 to 360. Screen coordinates are downwards so an angle of
		/// 90 is projected below an angle of 270 is projected above.</para></summary>
		/// <param name="Distance">The distance from this esgPoint to the new esgPoint</param>
		/// <param name="Angle">The compass angle of the line from this esgPoint to the new esgPoint</param>
		public esgPoint Project(double Distance, double Angle)
		{
			// reset angle if needed
			while (Angle >= 360) Angle = Angle - 360;
			while (Angle < 0) Angle = Angle + 360;

			// quick return if possible
			if (Angle == 0)
				return new esgPoint(this._X + Distance, this._Y, PointTypes.Vertex);
			else if (Angle == 270)
				return new esgPoint(this._X, this._Y - Distance, PointTypes.Vertex);
			else if (Angle == 180)
				return new esgPoint(this._X - Distance, this._Y, PointTypes.Vertex);
			else if (Angle == 90)
				return new esgPoint(this._X, this._Y + Distance, PointTypes.Vertex);

			// The exact cases above avoid cosine and sine residue such as cos(90°) ≈ 6e-17. With Y
			// down, distance 10 at 45° gives (+7.07, +7.07).
			return new esgPoint(
				this._X + Distance * Math.Cos(Angle * Math.PI / 180),
				this._Y + Distance * Math.Sin(Angle * Math.PI / 180), PointTypes.Vertex);

		}
		/// <summary>
		/// Returns a new esgPoint a given distance and angle from a given point.
		/// <para>Angle is given in degrees from 0 to 360.  A screen coordinate system is assumed (Y down values)</para></summary>
		/// <param name="X">The x coordinate of the location from which Angle and Distance are measured.</param>
		/// <param name="Y">The y coordinate of the location from which Angle and Distance are measured.</param>
		/// <param name="Distance">The distance from the given location to the new esgPoint.</param>
		/// <param name="Angle">The compass angle of the line from the given location to the new esgPoint.</param>
		public static esgPoint Project(double X, double Y, double Distance, float Angle)
		{
			// quick return if possible
			if (Angle == 0)
				return new esgPoint(X + Distance, Y, PointTypes.Vertex);
			else if (Angle == 180)
				return new esgPoint(X - Distance, Y, PointTypes.Vertex);
			else if (Angle == 90)
				return new esgPoint(X, Y + Distance, PointTypes.Vertex);
			else if (Angle == 270)
				return new esgPoint(X, Y - Distance, PointTypes.Vertex);

			// Unlike the instance overload, the angle is not normalised here. 450 still lands
			// correctly, but it goes through the trigonometric path.
			return new esgPoint (X + Distance * Math.Cos(Angle * Math.PI / 180), Y + Distance * Math.Sin(Angle * Math.PI / 180), PointTypes.Vertex);
		}
		public static esgPoint Project(esgPoint Point, double Distance, float Angle)
		{
			// quick return if possible
			if (Angle == 0)
				return new esgPoint(Point.X + Distance, Point.Y, PointTypes.Vertex);
			else if (Angle == 180)
				return new esgPoint(Point.X - Distance, Point.Y, PointTypes.Vertex);
			else if (Angle == 90)
				return new esgPoint(Point.X, Point.Y + Distance, PointTypes.Vertex);
			else if (Angle == 270)
				return new esgPoint(Point.X, Point.Y - Distance, PointTypes.Vertex);

			return new esgPoint(Point.X + Distance * Math.Cos(Angle * Math.PI / 180), Point.Y + Distance * Math.Sin(Angle * Math.PI / 180), PointTypes.Vertex);
		}

		/// <summary> Calculates the distance to another point</summary>
		/// <param name="RefPoint">The esgPoint to which the distance needs to be calculated.</param>
		/// <returns></returns>
		public double Distance(esgPoint RefPoint)
		{
			// This is a flat distance with Z ignored; from (0,0) to (3,4) it gives 5.
			return Math.Sqrt(Math.Pow(RefPoint.X - this._X, 2) + Math.Pow(RefPoint.Y - this._Y, 2));

		}

		///<summary>Calculates the distance to another point</summary>
		///<param name="RefPoint">The esgPoint to which the distance needs to be calculated.</param>
		///<returns></returns>
		public double Distance(ref esgPoint RefPoint)
		{
			return Math.Sqrt(Math.Pow(RefPoint.X - this._X, 2) + Math.Pow(RefPoint.Y - this._Y, 2));

		}

		/// <summary> Calculates the compass angle of the line from this point to another point</summary>
		/// <param name="RefPoint">The esgPoint to which the angle needs to be calculated.</param>
		/// <returns></returns>
		public double Angle(ref esgPoint RefPoint)
		{
			// horizontal distances
			double dblX = Math.Abs(_X - RefPoint.X);
			double dblY = Math.Abs(_Y - RefPoint.Y);

			// The constant converts radians to degrees. With Y down the result runs clockwise from
			// 0 to 360: a point straight below gives 90 and one straight above gives 270. A point
			// level and to the right gives 360 rather than 0, and an identical point gives 180.
			double dblAng = 57.29577951308232 * Math.Atan2(dblY, dblX);
			if ((RefPoint.X <= _X) && (RefPoint.Y >= _Y))
				// top right
				dblAng = 180 - dblAng;
			else if ((RefPoint.X <= _X) && (RefPoint.Y <= _Y))
				// bottom right
				dblAng = 180 + dblAng;
			else if ((RefPoint.X >= _X) && (RefPoint.Y <= _Y))
				// bottom left
				dblAng = 360 - dblAng;
			return dblAng;
		}

		///<summary>Calculates the compass angle of the line from this point to another point</summary>
		///<param name="RefPoint">The esgPoint to which the angle needs to be calculated.</param>
		///<returns></returns>
		public float Angle(esgPoint RefPoint)
		{
			// horizontal distances
			double dblX = Math.Abs(_X - RefPoint.X);
			double dblY = Math.Abs(_Y - RefPoint.Y);

			double dblAng = 57.29577951308232 * Math.Atan2(dblY, dblX);
			if ((RefPoint.X <= _X) && (RefPoint.Y >= _Y))
				// top right
				dblAng = 180 - dblAng;
			else if ((RefPoint.X <= _X) && (RefPoint.Y <= _Y))
				// bottom right
				dblAng = 180 + dblAng;
			else if ((RefPoint.X >= _X) && (RefPoint.Y <= _Y))
				// bottom left
				dblAng = 360 - dblAng;
			return (float)dblAng;
		}

		/// <summary>
		/// Ensure that X and Y are not nan.
		/// </summary>
		public void Validate()
		{
			// Z is not reset.
			if (double.IsNaN(this._X)) _X = 0;
			if (double.IsNaN(this._Y)) _Y = 0;
		}

		/// <summary>
		/// Cause X and Y to be set to NaN
		/// </summary>
		public void Invalidate()
		{
			this._X = double.NaN;
			this._Y = double.NaN;
		}

		/// <summary>Determines if a point is within a rectangle</summary>
		/// <param name="rect">The rectangle to checking the point in.</param>
		/// <returns></returns>
		public bool InRectangle(RectangleF rect)
		{
			// The edges count as inside. A rectangle with negative width or height never contains
			// any point.
			if ((_X >= rect.Left) && (_X <= rect.Right) && (_Y >= rect.Top) && (_Y <= rect.Bottom))
				return true;
			else
				return false;
		}

		///<summary>Scale a point either horizontally or vertically by a certain amount. This is
		///useful for inserts or for rotation that may only result in a horizontal or vertical change,
		///without having to rebuild new points</summary>
		public void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
		{
			// The guard leaves a coordinate that sits on the reference untouched even for a NaN or
			// infinite scale. With reference X 10, X 14 and ScaleX 0.5, X becomes 12. Z is never
			// scaled.
			if (_X != RefPoint.X)
				_X = RefPoint.X + (this.X - RefPoint.X) * ScaleX;
			if (_Y != RefPoint.Y)
				_Y = RefPoint.Y + (this.Y - RefPoint.Y) * ScaleY;
		}

		#endregion

		internal string XMLString
		{
			get
			{			// create point string
				// The fields are separated by commas, so the number format used here must never
				// emit a comma.
				return string.Format("{0},{1},{2}", _X.ToString(esgMath.NeutralNumberFormat), _Y.ToString(esgMath.NeutralNumberFormat),
					_Z.ToString(esgMath.NeutralNumberFormat));
			}
			set
			{
				// update point
				string[] pt = value.Split(',');
				this._X = double.Parse(pt[0],esgMath.NeutralNumberFormat);
				this._Y = double.Parse(pt[1],esgMath.NeutralNumberFormat);
				// Z is replaced only when exactly three fields are present; with two fields or
				// four or more, the existing Z is kept. Fewer than two fields throws
				// IndexOutOfRangeException, and a bad number throws FormatException.
				if (pt.Length == 3) this._Z = double.Parse(pt[2], esgMath.NeutralNumberFormat);
			}
		}


	}
}
