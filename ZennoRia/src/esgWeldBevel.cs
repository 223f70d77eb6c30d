/*
 * Describes a weld bevel as a closed polygon whose points run down the left side and back up the
 * right side. Index properties find the top corners, the bottom corners and the root points from
 * Points.Count alone. The width, height and angle properties each read or move one or two points.
 * They treat the left side as lying at negative X and depth as negative Y. MirrorPoints builds the
 * right side from the left side, and ScaleHeight stretches the depth to a new thickness.
 * SnapWeldGeometry projects both side profiles onto a piece's OD and ID circles and returns a
 * clone with arc midpoints inserted. The Mirror flag is saved to and loaded from XML.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using MiraRa;

namespace ZennoRia
{
    public class esgWeldBevel : esgCompositPolygon
    {
        /// <summary>
        /// This is the index of the upper left root point. The other three root indices are derived
        /// from it and from TopRightIndex. With 9 points, left root points at 1 and 2 give right
        /// root points at 6 and 5.
        /// </summary>
        int _intRootLeftTopIndex = 1;
        public bool Mirror = true;
        /// <summary>
        /// ScaleHeight overwrites this with the new height.
        /// </summary>
        public double PieceThickness = 18.0;

        public esgWeldBevel()
        {
            _Name = "esgWeldBevel";
            Tag = "WeldBevel";
            Locked = true;
            this.Reflective = true;
            // The fill is gray at alpha 30 of 255, so the bevel area stays mostly see-through.
            this.FillStyle = new SolidBrush(Color.FromArgb(30, Color.Gray));
        }

        public override esgGraphic Clone()
        {
            esgWeldBevel NewGraphic = new esgWeldBevel();
            NewGraphic.Copy(this);
            return NewGraphic;
        }

        public int RootLeftTopIndex
        {
            get
            {
                return this._intRootLeftTopIndex;                
            }
            set
            {
                this._intRootLeftTopIndex = value;
            }
        }

        public int RootLeftBottomIndex
        {
            get
            {
                return this._intRootLeftTopIndex + 1;
            }
        }

        public int RootRightTopIndex
        {
            get
            {
                return this.TopRightIndex - this._intRootLeftTopIndex;
            }
        }

        public int RootRightBottomIndex
        {
            get
            {
                return this.RootRightTopIndex - 1;
            }
        }

        public esgPoint RootLeftTopPoint
        {
            get
            {
                return this.Points[RootLeftTopIndex];
            }
        }

        public esgPoint RootLeftBottomPoint
        {
            get
            {
                return this.Points[RootLeftBottomIndex];
            }
        }

        public esgPoint RootRightTopPoint
        {
            get
            {
                return this.Points[RootRightTopIndex];
            }
        }

        public esgPoint RootRightBottomPoint
        {
            get
            {
                return this.Points[RootRightBottomIndex];
            }
        }

        public float RootGapWidth
        {
            get
            {
                esgPoint LeftTopPoint = this.RootLeftTopPoint;
                return (float)(Math.Abs(LeftTopPoint.X - this.RootRightTopPoint.X));
            }
            set
            {
                // The root points are placed symmetrically about X = 0, at plus and minus value/2,
                // keeping their Y. For example, a width of 4 puts the right root points at X 2 and
                // the left ones at X -2. The lower pair is only moved when there are more than
                // seven points. Every rewritten point has its type set to Clear.
                if (this.Points.Count > 7)
                {
                    this.Points[RootRightBottomIndex] = new esgPoint(((float)value) / 2.0f, this.RootRightBottomPoint.Y, PointTypes.Clear);
                    this.Points[RootLeftBottomIndex] = new esgPoint(((float)-value / 2.0f), this.RootLeftBottomPoint.Y, PointTypes.Clear);
                }

                this.Points[RootRightTopIndex] = new esgPoint(((float)value) / 2.0f, this.RootRightTopPoint.Y, PointTypes.Clear);
                this.Points[RootLeftTopIndex] = new esgPoint(((float)-value / 2.0f), this.RootLeftTopPoint.Y, PointTypes.Clear);
  
            }
        }

        public float RootGapHeight
        {
            get
            {
                // With seven or fewer points, the height reads as 0 and the setter does nothing.
                if (this.Points.Count > 7)
                {
                    esgPoint LeftTopPoint = this.RootLeftTopPoint;
                    return (float)(Math.Abs(LeftTopPoint.Y - this.RootLeftBottomPoint.Y));
                }
                return 0.0f;
            }
            set
            {
                if (this.Points.Count > 7)
                {
                    // Each lower root point is placed straight below its upper partner: it keeps
                    // the same X, and its Y is lowered by value.
                    this.Points[RootLeftBottomIndex] = new esgPoint(this.RootLeftTopPoint.X, 
                        this.RootLeftTopPoint.Y - value, PointTypes.Clear);
                    this.Points[RootRightBottomIndex] = new esgPoint(this.RootRightTopPoint.X,
                        this.RootRightTopPoint.Y - value, PointTypes.Clear);
                }
            }
        }

        public float CapWidth
        {
            get
            {
                esgPoint RightPoint = this.TopRightPoint;
                return (float)(Math.Abs(RightPoint.X - this.Points[0].X));
            }
        }

        public float TopWidth
        {
            get
            {
                esgPoint RightPoint = this.BottomRightPoint;
                // This measures between the bottom corner points, at BottomLeftIndex and
                // BottomRightIndex.
                return (float)(Math.Abs(RightPoint.X - this.BottomLeftPoint.X));
            }
        }

        public esgPoint TopLeftPoint
        {
            get
            {
                return this.Points[0];
            }
            set
            {
                // On a closed polygon the last point is set as well, so it stays equal to the
                // first.
                if (this.Closed)
                    this.LastPoint = value;
                this.FirstPoint = value;
            }
        }

        public esgPoint TopRightPoint
        {
            get
            {
                // Count - 2 skips the final point, which comes after the top-right corner.
                return this.Points[this.Points.Count - 2];
            }
            set
            {
                this.Points[this.Points.Count - 2] = value;
            }
        }

        public esgPoint GapLeftPoint
        {
            get
            {
                return Points[1];
            }
        }

        public esgPoint GapRightPoint
        {
            get
            {
                // This is the mirror of Points[1]; with 9 points it is index 6.
                return Points[Points.Count - 3];
            }
        }

        public esgPoint BottomRightPoint
        {
            get
            {
                return this.Points[BottomRightIndex];
            }
            set
            {
                this.Points[BottomRightIndex] = value;
            }
        }

        public esgPoint BottomLeftPoint
        {
            get
            {
                return this.Points[BottomLeftIndex];
            }
            set
            {
                this.Points[BottomLeftIndex] = value;
            }
        }

        public int HalfPointsCount
        {
            get
            {
                // Uses integer division, so 9 points give 4. That is the number of points on each
                // side, not counting the final one.
                return (Points.Count - 1) / 2;
            }
        }

        public int TopLeftIndex
        {
            get
            {
                return 0;
            }
        }

        public int TopRightIndex
        {
            get
            {
                return this.Points.Count - 2;
            }
        }

        public int BottomLeftIndex
        {
            get
            {
                // With 9 points, the left side is 0 to 3, so the bottom left is 3. The bottom
                // right is 4, and the right side climbs from 4 to 7, which is TopRightIndex.
                int i = ((Points.Count - 1) / 2) - 1;
                return i;
            }
        }

        public int BottomRightIndex
        {
            get
            {
                return (Points.Count - 1) / 2;
            }
        }

        public float LeftCapWidth
        {
            get
            {
                // Left widths sit at negative X and depths at negative Y. The getters therefore
                // negate the value and the setters write -value. For example, a left cap width of
                // 10 puts Points[0] at X -10.
                return (float)-(Points[0].X);
            }
            set
            {
                // This goes through TopLeftPoint, so on a closed polygon the last point moves too.
                TopLeftPoint = new esgPoint(-value, Points[0].Y, PointTypes.Clear);
            }
        }

        public float LeftCapHeight
        {
            get
            {
                return (float)-(Points[1].Y);
            }
            set
            {
                esgPoint point = Points[1];
                point.Y = -value;
                Points[1] = point;
            }
        }

        public float LeftRootWidth
        {
            get
            {
                return (float)(-Points[BottomLeftIndex].X);
            }
            set
            {
                esgPoint RightPoint = Points[BottomLeftIndex];
                RightPoint.X = -value;
                Points[BottomLeftIndex] = RightPoint;
            }
        }

        public float LeftRootHeight
        {
            get
            {
                esgPoint RightPoint = Points[BottomLeftIndex];
                return (float)Math.Abs(RightPoint.Y - Points[BottomLeftIndex - 1].Y);
            }
            set
            {
                esgPoint LeftPoint = Points[BottomLeftIndex - 1];
                // Moves the point above the bottom-left corner so that it sits value above the
                // corner. The corner itself does not move.
                LeftPoint.Y = Points[BottomLeftIndex].Y + value;
                Points[BottomLeftIndex - 1] = LeftPoint;
            }
        }

        public float RightCapWidth
        {
            get
            {
                return (float)TopRightPoint.X;
            }
            set
            {
                esgPoint RightPoint = Points[TopRightIndex];
                RightPoint.X = value;
                Points[TopRightIndex] = RightPoint;
            }
        }

        public float RightCapHeight
        {
            get
            {
                return (float)-(Points[TopRightIndex - 1].Y);
            }
            set
            {
                esgPoint LeffPoint = Points[TopRightIndex - 1];
                LeffPoint.Y = -value;
                Points[TopRightIndex - 1] = LeffPoint;
            }
        }

        public float RightRootWidth
        {
            get
            {
                return (float)(BottomRightPoint.X);
            }
            set
            {
                esgPoint RightPoint = Points[BottomRightIndex];
                RightPoint.X = value;
                Points[BottomRightIndex] = RightPoint;
            }
        }

        public float RightRootHeight
        {
            get
            {
                esgPoint LeftPoint = Points[BottomRightIndex];
                return (float)Math.Abs(LeftPoint.Y - Points[BottomRightIndex + 1].Y);
            }
            set
            {
                esgPoint LeftPoint = Points[BottomRightIndex + 1];
                // Mirrors LeftRootHeight: the point after the bottom-right corner is moved, and
                // the corner stays fixed.
                LeftPoint.Y = Points[BottomRightIndex].Y + value;
                Points[BottomRightIndex + 1] = LeftPoint;
            }
        }

        public float LeftCapAngle
        {
            get
            {
                esgPoint pointRef = Points[0];
                return (float)(Points[1].Angle(ref pointRef) - 90.0);
            }
            set
            {
                esgPoint LeftPoint = TopLeftPoint;
                // Keeps Y and shifts the top corner sideways from Points[1] by tan(angle) ×
                // LeftCapHeight, after converting the angle with esgMath.Radians. For example, 45
                // with a height of 5 and Points[1].X = -1 gives X = -6.
                LeftPoint.X = Points[1].X - (float)(Math.Tan(esgMath.Radians(value)) * LeftCapHeight);
                TopLeftPoint = LeftPoint;                
            }
        }
            
        public float LeftRootAngle
        {
            get
            {
                esgPoint pointRef = Points[BottomLeftIndex];
                return (float)(270.0 - Points[BottomLeftIndex - 1].Angle(ref pointRef));
            }
            set
            {
                esgPoint pointLeft = Points[BottomLeftIndex];
                // Uses the same construction for the bottom-left corner, offset from the point
                // above it by tan(angle) × LeftRootHeight.
                pointLeft.X = Points[BottomLeftIndex - 1].X - (float)(Math.Tan(esgMath.Radians(value)) * LeftRootHeight);
                Points[BottomLeftIndex] = pointLeft;
            }
        }

        public float RightCapAngle
        {
            get
            {
                esgPoint pointRef = Points[TopRightIndex];
                return (float)(90.0 - Points[TopRightIndex - 1].Angle(ref pointRef));
            }
            set
            {
                esgPoint pointRight = Points[TopRightIndex];
                // On the right side the offset is added instead of subtracted, mirroring the left
                // cap setter.
                pointRight.X = Points[TopRightIndex - 1].X + (float)(Math.Tan(esgMath.Radians(value)) * RightCapHeight);
                Points[TopRightIndex] = pointRight;
            }
        }

        public float RightRootAngle
        {
            get
            {
                esgPoint pointRight = Points[BottomRightIndex + 1];
                return (float)(Points[BottomRightIndex].Angle(ref pointRight) - 90.0);
            }
            set
            {
                esgPoint pointRight = Points[BottomRightIndex];
                // Offsets the bottom-right corner from the point after it by tan(angle) ×
                // RightRootHeight.
                pointRight.X = Points[BottomRightIndex + 1].X + (float)(Math.Tan(esgMath.Radians(value)) * RightRootHeight);
                Points[BottomRightIndex] = pointRight;
            }
        }

        public float NeckWidth
        {
            get
            {
                esgPoint pointRef = Points[1];
                // This is the horizontal distance between Points[1] and its mirror at
                // TopRightIndex - 1.
                return (float)Math.Abs(pointRef.X - Points[TopRightIndex - 1].X);
            }
        }

        public float RootWidth
        {
            get
            {
                // Returns the shortest distance across the bevel, checking each left point i
                // against its mirror at Count - i - 2. With 9 points the pairs are (0,7), (1,6),
                // (2,5) and (3,4). The search starts at 10000, which is also the result when no
                // pair is checked or every pair is longer.
                double MinLengh = 10000, Length;
                esgLine Line = new esgLine();
                for (int i = 0; i < HalfPointsCount; i++)
                {
                    Line.Start = Points[i];
                    Line.End = Points[Points.Count - i - 2];
                    Length = Line.Length;
                    if (Length < MinLengh)
                    {
                        MinLengh = Length;
                    }
                }
                return (float)MinLengh;
            }
        }

        public esgLine LineLeftCap()
        {
            return null;
        }

        public void MirrorPoints()
        {
            // Appends mirrored copies in reverse order, with X negated and Y and type kept. So
            // left points A0 to A3 are followed by -A3 to -A0. The loop starts from the original
            // last index, so the points appended during the loop are never mirrored again.
            for (int i = Points.Count - 1; i >= 0; i--)
            {
                Points.Add(new esgPoint(-Points[i].X, Points[i].Y, Points[i].PointType));
            }
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Handle numbers start at 1, so they are first shifted to point indices. The top
            // corners (0 and Count - 2) and the bottom corners (HalfPointsCount - 1 and
            // HalfPointsCount) get a horizontal resize cursor. With 9 points these are handles 1,
            // 8, 4 and 5.
            handleNumber--;
            if (handleNumber == 0 || handleNumber == Points.Count - 2
                || handleNumber == HalfPointsCount
                || handleNumber == HalfPointsCount - 1)
            {
                return Cursors.SizeWE;
            }
            else if (handleNumber == -2)
            {
                return Cursors.Arrow;
            }
            else
                return Cursors.SizeAll;
        }

        public void ScaleHeight(double NewHeight)
        {
            // Scale is the new height divided by the current depth of the bottom-left corner. For
            // example, a depth of 18 and a new height of 24 give 1.333, so a point at Y -9 moves
            // to -12. Only Y changes. Indices 0, Count - 2 and Count - 1 are skipped, so the top
            // corners keep their place.
            double Scale = NewHeight / -BottomLeftPoint.Y;
            for (int i = 1; i < Points.Count - 2; i++)
            {
                Points[i] = new esgPoint( Points[i].X, Points[i].Y * Scale, Points[i].PointType);                
            }
            this.PieceThickness = NewHeight;
        }

        public esgCompositPolyline ProfileLeft()
        {
            esgCompositPolyline NewLeft = new esgCompositPolyline();
            NewLeft.Tag = "WeldBevelLeft";
            for (int i = 0; i <= BottomLeftIndex; i++)
            {
                NewLeft.Append(Points[i]);
            }
            return NewLeft;
        }

        public esgCompositPolyline ProfileRight()
        {
            esgCompositPolyline NewRight = new esgCompositPolyline();
            NewRight.Tag = "WeldBevelRight";
            // Walks the right side backwards from TopRightIndex, so both profiles run from the top
            // to the bottom.
            for (int i = TopRightIndex; i >= BottomRightIndex; i--)
            {
                NewRight.Append(Points[i]);
            }
            return NewRight;
        }
        public void SnapProfileGeometry(Piece Piece, esgCompositPolyline Profile)
        {
            esgPoint Center = Piece.IDODCenter;
            // Each end is pushed along its ray from the piece's IDOD center, keeping its angle.
            // The first point lands on the OD circle and the last point on the ID circle. The
            // points in between do not move.
            Profile.Start = Center.Project(Piece.OD / 2.0f, Center.Angle(Profile.Start));
            Profile.LastPoint = Center.Project(Piece.ID / 2.0f, Center.Angle(Profile.LastPoint));
        }
        public esgWeldBevel SnapWeldGeometry(Piece piece)
        {
            esgCompositPolyline LeftSide = ProfileLeft();
            esgCompositPolyline RightSide = ProfileRight();
            SnapProfileGeometry(piece, LeftSide);
            SnapProfileGeometry(piece, RightSide);

            // The snapped corners go into a clone, so this bevel keeps its original points.
            esgWeldBevel theBevel = (esgWeldBevel)(this.Clone());
            theBevel.TopLeftPoint = LeftSide.Start;
            theBevel.BottomLeftPoint = LeftSide.LastPoint;
            theBevel.BottomRightPoint = RightSide.LastPoint;
            theBevel.TopRightPoint = RightSide.Start;

            // Insert the OD Arc            
            esgLine OD = new esgLine( LeftSide.Start, RightSide.Start);
            // This is the sagitta of the chord between the two OD ends, r - sqrt(r² - (c/2)²),
            // written as r - 0.5·sqrt(4r² - c²). For example, OD 100 and a chord of 60 give 50 -
            // 0.5·sqrt(10000 - 3600) = 50 - 40 = 10.
            float Radius = (float)(piece.OD / 2.0f - 0.5 * Math.Sqrt(4 * Math.Pow(piece.OD / 2.0f, 2) - Math.Pow(OD.Length, 2)));
            esgArc3pt theODArc = new esgArc3pt(LeftSide.Start, RightSide.Start, Radius);
            // The arc midpoint goes after the top-right corner and before the final point. With 9
            // points it lands at index 8, and Count becomes 10.
            theBevel.Points.Insert(theBevel.TopRightIndex + 1, theODArc.CenterArc);
            
            // Insert the ID Arc 
            esgLine ID = new esgLine(LeftSide.LastPoint, RightSide.LastPoint);
            Radius = (float)(piece.ID / 2.0f - 0.5 * Math.Sqrt(4 * Math.Pow(piece.ID / 2.0f, 2) - Math.Pow(ID.Length, 2)));
            esgArc3pt theIDArc = new esgArc3pt(LeftSide.LastPoint, RightSide.LastPoint, Radius);
            // With 10 points, BottomLeftIndex is still 3 because of integer division. The ID
            // midpoint therefore lands at 4, between the two bottom corners, leaving 11 points.
            theBevel.Points.Insert(theBevel.BottomLeftIndex + 1, theIDArc.CenterArc);
            return theBevel;
        }

        public virtual XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement Node = doc.CreateElement("WeldGeometry");
            // The base XMLNodeSave writes the polygon into the node before the Mirror attribute is
            // added.
            XMLNodeSave(Node);
            // geometry data
            SYTAREX.Services.sytarexXML.AddAttribute(Node, "Mirror", this.Mirror);
            return Node;
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Mirror = SYTAREX.Services.sytarexXML.GetAttributeBool(Node, "Mirror", true); // default to true
        }

        #region IRegionExport Members

        public string RegionsTable
        {
            get
            {
                return "";
            }
        }
        #endregion
    }
}
