using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MiraRa;

namespace DXFImport
{
    /// <summary>
    /// Reads an ASCII DXF file: a list of group code / value pairs, one line each. Load reads the
    /// SECTIONs up to EOF; each object starts with group code 0 and its name, its own pairs follow
    /// up to the next code 0, and a complex object (SECTION, TABLE, BLOCK, POLYLINE) holds the
    /// objects that follow it up to its end marker. Objects of other kinds are skipped.
    /// </summary>
    public class DXFConverter
    {
        /// <summary>
        /// Group code and value of the pair just read.
        /// </summary>
        public int FCode;
        public string FValue;
        /// <summary>
        /// Number format of the file: a point before the decimals, whatever the culture.
        /// </summary>
        public NumberFormatInfo N = NumberFormatInfo.InvariantInfo;
        public DXFSection FBlocks;
        public DXFSection FEntities;
        /// <summary>
        /// Transform of the entity being iterated; set by DXFEntity.Invoke.
        /// </summary>
        public CADIterate FParams;
        /// <summary>
        /// Factor GetPoint scales the transformed points by.
        /// </summary>
        public float FScale = 1f;
        public List<DXFLayer> FLayers = new List<DXFLayer>();

        /// <summary>
        /// Share of the file read so far, in percent, raised as it grows.
        /// </summary>
        public event ProgressChangedHandler ProgressChanged;

        private StreamReader FReader;
        private bool FEnd;
        private int FPercent;

        public DXFConverter(StreamReader Reader)
        {
            FReader = Reader;
        }

        public float FloatValue()
        {
            return Convert.ToSingle(FValue, N);
        }

        /// <summary>
        /// Reads the next pair; false at the end of the file.
        /// </summary>
        public bool Next()
        {
            string Code = FReader.ReadLine();
            string Value = FReader.ReadLine();
            if (Code == null || Value == null)
            {
                FEnd = true;
                return false;
            }
            FCode = Convert.ToInt32(Code.Trim(), N);
            FValue = Value.Trim();

            Stream Base = FReader.BaseStream;
            int Percent = (Base.Length > 0) ? (int)(Base.Position * 100 / Base.Length) : 100;
            if (Percent != FPercent)
            {
                FPercent = Percent;
                if (ProgressChanged != null)
                    ProgressChanged(Percent);
            }
            return true;
        }

        public void Load()
        {
            Next();
            while (!FEnd && !(FCode == 0 && FValue == "EOF"))
            {
                if (FCode == 0 && FValue == "SECTION")
                    ReadEntity(new DXFSection());
                else
                    Next();
            }
        }

        /// <summary>
        /// The layer of this name; one not in the LAYER table is made, visible, on first use.
        /// </summary>
        public DXFLayer LayerByName(string Name)
        {
            foreach (DXFLayer Layer in FLayers)
            {
                if (Layer.name == Name)
                    return Layer;
            }
            DXFLayer NewLayer = new DXFLayer();
            NewLayer.Converter = this;
            NewLayer.name = Name;
            NewLayer.visible = true;
            FLayers.Add(NewLayer);
            return NewLayer;
        }

        public DXFBlock BlockByName(string Name)
        {
            if (FBlocks == null)
                return null;
            foreach (DXFEntity E in FBlocks.Entities)
            {
                if (E is DXFBlock && ((DXFBlock)E).Name == Name)
                    return (DXFBlock)E;
            }
            return null;
        }

        /// <summary>
        /// Point of an entity placed through the inserts it lies in, times FScale.
        /// </summary>
        public SFPoint GetPoint(SFPoint Point)
        {
            SFPoint Result = (FParams.matrix == null) ? Point : FParams.matrix.PtXMat(Point);
            Result.X *= FScale;
            Result.Y *= FScale;
            return Result;
        }

        private static DXFEntity CreateEntity(string Name)
        {
            switch (Name)
            {
                case "TABLE": return new DXFTable();
                case "LAYER": return new DXFLayer();
                case "BLOCK": return new DXFBlock();
                case "LINE": return new DXFLine();
                case "ARC":
                case "CIRCLE": return new DXFArc();
                case "ELLIPSE": return new DXFEllipse();
                case "LWPOLYLINE": return new DXFPolyline();
                case "POLYLINE":
                    DXFPolyline Polyline = new DXFPolyline();
                    Polyline.Complex = true;
                    return Polyline;
                case "VERTEX": return new DXFVertex();
                case "INSERT": return new DXFInsert();
            }
            return null;
        }

        /// <summary>
        /// Skips the pairs of an object up to the next group code 0.
        /// </summary>
        private void Skip()
        {
            while (Next() && FCode != 0)
            {
            }
        }

        /// <summary>
        /// Reads the object whose name (code 0) was just read, with its children when complex;
        /// stops on the code 0 that follows it.
        /// </summary>
        private void ReadEntity(DXFEntity E)
        {
            E.Converter = this;
            while (Next() && FCode != 0)
                E.ReadProperty();
            E.Loaded();
            if (!E.Complex)
                return;

            string EndName = (E is DXFSection) ? "ENDSEC" : (E is DXFBlock) ? "ENDBLK" : (E is DXFTable) ? "ENDTAB" : "SEQEND";
            while (!FEnd && FValue != EndName && FValue != "EOF")
            {
                DXFEntity Child = CreateEntity(FValue);
                if (Child == null)
                {
                    Skip();
                    continue;
                }
                ReadEntity(Child);
                if (Child is DXFLayer)
                    FLayers.Add((DXFLayer)Child);
                E.AddEntity(Child);
            }
            if (FValue == EndName)
                Skip();
        }
    }
}
