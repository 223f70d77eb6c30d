/*
 * Dimensions an arc that is defined by three points. Draw hands the real work to a temporary
 * esgArcDimension, which it configures from this object's circle centre, endpoints, direction,
 * HandleHeight and text settings. When the object is selected, Draw also traces the base arc in a
 * dashed light-grey style. Four handles edit the geometry: the two endpoints, the arc apex (which
 * also picks the side), and an outer handle that sets HandleHeight. The bounding points, hit
 * region, XML save and load, and the duplicate test all take HandleHeight into account alongside
 * the inherited arc fields.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;
using SYTAREX.UI;
using LineSide = MiraRa.RelativeSide;

namespace MiraRa
{
internal class esgArc3ptDimension : esgArc3pt, IGeometryText
{
	/// <summary>
	/// Offset of the extension lines beyond the arc, in world units; the hit region and handle 4
	/// use half of it.
	/// </summary>
	public double HandleHeight = 10.0;
	protected Color _TextColor = Color.Green;
	protected float _TextScale = 0.75f;

	public override void Draw(RenderSurface Surface, Graphics dc)
	{
		// The wrapper is rebuilt on every draw. Fill and line are assigned twice, and the later
		// assignments win: the fill is a white SolidBrush and the line is this object's own
		// LineStyle.
		esgArcDimension arcDimension = new esgArcDimension(this.CenterCircle, this.Start, this.End);
		arcDimension.HandleHeight = this.HandleHeight;
		arcDimension.Direction = this.ArcDirection;
		arcDimension.FillStyle = Brushes.White;
		arcDimension.LineStyle = new Pen(Color.Green);
		arcDimension.TextScale = this._TextScale;
		arcDimension.TextColor = this._TextColor;
		arcDimension.FillStyle = new SolidBrush(Color.White);
		arcDimension.LineStyle = this.LineStyle;
		arcDimension.Draw(Surface, dc);
		if (this.Selected)
		{
			// The original pen is kept aside and reassigned after base.Draw. The dash style and
			// colour are applied while a clone is the current LineStyle.
			Pen lineStyle = this.LineStyle;
			this.LineStyle = (Pen)lineStyle.Clone();
			this.LineDashStyle = DashStyle.DashDot;
			this.LineColor = Color.LightGray;
			base.Draw(Surface, dc);
			this.LineStyle = lineStyle;
		}
	}

	public override string GeometryTypeName => "ArcDimension";

	public override esgPoint[] BoundingPoints()
	{
		esgPoint cc = this.CenterCircle;
		double radius = this.Radius + this.HandleHeight;
		// Returns five points: Start, End, the apex pushed out by HandleHeight/2, and both
		// extension-line tips at Radius + HandleHeight from CenterCircle.
		esgPoint[] points = new esgPoint[5]
		{
			this.Start,
			this.End,
			default,
			default,
			default
		};
		double height = this.Height + this.HandleHeight / 2.0;
		int arcDirection = (int)this.ArcDirection;
		// The integer value of ArcDirection times 90 turns Angle to one side of Center or the
		// other.
		points[2] = this.Center.Project(height, this.Angle + 90 * arcDirection);
		points[3] = cc.Project(radius, this.StartAngle);
		points[4] = cc.Project(radius, this.EndAngle);
		return points;
	}

	public Color TextColor
	{
		get
		{
			return this._TextColor;
		}
		set
		{
			this._TextColor = value;
		}
	}

	public float TextScale
	{
		get
		{
			return this._TextScale;
		}
		set
		{
			this._TextScale = value;
		}
	}

	public override int HandleCount => 4;

	public override esgPoint GetHandle(int handleNumber, double Scale)
	{
		// Handle 2 is the apex at Height from Center. Handle 4 lies HandleHeight/2 further out
		// along the same direction. Any other number returns a copy of Start.
		return handleNumber switch
		{
			1 => this.Start, 
			2 => esgMath.OffsetDistanceDegrees((esgPoint)this.Center, this.Height, this.Angle + 90 * (int)this.ArcDirection), 
			3 => this.End, 
			4 => esgMath.OffsetDistanceDegrees((esgPoint)this.Center, this.Height + this.HandleHeight / 2.0, this.Angle + 90 * (int)this.ArcDirection), 
			_ => new esgPoint(this.Start.X, this.Start.Y), 
		};
	}

	public override Cursor GetHandleCursor(int handleNumber)
	{
		// Only handle 4 gets the UpArrow cursor; every other number gets SizeAll.
		if (handleNumber != 4)
		{
			return Cursors.SizeAll;
		}
		return Cursors.UpArrow;
	}

	public override void MoveHandleTo(esgPoint point, int handleNumber)
	{
		switch (handleNumber)
		{
		case 1:
			this.Start = point;
			break;
		case 2:
			// Height becomes the distance from Center to the point. A point on the Left gives
			// Clockwise and any other side gives CounterClockwise, so dragging the apex across
			// flips the arc.
			this.Height = esgMath.Distance((esgPoint)this.Center, point);
			if (this.PointOnSide(point) == LineSide.Left)
			{
				this.ArcDirection = ArcDirections.Clockwise;
			}
			else
			{
				this.ArcDirection = ArcDirections.CounterClockwise;
			}
			break;
		case 3:
			this.End = point;
			break;
		case 4:
		{
			double radius = this.Radius;
			// Example: with Radius 50 and the point 56 from CenterCircle, HandleHeight becomes 12.
			// A point inside the circle gives a negative value.
			this.HandleHeight = (point.Distance(this.CenterCircle) - radius) * 2.0;
			break;
		}
		}
		this.Invalidate();
	}

	protected override void CreateInteractiveRegion(RenderSurface Surface)
	{
		this.AreaPath = new GraphicsPath();
		esgPoint cc = this.CenterCircle;
		float sweep = this.Sweep;
		// Each end gets a radial segment from the arc out to Radius + HandleHeight/2 + 2 world
		// units, converted to view coordinates.
		esgLine startHandle = Surface.TransWorldToView(new esgLine(cc.Project(this.Radius, this.StartAngle), cc.Project(this.Radius + this.HandleHeight / 2.0 + 2.0, this.StartAngle)));
		esgLine endHandle = Surface.TransWorldToView(new esgLine(cc.Project(this.Radius, this.EndAngle), cc.Project(this.Radius + this.HandleHeight / 2.0 + 2.0, this.EndAngle)));
		this.AreaPath.AddLine((Point)startHandle.Start, (Point)startHandle.End);
		float arcStart;
		// The start angle is taken from Start when Clockwise and from End otherwise.
		if (this.ArcDirection == ArcDirections.Clockwise)
		{
			arcStart = cc.Angle(this.Start);
		}
		else
		{
			arcStart = cc.Angle(this.End);
		}
		cc = (esgPoint)Surface.TransWorldToView(cc);
		double radius = Surface.TransWorldToView(this.Radius + this.HandleHeight / 2.0);
		RectangleF rect = new RectangleF((float)(cc.X - radius), (float)(cc.Y - radius), (float)(radius * 2.0), (float)(radius * 2.0));
		// The joining arc is skipped when the sweep reaches 360 or the view rectangle has no area.
		if (sweep < 360.0 && !(rect.Width <= 0f) && !(rect.Height <= 0f))
		{
			// The start angle is mirrored as 360 minus the angle and passed through FixAngle
			// before AddArc.
			arcStart = (float)esgMath.FixAngle(360.0 - arcStart);
			this.AreaPath.AddArc(rect, arcStart, sweep);
		}
		this.AreaPath.AddLine((Point)endHandle.Start, (Point)endHandle.End);
		// The outline is widened only when there is no fill. If Widen throws, the exception is
		// ignored and the thin path stays in place.
		if (this.FillStyle == null)
		{
			try
			{
				this.AreaPath.Widen(esgGraphic.AreaPen);
			}
			catch
			{
			}
		}
		this.AreaRegion = new Region(this.AreaPath);
	}

	public override void XMLNodeSave(XmlElement Node)
	{
		base.XMLNodeSave(Node);
		sytarexXML.AddAttribute(Node, "HandleHeight", this.HandleHeight);
		sytarexXML.AddAttribute(Node, "Scale", this._TextScale);
		sytarexXML.AddAttribute(Node, "TextColor", this._TextColor);
	}

	public override void XMLNodeLoad(XmlElement Node)
	{
		base.XMLNodeLoad(Node);
		// These defaults match the field initializers. TextColor is read without a default value.
		this.HandleHeight = sytarexXML.GetAttributeDouble(Node, "HandleHeight", 10.0);
		this._TextScale = sytarexXML.GetAttributeFloat(Node, "Scale", 0.75f);
		this._TextColor = sytarexXML.GetAttributeColor(Node, "TextColor");
	}

	public override bool IsGeometryDuplicate(esgGraphic Compare)
	{
		if (!(Compare is esgArc3ptDimension))
		{
			return false;
		}
		esgArc3ptDimension other = (esgArc3ptDimension)Compare;
		// Text colour and text scale are not compared.
		if (this.Start == other.Start && this.End == other.End && this.Height == other.Height && this.ArcDirection == other.ArcDirection && this.HandleHeight == other.HandleHeight)
		{
			return true;
		}
		return false;
	}
}
}
