/*
 * Draws an arc dimension on top of the inherited arc geometry. It adds tick lines at both ends, a
 * dimension arc pushed out by half of HandleHeight with arrowheads, and a label showing the arc
 * length. The label sits at the dimension arc's midpoint and follows the arc's direction through a
 * temporary change to the Graphics transform. Clone and Copy carry the display settings across.
 * XML save and load add the label scale, color and text to the base arc attributes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
	public class esgArcDimension : esgArcCenter
	{
		public TextAlignmentEnum Alignment = TextAlignmentEnum.CC;

		/// <summary>
		/// Suppress the tick line at the end or at the start; the dimension arc and label still
		/// draw.
		/// </summary>
		public bool HideEndHandle;

		public bool HideStartHandle;

		/// <summary>
		/// Twice the offset of the dimension arc from the measured arc; a negative value places the
		/// dimension inside the measured arc.
		/// </summary>
		public double HandleHeight = 10.0;

		/// <summary>
		/// Shows the measured length negated.
		/// </summary>
		public bool NegativeValue;

		/// <summary>
		/// When not empty, replaces the whole label, including Text.
		/// </summary>
		public string OverrideLabel = "";

		/// <summary>
		/// Prefix placed before the formatted length.
		/// </summary>
		public string Text = "";

		public Color TextColor = Color.Green;

		public float TextScale = 1f;

		public esgArcDimension(Pen Line, esgPoint Center, double Radius, float AngleStart, float AngleEnd, ArcDirections Direction)
			: base(Line, Center, Radius, AngleStart, AngleEnd, Direction)
		{
		}

		public esgArcDimension(esgPoint Center, double Radius, float AngleStart, float AngleEnd, ArcDirections Direction)
			: base(Center, Radius, AngleStart, AngleEnd, Direction)
		{
		}

		public esgArcDimension(esgPoint Center, esgPoint Start, esgPoint End)
			: base(Center, Start, End)
		{
		}

		public esgArcDimension(Pen Line, esgPoint Center, esgPoint Start, esgPoint End)
			: base(Line, Center, Start, End)
		{
		}

		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			// Ticks run from the measured arc to 2 units past the dimension arc, or 2 units short
			// of it when HandleHeight is negative; radius 10 with HandleHeight 10 draws ticks from
			// 10 to 17 and the arc at 15.
			int offset = 2;
			if (HandleHeight < 0.0)
			{
				offset = -offset;
			}
			esgLine startHandle = new esgLine(Center.Project(Radius, AngleStart), Center.Project(Radius + HandleHeight / 2.0 + offset, AngleStart));
			esgLine endHandle = new esgLine(Center.Project(Radius, AngleEnd), Center.Project(Radius + HandleHeight / 2.0 + offset, AngleEnd));
			if (!HideStartHandle)
			{
				dc.DrawLine(LineStyle, Surface.TransWorldToView(startHandle.Start), Surface.TransWorldToView(startHandle.End));
			}
			if (!HideEndHandle)
			{
				dc.DrawLine(LineStyle, Surface.TransWorldToView(endHandle.Start), Surface.TransWorldToView(endHandle.End));
			}
			esgPoint viewCenter = (esgPoint)Surface.TransWorldToView(Center);
			float viewRadius = (float)Surface.TransWorldToView(Radius + HandleHeight / 2.0);
			Rectangle rect = new Rectangle((int)(viewCenter.X - viewRadius), (int)(viewCenter.Y - viewRadius), (int)(viewRadius * 2f), (int)(viewRadius * 2f));
			float startAngle;
			if (Direction == ArcDirections.Clockwise)
			{
				startAngle = AngleStart;
			}
			else
			{
				startAngle = AngleEnd;
			}
			startAngle = (float)esgMath.FixAngle(360f - startAngle);
			// Pixels per world unit; the arrow caps and font size are multiplied by it so they
			// scale with the zoom.
			float viewScale = (float)(Surface.Width / Surface.Extents.Width);
			float capSize = viewScale * 0.8f;
			// The pen is cloned so the arrow caps do not end up on the shared LineStyle.
			using (Pen pen = (Pen)LineStyle.Clone())
			{
				pen.CustomStartCap = new AdjustableArrowCap(capSize, capSize, false);
				pen.CustomEndCap = new AdjustableArrowCap(capSize, capSize, false);
				dc.DrawArc(pen, rect, startAngle, Sweep);
			}
			double length = Length;
			if (NegativeValue)
			{
				length = 0.0 - length;
			}
			// The surface formats the length and Text is prefixed to it; a nonempty OverrideLabel
			// replaces the result.
			string text = Text + Surface.GetDimensionFormat((float)length);
			if (OverrideLabel.Length > 0)
			{
				text = OverrideLabel;
			}
			float textHeight = TextScale * 3f;
			using (StringFormat format = new StringFormat())
			{
				esgMath.SetStringFormatAlignment(format, Alignment);
				// Font height in pixels is TextScale times 3 world units, converted by viewScale
				// and multiplied by Surface.TextScale.
				Font font = new Font("Arial Unicode MS", viewScale * textHeight * Surface.TextScale, GraphicsUnit.Pixel);
				SizeF textSize = dc.MeasureString(text, font);
				// The origin moves to the dimension arc's midpoint and rotates by 90 minus
				// ArcCenterAngle, so the text runs along the tangent; at ArcCenterAngle 90 the
				// label is level.
				PointF ptZero = Surface.TransWorldToView(Center.Project(Radius + HandleHeight / 2.0, ArcCenterAngle));
				Matrix transform = dc.Transform;
				dc.TranslateTransform(ptZero.X, ptZero.Y);
				float degrees = ArcCenterAngle - 90f;
				dc.RotateTransform(0f - degrees);
				if (FillStyle != null)
				{
					// The background box is centered on the anchor, which matches the text
					// position under the default CC alignment.
					RectangleF textBounds = new RectangleF(0f - textSize.Width / 2f, 0f - textSize.Height / 2f, textSize.Width, textSize.Height);
					dc.FillRectangle(FillStyle, textBounds);
				}
				dc.DrawString(text, font, new SolidBrush(TextColor), 0f, 0f, format);
				// The saved transform is restored so later drawing on dc is not rotated.
				dc.ResetTransform();
				dc.Transform = transform;
			}
		}

		public override string GeometryTypeName
		{
			get
			{
				return "Arc Dimension";
			}
		}

		/// <summary>
		/// Copies only the geometry, leaving the label and handle settings at their defaults.
		/// </summary>
		public esgArcDimension CloneGeometry()
		{
			esgArcDimension clone = new esgArcDimension(Center, Radius, AngleStart, AngleEnd, Direction);
			return clone;
		}

		public override esgGraphic Clone()
		{
			// Geometry goes through the constructor, and Copy brings over the display settings.
			esgArcDimension clone = new esgArcDimension(Center, Radius, AngleStart, AngleEnd, Direction);
			clone.Copy(this);
			return clone;
		}

		/// <summary>
		/// Copies the label and handle settings, then hands the rest to base.Copy.
		/// </summary>
		public void Copy(esgArcDimension Source)
		{
			Text = Source.Text;
			TextScale = Source.TextScale;
			TextColor = Source.TextColor;
			Alignment = Source.Alignment;
			HideEndHandle = Source.HideEndHandle;
			HideStartHandle = Source.HideStartHandle;
			HandleHeight = Source.HandleHeight;
			NegativeValue = Source.NegativeValue;
			base.Copy(Source);
		}

		public override void XMLNodeSave(XmlElement Node)
		{
			// Adds TextScale under the name Scale, then TextColor and Text; Alignment, the hide
			// flags, HandleHeight, NegativeValue and OverrideLabel are not written here.
			base.XMLNodeSave(Node);
			sytarexXML.AddAttribute(Node, "Scale", TextScale);
			sytarexXML.AddAttribute(Node, "TextColor", TextColor);
			sytarexXML.AddAttribute(Node, "Text", Text);
		}

		public override void XMLNodeLoad(XmlElement Node)
		{
			base.XMLNodeLoad(Node);
			TextScale = sytarexXML.GetAttributeFloat(Node, "Scale");
			TextColor = sytarexXML.GetAttributeColor(Node, "TextColor");
			Text = sytarexXML.GetAttribute(Node, "Text");
		}

		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			if (!(Compare is esgArc3ptDimension))
			{
				return false;
			}
			return base.IsGeometryDuplicate(Compare);
		}
	}
}
