using System;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using ZennoRia.PA;

namespace ZennoRia.UTObjects.Traditional
{
    /// <summary>
    /// A time-of-flight diffraction pair: this probe transmits, and an identical receiver faces it
    /// from the other side of the weld, placed symmetrically about the weld centreline. Both fire
    /// wide longitudinal beams; PCS is the separation of their beam exit points.
    /// </summary>
    public class TOFDProbe : UTProbe
    {
        private UTProbe _receiver = new UTProbe();
        private float _pcs;

        public TOFDProbe() : base()
        {
            Name = "TOFD";
            ElementSize = 6;
            Transducer.Frequency = 10;
            // About 60 degrees longitudinal in steel from a Rexolite wedge.
            Wedge.Angle = 20;
            Wedge.ProjectHeight();
            Beam.VelocityMode = PieceVelocityMode.Longitudinal;
            Beam.NumSkips = 1;
            Beam.ShowBeamSpread = true;
        }

        /// <summary>The weld centreline the pair is centred on: the index offset on a plate, the top of a pipe.</summary>
        public float Center
        {
            get { return Program.Piece.PieceMode == PieceTypeEnum.Plate ? Program.Piece.IndexOffset : 0; }
        }

        /// <summary>The receiving probe, the mirror image of this one about Center.</summary>
        public UTProbe Receiver
        {
            get
            {
                CopyTo(_receiver);
                _receiver.Name = Name + " Rx";
                _receiver.Mirrored = !Mirrored;
                _receiver.FrontPosition = 2 * Center - FrontPosition;
                return _receiver;
            }
        }

        /// <summary>Probe centre separation: distance between the two beams' exit points, as last drawn.</summary>
        public float PCS
        {
            get { return _pcs; }
        }

        public override void RenderSideView(esgLayer Layer, bool Simple = false)
        {
            base.RenderSideView(Layer, Simple);
            Receiver.RenderSideView(Layer, Simple);
        }

        public override void RenderTopView(esgLayer Layer)
        {
            base.RenderTopView(Layer);
            Receiver.RenderTopView(Layer);
        }

        public override void AddBeamsetsToDrawing(esgLayer Layer)
        {
            UTProbe receiver = Receiver;
            base.AddBeamsetsToDrawing(Layer);
            receiver.AddBeamsetsToDrawing(Layer);
            if (Beam.BeamPath != null && receiver.Beam.BeamPath != null && Beam.BeamPath.Points.Count > 1 && receiver.Beam.BeamPath.Points.Count > 1)
                _pcs = (float)Beam.BeamPath.Points[1].Distance(receiver.Beam.BeamPath.Points[1]);
        }

        public override PAProbe Clone()
        {
            TOFDProbe probe = new TOFDProbe();
            CopyTo(probe);
            return probe;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);
            sytarexXML.AddAttribute(node, "Type", "TOFD");
        }

        public override string BuildVRML()
        {
            if (!DisplayOnDrawing) return "";
            return base.BuildVRML() + Receiver.BuildVRML();
        }
    }
}
