/*
 * A binary tree of BeamNode end points forms a branching beam path that is drawn on a
 * RenderSurface. Each node's segment runs from its parent's end point to its own, and it can
 * branch into a reflect child and a refract child. The Enable methods store pens and parameters
 * that Draw reads later. Draw keeps the surface and Graphics in fields so the recursive helpers
 * can use them, which means the helpers only work during a Draw call. The length-based overlays
 * pass the accumulated path length down the recursion and use ClipBeamSegment to cut a segment at
 * a given length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace MiraRa
{
    /// <summary>
    /// Only the end points live in the nodes; each segment's start comes from the parent passed
    /// down the recursion.
    /// </summary>
    public class BeamTree : esgGraphic
    {
        Color[] _colorArray;
        double _focusLength;
        esgLine _focusLine;
        esgCircle _focusMarker;
        FocusMarker _focusType;
        double _gateEnd;
        Pen _gateMarkerPen;
        double _gateStart;
        Graphics _graphics;
        /// <summary>
        /// Both EnableGateMarker and EnableFocusMarker write this flag, so the one called last
        /// decides it for both overlays.
        /// </summary>
        bool _ignoreFirstBeam;
        float _fltMaxAmplitude = 1f;
        double _nearField;
        Pen _nearFieldPen;
        Pen _selectionPen;
        RenderSurface _renderBox;
        bool _renderColorList;
        bool _renderGateMarker;
        bool _renderNearField;
        BeamNode _rootNode;
        esgLine _lnCatch;

        /// <summary>
        /// The root holds only the start point. The first drawn segment runs from the root to its
        /// refract child.
        /// </summary>
        public BeamTree(esgPoint start)
        {
            FitIgnore = true;
            _rootNode = new BeamNode(start);
            _renderNearField = _renderGateMarker = false;
        }

        public BeamNode RootNode
        {
            get{return _rootNode;}
            set{_rootNode = value;}
        }
        public float MaxAmplitude
        {
            get { return _fltMaxAmplitude; }
            set { _fltMaxAmplitude = value; }
        }

        /// <summary>
        /// Returns EmptyPoint (NaN coordinates) when there is no root.
        /// </summary>
        public esgPoint FirstPoint()
        {
            if (_rootNode == null) return esgPoint.EmptyPoint;
            return _rootNode.EndPoint;
        }
        /// <summary>
        /// Returns null unless both the root and its refract child exist.
        /// </summary>
        public esgLine FirstBeam()
        {
            if (_rootNode == null) return null;
            if (_rootNode.RefractCompressNode == null) return null;

            return new esgLine(_rootNode.EndPoint, _rootNode.RefractCompressNode.EndPoint);
        }
        /// <summary>
        /// Follows a single path, taking the refract child where one exists and otherwise the
        /// reflect child. For example, if the root has refract child A and A has only reflect child
        /// B, the result is root, A, B.
        /// </summary>
        public esgPolyline GetBeamPath()
        {
            esgPolyline p = new esgPolyline();
            BeamNode n = _rootNode;
            while (n != null)
            {
                p.AddPoint(n.EndPoint);
                if (n.RefractCompressNode != null) n = n.RefractCompressNode; else n = n.ReflectCompressNode;
            }
            return p;
        }        
        
        /// <summary>
        /// The near-field length is measured along the beam path from the root's end point. The pen
        /// is a dotted line of width 5.
        /// </summary>
        public void EnableNearField(double nearField,Color color)
        {
            _renderNearField = true;
            _nearField = nearField;
            _nearFieldPen = new Pen(color, 5);
            _nearFieldPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
           
        }
        /// <summary>
        /// The gate spans accumulated path lengths from gateStart to gateStart + gateLength. For
        /// example, 10 and 5 give a gate from 10 to 15.
        /// </summary>
        public void EnableGateMarker(double gateStart,double gateLength,bool ignoreFirstBeam, Color color)
        {
            _renderGateMarker = true;
            _gateStart = gateStart;
            _gateEnd = gateStart + gateLength;
            _ignoreFirstBeam = ignoreFirstBeam;
            _gateMarkerPen = new Pen(color, 4);
        }
        /// <summary>
        /// The marker's centre is set again at each drawn position in Draw, so EmptyPoint here is
        /// only the initial value.
        /// </summary>
        public void EnableFocusMarker(FocusMarker focusType,double focusLength,esgLine focusLine,bool ignoreFirstBeam,Color color)
        {
            _focusType = focusType;
            _focusLength = focusLength;
            _focusLine = focusLine;
            _ignoreFirstBeam = ignoreFirstBeam;
            _focusMarker = new esgCircle(Color.Transparent, 1f, esgPoint.EmptyPoint, 0.8f);
            _focusMarker.FillStyle = new SolidBrush(color);
        }
        public void EnableColorList(Color[] colorArray)
        {
            _renderColorList = true;
            _colorArray = colorArray;
        }
        /// <summary>
        /// The line is stored by reference, so the caller's object is recoloured to translucent
        /// yellow (alpha 100).
        /// </summary>
        public void EnableCatch(esgLine catchLine)
        {
            _lnCatch = catchLine;
            _lnCatch.LineStyle.Color = Color.FromArgb(100, Color.Yellow);
        }
        /// <summary>
        /// The selection pen is 6 wide and is drawn first, so it shows as an outline under the
        /// narrower overlays.
        /// </summary>
        public void EnableSelection(Color color)
        {
            _selectionPen = new Pen(color, 6f);
        }
        /// <summary>
        /// Only recolours pens that already exist, so it has to be called after the other Enable
        /// methods to grey them out.
        /// </summary>
        public void EnableGhosting()
        {
            _renderColorList = false;
            this.LineStyle.Color = Color.FromArgb(100, Color.LightGray);
            if (_nearFieldPen != null) _nearFieldPen.Color = Color.FromArgb(100, Color.LightGray);
            if (_gateMarkerPen != null) _gateMarkerPen.Color = Color.FromArgb(100, Color.LightGray);
            if (_focusMarker != null) _focusMarker.FillStyle = new SolidBrush(Color.FromArgb(100,Color.LightGray));
            if (_selectionPen != null) _selectionPen.Color = Color.FromArgb(100, Color.LightGray);
            if (_lnCatch != null) _lnCatch.LineStyle.Color = Color.FromArgb(100, Color.LightGray);
            
        }

        /// <summary>
        /// Deep-copies the node tree only. Overlay settings and styles are not carried over, and
        /// BeamNode.Clone copies only each node's end point.
        /// </summary>
        public BeamTree Clone()
        {
            BeamTree t = new BeamTree(esgPoint.EmptyPoint);
            t.RootNode = CloneNode(_rootNode);
            
            return t;
        }
        /// <summary>
        /// The order of calls sets the stacking: selection, near field, gate, focus, catch line,
        /// and finally the beam on top.
        /// </summary>
        public override void Draw(RenderSurface renderBox, Graphics graphics)
        {
            if (_rootNode == null) return;
            _renderBox = renderBox;
            _graphics = graphics;

            // Drawing starts at the root's refract child, so a reflect child of the root is not
            // drawn here, whereas GetBeams includes it.
            BeamNode node = _rootNode.RefractCompressNode;
            esgPoint ptStart = _rootNode.EndPoint;

            if (_selectionPen != null) DrawSelection(node, ptStart, 0);
            if (_renderNearField) DrawNearField(node, ptStart, 0);
            if (_renderGateMarker) DrawGateMarker(node, ptStart, 0);
            switch (_focusType)
            {
                case MiraRa.FocusMarker.HalfPath:
                    DrawFocusMarker_HalfPath(node, ptStart, 0);
                    break;
                case MiraRa.FocusMarker.Depth:
                    DrawFocusMarker_Depth(node, ptStart, 0);
                    break;
                case MiraRa.FocusMarker.Projection:
                    DrawFocusMarker_Projection(node, ptStart);
                    break;
            }
            if (_lnCatch != null) DrawCatchLine();
            DrawBeam(node, ptStart, false, 0);
        } 
        public override esgPoint[] BoundingPoints()
        {
            return GetPoints();
        }

        /// <summary>
        /// Preorder walk: each node, then its reflect subtree, then its refract subtree. The root's
        /// own point is included.
        /// </summary>
        public esgPoint[] GetPoints()
        {
            List<esgPoint> points = new List<esgPoint>();
            AppendPoint(_rootNode, points);
            return points.ToArray();
        }
        /// <summary>
        /// Unlike Draw, this includes segments under both children of the root.
        /// </summary>
        public esgLine[] GetBeams()
        {
            List<esgLine> lines = new List<esgLine>();
            if (_rootNode != null)
            {
                AppendBeam(_rootNode.ReflectCompressNode, _rootNode.EndPoint, lines);
                AppendBeam(_rootNode.RefractCompressNode, _rootNode.EndPoint, lines);
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Recursion depth equals the depth of the tree.
        /// </summary>
        BeamNode CloneNode(BeamNode node)
        {
            if (node == null) return null;
            BeamNode n = node.Clone();
            n.ReflectCompressNode = CloneNode(node.ReflectCompressNode);
            n.RefractCompressNode = CloneNode(node.RefractCompressNode);
            return n;
        }

        void AppendPoint(BeamNode node,List<esgPoint> pointList)
        {
            if (node == null) return;
            
            pointList.Add(node.EndPoint);

            AppendPoint(node.ReflectCompressNode, pointList);
            AppendPoint(node.RefractCompressNode, pointList);
        }
        void AppendBeam(BeamNode node,esgPoint startPoint,List<esgLine> beamList)
        {
            if (node == null) return;

            esgPoint ptNext = node.EndPoint;
            
            beamList.Add(new esgLine(startPoint,ptNext));
            AppendBeam(node.ReflectCompressNode, ptNext, beamList);
            AppendBeam(node.RefractCompressNode, ptNext, beamList);
        }
        /// <summary>
        /// depth counts segments from the root, so it selects a colour cyclically. With 3 colours,
        /// depths 0, 1, 2, 3 use indices 0, 1, 2, 0.
        /// </summary>
        void DrawBeam(BeamNode node,esgPoint startPoint, bool shear, int depth)
        {
            if (node == null) return;

            esgPoint ptEnd = node.EndPoint;            

            PointF s = _renderBox.TransWorldToView(startPoint);
            PointF e = _renderBox.TransWorldToView(ptEnd);

            Pen pn = this.LineStyle;

            if (_renderColorList)
            {
                int d = depth % _colorArray.Length;
                pn.Color = _colorArray[d];
            }
            _graphics.DrawLine(pn, s, e);

            DrawBeam(node.ReflectCompressNode, ptEnd, false, depth + 1);
            DrawBeam(node.RefractCompressNode, ptEnd, false, depth + 1);
        }

        /// <summary>
        /// startLength is the path length from the root's end point to startPoint. Each branch
        /// accumulates its own length independently.
        /// </summary>
        void DrawNearField(BeamNode node, esgPoint startPoint, double startLength)
        {
            if (node == null) return;

            if (_nearField < startLength) return;
            

            esgPoint ptEnd = node.EndPoint;
            double segLength = startPoint.Distance(ptEnd);
            double distToEnd = startLength + segLength;

            // Example: with near field 30, startLength 20 and a segment of 25, distToEnd is 45, so
            // the segment is cut 5 units along it. Its children then start at 45, which is beyond
            // 30, so they return.
            if (_nearField <= distToEnd)
            {
                ptEnd = ClipBeamSegment(startPoint, ptEnd, segLength, _nearField - startLength);
            }

            PointF s = _renderBox.TransWorldToView(startPoint);
            PointF e = _renderBox.TransWorldToView(ptEnd);

            _graphics.DrawLine(_nearFieldPen, s, e);

            DrawNearField(node.ReflectCompressNode, ptEnd, distToEnd);
            DrawNearField(node.RefractCompressNode, ptEnd, distToEnd);
        }
        /// <summary>
        /// Outlines every segment reachable from the start, with no length cutoff.
        /// </summary>
        void DrawSelection(BeamNode node, esgPoint startPoint, double startLength)
        {
            if (node == null) return;

            
            esgPoint ptEnd = node.EndPoint;
            double segLength = startPoint.Distance(ptEnd);
            double distToEnd = startLength + segLength;

            PointF s = _renderBox.TransWorldToView(startPoint);
            PointF e = _renderBox.TransWorldToView(ptEnd);

            _graphics.DrawLine(_selectionPen, s, e);

            DrawSelection(node.ReflectCompressNode, ptEnd, distToEnd);
            DrawSelection(node.RefractCompressNode, ptEnd, distToEnd);
        }

        void DrawGateMarker(BeamNode node, esgPoint startPoint, double startLength)
        {       
            if (node == null) return;

            // When the gate ends before this segment starts, nothing below this node can reach it
            // either.
            if (_gateEnd < startLength) return;

            esgPoint ptEnd = node.EndPoint;
            double segLength = startPoint.Distance(ptEnd);
            double distToEnd = startLength + segLength;

            // Handle Ignore First Beam
            if (_ignoreFirstBeam && startPoint == _rootNode.EndPoint) 
            {
                distToEnd = 0;// force a continuation in the recursive algo
            }
            else if (_gateStart < distToEnd)
            {
                // The pen is shared across segments, so the caps are reset here before each
                // segment sets its own.
                _gateMarkerPen.StartCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                _gateMarkerPen.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;

                // The original start is kept so that the end clip is measured from the unclipped
                // start. Example: startLength 10, segment 20, gate 15 to 25 gives cuts at 5 and 15
                // along the segment, with diamond caps at both ends.
                esgPoint ptOriginal = startPoint;

                if (_gateStart >= startLength)
                {                    
                    startPoint = ClipBeamSegment(ptOriginal, ptEnd, segLength, _gateStart - startLength);

                    // Add Start Cap if this is the BeamNode that the _gateStart lies on
                    _gateMarkerPen.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                }
                if (_gateEnd <= distToEnd)
                {
                    ptEnd = ClipBeamSegment(ptOriginal, ptEnd, segLength, _gateEnd - startLength);

                    // Add End Cap if this is the BeamNode that the _gateEnd lies on
                    _gateMarkerPen.EndCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                }

                PointF cs = _renderBox.TransWorldToView(startPoint);
                PointF ce = _renderBox.TransWorldToView(ptEnd);
                _graphics.DrawLine(_gateMarkerPen, cs, ce);
            }

            DrawGateMarker(node.ReflectCompressNode, ptEnd, distToEnd);
            DrawGateMarker(node.RefractCompressNode, ptEnd, distToEnd);
            
        }
        /// <summary>
        /// Places a marker where the accumulated path length reaches _focusLength. Each branch that
        /// goes that far gets its own marker.
        /// </summary>
        void DrawFocusMarker_HalfPath(BeamNode node, esgPoint startPoint, double startLength)
        {
            if (node == null) return;

            if (_focusLength < startLength) return;

            esgPoint ptEnd = node.EndPoint;
            double segLength = startPoint.Distance(ptEnd);
            double distToEnd = startLength + segLength;

            // Handle Ignore First Beam
            if (_ignoreFirstBeam && startPoint == _rootNode.EndPoint)
            {
                distToEnd = 0;// force a continuation in the recursive algo
            }
            else if (_focusLength < distToEnd)
            {
                // The clipped point becomes the children's start. Their startLength is already
                // beyond _focusLength, so they return at once.
                ptEnd = ClipBeamSegment(startPoint, ptEnd, segLength, _focusLength - startLength);

                _focusMarker.Center = ptEnd;
                _focusMarker.Draw(_renderBox, _graphics);
            }

            DrawFocusMarker_HalfPath(node.ReflectCompressNode, ptEnd, distToEnd);
            DrawFocusMarker_HalfPath(node.RefractCompressNode, ptEnd, distToEnd);


        }
        /// <summary>
        /// Same as HalfPath, but the length counts only vertical travel, |ΔY|.
        /// </summary>
        void DrawFocusMarker_Depth(BeamNode node, esgPoint startPoint, double startLength)
        {
            if (node == null) return;

            if (_focusLength < startLength) return;

            esgPoint ptEnd = node.EndPoint;
            double segLength = Math.Abs(startPoint.Y - ptEnd.Y);
            double distToEnd = startLength + segLength;

            if (_ignoreFirstBeam && startPoint == _rootNode.EndPoint)
            {
                distToEnd = 0; // force a continuation in the recursive algo
            }
            else if (_focusLength < distToEnd)
            {
                // The fraction is taken from vertical travel and applied to both X and Y. Example:
                // from (0,0) to (8,6) with focus 3 gives 3/6 = 0.5, so the marker is at (4,3).
                ptEnd = ClipBeamSegment(startPoint, ptEnd, segLength, _focusLength - startLength);

                _focusMarker.Center = ptEnd;
                _focusMarker.Draw(_renderBox, _graphics);
            }

            DrawFocusMarker_Depth(node.ReflectCompressNode, ptEnd, distToEnd);
            DrawFocusMarker_Depth(node.RefractCompressNode, ptEnd, distToEnd);


        }
        /// <summary>
        /// Marks where a segment crosses _focusLine and stops descending that branch at its first
        /// hit. Path length and _ignoreFirstBeam play no part here.
        /// </summary>
        void DrawFocusMarker_Projection(BeamNode node, esgPoint startPoint)
        {
            if (node == null) return;

            esgPoint ptEnd = node.EndPoint;
            esgPoint focusPoint;
            esgLine ln = new esgLine(startPoint,ptEnd);
            
            if (ln.Intersect(ref _focusLine, out focusPoint))
            {
                // A crossing only counts if it lies on this segment, using a tolerance of 0.1.
                if (ln.OnSegmentExclusive(ref focusPoint, 1e-1f))
                {
                    _focusMarker.Center = focusPoint;
                    _focusMarker.Draw(_renderBox, _graphics);
                    return;
                }
            }
           
            DrawFocusMarker_Projection(node.ReflectCompressNode, ptEnd);
            DrawFocusMarker_Projection(node.RefractCompressNode, ptEnd);
        }

        /// <summary>
        /// A wide translucent stroke is drawn first, then a copy in the beam's colour with
        /// dash-dot-dot on top of it.
        /// </summary>
        void DrawCatchLine()
        {
            _lnCatch.LineStyle.Width = 5f;
            _lnCatch.Draw(_renderBox, _graphics);

            esgLine l1 = _lnCatch.CloneGeometry();
            l1.LineStyle.Color = this.LineStyle.Color;
            l1.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;

            l1.Draw(_renderBox, _graphics);
        }

        /// <summary>
        /// Linear interpolation at the fraction clipLength / lineLength. Example: from (0,0) to
        /// (10,0) with length 10 and clip 4 gives (4,0).
        /// </summary>
        esgPoint ClipBeamSegment(esgPoint startPoint, esgPoint endPoint, double lineLength, double clipLength)
        {
            double p = clipLength / lineLength;
            double x = p * (endPoint.X - startPoint.X) + startPoint.X;
            double y = p * (endPoint.Y - startPoint.Y) + startPoint.Y;
            return new esgPoint(x, y, PointTypes.Vertex);
        }
    }

    /// <summary>
    /// Only EndPoint and the two child links are used by BeamTree.
    /// </summary>
    public class BeamNode
    {
        public esgPoint EndPoint;
        public esgGraphic Geometry;
        public BeamNode ReflectCompressNode;
        public BeamNode RefractCompressNode;
        double _dblAngleIntersect;
        public double Length;

        public BeamNode(esgPoint point)
        {
            this.EndPoint = point;
        }
        /// <summary>
        /// The setter subtracts 90 while the value is above 90. Example: 200 becomes 110 and then
        /// 20, while 180 stops at 90. Negative values are kept unchanged.
        /// </summary>
        public double AngleIntersect
        {
            get { return _dblAngleIntersect; }
            set 
            { 
                _dblAngleIntersect = value;
                while (_dblAngleIntersect > 90) _dblAngleIntersect -= 90;
            }
        }
        /// <summary>
        /// The copy has no children, and Geometry, Length and AngleIntersect are left at their
        /// defaults. CloneNode relinks the children afterwards.
        /// </summary>
        public BeamNode Clone()
        {
            esgPoint ep = new esgPoint(EndPoint.X, EndPoint.Y, PointTypes.Vertex);

            return new BeamNode(ep);

        }
    }
}
