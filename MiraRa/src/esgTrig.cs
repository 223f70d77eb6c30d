/*
 * Returns, in degrees, the angle whose sine is a divided by b.
 */
using System;

namespace MiraRa
{
	public static class esgTrig
	{
		public static double A(double a, double b)
		{
			return esgMath.Degrees(Math.Asin(a / b));
		}
	}
}
