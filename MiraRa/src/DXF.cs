using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using DXFImport;

namespace MiraRa
{
    /// <summary>
    /// DXF files in and out. ImportDXF reads the LINE, ARC, CIRCLE, ELLIPSE, LWPOLYLINE, POLYLINE
    /// and INSERT entities of a file (inserts expanded through their block) into a layer as
    /// reflective geometry; Export writes layers to a file through the shapes' own DXF writers
    /// (IDXF) and, for polylines, its own.
    /// </summary>
    public class DXF
    {
        private static int _Handle;
        private esgLayer _Layer;

        /// <summary>
        /// Share of the file read, in percent, while ImportDXF runs.
        /// </summary>
        public event ProgressChangedHandler ProgressChanged;

        public void ImportDXF(esgLayer Layer, string FileName)
        {
            _Layer = Layer;
            using (StreamReader Reader = new StreamReader(FileName))
            {
                DXFConverter Converter = new DXFConverter(Reader);
                Converter.ProgressChanged += RaiseProgressChanged;
                Converter.Load();
                if (Converter.FEntities != null)
                {
                    CADIterate Params = new CADIterate();
                    Params.Scale = new SFPoint(1f, 1f, 1f);
                    Params.matrix = DXFMatrix.Identity;
                    Converter.FEntities.Iterate(AddEntity, Params);
                }
            }
            RaiseProgressChanged(100);
        }

        private void RaiseProgressChanged(int PercentComplete)
        {
            if (ProgressChanged != null)
                ProgressChanged(PercentComplete);
        }

        /// <summary>
        /// Adds one entity of the file, placed through the inserts it lies in, to the layer.
        /// Entities of frozen layers are left out.
        /// </summary>
        private void AddEntity(DXFEntity Ent)
        {
            if (!Ent.FVisible)
                return;
            esgGraphic Graphic = null;
            if (Ent is DXFLine)
                Graphic = new esgLine(WorldPoint(Ent, ((DXFLine)Ent).Point1), WorldPoint(Ent, ((DXFLine)Ent).Point2));
            else if (Ent is DXFArc)
                Graphic = ArcGraphic((DXFArc)Ent);
            else if (Ent is DXFPolyline)
                Graphic = PolylineGraphic((DXFPolyline)Ent);
            if (Graphic == null)
                return;
            Graphic.Reflective = true;
            _Layer.Add(Graphic);
        }

        private static esgPoint WorldPoint(DXFEntity Ent, SFPoint Point)
        {
            SFPoint World = Ent.Converter.GetPoint(Point);
            return new esgPoint(World.X, World.Y);
        }

        /// <summary>
        /// A full circle gives an esgCircle, an arc an esgArc3pt through its ends and middle (so
        /// a mirroring insert turns its direction too), an ellipse a polyline of 5 degree steps.
        /// </summary>
        private static esgGraphic ArcGraphic(DXFArc Arc)
        {
            float Sweep = (Arc.endAngle - Arc.startAngle) % 360f;
            if (Sweep <= 0f)
                Sweep += 360f;
            if (Arc is DXFEllipse)
            {
                int Count = (int)Math.Ceiling(Sweep / 5f);
                esgPoint[] Points = new esgPoint[Count + 1];
                for (int i = 0; i <= Count; i++)
                    Points[i] = WorldPoint(Arc, Arc.PointAt(Arc.startAngle + Sweep * i / Count));
                return new esgPolyline(Points);
            }
            if (Sweep == 360f)
                return new esgCircle(WorldPoint(Arc, Arc.Point1), Arc.radius * Math.Abs(Arc.Converter.FParams.Scale.X));
            return new esgArc3pt(WorldPoint(Arc, Arc.PointAt(Arc.startAngle)), WorldPoint(Arc, Arc.PointAt(Arc.endAngle)),
                WorldPoint(Arc, Arc.PointAt(Arc.startAngle + Sweep / 2f)));
        }

        /// <summary>
        /// An esgPolyline, or an esgCompositPolyline when a vertex bulges: the arc's middle goes
        /// between its ends as an Arc point.
        /// </summary>
        private static esgGraphic PolylineGraphic(DXFPolyline Poly)
        {
            int Count = Poly.Vertices.Count;
            if (Count < 2)
                return null;
            List<esgPoint> Points = new List<esgPoint>();
            bool Arcs = false;
            Points.Add(WorldPoint(Poly, Poly.Vertices[0].point));
            int Segments = Poly.Closed ? Count : Count - 1;
            for (int i = 0; i < Segments; i++)
            {
                SFPoint P1 = Poly.Vertices[i].point;
                SFPoint P2 = Poly.Vertices[(i + 1) % Count].point;
                float Bulge = Poly.Vertices[i].Bulge;
                if (Bulge != 0f)
                {
                    // The middle of the arc is off the chord's centre by Bulge times half the
                    // chord, to the right of the chord for a counterclockwise (positive) bulge.
                    SFPoint Middle = new SFPoint((P1.X + P2.X) / 2f + Bulge / 2f * (P2.Y - P1.Y),
                        (P1.Y + P2.Y) / 2f - Bulge / 2f * (P2.X - P1.X), P1.Z);
                    esgPoint ArcPoint = WorldPoint(Poly, Middle);
                    ArcPoint.PointType = PointTypes.Arc;
                    Points.Add(ArcPoint);
                    Arcs = true;
                }
                Points.Add(WorldPoint(Poly, P2));
            }
            if (Arcs)
                return new esgCompositPolyline(Points.ToArray());
            return new esgPolyline(Points.ToArray());
        }

        #region Export

        /// <summary>
        /// Group 5 with a new entity handle (hexadecimal), as two lines.
        /// </summary>
        public static string DatabaseHandle()
        {
            _Handle++;
            return "5" + Environment.NewLine + _Handle.ToString("X");
        }

        /// <summary>
        /// The point as groups 10+Index, 20+Index and 30+Index (Z is 0), as six lines.
        /// </summary>
        public static string ExportPoint(int Index, esgPoint Point)
        {
            return (10 + Index) + Environment.NewLine + Point.X.ToString("R", CultureInfo.InvariantCulture) + Environment.NewLine +
                   (20 + Index) + Environment.NewLine + Point.Y.ToString("R", CultureInfo.InvariantCulture) + Environment.NewLine +
                   (30 + Index) + Environment.NewLine + "0";
        }

        /// <summary>
        /// Writes the layers' shapes as the ENTITIES section of a DXF file. Shapes with a DXF
        /// writer (IDXF) use it; polylines, polygons and a beam's traced path are written as
        /// POLYLINE entities, or with Simplified as one LINE or ARC per segment; group members are
        /// written one by one; any other shape as the lines it gives (Lines). SwapXY exchanges X
        /// and Y throughout (a mirror about the line X = Y).
        /// </summary>
        public static void Export(string FileName, List<esgLayer> Layers, bool SwapXY, bool Simplified)
        {
            StringBuilder Buffer = new StringBuilder();
            _Handle = 0;
            // The shapes' writers format numbers with the current culture; DXF wants a point.
            CultureInfo Culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                foreach (esgLayer Layer in Layers)
                {
                    foreach (esgGraphic Graphic in Layer)
                        ExportGraphic(Buffer, Graphic, Simplified);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = Culture;
            }

            List<string> Lines = new List<string>();
            Lines.AddRange(new string[] { "0", "SECTION", "2", "ENTITIES" });
            // Every writer ends its lines with a line break, so only the last piece is empty.
            string Text = Buffer.ToString().Replace("\r", "");
            if (Text.Length > 0)
                Lines.AddRange(Text.Substring(0, Text.Length - 1).Split('\n'));
            if (SwapXY)
                SwapAxes(Lines);
            Lines.AddRange(new string[] { "0", "ENDSEC", "0", "EOF" });
            File.WriteAllLines(FileName, Lines.ToArray());
        }

        private static void ExportGraphic(StringBuilder Buffer, esgGraphic Graphic, bool Simplified)
        {
            if (Graphic is esgPolyline)
            {
                ExportPolyline(Buffer, ((esgPolyline)Graphic).Points, Simplified);
            }
            else if (Graphic is esgGroup)
            {
                foreach (esgGraphic Member in ((esgGroup)Graphic).Graphics)
                    ExportGraphic(Buffer, Member, Simplified);
            }
            else if (Graphic is BeamTree)
            {
                ExportPolyline(Buffer, ((BeamTree)Graphic).GetBeamPath().Points, Simplified);
            }
            else if (Graphic is IDXF)
            {
                ((IDXF)Graphic).DxfExport(Buffer);
            }
            else if (Graphic.Lines() != null)
            {
                foreach (esgLine Line in Graphic.Lines())
                    Line.DxfExport(Buffer);
            }
        }

        /// <summary>
        /// A point list where an Arc point is the middle of a three-point arc to the next point
        /// (see esgCompositPolyline): a POLYLINE whose arcs are vertex bulges, or with Simplified
        /// its pieces as esgLine and esgArc3pt through their own writers.
        /// </summary>
        private static void ExportPolyline(StringBuilder Buffer, List<esgPoint> Points, bool Simplified)
        {
            if (!Simplified)
            {
                Buffer.AppendLine("0");
                Buffer.AppendLine("POLYLINE");
                Buffer.AppendLine(DatabaseHandle());
                Buffer.AppendLine("8");
                Buffer.AppendLine("0");
                Buffer.AppendLine("66");
                Buffer.AppendLine("1");
                Buffer.AppendLine(ExportPoint(0, new esgPoint(0, 0)));
                Buffer.AppendLine("70");
                Buffer.AppendLine("0");
            }
            for (int i = 0; i < Points.Count; i++)
            {
                esgArc3pt Arc = null;
                if (i + 2 < Points.Count && Points[i + 1].PointType == PointTypes.Arc)
                    Arc = new esgArc3pt(Points[i], Points[i + 2], Points[i + 1]);
                if (Simplified)
                {
                    if (Arc != null)
                        Arc.DxfExport(Buffer);
                    else if (i + 1 < Points.Count)
                        new esgLine(Points[i], Points[i + 1]).DxfExport(Buffer);
                }
                else
                {
                    Buffer.AppendLine("0");
                    Buffer.AppendLine("VERTEX");
                    Buffer.AppendLine(DatabaseHandle());
                    Buffer.AppendLine("8");
                    Buffer.AppendLine("0");
                    Buffer.AppendLine(ExportPoint(0, Points[i]));
                    if (Arc != null)
                    {
                        // The bulge is twice the arc's height over its chord, negative clockwise.
                        double Bulge = 2 * Arc.Height / Arc.CordLength;
                        Buffer.AppendLine("42");
                        Buffer.AppendLine((Arc.ArcDirection == ArcDirections.Clockwise ? -Bulge : Bulge).ToString("R"));
                    }
                }
                if (Arc != null)
                    i++;
            }
            if (!Simplified)
            {
                Buffer.AppendLine("0");
                Buffer.AppendLine("SEQEND");
                Buffer.AppendLine(DatabaseHandle());
                Buffer.AppendLine("8");
                Buffer.AppendLine("0");
            }
        }

        /// <summary>
        /// Mirrors the written entities about the line X = Y: exchanges each X group (10 to 18)
        /// with the Y group after it, turns an ARC's angles A into 90 - A (start and end change
        /// places, as the mirror reverses the direction) and changes the sign of bulges.
        /// </summary>
        private static void SwapAxes(List<string> Lines)
        {
            string Entity = "";
            int Start = -1;
            int End = -1;
            for (int i = 0; i + 1 < Lines.Count; i += 2)
            {
                int Code = int.Parse(Lines[i]);
                if (Code == 0)
                {
                    SwapArc(Lines, Start, End);
                    Start = End = -1;
                    Entity = Lines[i + 1];
                }
                else if (Entity == "ARC" && Code == 50)
                {
                    Start = i + 1;
                }
                else if (Entity == "ARC" && Code == 51)
                {
                    End = i + 1;
                }
                else if (Code == 42)
                {
                    Lines[i + 1] = (-double.Parse(Lines[i + 1], CultureInfo.InvariantCulture)).ToString("R", CultureInfo.InvariantCulture);
                }
                else if (Code >= 10 && Code <= 18 && i + 3 < Lines.Count && int.Parse(Lines[i + 2]) == Code + 10)
                {
                    string X = Lines[i + 1];
                    Lines[i + 1] = Lines[i + 3];
                    Lines[i + 3] = X;
                    i += 2;
                }
            }
            SwapArc(Lines, Start, End);
        }

        private static void SwapArc(List<string> Lines, int Start, int End)
        {
            if (Start < 0 || End < 0)
                return;
            double StartAngle = double.Parse(Lines[Start], CultureInfo.InvariantCulture);
            double EndAngle = double.Parse(Lines[End], CultureInfo.InvariantCulture);
            Lines[Start] = ((450 - EndAngle) % 360).ToString("R", CultureInfo.InvariantCulture);
            Lines[End] = ((450 - StartAngle) % 360).ToString("R", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
