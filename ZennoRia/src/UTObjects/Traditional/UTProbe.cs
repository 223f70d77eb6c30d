using System;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using ZennoRia.PA;

namespace ZennoRia.UTObjects.Traditional
{
    /// <summary>
    /// A conventional single-element probe: one crystal of ElementSize on a wedge (or in contact
    /// or immersion), firing one beam square to its face. The crystal is the probe's one-element
    /// transducer, so the wedge, placement and drawing are those of a phased-array probe. The beam
    /// is refracted into the piece at the angle Snell's law gives for the wedge angle.
    /// </summary>
    public class UTProbe : PAProbe
    {
        public UTTransducerType Shape = UTTransducerType.Round;
        /// <summary>The probe's beam; its angle follows the wedge.</summary>
        public PABeamsetSingle Beam;

        public UTProbe() : base()
        {
            Name = "UT";
            Transducer.TotalElements = 1;
            ElementSize = 10;
            Beam = new PABeamsetSingle(Program.Piece, this);
            Beam.ApertureElements = 1;
            // The beam leaves the middle of the crystal, half an element from its edge.
            Beam.StartElement = 1.5f;
            Beam.Label = "Beam";
        }

        /// <summary>Diameter (round) or side (square) of the crystal in mm.</summary>
        public float ElementSize
        {
            get { return Transducer.ElementWidth; }
            set
            {
                Transducer.ElementPitch = value;
                Transducer.ElementWidth = value;
                Transducer.ElementPassiveWidth = value;
            }
        }

        /// <summary>
        /// Angle of the beam in the piece: Snell's law at the wedge angle, NaN past the critical
        /// angle; 0 (a straight beam) without a wedge, where the probe is tilted by its offset
        /// angle alone.
        /// </summary>
        public float RefractedAngle
        {
            get
            {
                if (!HasWedge) return 0;
                double sine = Beam.PieceVelocity * Math.Sin(esgMath.Radians(Wedge.Angle)) / Wedge.Velocity;
                return (float)esgMath.Degrees(Math.Asin(sine));
            }
        }

        /// <summary>Draws the beam, held back by the wedge's damping like a phased-array beam.</summary>
        public virtual void AddBeamsetsToDrawing(esgLayer Layer)
        {
            if (!DisplayOnDrawing && !Program.IgnoreRenderVisibility) return;
            PrepareBeam();
            if (float.IsNaN(Beam.RefractedAngle)) return;
            ApplyDamper(true);
            Beam.RenderToLayer(Layer);
            ApplyDamper(false);
        }

        /// <summary>Points the beam at this probe and the current piece, at the wedge's angle.</summary>
        public void PrepareBeam()
        {
            Beam.Probe = this;
            Beam.Piece = Program.Piece;
            Beam.RefractedAngle = RefractedAngle;
        }

        public override PAProbe Clone()
        {
            UTProbe probe = new UTProbe();
            CopyTo(probe);
            return probe;
        }

        /// <summary>Copies the probe, its wedge, crystal and beam into Target.</summary>
        protected void CopyTo(UTProbe Target)
        {
            Target.Wedge.Copy(Wedge);
            Target.Transducer.Copy(Transducer);
            Target.Copy(this);
            Target.Shape = Shape;
            Target.Beam.Copy(Beam);
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);
            sytarexXML.AddAttribute(node, "Type", "UT");
            sytarexXML.AddAttribute(node, "Shape", (int)Shape);
            node.AppendChild(Beam.BuildXMLNode(node.OwnerDocument));
        }

        public override void ParseXMLNode(XmlElement node)
        {
            base.ParseXMLNode(node);
            Shape = (UTTransducerType)sytarexXML.GetAttributeInt(node, "Shape", 0);
            XmlElement beamNode = sytarexXML.FindNode(node, "Beamset");
            if (beamNode != null)
            {
                Beam.ParseXMLNode(beamNode);
                Beam.ApertureElements = 1;
                Beam.StartElement = 1.5f;
            }
        }

        public override string BuildVRML()
        {
            if (!DisplayOnDrawing) return "";
            PrepareBeam();
            return base.BuildVRML() + Beam.BuildVRML();
        }
    }
}
