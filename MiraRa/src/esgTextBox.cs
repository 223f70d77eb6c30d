/*
 * A text box that is a rectangle carrying a string, a text colour and a text scale. It is saved to
 * and loaded from XML attributes and drawn with its text inside the rectangle. Every constructor
 * sets CanRayTrace to false. Lines returns no segments, so a text box gives no edges for geometry
 * that is handled segment by segment.
 */
using System;
using System.Text;
using SYTAREX.Services;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using MiraRa.mapped;

namespace MiraRa
{
	class esgTextBox : esgRectangle, IGeometryText
	{
		/// <summary>
		/// The text colour and scale are copied by Copy and stored by XMLNodeSave under the same
		/// attribute names that XMLNodeLoad reads.
		/// </summary>
		protected Color _TextColor = Color.Black;
		protected float _TextScale = 1.4f;
		public string Text = "";
		public esgTextBox()
		{
			CanRayTrace = false;
		}

		public esgTextBox(Color Color, float Weight, double StartX, double StartY, double EndX, double EndY)
			: base(Color, Weight, StartX, StartY, EndX, EndY)
		{
			CanRayTrace = false;
		}

		public esgTextBox(double StartX, double StartY, double EndX, double EndY)
			: base(StartX, StartY, EndX, EndY)
		{
			CanRayTrace = false;
		}

		public esgTextBox(esgPoint Start, esgPoint End)
			: base(Start, End)
		{
			CanRayTrace = false;
		}

		public esgTextBox(Color Color, float Weight, esgPoint Start, esgPoint End)
			: base(Color, Weight, Start, End)
		{
			CanRayTrace = false;
		}

		/// <summary>
		/// Builds a bare box and copies into it, so the clone gets the base rectangle state plus
		/// the text, scale and colour.
		/// </summary>
		public override esgGraphic Clone()
		{
			esgTextBox gfxTextBox3 = new esgTextBox();
			gfxTextBox3.Copy(this);
			return gfxTextBox3;
		}

		public void Copy(esgTextBox Source)
		{
			base.Copy(Source);
			this.Text = Source.Text;
			this._TextScale = Source._TextScale;
			this._TextColor = Source._TextColor;
		}

		public override string GeometryTypeName
		{ get { return "TextBox"; } }

		/// <summary>
		/// An empty array rather than the rectangle's four edges, so callers that walk the edges of
		/// a text box find none.
		/// </summary>
		public override esgLine[] Lines()
		{
			return new esgLine[0];
		}

		public override void DxfExport(StringBuilder Buffer)
		{

		}

		/// <summary>
		/// The view point is converted to world coordinates first, so the bounds test is made in
		/// the same space as Left, Right, Top and Bottom; the Y test expects Top to be at least
		/// Bottom.
		/// </summary>
		public override bool PointInInteractiveRegion(esgPoint PointView, RenderSurface Surface)
		{
			PointView = Surface.TransViewToWorld((PointF)PointView);

			return (PointView.X >= Left && PointView.X <= Right && PointView.Y <= Top && PointView.Y >= Bottom);
		}

		public override void XMLNodeSave(System.Xml.XmlElement Node)
		{
			base.XMLNodeSave(Node);
			sytarexXML.AddAttribute(Node, "Text", Text);
			sytarexXML.AddAttribute(Node, "Scale", this._TextScale);
			sytarexXML.AddAttribute(Node, "TextColor", this._TextColor);
		}

		public override void XMLNodeLoad(System.Xml.XmlElement Node)
		{
			base.XMLNodeLoad(Node);
			Text = sytarexXML.GetAttribute(Node, "Text");
			_TextScale = sytarexXML.GetAttributeFloat(Node, "Scale");
			_TextColor = sytarexXML.GetAttributeColor(Node, "TextColor");
		}

		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			PointF Start = Surface.TransWorldToView(this.Start);
			PointF End = Surface.TransWorldToView(this.End);
			PointF PointStart = new PointF();
			// The smaller X and the smaller Y become the top-left corner, so the box draws with a
			// positive width and height whichever corner was placed first.
			if (Start.X < End.X)
				PointStart.X = Start.X;
			else
				PointStart.X = End.X;
			if (Start.Y < End.Y)
				PointStart.Y = Start.Y;
			else
				PointStart.Y = End.Y;

			SizeF Size = new SizeF(System.Math.Abs(End.X - Start.X), System.Math.Abs(End.Y - Start.Y));
			RectangleF rect1 = new RectangleF(PointStart.X, PointStart.Y, Size.Width, Size.Height);
			if (this.FillStyle != null)
				dc.FillRectangle(this.FillStyle, rect1);

			// The font is sized in pixels from view pixels per world unit; for example, an 800 px
			// surface showing 200 units gives 4, times 3 times a scale of 1.4 is 16.8 px, so the
			// text scales with zoom.
			using (Font fnt = new Font("Arial Unicode MS", (float)(Surface.Width / Surface.Extents.Width) * (3 * this._TextScale), GraphicsUnit.Pixel))
			{
				dc.DrawString(Text, fnt, new SolidBrush(this._TextColor), rect1);
			}
			dc.DrawRectangle(this.LineStyle, PointStart.X, PointStart.Y, Size.Width, Size.Height);
			if (this.Selected)
			{
				using (Pen pen1 = new Pen(Color.Gray))
				{
					pen1.DashStyle = DashStyle.Dash;
					dc.DrawRectangle(pen1, PointStart.X, PointStart.Y, Size.Width, Size.Height);
				}
			}
		}

		public Color TextColor
		{
			get { return (this._TextColor); }
			set { this._TextColor = value; }
		}
		public float TextScale
		{
			get { return (this._TextScale); }
			set { this._TextScale = value; }
		}

		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			// Any other type, including a plain rectangle with the same corners, is never counted
			// as a duplicate.
			if (!(Compare is esgTextBox))
				return false;
			return base.IsGeometryDuplicate(Compare);
		}
	}
}
