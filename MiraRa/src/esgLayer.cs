/*
 * Holds an ordered list of graphics forming one drawing layer. The reordering and TopDown methods
 * treat index 0 as the back and the last index as the front. Selection lives in each graphic's
 * Selected flag: the Selection, count and region members read it again on every call, and the
 * select, move, flip, delete and reorder methods act on it. XMLSave writes one child element per
 * valid graphic, and XMLAppend or XMLLoad rebuild graphics by matching element names. A
 * RenderSurface's ShowBitmaps and ShowAnnotations flags limit which graphics rectangle selection
 * and the top-down enumerators consider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
	public class esgLayer : List<esgGraphic>
	{
		/// <summary>
		/// When true, SelectAll and SelectInRectangle leave every bitmap graphic unselected, even
		/// when it would otherwise qualify.
		/// </summary>
		public bool LockBitmaps;

		public string Name = "Layer 1";
		public bool Visible = true;

		public esgLayer(String Name = "")
		{
            // Passing a name replaces the field's "Layer 1" default; the other constructors leave
            // that default in place.
            this.Name = Name;
		}

		public esgLayer(esgGraphic Graphic)
		{
			Add(Graphic);
		}

		public esgLayer(params esgGraphic[] Graphics)
		{
			foreach (esgGraphic theGraphic in Graphics)
			{
				Add(theGraphic);
			}
		}

		/// <summary>
		/// Default mode stores the polyline as one graphic; any other mode stores one graphic per
		/// segment (see Add with a PolylineAddMode).
		/// </summary>
		public esgLayer(esgPolyline Polyline, PolylineAddMode Mode)
		{
			Add(Polyline, Mode);
		}

		/// <summary>
		/// This draws the point in red without a label.
		/// </summary>
		public void DebugPoint(esgPoint pt)
		{
			DebugPoint(pt, Color.Red, false, "");
		}

		/// <summary>
		/// Draws a plus sign from the four axis projections of the point and a rectangle spanned by
		/// its 135 and 315 degree projections. With Label set, it adds small text (scale 0.3) at
		/// the 0 degree projection.
		/// </summary>
		public void DebugPoint(esgPoint pt, Color color, bool Label, string Annotation)
		{
			Add(new esgLine(color, 1.0f, pt.Project(1, 90, PointTypes.Vertex), pt.Project(1, 270, PointTypes.Vertex)));
			Add(new esgLine(color, 1.0f, pt.Project(1, 0, PointTypes.Vertex), pt.Project(1, 180, PointTypes.Vertex)));
			Add(new esgRectangle(color, 1.0f, pt.Project(1, 135, PointTypes.Vertex), pt.Project(1, 315, PointTypes.Vertex)));

			if (Label == true)
			{
				esgPoint TextPt = pt.Project(1, 00, PointTypes.Vertex);
				esgText txt = new esgText(color, (float)TextPt.X, (float)TextPt.Y, String.Format("({0} {1}", pt, Annotation));
				txt.Scale = 0.3f;
				txt.Alignment = TextAlignmentEnum.CL;
				Add(txt);
			}

		}

		public void DebugLayer()
		{
			foreach (esgGraphic o in this)
			{
			}
		}

		public void DebugLayerBoundingPoints()
		{
            string Message;
			foreach (esgGraphic o in this)
			{
				Message = "";
				foreach (esgPoint pt in o.BoundingPoints())
				{
					if (Message.Length > 0)
					{
						Message += " -- ";
					}
					Message += pt.ToString();
				}
			}
		}

		/// <summary>
		/// Default text scale passed by the shorter AddDimenstion overload.
		/// </summary>
		private const float SCALE_DIMENSTION = 0.7f;
		private esgGroup _Selection;
		/// <summary>
		/// Set only by RefreshExtents, so Extents reflects the graphics as they were at the last
		/// refresh, not the current contents.
		/// </summary>
		private esgRegion @mrectExtents;
		public bool Locked;
		internal string ID = Guid.NewGuid().ToString();
		/// <summary>
		/// Bit flags: All combines the three values, giving 7.
		/// </summary>
		public enum LayerSelectionFilters : int
		{
			Selected = 1,
			Reflective = 2,
			Bitmap = 4,
			All = Selected | Reflective | Bitmap
		}

		public esgRegion Extents
		{
			get { return mrectExtents; }
		}

		/// <summary>
		/// Wraps the selected graphics, in layer order, in a root element and returns the document
		/// as a string; invalid graphics are left out by XMLSave.
		/// </summary>
		public string SelectionXML
		{
			get
			{
				XmlDocument doc = new XmlDocument();
				XmlElement root = doc.CreateElement("ZennoRia.Selection.XML");
				XMLSave(root, Selection);
				doc.AppendChild(root);
				return doc.OuterXml;
			}
		}

		public esgGroup SelectionGroup
		{
			get
			{
				// A single selection gives null here too, so callers must use FirstSelected for
				// that case.
				if (MultipleItemsSelected == false)
				{
					return null;
				}
				else
				{
					// Each call builds a new group from the current selection and keeps it in
					// _Selection; earlier returned groups are not updated.
					_Selection = new esgGroup(Selection);
					_Selection.SelectionBox = true;
					return _Selection;
				}
			}
		}

		public bool ItemSelected
		{
			get { return !(FirstSelected == null); }
		}

		public esgRegion SelectionRegion
		{
			get
			{
				// Recomputed from scratch on each read, unlike Extents, so it always matches the
				// current selection.
				esgRegion Region = esgRegion.Empty;
				foreach (esgGraphic g in Selection)
				{
					Region.UpdateExtents(g);
				}
				return Region;
			}
		}

		public bool MultipleItemsSelected
		{
			get
			{
				int SelectionCount = 0;
				for (int I = 0; I <= Count - 1; I++)
				{
					if (this[I].Selected == true)
					{
						SelectionCount += 1;
						// Stops at the second selected graphic instead of counting the whole list
						// as CountSelected does.
						if (SelectionCount > 1)
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public int CountSelected
		{
			get
			{
				int n = 0;
				foreach (esgGraphic g in this)
				{
					if (g.Selected)
					{
						n += 1;
					}
				}
				return n;
			}
		}

		public bool SingleItemSelected
		{
			get { return CountSelected == 1; }
		}

		public esgGraphic FirstSelected
		{
			get
			{
				// Returns the lowest-index selected graphic, the one furthest back in drawing
				// order.
				foreach (esgGraphic g in this)
				{
					if (g.Selected)
					{
						return g;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Draws an eight-pointed star: four lines, each joining opposite projections of the point
		/// at 45 degree steps, all in the given colour.
		/// </summary>
		public void MarkPoint(esgPoint ThePoint, Color colour)
		{
			esgLine line = new esgLine(ThePoint.Project(1, 45, PointTypes.Vertex), ThePoint.Project(1, 225, PointTypes.Vertex));
			line.Color = colour;
			Add(line);
			line = new esgLine(ThePoint.Project(1, 135, PointTypes.Vertex), ThePoint.Project(1, 315, PointTypes.Vertex));
			line.Color = colour;
			Add(line);
			line = new esgLine(ThePoint.Project(1, 0, PointTypes.Vertex), ThePoint.Project(1, 180, PointTypes.Vertex));
			line.Color = colour;
			Add(line);
			line = new esgLine(ThePoint.Project(1, 90, PointTypes.Vertex), ThePoint.Project(1, 270, PointTypes.Vertex));
			line.Color = colour;
			Add(line);
		}

		public void Add(esgGraphic Graphic)
		{
			// Null graphics are ignored, so callers such as the XML loader and the segment loop
			// can pass results without checking them.
			if (Graphic == null)
			{
				return;
			}
			base.Add(Graphic);
		}

		/// <summary>
		/// Only a null array is ignored; null elements inside the array are added as they are.
		/// </summary>
		public void Add(params esgGraphic[] Graphics)
		{
			if (Graphics == null)
			{
				return;
			}
			foreach (esgGraphic theGraphic in Graphics)
			{
				base.Add(theGraphic);
			}
		}

		public void Add(esgPolyline Polyline, PolylineAddMode Mode)
		{
			if (Mode == PolylineAddMode.Default)
			{
				Add(Polyline);
			}
			else
			{
				// Segments are indexed 0 to NumSegments-1, and each SegmentGraphic result goes
				// through the null-ignoring Add.
				for (int I = 0; I < Polyline.NumSegments; I++)
				{
					Add(Polyline.SegmentGraphic(I));
				}
			}
		}

		public void Append(esgLayer Layer)
		{
			foreach (esgGraphic g in Layer)
			{
				// Adds clones, so later edits to the source layer's graphics do not affect this
				// layer.
				base.Add(g.Clone());
			}
		}

		public void CopyGraphicsToLayer(esgLayer DestinationLayer)
		{
			foreach (esgGraphic g in this)
			{
				// Adds the same instances rather than clones, so both layers then share each
				// graphic object.
				DestinationLayer.Add(g);
			}
		}

		public esgRegion RefreshExtents()
		{
			// Starts from an empty region on each call, so removed graphics no longer widen the
			// stored extents.
			mrectExtents = esgRegion.Empty;

			foreach (esgGraphic g in this)
			{
				mrectExtents.UpdateExtents(g);
			}

			return mrectExtents;
		}

		public bool GraphicInLayer(esgGraphic theGraphic)
		{
			foreach (esgGraphic g in this)
			{
				// Compares with ==, matching the graphic instance, not an equal copy.
				if ((g) == theGraphic)
				{
					return true;
				}
			}
			return false;
		}

		public void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
		{
			// Draws only the layer's bounding region, as a red outline of width 3; the graphics
			// themselves are not drawn here.
			esgRectangle r = (esgRectangle)RefreshExtents();
			r.LineColor = Color.Red;
			r.LineWidth = 3;
			r.Draw(Surface, dc);
		}

		/// <summary>
		/// Hides List.Clear with new, so a call through a List&lt;esgGraphic&gt; reference runs the
		/// base method and leaves the stored extents unchanged.
		/// </summary>
		public new void Clear()
		{
			mrectExtents.Clear();
			base.Clear();
		}

		public void UnselectAll()
		{
			for (int I = 0; I <= Count - 1; I++)
			{
				this[I].Selected = false;
			}
		}

		public void SelectAll()
		{
			for (int I = 0; I <= Count - 1; I++)
			{
				this[I].Selected = true;
				if (this[I] is esgBitmap)
				{
					// Bitmaps end up selected only when LockBitmaps is false.
					this[I].Selected = !LockBitmaps;
				}
			}
		}

		public void Move(double X, double Y)
		{
			foreach (esgGraphic g in this)
			{
				g.Move(X, Y);
			}
		}

		public void MoveSelected(double X, double Y)
		{
			foreach (esgGraphic g in Selection)
			{
				g.Move(X, Y);
			}
		}

		public void DeleteSelected()
		{
			// Walks backwards so that RemoveAt does not shift the indices still to be visited.
			// Locked graphics stay even when selected.
			for (int I = Count - 1; I >= 0; I += -1)
			{
				if (this[I].Selected == true && this[I].Locked == false)
				{
					RemoveAt(I);
				}
			}
		}

		public void LabelGraphics(string Name)
		{
			foreach (esgGraphic o in this)
			{
				esgGraphic LocalGraphic = o;
				LocalGraphic._Name = Name;
			}
		}

		public bool MoveSelectionToBack()
		{
			// Selected graphics are taken out top-down. Each one is then inserted at index 0, so
			// the last one inserted, which was lowest, ends at the very back. Example: [A, B*, C,
			// D*] gives a temp list [D, B], then [D, A, C], then [B, D, A, C], so the original
			// relative order is kept. The result only tells whether the layer is non-empty.
			esgLayer TempLayer = new esgLayer();
			for (int I = Count - 1; I >= 0; I += -1)
			{
				if (this[I].Selected == true)
				{
					TempLayer.Add(this[I]);
					RemoveAt(I);
				}
			}
			for (int I = 0; I <= TempLayer.Count - 1; I++)
			{
				this.Insert(0, TempLayer[I]);
			}

			return Count > 0;
		}

		/// <summary>
		/// Items are collected from the top down and then appended from the bottom up, so they keep
		/// their original relative order.
		/// </summary>
		public bool MoveSelectedToFront()
		{
			esgLayer TempLayer = new esgLayer();
			for (int I = Count - 1; I >= 0; I += -1)
			{
				if (this[I].Selected == true)
				{
					TempLayer.Add(this[I]);
					RemoveAt(I);
				}
			}
			// Example: [A, B*, C, D*] gives a temp list [D, B]; appending from its end gives [A,
			// C, B, D].
			for (int I = TempLayer.Count - 1; I >= 0; I += -1)
			{
				this.Add(TempLayer[I]);
			}

			return Count > 0;
		}

		// flip horizontal
		public void FlipH()
		{
			esgRegion In;
			In = default(esgRegion);
			// Mirrors every graphic about the center of the whole layer's extents, so the layer
			// flips as one unit rather than each graphic in place.
			foreach (esgGraphic g in this)
			{
				In.UpdateExtents(g);
			}

			esgPoint Point0 = In.Center;
			foreach (esgGraphic o in this)
			{
				o.FlipH(Point0);
			}
		}

		// Flip vertical
		public void FlipV()
		{
			esgRegion In;
			In = default(esgRegion);
			foreach (esgGraphic g in this)
			{
				In.UpdateExtents(g);
			}

			esgPoint Point0 = In.Center;
			foreach (esgGraphic o in this)
			{
				o.FlipV(Point0);
			}
		}

		public void FlipSelectedH()
		{
			esgRegion In;
			In = default(esgRegion);

			// Uses the center of the selection's extents only, so unselected graphics do not move
			// the mirror axis.
			foreach (esgGraphic g in Selection)
			{
				In.UpdateExtents(g);
			}

			esgPoint Point0 = In.Center;
			foreach (esgGraphic o in Selection)
			{
				o.FlipH(Point0);
			}
		}

		public void FlipSelectedV()
		{
			esgRegion In;
			In = default(esgRegion);
			foreach (esgGraphic g in Selection)
			{
				In.UpdateExtents(g);
			}

			esgPoint Point0 = In.Center;
			foreach (esgGraphic o in Selection)
			{
				o.FlipV(Point0);
			}
		}

		public void SelectInRectangle(esgLine rectangle, RenderSurface Surface)
		{
			// Every graphic starts unselected, so anything not matched below stays unselected.
			UnselectAll();

			RectangleF selectionRectangle = (RectangleF)rectangle;

			// A left-to-right drag is a window selection: a graphic is selected only if all its
			// handles, numbered 1 to HandleCount, lie inside the rectangle. Otherwise it is a
			// crossing selection: one handle inside, or any intersection, is enough. Graphics
			// failing the surface filter are skipped in both modes.
			if (rectangle.Start.X < rectangle.End.X)
			{
				bool include;
				foreach (esgGraphic o in this)
				{
					if (IncludeInFilter(o, Surface))
					{
						include = true;

						for (int j = 0; j < o.HandleCount; j++)
						{
							if (selectionRectangle.Contains((PointF)o.GetHandle(j + 1)) == false)
							{
								include = false;
								break;
							}
						}

						o.Selected = include;
						if (o is esgBitmap)
						{
							o.Selected = LockBitmaps ? false : include;
						}
					}
				}
			}
			else
			{
				foreach (esgGraphic o in this)
				{

					if (o.HandleInRectangle((RectangleF)rectangle) || o.IntersectsWith((RectangleF)rectangle, Surface))
					{
						if (IncludeInFilter(o, Surface))
						{
							o.Selected = true;
							if (o is esgBitmap)
							{
								o.Selected = !LockBitmaps;
							}
						}
					}
				}
			}
		}

		private bool IncludeInFilter(esgGraphic o, RenderSurface Surface)
		{
			bool Output = true;
			// Bitmaps are excluded when the surface hides bitmaps. Non-reflective graphics are
			// excluded when it hides annotations, so a non-reflective bitmap needs both flags on.
			if (Surface.ShowBitmaps == false & o is esgBitmap)
			{
				Output = false;
			}

			if (o.Reflective == false & !Surface.ShowAnnotations)
			{
				Output = false;
			}

			return Output;
		}

		/// <summary>
		/// A lazy iterator that re-reads the Selected flags on each enumeration. Adding or removing
		/// graphics while enumerating it makes List&lt;T&gt; throw.
		/// </summary>
		public IEnumerable<esgGraphic> Selection
		{
			get
			{
				foreach (esgGraphic o in this)
				{
					if (o.Selected)
					{
						yield return o;
					}
				}
			}
		}

		/// <summary>
		/// Reflective and Annotations split the non-bitmap graphics by their Reflective flag;
		/// together they give exactly Vectors, and Bitmaps holds the rest.
		/// </summary>
		public IEnumerable<esgGraphic> Reflective
		{
			get
			{
				foreach (esgGraphic o in this)
				{
					if (o.Reflective & !(o is esgBitmap))
					{
						yield return o;
					}
				}
			}
		}

		public IEnumerable<esgGraphic> Annotations
		{
			get
			{
				foreach (esgGraphic o in this)
				{
					if (o.Reflective == false & !(o is esgBitmap))
					{
						yield return o;
					}
				}
			}
		}

		public IEnumerable<esgGraphic> Bitmaps
		{
			get
			{
				foreach (esgGraphic o in this)
				{
					if ((o) is esgBitmap)
					{
						yield return o;
					}
				}
			}
		}

		public IEnumerable<esgGraphic> Vectors
		{
			get
			{
				foreach (esgGraphic o in this)
				{
					if (!(o is esgBitmap))
					{
						yield return o;
					}
				}
			}
		}

		/// <summary>
		/// Runs from the last index down, giving the front-most graphics first, and applies the
		/// same surface filter as rectangle selection.
		/// </summary>
		public IEnumerable<esgGraphic> SelectionTopDown(RenderSurface Surface)
		{
			for (int i = Count - 1; i >= 0; i += -1)
			{
				if (this[i].Selected && IncludeInFilter(this[i], Surface))
				{
					yield return this[i];
				}
			}
		}

		public IEnumerable<esgGraphic> TopDown(RenderSurface Surface)
		{
			for (int i = Count - 1; i >= 0; i += -1)
			{
                if (IncludeInFilter(this[i], Surface))
                {
					yield return this[i];

				}
			}
		}

		public void AddDimenstion(string Caption, esgPoint Start, esgPoint End, float Offset, float Handle, TextAlignmentEnum TextAlignment, Color TextColor, Color LineColor)
		{
			AddDimenstion(Caption, Start, End, Offset, Handle, TextAlignment, TextColor, LineColor, SCALE_DIMENSTION);
		}

		/// <summary>
		/// Draws a dimension: a parallel line at Offset from the measured segment with arrowheads
		/// at both ends, plus two extension lines from the segment ends to a line a further Handle
		/// beyond. The caption goes at the segment's center X and the dimension line's center Y,
		/// rotated to its angle. TextScale then replaces the constructor's default scale.
		/// </summary>
		public void AddDimenstion(string Caption, esgPoint Start, esgPoint End, double Offset, double Handle, TextAlignmentEnum TextAlignment, Color TextColor, Color LineColor, float TextScale)
		{
			// The points are swapped, so the line runs left to right.
			if (Start.X > End.X)
			{
				esgPoint BufferSwap = Start;
				Start = End;
				End = BufferSwap;
			}

			esgLine l = new esgLine(Start, End);
			l.LineStyle = new Pen(LineColor, 10);
			esgLine RL1 = l.ParallelLine(Offset);
			esgLine RL2 = RL1.ParallelLine(Handle);

			Add(RL1);
			RL1.LineStyle = new Pen(LineColor, 1);
			RL1.LineStyle.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
			RL1.LineStyle.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;

			Add(new esgLine(LineColor, l.Weight, l.Start, RL2.Start));
			Add(new esgLine(LineColor, l.Weight, l.End, RL2.End));

			esgText txt = new esgText(TextColor, l.Center.X, RL1.Center.Y, Caption, TextAlignment, RL1.Angle - 360.0f, SCALE_DIMENSTION);

			txt.Scale = TextScale;

			Add(txt);
		}

		public void XMLSave(XmlNode ParentNode)
		{
			XMLSave(ParentNode, this);
		}

		/// <summary>
		/// Items are cast to esgGraphic, and invalid ones are skipped. Each saved graphic becomes a
		/// child element named by its GeometryTypeName and filled by the graphic itself.
		/// </summary>
		public void XMLSave(XmlNode ParentNode, IEnumerable Graphics)
		{
			XmlElement NewNode;
			foreach (esgGraphic graphic in Graphics)
			{
				if (graphic.IsValid() == false)
				{
					continue;
				}
				NewNode = sytarexXML.AddElement(ParentNode, graphic.GeometryTypeName);
				graphic.XMLNodeSave(NewNode);
			}
		}

		public void XMLAppend(XmlNode ParentNode)
		{
			// Element names are matched exactly. Unknown names are skipped, and the new graphics
			// are appended after the existing ones in document order.
			foreach (XmlElement Node in ParentNode.ChildNodes)
			{
				switch (Node.Name)
				{
					case "Group":
						esgGroup Group = new esgGroup();
						Group.XMLNodeLoad(Node);
						Add(Group);
						break;
					case "Line":
						esgLine Line = new esgLine();
						Line.XMLNodeLoad(Node);
						Add(Line);
						break;
					case "Text":
						esgText Text = new esgText();
						Text.XMLNodeLoad(Node);
						Add(Text);
						break;
					case "Rectangle":
						esgRectangle Rect = new esgRectangle();
						Rect.XMLNodeLoad(Node);
						Add(Rect);
						break;
					case "Rectangle2":
						esgRectangle2 Rect2 = new esgRectangle2();
						Rect2.XMLNodeLoad(Node);
						Add(Rect2);
						break;
					case "Ellipse":
						esgEllipse Ellipse = new esgEllipse();
						Ellipse.XMLNodeLoad(Node);
						Add(Ellipse);
						break;
					case "Indication":
						esgIndication Indication = new esgIndication();
						Indication.XMLNodeLoad(Node);
						Add(Indication);
						break;
					case "TextBox":
						esgTextBox TextBox = new esgTextBox();
						TextBox.XMLNodeLoad(Node);
						Add(TextBox);
						break;
					case "Polyline":
						// A Composit attribute, read as false when absent, loads the composite
						// type under the plain Polyline or Polygon names; the separate Composit
						// element names below load the same types.
						if (sytarexXML.GetAttributeBool(Node, "Composit", false))
						{
                            esgCompositPolyline Composit = new esgCompositPolyline();
							Composit.XMLNodeLoad(Node);
							Add(Composit);
						}
						else
						{
							esgPolyline Poly = new esgPolyline();
							Poly.XMLNodeLoad(Node);
							Add(Poly);
						}
						break;
					case "Polygon":
						if (sytarexXML.GetAttributeBool(Node, "Composit", false))
						{
							esgCompositPolygon ComposPolygon = new esgCompositPolygon();
							ComposPolygon.XMLNodeLoad(Node);
							Add(ComposPolygon);
						}
						else
						{
							esgPolygon Polygon = new esgPolygon();
							Polygon.XMLNodeLoad(Node);
							Add(Polygon);
						}
						break;
                    case "CompositPolyline":
                        esgCompositPolyline ComposPolyline = new esgCompositPolyline();
                        ComposPolyline.XMLNodeLoad(Node);
                        Add(ComposPolyline);
                        break;
                    case "CompositPolygon":
                        esgCompositPolygon ComposPolygon2 = new esgCompositPolygon();
                        ComposPolygon2.XMLNodeLoad(Node);
                        Add(ComposPolygon2);
                        break;
					case "Dimension":
						esgDimension Line1 = new esgDimension();
						Line1.XMLNodeLoad(Node);
						Add(Line1);
						break;
					case "Symbol":
						esgSymbol Symobl1 = new esgSymbol();
						Symobl1.XMLNodeLoad(Node);
						Add(Symobl1);
						break;
					case "ArcDimension":
						esgArc3ptDimension ArcDimension = new esgArc3ptDimension();
						ArcDimension.XMLNodeLoad(Node);
						Add(ArcDimension);
						break;
					case "Arc3pt":
						esgArc3pt Arc3pt = new esgArc3pt();
						Arc3pt.XMLNodeLoad(Node);
						Add(Arc3pt);
						break;
					case "Bitmap":
						esgBitmap BitMap = new esgBitmap();
						BitMap.XMLNodeLoad(Node);
						Add(BitMap);
						break;
					case "Bitmap2":
						esgBitmap2 Bitmap2 = new esgBitmap2();
						Bitmap2.XMLNodeLoad(Node);
						Add(Bitmap2);
						break;
					case "Angle":
						esgAngle IndicationAngle = new esgAngle();
						IndicationAngle.XMLNodeLoad(Node);
						Add(IndicationAngle);
						break;
					case "PolyDimension":
						esgPolyDimension AnnotPolyDim = new esgPolyDimension();
						AnnotPolyDim.XMLNodeLoad(Node);
						Add(AnnotPolyDim);
						break;
					case "CallOut":
						esgCallOut Callout = new esgCallOut();
						Callout.XMLNodeLoad(Node);
						Add(Callout);
						break;
					case "Circle":
						esgCircle Circle = new esgCircle();
						Circle.XMLNodeLoad(Node);
						Add(Circle);
						break;
					case "Marker":
						esgMarker Marker = new esgMarker();
						Marker.XMLNodeLoad(Node);
						Add(Marker);
						break;
					case "CenterRectangle":
						esgCenterRectangle CenterRectangle = new esgCenterRectangle();
						CenterRectangle.XMLNodeLoad(Node);
						Add(CenterRectangle);
						break;
				} //End Select

			} //End For
		}

		public void XMLLoad(XmlNode ParentNode)
		{
			// Clears first, so loading replaces the layer's contents instead of adding to them.
			Clear();
			XMLAppend(ParentNode);
		}

		public virtual string SVG(RenderSurface Surface = null)
		{
			// One shared document is handed to every graphic. Fragments are joined one per line in
			// layer order, empty fragments are dropped, and a null Surface is passed through
			// unchanged.
			XmlDocument SVGDoc = new XmlDocument();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			string Buffer;
			
			foreach (esgGraphic graphic in this)
			{
				Buffer = graphic.SVG(SVGDoc, Surface);
				if (Buffer.Length > 0)
				{
					sb.AppendLine(Buffer);
				}
			}

			return sb.ToString();
		}

	}
}
