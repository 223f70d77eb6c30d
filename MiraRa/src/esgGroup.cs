/*
 * Treats a list of graphics as one shape that can be selected, moved and resized. The members live
 * in an esgLayer. After construction from a sequence, Add, AddRange, each transform, each handle
 * drag and XML load, the layer's combined extents are copied into Start and End, and the handles,
 * view rectangle and selection box read those. Style getters report the first member's value, or a
 * fixed default when the group is empty. Style setters push the value to every member. Drawing,
 * hit testing, snapping and DXF export are handed to the members.
 */
using DXFImport;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace MiraRa
{
	public class esgGroup : esgRectangle, IGeometryText
	{
		/// <summary>
		/// Combined extents from the last RefreshExtents; only its corners are read, to set Start
		/// and End.
		/// </summary>
		private esgRegion _MBR;
		/// <summary>
		/// Picks the DrawMBR outline colour: sea green when true, dodger blue otherwise.
		/// </summary>
		public bool SelectionBox;
		/// <summary>
		/// The owned members. Graphics returns this same layer, so adding or removing through it
		/// does not run RefreshExtents.
		/// </summary>
		internal esgLayer _Graphics = new esgLayer("");
		/// <summary>
		/// Starts empty; Start and End keep their defaults until members are added.
		/// </summary>
		public esgGroup()
		{
		}
		/// <summary>
		/// Refreshing right after the add makes Start and End match the given members.
		/// </summary>
		public esgGroup(IEnumerable<esgGraphic> Layer)
		{
			this._Graphics.AddRange(Layer);
			this.RefreshExtents();
		}
		public esgLayer Graphics
		{
			get
			{
				return this._Graphics;
			}
		}
		/// <summary>
		/// Reads the first member's brush, or null when empty. Setting assigns the value to every
		/// member, so on an empty group nothing is stored.
		/// </summary>
		public override Brush FillStyle
		{
			get
			{
				Brush result;
				if (this._Graphics.Count == 0)
				{
					result = null;
				}
				else
				{
					result = this._Graphics[0].FillStyle;
				}
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					current.FillStyle = value;
				}
			}
		}
		/// <summary>
		/// Same first-member read and all-member write as FillStyle, for the pen.
		/// </summary>
		public override Pen LineStyle
		{
			get
			{
				Pen result;
				if (this._Graphics.Count == 0)
				{
					result = null;
				}
				else
				{
					result = this._Graphics[0].LineStyle;
				}
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					current.LineStyle = value;
				}
			}
		}
		public override string GeometryTypeName
		{
			get
			{
				return "Group";
			}
		}
		/// <summary>
		/// Deep copy: each member is cloned, not shared with the source.
		/// </summary>
		public override esgGraphic Clone()
		{
			esgGroup group = new esgGroup();
			group.Copy(this);
			return group;
		}
		/// <summary>
		/// Appends clones of Source's members to any already held. Start and End are taken from
		/// Source, and RefreshExtents is not called.
		/// </summary>
		public void Copy(esgGroup Source)
		{
			foreach (esgGraphic current in Source._Graphics)
			{
				this._Graphics.Add(current.Clone());
			}
			this.Start = Source.Start;
			this.End = Source.End;
		}
		/// <summary>
		/// The outline is drawn with a width-5 pen at alpha 50 out of 255, around the view
		/// rectangle of Start and End.
		/// </summary>
		public void DrawMBR(RenderSurface Surface, Graphics dc)
		{
			Rectangle rectangle = base.ViewRectangle(Surface);
			if (this.SelectionBox)
			{
				dc.DrawRectangle(new Pen(Color.FromArgb(50, Color.DarkSeaGreen), 5f), rectangle);
				return;
			}
			dc.DrawRectangle(new Pen(Color.FromArgb(50, Color.DodgerBlue), 5f), rectangle);
		}
		/// <summary>
		/// Members are drawn in list order, so later ones paint over earlier ones. When the group
		/// is selected and not empty, the box from MBR() is outlined on top.
		/// </summary>
		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			foreach (esgGraphic current in this._Graphics)
			{
				current.Draw(Surface, dc);
			}
			if (base.Selected && this._Graphics.Count > 0)
			{
				esgRectangle box = (esgRectangle)this.MBR();
				box.LineStyle = new Pen(Color.FromArgb(50, Color.DodgerBlue), 5f);
				box.Draw(Surface, dc);
			}
		}
		/// <summary>
		/// Empties the members without RefreshExtents, so Start and End keep their last values.
		/// </summary>
		public void Clear()
		{
			this._Graphics.Clear();
		}
		/// <summary>
		/// Each call recomputes extents over all members; AddRange refreshes only once for many
		/// graphics.
		/// </summary>
		public void Add(esgGraphic Graphic)
		{
			this._Graphics.Add(Graphic);
			this.RefreshExtents();
		}
		public void AddRange(IEnumerable<esgGraphic> Layer)
		{
			this._Graphics.AddRange(Layer);
			this.RefreshExtents();
		}
		/// <summary>
		/// Any group counts as valid, including an empty one.
		/// </summary>
		public override bool IsValid()
		{
			return true;
		}
		/// <summary>
		/// Copies the layer's top-left into Start and its bottom-right into End; only X and Y are
		/// set.
		/// </summary>
		private void RefreshExtents()
		{
			this._MBR = this._Graphics.RefreshExtents();
			this.Start.X = this._MBR.TopLeft.X;
			this.Start.Y = this._MBR.TopLeft.Y;
			this.End.X = this._MBR.BottomRight.X;
			this.End.Y = this._MBR.BottomRight.Y;
		}
		/// <summary>
		/// A group exposes no lines of its own, so the array is empty.
		/// </summary>
		public override esgLine[] Lines()
		{
			return new esgLine[0];
		}
		/// <summary>
		/// Members that do not implement IDXF are skipped; the group itself writes nothing.
		/// </summary>
		public override void DxfExport(StringBuilder Buffer)
		{
			foreach (esgGraphic current in this.Graphics)
			{
				if (current is IDXF)
				{
					(current as IDXF).DxfExport(Buffer);
				}
			}
		}
		/// <summary>
		/// FlipH, FlipV, Move, Scale and Rotate refresh Start and End.
		/// </summary>
		public override void FlipH(esgPoint Center)
		{
			foreach (esgGraphic current in this._Graphics)
			{
				current.FlipH(Center);
			}
			this.RefreshExtents();
		}
		public override void FlipV(esgPoint Center)
		{
			foreach (esgGraphic current in this._Graphics)
			{
				current.FlipV(Center);
			}
			this.RefreshExtents();
		}
		/// <summary>
		/// Eight resize handles at the corners and edge midpoints. GetHandle also answers 9, the
		/// centre, which MoveHandleTo uses to move the group.
		/// </summary>
		public override int HandleCount
		{
			get
			{
				return 8;
			}
		}
		/// <summary>
		/// Handle 1 is at Start, 3 at (End.X, Start.Y), 5 at End and 7 at (Start.X, End.Y). The
		/// even numbers are the edge midpoints between them, and 9 is Center. Any other number
		/// returns Start.
		/// </summary>
		public override esgPoint GetHandle(int handleNumber, double Scale)
		{
			double x = this.Start.X;
			double y = this.Start.Y;
			switch (handleNumber)
			{
				case 1:
					x = this.Start.X;
					y = this.Start.Y;
					break;
				case 2:
					x = this.Center.X;
					y = this.Start.Y;
					break;
				case 3:
					x = this.End.X;
					y = this.Start.Y;
					break;
				case 4:
					x = this.End.X;
					y = this.Center.Y;
					break;
				case 5:
					x = this.End.X;
					y = this.End.Y;
					break;
				case 6:
					x = this.Center.X;
					y = this.End.Y;
					break;
				case 7:
					x = this.Start.X;
					y = this.End.Y;
					break;
				case 8:
					x = this.Start.X;
					y = this.Center.Y;
					break;
				case 9:
					x = this.Center.X;
					y = this.Center.Y;
					break;
			}
			return new esgPoint(x, y, PointTypes.Vertex);
		}
		/// <summary>
		/// Opposite handles share a cursor: 1 and 5 diagonal NW-SE, 3 and 7 NE-SW, 2 and 6
		/// vertical, 4 and 8 horizontal. Handle 9 and any others get the default cursor.
		/// </summary>
		public override Cursor GetHandleCursor(int handleNumber)
		{
			switch (handleNumber)
			{
				case 1:
					return Cursors.SizeNWSE;
				case 2:
					return Cursors.SizeNS;
				case 3:
					return Cursors.SizeNESW;
				case 4:
					return Cursors.SizeWE;
				case 5:
					return Cursors.SizeNWSE;
				case 6:
					return Cursors.SizeNS;
				case 7:
					return Cursors.SizeNESW;
				case 8:
					return Cursors.SizeWE;
				default:
					return Cursors.Default;
			}
		}
		/// <summary>
		/// Every handle returns EmptyPoint.
		/// </summary>
		public override esgPoint OrthoRefPoint(int Handle)
		{
			return esgPoint.EmptyPoint;
		}
		/// <summary>
		/// A hit on any member returns true at once. Otherwise the answer comes from the box
		/// returned by MBR(), so a point between members can still hit the group.
		/// </summary>
		public override bool PointInInteractiveRegion(esgPoint PointView, RenderSurface Surface)
		{
			bool result;
			foreach (esgGraphic current in this._Graphics)
			{
				if (current.PointInInteractiveRegion(PointView, Surface))
				{
					result = true;
					return result;
				}
			}
			esgRectangle box = (esgRectangle)this.MBR();
			result = box.PointInInteractiveRegion(PointView, Surface);
			return result;
		}
		/// <summary>
		/// True as soon as one member intersects; an empty group never does, and unlike
		/// PointInInteractiveRegion the box is not consulted.
		/// </summary>
		internal override bool IntersectsWith(RectangleF rectangle, RenderSurface Surface)
		{
			bool result;
			foreach (esgGraphic current in this._Graphics)
			{
				if (current.IntersectsWith(rectangle, Surface))
				{
					result = true;
					return result;
				}
			}
			result = false;
			return result;
		}
		public override void Move(double deltaX, double deltaY)
		{
			foreach (esgGraphic current in this._Graphics)
			{
				current.Move(deltaX, deltaY);
			}
			this.RefreshExtents();
		}
		public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
		{
			foreach (esgGraphic current in this._Graphics)
			{
				current.Scale(RefPoint, ScaleX, ScaleY);
			}
			this.RefreshExtents();
		}
		public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
		{
			foreach (esgGraphic current in this._Graphics)
			{
				current.Rotate(RefPoint, Degrees, Direction);
			}
			this.RefreshExtents();
		}
		/// <summary>
		/// A dragged handle scales the members about the opposite handle. For example, dragging 2
		/// scales Y about 6. Corner handles keep the aspect ratio by using the larger factor: a
		/// 10x20 box dragged to 15x25 gives 1.5 and 1.25, and both become 1.5. On a corner handle a
		/// zero old width or height takes the other factor; on an edge handle a zero old distance
		/// gives an infinite or NaN factor.
		/// </summary>
		public override void MoveHandleTo(esgPoint point, int handleNumber)
		{
			esgPoint anchor = default(esgPoint);
			esgPoint handle = this.GetHandle(handleNumber);
			double scaleX = 1.0;
			double scaleY = 1.0;
			switch (handleNumber)
			{
				case 1:
					{
						anchor = this.GetHandle(5);
						// Both boxes share the fixed corner, so their width and height ratios are
						// the drag's scale factors.
						esgRectangle oldBox = new esgRectangle(anchor, handle);
						esgRectangle newBox = new esgRectangle(anchor, point);
						scaleX = newBox.Width / oldBox.Width;
						scaleY = newBox.Height / oldBox.Height;
						if (oldBox.Height == 0 || (oldBox.Width != 0 && scaleY < scaleX))
						{
							scaleY = scaleX;
						}
						else
						{
							scaleX = scaleY;
						}
					}
					break;
				case 2:
					{
						anchor = this.GetHandle(6);
						// Distances are unsigned, so dragging past the anchor still gives a
						// positive factor and never mirrors the members.
						scaleY = anchor.Distance(point) / anchor.Distance(handle);
					}
					break;
				case 3:
					{
						anchor = this.GetHandle(7);
						esgRectangle oldBox = new esgRectangle(anchor, handle);
						esgRectangle newBox = new esgRectangle(anchor, point);
						scaleX = newBox.Width / oldBox.Width;
						scaleY = newBox.Height / oldBox.Height;
						if (oldBox.Height == 0 || (oldBox.Width != 0 && scaleY < scaleX))
						{
							scaleY = scaleX;
						}
						else
						{
							scaleX = scaleY;
						}
					}
					break;
				case 4:
					{
						anchor = this.GetHandle(8);
						scaleX = anchor.Distance(point) / anchor.Distance(handle);
					}
					break;
				case 5:
					{
						anchor = this.GetHandle(1);
						esgRectangle oldBox = new esgRectangle(anchor, handle);
						esgRectangle newBox = new esgRectangle(anchor, point);
						scaleX = newBox.Width / oldBox.Width;
						scaleY = newBox.Height / oldBox.Height;
						if (oldBox.Height == 0 || (oldBox.Width != 0 && scaleY < scaleX))
						{
							scaleY = scaleX;
						}
						else
						{
							scaleX = scaleY;
						}
					}
					break;
				case 6:
					{
						anchor = this.GetHandle(2);
						scaleY = anchor.Distance(point) / anchor.Distance(handle);
					}
					break;
				case 7:
					{
						anchor = this.GetHandle(3);
						esgRectangle oldBox = new esgRectangle(anchor, handle);
						esgRectangle newBox = new esgRectangle(anchor, point);
						scaleX = newBox.Width / oldBox.Width;
						scaleY = newBox.Height / oldBox.Height;
						if (oldBox.Height == 0 || (oldBox.Width != 0 && scaleY < scaleX))
						{
							scaleY = scaleX;
						}
						else
						{
							scaleX = scaleY;
						}
					}
					break;
				case 8:
					{
						anchor = this.GetHandle(4);
						scaleX = anchor.Distance(point) / anchor.Distance(handle);
					}
					break;
				case 9:
					{
						// Handle 9 moves instead of scaling: the offset from the centre to the
						// point goes to every member. Centre (5,5) dragged to (8,4) moves by
						// (3,-1).
						anchor = point - this.GetHandle(9);
						foreach (esgGraphic current in this._Graphics)
						{
							current.Move(anchor.X, anchor.Y);
						}
						this.RefreshExtents();
						return;
					}
			}
			// Scaling about the opposite handle keeps it fixed. A 10-wide box dragged by handle 4
			// to 15 wide gives scaleX 1.5 about handle 8. Numbers outside 1-9 leave both factors
			// at 1.
			foreach (esgGraphic graphic in this._Graphics)
			{
				graphic.Scale(anchor, scaleX, scaleY);
			}
			this.RefreshExtents();
		}
		/// <summary>
		/// Only the members are written. Start, End and SelectionBox are not stored, and
		/// XMLNodeLoad rebuilds the extents from the loaded members.
		/// </summary>
		public override void XMLNodeSave(XmlElement Node)
		{
			this._Graphics.XMLSave(Node);
		}
		public override void XMLNodeLoad(XmlElement Node)
		{
			this._Graphics.XMLLoad(Node);
			this.RefreshExtents();
		}
		/// <summary>
		/// The line properties below work like FillStyle. On an empty group they return Black,
		/// width 1, Solid, Flat caps and not reflective, and setting stores nothing.
		/// </summary>
		public override Color LineColor
		{
			get
			{
				Color result;
				if (this._Graphics.Count == 0)
				{
					result = Color.Black;
				}
				else
				{
					result = this._Graphics[0].LineColor;
				}
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					current.LineColor = value;
				}
			}
		}
		public override float LineWidth
		{
			get
			{
				float result;
				if (this._Graphics.Count == 0)
				{
					result = 1f;
				}
				else
				{
					result = this._Graphics[0].LineWidth;
				}
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					current.LineWidth = value;
				}
			}
		}
		public override DashStyle LineDashStyle
		{
			get
			{
				DashStyle result;
				if (this._Graphics.Count == 0)
				{
					result = DashStyle.Solid;
				}
				else
				{
					result = this._Graphics[0].LineDashStyle;
				}
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					current.LineDashStyle = value;
				}
			}
		}
		public override LineCap LineStartCap
		{
			get
			{
				LineCap result;
				if (this._Graphics.Count == 0)
				{
					result = LineCap.Flat;
				}
				else
				{
					result = this._Graphics[0].LineStartCap;
				}
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					current.LineStartCap = value;
				}
			}
		}
		public override LineCap LineEndCap
		{
			get
			{
				LineCap result;
				if (this._Graphics.Count == 0)
				{
					result = LineCap.Flat;
				}
				else
				{
					result = this._Graphics[0].LineEndCap;
				}
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					current.LineEndCap = value;
				}
			}
		}
		/// <summary>
		/// Reads and writes each member's _Reflective field, not its Reflective property.
		/// </summary>
		public override bool Reflective
		{
			get
			{
				bool result;
				if (this._Graphics.Count == 0)
				{
					result = false;
				}
				else
				{
					result = this._Graphics[0]._Reflective;
				}
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					current._Reflective = value;
				}
			}
		}
		/// <summary>
		/// Uses the first member that implements IGeometryText, skipping others, and returns Black
		/// when none does. Setting changes only such members.
		/// </summary>
		public Color TextColor
		{
			get
			{
				Color result;
				foreach (esgGraphic current in this._Graphics)
				{
					if (current is IGeometryText)
					{
						result = (current as IGeometryText).TextColor;
						return result;
					}
				}
				result = Color.Black;
				return result;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					if (current is IGeometryText)
					{
						(current as IGeometryText).TextColor = value;
					}
				}
			}
		}
		/// <summary>
		/// Same search as TextColor, returning 1 when no member implements IGeometryText.
		/// </summary>
		public float TextScale
		{
			get
			{
				float textScale;
				foreach (esgGraphic current in this._Graphics)
				{
					if (current is IGeometryText)
					{
						textScale = (current as IGeometryText).TextScale;
						return textScale;
					}
				}
				textScale = 1f;
				return textScale;
			}
			set
			{
				foreach (esgGraphic current in this._Graphics)
				{
					if (current is IGeometryText)
					{
						(current as IGeometryText).TextScale = value;
					}
				}
			}
		}

		/// <summary>
		/// Each member is cast to ISnapHelper by the foreach, so a member without it throws
		/// InvalidCastException. The closest candidate under twice Tolerance is kept, and true
		/// comes back only if it lies strictly within Tolerance. With tolerance 2, candidates at 3
		/// and 1.5 give 1.5 and true. A lone candidate at 3 is stored in PointSnap, but false is
		/// returned.
		/// </summary>
		public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{
			PointSnap = esgPoint.EmptyPoint;
			esgPoint candidate;
			double best = Tolerance * 2.0;
			foreach (ISnapHelper current in this._Graphics)
			{
				if (current.SnapMiddle(PointRef, Tolerance, out candidate))
				{
					double distance = PointRef.Distance(candidate);
					if (distance < best)
					{
						best = distance;
						PointSnap = candidate;
					}
				}
			}
			return best < Tolerance;
		}
		/// <summary>
		/// Same closest-candidate search as SnapMiddle, using each member's SnapNearest.
		/// </summary>
		public override bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{
			PointSnap = esgPoint.EmptyPoint;
			esgPoint candidate;
			double best = Tolerance * 2.0;
			foreach (ISnapHelper current in this._Graphics)
			{
				if (current.SnapNearest(PointRef, Tolerance, out candidate))
				{
					double distance = PointRef.Distance(candidate);
					if (distance < best)
					{
						best = distance;
						PointSnap = candidate;
					}
				}
			}
			return best < Tolerance;
		}
		/// <summary>
		/// Same search over each member's SnapPoint; members are read as esgGraphic, so there is no
		/// ISnapHelper cast.
		/// </summary>
		public override bool SnapPoint(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{
			PointSnap = esgPoint.EmptyPoint;
			esgPoint candidate;
			double best = Tolerance * 2.0;
			foreach (esgGraphic current in this._Graphics)
			{
				if (current.SnapPoint(PointRef, Tolerance, out candidate))
				{
					double distance = PointRef.Distance(candidate);
					if (distance < best)
					{
						best = distance;
						PointSnap = candidate;
					}
				}
			}
			return best < Tolerance;
		}
	}
}
