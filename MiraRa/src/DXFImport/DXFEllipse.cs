/*
 * Reads a DXF ellipse on top of the arc reader and draws it with GDI+. ReadProperty collects the
 * major-axis vector, the axis ratio and the start and end angles. Loaded turns the vector into
 * radius and angle before the base runs. Params then derives B and the axis sine and cosine.
 */
using System;
using MiraRa;
using System.Drawing;

namespace DXFImport
{
	public class DXFEllipse : DXFArc
	{
		public float angle;
		public SFPoint radPt;
		public float ratio;
		public override void ReadProperty()
		{
			switch (this.Converter.FCode)
			{
				case 11:
				{
					this.radPt.X = this.Converter.FloatValue();
				}
				break;
				case 21:
				{
					this.radPt.Y = this.Converter.FloatValue();
				}
				break;
				case 31:
				{
					this.radPt.Z = this.Converter.FloatValue();
				}
				break;
				case 40:
				{
					this.ratio = this.Converter.FloatValue();
				}
				break;
				case 41:
				{
					// The value is taken as radians and kept in degrees, the unit DrawArc takes:
					// pi/2 becomes 90.
					this.startAngle = (float)(this.Converter.FloatValue() * 180.0 / Math.PI);
				}
				break;
				case 42:
				{
					this.endAngle = (float)(this.Converter.FloatValue() * 180.0 / Math.PI);
				}
				break;
				// These codes stop here, so they never reach base.ReadProperty.
				case 50:
				case 51:
					break;
				default:
					base.ReadProperty();
					break;
			}
		}
		public override void Loaded()
		{
			this.radius = (float)Math.Sqrt(this.radPt.X * this.radPt.X + this.radPt.Y * this.radPt.Y);
			this.angle = (float)Math.Atan2(this.radPt.Y, this.radPt.X);
			base.Loaded();
		}
		public override void Params()
		{
			base.Params();
			this.B = this.A * this.ratio;
			// Below 1E-10 the vector has no usable direction, so sine 1 and cosine 0 are used
			// instead.
			if (Math.Abs(this.radius) > 1E-10)
			{
				this.ASin = this.radPt.Y / this.radius;
				this.ACos = this.radPt.X / this.radius;
				return;
			}
			this.ASin = 1f;
			this.ACos = 0f;
		}
		public override void Draw(Graphics G)
		{
			float radiusX;
			float radiusY;
			// A zero X component puts the minor radius on X; any other vector puts the major
			// radius on X.
			if (this.radPt.X == 0f)
			{
				radiusX = Math.Abs(this.radius * this.ratio);
				radiusY = this.radius;
			}
			else
			{
				radiusX = this.radius;
				radiusY = Math.Abs(this.radius * this.ratio);
			}
			SFPoint point = this.Converter.GetPoint(this.Point1);
			radiusX *= this.Converter.FScale;
			radiusY *= this.Converter.FScale;
			// Point1 is treated as the centre, so subtracting the radii gives the top-left corner
			// that DrawEllipse and DrawArc expect.
			point.X -= radiusX;
			point.Y -= radiusY;
			Color color = DXFConst.EntColor(this, this.Converter.FParams.Insert);
			if (color == DXFConst.clNone)
			{
				color = Color.Black;
			}
			float start = this.startAngle;
			float sweep = this.endAngle;
			sweep -= start;
			if (this.FVisible)
			{
				// Equal start and end draw the whole ellipse; start 30 and end 120 give a
				// 90-degree arc.
				if (sweep == 0f)
				{
					G.DrawEllipse(new Pen(color, 1f), point.X, point.Y, radiusX * 2f, radiusY * 2f);
					return;
				}
				G.DrawArc(new Pen(color, 1f), point.X, point.Y, radiusX * 2f, radiusY * 2f, start, sweep);
			}
		}
	}
}
