using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiraRa;
using System.Xml;
using SYTAREX.Services;
using System.Drawing;
using ZennoRia.Properties;
namespace ZennoRia.PA
{
    /// <summary>
    /// Sectorial beamset: NumBeams beams share one aperture and are steered at angles spread evenly
    /// from AngleMin to AngleMax.
    /// </summary>
    public class PABeamsetSectorial : PABeamset
    {
        private double _nearFieldMin;
        private double _nearFieldMax;
        private BeamTree[] _beamTrees;
        private Color[] _beamColors;
        private Color[] _colorArray;
        private esgLayer _tempLayer;
        private esgLayer _mainLayer;

        public float AngleMax = 75;
        public float AngleMin = 45;

        public PABeamsetSectorial()
        {
            NumBeams = 32;
        }

        public PABeamsetSectorial(Piece thePiece, PAProbe theProbe) : base(thePiece, theProbe)
        {
            NumBeams = 32;
            RenderStyle = BeamRenderStyle.Coverage;
        }

        // The glyph.
        public override Bitmap Glyph => Resources.beamSectorial;

        public override bool IsValid()
        {
            // Element numbers are 1-based, so the aperture runs from StartElement to StartElement
            // + ApertureElements - 1 and that last element must not go past TotalElements.
            return this.StartElement + (this.ApertureElements - 1f) <=
                   (float)this.Probe.Transducer.TotalElements;
        }

        public override void FitToTransducer()
        {
            // Shrinks the aperture one element at a time until it fits, but never below 2
            // elements; if even 2 do not fit, the setup is left out of range.
            var tot = Probe.Transducer.TotalElements;

            // force the aperture to be at least 2 elements wide in the dance to fit it in
            while (LastElementUsed > tot && ApertureElements > 2)
            {
                ApertureElements--;
                if (LastElementUsed <= tot) return;
            }
        }

        /// <summary>
        /// Centre of the aperture in element units, e.g. StartElement 1 with 16 elements gives 8.5.
        /// </summary>
        public float FirstBeamCenter => StartElement + (ApertureElements - 1) / 2f;
        public float NearFieldMin => (float)_nearFieldMin;
        public float NearFieldMax => (float) _nearFieldMax;
        public float NearFieldMinIN => NearFieldMin / 25.4f;
        public float NearFieldMaxIN => NearFieldMax / 25.4f;

        public float BeamSpreadPieceMin => BeamSpreadPiece(AngleMin);
        public float BeamSpreadPieceMax => BeamSpreadPiece(AngleMax);

        /// <summary>
        /// Angle step between neighbouring beams, e.g. 45 to 75 degrees over 32 beams gives 30 /
        /// 31, about 0.97 degrees. NumBeams must be above 1 or the step divides by zero.
        /// </summary>
        public float BeamDeviation => (AngleMax - AngleMin) / (NumBeams - 1);

        // Used to identify which elements of the transducer are used by this beamset
        public override bool[] TxElementUsage
        {
            get
            {
                var l = Probe.Transducer.TotalElements;
                var returnArray = new bool[l];
                for (var x = 1; x <= l; x++)
                {
                    // Marks as true only the elements inside the aperture; the array index is the
                    // element number minus one.
                    returnArray[x - 1] = x >= StartElement && x <= (StartElement + ApertureElements - 1);
                }
                return returnArray;
            }
        }

        // Build and draw the electronic scanning beam set
        public override void RenderToLayer(esgLayer Layer)
        {
            // We will build the beamset in a temporary layer to allow us to group it separately from other graphic elements
            // TempLayer and MainLayer are used to pass the references around to the local methods
            var tempLayer = new esgLayer("");

            // Built once before the parallel beam pass because every beam's focus marker reads
            // this shared reference line.
            _lineFocusReference = Probe.ConstructFocusReferenceLine(FocusType, FocusLength);

            // set flags in raytrace server that will be advised
            Program.srvRayTrace._strExcludeGeometryTag = IgnoreWeld ? "WeldBevel" : "";

            // Fresh per-index arrays let each parallel worker write only its own slot, with no
            // locking.
            _beamTrees = new BeamTree[NumBeams];

            _beamColors = ColorSpectrum.BlendColors(BeamColorStart, BeamColorEnd, NumBeams);
            _colorArray = Program.Options.GetColorArray();
            _tempLayer = tempLayer;
            _mainLayer = Layer;
            // Starting at opposite extremes lets the first beam set both limits. If no beam is
            // valid they stay at these extremes.
            _nearFieldMax = double.MinValue;
            _nearFieldMin = double.MaxValue;

            // beams will be calculated in parallel to improve real-time performance
            Parallel.For(0, NumBeams, GenerateBeam);

            // trigger dependent controls in the GUI to update themselves based on the calcuated values 
            OnCalculatedValuesChanged();

            // Don't waste time if the beam won't be visible
            if (!DisplayOnDrawing && !Program.IgnoreRenderVisibility) return;

            #region Render Beam Spread

            // Extreme beams from the aperture centre; either may be null when its ray trace
            // fails, and then no spread is drawn.
            var bt1 = CalculateBeam(FirstBeamCenter, NumSkips, AngleMin);
            var bt2 = CalculateBeam(FirstBeamCenter, NumSkips, AngleMax);

            if (ShowBeamSpread && bt1 != null && bt2 != null)
            {
                BeamTree newBeam1, newBeam2;
                var bs1 = BeamSpreadPiece(AngleMin);
                var bs2 = BeamSpreadPiece(AngleMax);

                // If the transducer assignments are reversed, spread them in the oposite way
                if (Probe.Transducer.TransducerReversed)
                {
                    newBeam1 = Program.srvBeam.BeamSpreadOffset(ref bt2, BeamSpreadProbe * Probe.Flip, bs2 * Probe.Flip);
                    newBeam2 = Program.srvBeam.BeamSpreadOffset(ref bt1, -BeamSpreadProbe * Probe.Flip, -bs1 * Probe.Flip);
                }
                else
                {
                    newBeam1 = Program.srvBeam.BeamSpreadOffset(ref bt1, -BeamSpreadProbe * Probe.Flip, -bs1 * Probe.Flip);
                    newBeam2 = Program.srvBeam.BeamSpreadOffset(ref bt2, BeamSpreadProbe * Probe.Flip, bs2 * Probe.Flip);
                }
                tempLayer.Add(newBeam1);tempLayer.Add(newBeam2);
                // BufferLevel is treated as a percentage of 55, e.g. 50 gives a fill width of
                // 27.
                var bufferWidth = (int)(55f * (BufferLevel / 100.0f));
                Program.srvBeam.FillBeamBoundary(Layer, newBeam1, newBeam2, bufferWidth);
            }

            #endregion

            #region Prepare Beam Summary

            _lstBeamSummary = new List<PABeam>();
            for (var x = 0; x < NumBeams; x++)
            {
                // Beams that failed their trace stay null and are left out, so summary entries
                // and beam indices may not line up one to one.
                if (_beamTrees[x] != null)
                {
                    _tempLayer.Add(_beamTrees[x]);
                    var _beam = new PABeam();
                    _beam.StartElement = (int)StartElement;
                    _beam.ApertureElements = ApertureElements;
                    // The angle is rebuilt from the index the same way as in GenerateBeam, so
                    // each summary matches its drawn beam.
                    _beam.RefractedAngle = AngleMin + BeamDeviation * x;
                    _lstBeamSummary.Add(_beam);
                }
            }

            #endregion

            // The beams only appear in the caller's layer once this copy runs; an exception
            // earlier goes to the caller and leaves the layer without them.
            tempLayer.CopyGraphicsToLayer(Layer);
        }

        /// <summary>
        /// This method is thread-enabled to process members of the beam group independently
        /// </summary>
        /// <param name="index"></param>
        private void GenerateBeam(int index)
        {
            var angle = AngleMin + BeamDeviation * index;
            // Same centre as FirstBeamCenter, so every beam starts from one point and only the
            // steering angle changes.
            _beamTrees[index] = CalculateBeamParallel(StartElement + (ApertureElements - 1) / 2f, NumSkips, angle);

            // If the beam was invalid just ignore it.
            if (_beamTrees[index] == null) return;

            // We need the following for some of the decorations
            _beamTrees[index].Color = _beamColors[index];
            var hasWedge = Probe.HasWedge;
            if (RenderStyle == BeamRenderStyle.ColorList) _beamTrees[index].EnableColorList(_colorArray);

            // Near field calculations depend on the full length of the beam to be calculated, so even if the near field isn't
            // being displayed we still need to calculate it to achieve the correct range of values for our properties
            var nf = NearFieldCorrected(_beamTrees[index].FirstBeam().Length);
            // These compare-and-set steps run on several threads at once, so they are done under
            // a lock to keep one beam from overwriting another's value.
            lock (_beamTrees)
            {
                if (nf > _nearFieldMax) _nearFieldMax = nf;
                if (nf < _nearFieldMin) _nearFieldMin = nf;
            }

            if (ShowNearField) _beamTrees[index].EnableNearField(nf, Program.Options.NearFieldColor);
            if (GateShow) _beamTrees[index].EnableGateMarker(GateStart, GateLength, hasWedge, Program.Options.GateColor);
            if ((FocusMarker)FocusType != FocusMarker.Off)
            {
                var focusType = (FocusMarker)FocusType;
                _beamTrees[index].EnableFocusMarker(focusType, FocusLength, _lineFocusReference, hasWedge, Program.Options.FocalPointColor);
            }
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            var node = BuildXMLBaseNode(doc);

            sytarexXML.AddAttribute(node, "BeamsetType", "utBeamsetSectorial");
            sytarexXML.AddAttribute(node, "AngleMin", AngleMin);
            sytarexXML.AddAttribute(node, "AngleMax", AngleMax);
            return node;
        }

        public override void ParseXMLNode(XmlElement node)
        { 
            try
            {
                // Ignores nodes of another beamset type and leaves this object as it was.
                if (string.Compare(sytarexXML.GetAttribute(node, "BeamsetType"), "utBeamsetSectorial") != 0) return;
                ParseXMLBaseNode(node);
                AngleMin = sytarexXML.GetAttributeFloat(node, "AngleMin");
                AngleMax = sytarexXML.GetAttributeFloat(node, "AngleMax");
            }
            catch
            {
            }
        }

        public override PABeamset Clone()
        {
            var newBeamSet = new PABeamsetSectorial(Piece, this.Probe);
            newBeamSet.Copy(this);
            // The angles are set after Copy, so they hold even if Copy changes them.
            newBeamSet.AngleMin = AngleMin; newBeamSet.AngleMax = AngleMax;
            
                return newBeamSet;
        }

        public override string BuildVRML()
        {
            // For the beamset we need to include the coverage lines, near field, modifiers, etc
            var drawingGraphics = new esgLayer("");
            RenderToLayer(drawingGraphics);
            drawingGraphics.LabelGraphics("Sectorial Beamset");
            // The beamset is rendered again into its own layer and then extruded 0.1 deep for the
            // 3D export.
            return VRML.ExtrudeLayer(drawingGraphics, 0.1f, false);
        }
    }
}
