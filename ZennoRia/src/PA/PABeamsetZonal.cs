/*
 * Keeps an ordered list of zonal beams and makes them act as one beamset. Changes to the piece and
 * probe are passed down to every beam in the list. Drawing, fitting and XML saving each loop over
 * the beams in list order. AddBeam either creates a beam with preset shear-wave defaults or
 * inserts a beam it is given, and the move methods reorder the list. Loading rebuilds the list
 * from the node's "Beams" children, but only when the node is tagged as a zonal beamset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;
using MiraRa;
using ZennoRia;
using ZennoRia.Controls.DropDown;
using ZennoRia.Properties;

namespace ZennoRia.PA
{
	/// <summary>
	/// PABeamsetZonal generates a set of beams using the Zonal Discrimination technique.
	/// </summary>
	
	public class PABeamsetZonal : PABeamset
	{
		internal List<PABeamZonal> _beams = new List<PABeamZonal>();
		public PABeamsetZonal()
		{
			this.NumBeams = 1; // force one time
		}

		/// <summary>
		/// The set starts with an aperture of 8 elements. Beams created through AddBeam(int) get
		/// their own aperture of 12.
		/// </summary>
		public PABeamsetZonal(Piece thePiece, PAProbe theProbe) : base(thePiece, theProbe)
		{
			this.ApertureElements = 8;
			NumBeams = 1;
		}

		public override Piece Piece
		{
			get
			{
				return base.Piece;
			}
			set
			{
				base.Piece = value;
				// Sets the new piece on every beam already in the list, so the set and its beams
				// always refer to the same piece.
				foreach (PABeamZonal Beam in _beams)
				{
					Beam.Piece = value;
				}
			}
		}

		public override PAProbe Probe
		{
			get
			{
				return base.Probe;
			}
			set
			{
				base.Probe = value;
				// Sets the new probe on every beam, in the same way as the Piece setter.
				foreach (PABeamZonal Beam in _beams)
				{
					Beam.Probe = value;
				}
			}
		}

		public List<PABeamZonal> Beams
		{
			get
			{
				return this._beams;
			}
		}

		public PABeamZonal AddBeam()
		{
			return AddBeam(_beams.Count);
		}

		public PABeamZonal AddBeam(int insertAt)
		{
			// Each new beam gets these presets: shear velocity, a 55 degree refracted angle, 12
			// elements, half-path focus, and a gate that is shown but not reflected.
			PABeamZonal newBeam = new PABeamZonal(this.Piece, this.Probe);
			newBeam.VelocityMode = PieceVelocityMode.Shear;
			newBeam.RefractedAngle = 55;
			newBeam.ApertureElements = 12;
			newBeam.FocusType = Focus.FocusTypes.HalfPath;
			newBeam.GateShow = true;
			newBeam.GateReflect = false;
			// insertAt must be from 0 to Count. List.Insert throws ArgumentOutOfRangeException for
			// any other value.
			this._beams.Insert(insertAt, newBeam);			
			return newBeam;
		}

		public void AddBeam(PABeamZonal newBeam)
		{
			AddBeam(newBeam, _beams.Count);
		}

		public void AddBeam(PABeamZonal newBeam, int insertAt)
		{
			// The beam is inserted unchanged, with no presets applied.
			_beams.Insert(insertAt, newBeam);
		}

		public void MoveBeamUp(PABeamZonal selectedBeam)
		{
			// Moves the beam one place up by removing it and inserting it again. The first beam
			// stays where it is, because newIndex would be -1.
			int oldIndex = _beams.IndexOf(selectedBeam);
			int newIndex = oldIndex - 1;
			if (newIndex >= 0)
			{
				_beams.Remove(selectedBeam);
				_beams.Insert(newIndex, selectedBeam);
			}
		}

		public void MoveBeamDown(PABeamZonal selectedBeam)
		{
			int oldIndex = this._beams.IndexOf(selectedBeam);
			int newIndex = oldIndex + 1;
			// The last beam stays where it is, because newIndex would equal Count.
			if (newIndex < _beams.Count)
			{
				_beams.Remove(selectedBeam);
				_beams.Insert(newIndex, selectedBeam);
			}
		}

		public override Bitmap Glyph
		{
			get
			{
				return Resources.beamZonal;
			}
		}

		public override PABeamset Clone()
		{
			PABeamsetZonal NewBeamset = new PABeamsetZonal(this.Piece, this.Probe);
			NewBeamset.Copy(this);
			return NewBeamset;
		}

		public void Copy(PABeamsetZonal source)
		{
			// The base state is copied first. Then a clone of each source beam is appended, so the
			// two sets never hold the same beam objects. Beams already in this set are kept.
			base.Copy(source);
			PABeamZonal NewBeam;
			foreach (PABeamZonal Beam in source.Beams)
			{
				NewBeam = (PABeamZonal)Beam.Clone();
				this.AddBeam(NewBeam);
			}
		}

		public override bool IsValid()
		{
			// The set counts as valid only while its last used element fits on the probe's
			// transducer.
			return this.LastElementUsed <= this.Probe.Transducer.TotalElements;
		}

		public override void FitToTransducer()
		{
			foreach (PABeamZonal Beam in _beams)
			{
				Beam.FitToTransducer();
			}
		}

		public override void RenderToLayer(esgLayer Layer)
		{
			// Nothing is drawn while the set is hidden, unless Program.IgnoreRenderVisibility is
			// set.
			if (!DisplayOnDrawing && !Program.IgnoreRenderVisibility)
				return;
			foreach (PABeamZonal Beam in _beams)
			{
				Beam.RenderToLayer(Layer);
			}
		}



		public override XmlElement BuildXMLNode(XmlDocument doc)
		{
			XmlElement beamsetNode = this.BuildXMLBaseNode(doc);
            XmlElement beamsNode = doc.CreateElement("Beams");
            beamsetNode.AppendChild(beamsNode);

			XmlElement beamNode;			
			foreach (PABeamZonal Beam in this._beams)
			{
                beamNode = Beam.BuildXMLNode(doc);  
				beamsNode.AppendChild(beamNode);
			}
            // The type tag written here is the one ParseXMLNode checks before it reads anything.
            sytarexXML.AddAttribute(beamsetNode, "BeamsetType", "utBeamsetZonal");	

			return beamsetNode;
		}

		public override void ParseXMLNode(XmlElement node)
		{
		this.NumBeams = 1; // set to one time

        // NumBeams is reset before this check, so it ends up as 1 even when the node belongs to
        // another beamset type and is otherwise ignored.
        if (String.Compare(sytarexXML.GetAttribute(node, "BeamsetType"), "utBeamsetZonal") != 0)
				return;
			this.ParseXMLBaseNode(node);
            XmlElement beamsNode = sytarexXML.FindNode(node, "Beams");
			if (beamsNode == null)
				return;
            PABeamZonal newBeam;
            foreach (XmlElement beamNode in beamsNode.ChildNodes)
			{
				// Each beam is created with Program.Piece rather than this.Piece. It is then
				// filled from its own node and appended after any beams already in the list.
				newBeam = new PABeamZonal(Program.Piece, this.Probe);
				newBeam.ParseXMLNode(beamNode);
				this.Beams.Add(newBeam);
			}
		}

		public override string BuildVRML()
		{
			if (!DisplayOnDrawing)
				return "";
			// The beams are drawn into a temporary unnamed layer, which is then extruded with a
			// depth of 1.0.
			esgLayer vrmlLayer = new esgLayer("");
			RenderToLayer(vrmlLayer);
			return VRML.ExtrudeLayer(vrmlLayer, 1.0f, false);
		}
	}
}
