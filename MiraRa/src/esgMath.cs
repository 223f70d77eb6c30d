/*
 * Static geometry helpers used by the drawing classes: degree and radian conversion, polar
 * offsets, distances, projecting a point onto a segment, measuring angles between points,
 * normalizing angles and computing sweeps, mapping two-letter alignment codes to StringFormat, a
 * fixed number format, and small min, max and sign utilities. Angle returns degrees
 * counter-clockwise from the positive x-axis with Y increasing upward, in the range 0 up to 360,
 * and the arc sweep tests rely on that range. ScreenAngle gives the mirrored reading for a screen
 * where Y grows downward.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace MiraRa
{
	public static class esgMath
	{
		public static float Radians(float Degrees)
		{
			return (float)(Degrees * Math.PI / 180.0);
		}

		public static float Degrees(float Radians)
		{
			// 57.29578 is 180 divided by pi.
			return 57.29578f * Radians;
		}

		public static double Radians(double Degrees)
		{
			return Degrees * Math.PI / 180.0;
		}

		public static double Degrees(double Radians)
		{
			return 57.29577951308232 * Radians;
		}

		/// <summary>
		/// Polar offset: moves Distance from Origin in the direction Radians; the result is tagged
		/// as a vertex point.
		/// </summary>
		public static esgPoint OffsetDistanceRadians(esgPoint Origin, double Distance, double Radians)
		{
			return new esgPoint(Origin.X + Distance * Math.Cos(Radians), Origin.Y + Distance * Math.Sin(Radians), PointTypes.Vertex);
		}

		public static esgPoint OffsetDistanceDegrees(esgPoint Origin, double Distance, double Degrees)
		{
			return OffsetDistanceRadians(Origin, Distance, Radians(Degrees));
		}

		private static double Magnitude(esgPoint Point1, esgPoint Point2)
		{
			esgPoint delta = default(esgPoint);
			delta.X = Point2.X - Point1.X;
			delta.Y = Point2.Y - Point1.Y;
			return Math.Sqrt(delta.X * delta.X + delta.Y * delta.Y);
		}

		/// <summary>
		/// Projects ThePoint onto the segment with t = dot(P - A, B - A) / |B - A|^2. Outside 0 to
		/// 1 it returns 0 and leaves Distance and Intersection untouched; otherwise it fills both
		/// and returns 1. For A (0,0), B (10,0) and P (3,4), t is 0.3, the foot is (3,0) and
		/// Distance is 4.
		/// </summary>
		public static double DistancePointLine(esgPoint ThePoint, esgPoint LineStart, esgPoint LineEnd, ref double Distance, ref esgPoint Intersection)
		{
			double lineLength = Magnitude(LineEnd, LineStart);
			double ratio = ((ThePoint.X - LineStart.X) * (LineEnd.X - LineStart.X) + (ThePoint.Y - LineStart.Y) * (LineEnd.Y - LineStart.Y)) / (lineLength * lineLength);
			if (ratio < 0.0 || ratio > 1.0)
			{
				return 0.0;
			}
			Intersection.X = LineStart.X + ratio * (LineEnd.X - LineStart.X);
			Intersection.Y = LineStart.Y + ratio * (LineEnd.Y - LineStart.Y);
			Distance = Magnitude(ThePoint, Intersection);
			return 1.0;
		}

		/// <summary>
		/// Replaces a NaN coordinate with 0, one axis at a time.
		/// </summary>
		public static void ValidatePoint(ref esgPoint ThePoint)
		{
			if (double.IsNaN(ThePoint.X))
			{
				ThePoint.X = 0.0;
			}
			if (double.IsNaN(ThePoint.Y))
			{
				ThePoint.Y = 0.0;
			}
		}

		public static double Distance(esgPoint Point1, esgPoint Point2)
		{
			double dx = Point2.X - Point1.X;
			double dy = Point2.Y - Point1.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// Mirrors an angle for screen coordinates where Y grows downward.
		/// </summary>
		public static double ScreenAngle(double Angle)
		{
			return 360.0 - Angle;
		}

		public static double ScreenAngle(esgLine Line)
		{
			return ScreenAngle(Line.Start, Line.End);
		}

		public static double ScreenAngle(esgPoint Start, esgPoint End)
		{
			// Takes the acute angle from the absolute deltas and places it by quadrant with Y
			// treated as downward. Start (0,0) to End (1,1) gives 315, where Angle gives 45, and a
			// purely rightward vector gives 360.
			double dx = Math.Abs(Start.X - End.X);
			double dy = Math.Abs(Start.Y - End.Y);
			double angle = 57.29577951308232 * Math.Atan2(dy, dx);
			if (End.X >= Start.X && End.Y >= Start.Y)
			{
				angle = 360.0 - angle;
			}
			else if (End.X <= Start.X && End.Y >= Start.Y)
			{
				angle = 180.0 + angle;
			}
			else if (End.X <= Start.X && End.Y <= Start.Y)
			{
				angle = 180.0 - angle;
			}
			return angle;
		}

		public static float Angle(esgPoint Start, esgPoint End)
		{
			// Places the same acute angle counter-clockwise. Up-right keeps it, up-left is 180
			// minus it, down-left is 180 plus it, and down-right is 360 minus it. Boundaries fall
			// into the first match, so rightward is 0, straight down is 270, and the result stays
			// below 360.
			double dx = Math.Abs(Start.X - End.X);
			double dy = Math.Abs(Start.Y - End.Y);
			double angle = 57.29577951308232 * Math.Atan2(dy, dx);
			if (!(End.X >= Start.X) || !(End.Y >= Start.Y))
			{
				if (End.X <= Start.X && End.Y >= Start.Y)
				{
					angle = 180.0 - angle;
				}
				else if (End.X <= Start.X && End.Y <= Start.Y)
				{
					angle = 180.0 + angle;
				}
				else if (End.X >= Start.X && End.Y <= Start.Y)
				{
					angle = 360.0 - angle;
				}
			}
			return (float)angle;
		}

		/// <summary>
		/// Averages the two directions from ptCenter without wrapping across 0, so directions at 10
		/// and 350 give 180.
		/// </summary>
		public static double BisectingAngle(esgPoint ptCenter, esgPoint pt1, esgPoint pt2)
		{
			double angle1 = Angle(ptCenter, pt1);
			double angle2 = Angle(ptCenter, pt2);
			double difference;
			if (angle2 > angle1)
			{
				difference = angle2 - angle1;
				return angle1 + difference / 2.0;
			}
			difference = angle1 - angle2;
			return angle2 + difference / 2.0;
		}

		public static double BisectingAngle(float Angle1, float Angle2)
		{
			double difference;
			if (Angle2 > Angle1)
			{
				difference = Angle2 - Angle1;
				return Angle1 + difference / 2.0;
			}
			difference = Angle1 - Angle2;
			return Angle2 + difference / 2.0;
		}

		/// <summary>
		/// Adds or subtracts whole turns until the angle lies in 0 up to 360; -60 becomes 300 and
		/// 390 becomes 30.
		/// </summary>
		public static double FixAngle(double Angle)
		{
			while (Angle >= 360.0)
			{
				Angle -= 360.0;
			}
			while (Angle < 0.0)
			{
				Angle += 360.0;
			}
			return Angle;
		}

		/// <summary>
		/// Degrees swept from Angle1 to Angle2 in the given direction. Equal angles count as a full
		/// 360, unlike esgArcCenter.Sweep. Counter-clockwise 300 to 30 gives 30 + 360 - 300 = 90.
		/// </summary>
		public static float Sweep(float Angle1, float Angle2, ArcDirections Direction)
		{
			if (Direction == ArcDirections.CounterClockwise)
			{
				if (Angle2 > Angle1)
				{
					return Angle2 - Angle1;
				}
				return Angle2 + 360f - Angle1;
			}
			if (Angle2 < Angle1)
			{
				return Angle1 - Angle2;
			}
			return 360f - Angle2 + Angle1;
		}

		/// <summary>
		/// The first letter of the code sets the vertical line alignment (T near, C center, B far)
		/// and the second sets the horizontal alignment (L near, C center, R far); L and T fall to
		/// Near by default.
		/// </summary>
		public static void SetStringFormatAlignment(StringFormat format, TextAlignmentEnum Alignment)
		{
			switch (Alignment)
			{
			case TextAlignmentEnum.TR:
			case TextAlignmentEnum.CR:
			case TextAlignmentEnum.BR:
				format.Alignment = StringAlignment.Far;
				break;
			case TextAlignmentEnum.TC:
			case TextAlignmentEnum.CC:
			case TextAlignmentEnum.BC:
				format.Alignment = StringAlignment.Center;
				break;
			default:
				format.Alignment = StringAlignment.Near;
				break;
			}
			if (Alignment == TextAlignmentEnum.BR || Alignment == TextAlignmentEnum.BC || Alignment == TextAlignmentEnum.BL)
			{
				format.LineAlignment = StringAlignment.Far;
			}
			else if (Alignment == TextAlignmentEnum.CR || Alignment == TextAlignmentEnum.CC || Alignment == TextAlignmentEnum.CL)
			{
				format.LineAlignment = StringAlignment.Center;
			}
			else
			{
				format.LineAlignment = StringAlignment.Near;
			}
		}

		public static NumberFormatInfo NeutralNumberFormat
		{
			get
			{
				// Builds a new en-US NumberFormatInfo on every read, with both decimal separators
				// forced to a period.
				CultureInfo cultureInfo = new CultureInfo("en-US");
				cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
				cultureInfo.NumberFormat.CurrencyDecimalSeparator = ".";
				return cultureInfo.NumberFormat;
			}
		}

		public static float MaxValue(params float[] Values)
		{
			// The first value seeds the result; an empty list returns 0.
			bool first = true;
			float result = 0f;
			foreach (float item in Values)
			{
				float value = item;
				if (first)
				{
					result = value;
					first = false;
				}
				else if (value > result)
				{
					result = value;
				}
			}
			return result;
		}

		public static double MaxValue(params double[] Values)
		{
			bool first = true;
			double result = 0.0;
			foreach (double item in Values)
			{
				double value = item;
				if (first)
				{
					result = value;
					first = false;
				}
				else if (value > result)
				{
					result = value;
				}
			}
			return result;
		}

		public static float MinValue(params float[] Values)
		{
			bool first = true;
			float result = 0f;
			foreach (float item in Values)
			{
				float value = item;
				if (first)
				{
					result = value;
					first = false;
				}
				else if (value < result)
				{
					result = value;
				}
			}
			return result;
		}

		/// <summary>
		/// Maps true to 1 and false to -1 for use as a sign multiplier.
		/// </summary>
		public static int BoolFactor(bool value)
		{
			if (value)
			{
				return 1;
			}
			return -1;
		}
	}
}
