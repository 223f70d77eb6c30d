using System;
using System.Xml;
using ZennoRia.UTObjects;
using SYTAREX;
using SYTAREX.Services;
using MiraRa;

namespace ZennoRia.PA
{
	/// <summary>
	/// PABeamZonal : A zonal beamset (the beam is built by couples of points, the beam is the gate between two couples of points).
	/// 
	/// 20110425 New property "ZoneName" gets information on zone the couples ends.
	/// </summary>
	public class PABeamZonal : PABeamsetSingle
	{
		#region		Variables

		private esgPoint _zoneIntersection;
		private int _segmentIntersectionNumber;
		private string _zoneName;

        #endregion

        #region		Constructors

        public PABeamZonal(Piece thePiece, PAProbe theProbe)
            : base(thePiece,theProbe)
		{
			// Zonal beams start with an empty label.
			Label = "";
		}

        #endregion

        #region	   ---------- ---------- ---------- Properties

        #region		Public properties

        public string StartElementLabel
		{
			get
			{
				return StartElement.ToString();
			}
		}

		public string ApertureElementsLabel
		{
			get
			{
				// You can also put ApertureElement directly but this can be an array and it's better to have a call to
				// ToString to ensure the result. Instead if the ObjectListView should handle ToString, I implement a specific class that derive
                // from SubItem and overrides ToString (the best method imho).
				return ApertureElements.ToString();
			}
		}

		public string RefractedAngleLabel
		{
			get
			{
				// Two decimal places, e.g. 45.678 shows as "45.68".
				return String.Format("{0:F2}", RefractedAngle);
			}
		}

		public string AlphaAngleLabel
		{
			get
			{
				return String.Format("{0:F2}",AlphaAngle);
			}
		}

		public string ModeLabel
		{
			get
			{
				return VelocityMode.ToString();
			}
		}

		public bool CatchLabel
		{
			get
			{
				return ShowCatch;
			}
		}

		#endregion
		#region		Specific properties
		public esgPoint ZoneIntersection
		{
			get{return _zoneIntersection;}
			set{_zoneIntersection = value;}
		}

		public int SegmentIntersectionNumber
		{
			get{return _segmentIntersectionNumber;}
			set{_segmentIntersectionNumber = value;}
		}

		public string ZoneName
		{
			get{return _zoneName;}
			set{_zoneName = value;}
		}

		#endregion

		#region		Base properties

		/// <summary>
		/// This hides the base property, so the zone name is only cleared when the setter is called
		/// through a PABeamZonal reference.
		/// </summary>
		public new string UsageLabel
		{
			get
			{
                return base.UsageLabel;
			}
			set
			{
				base.UsageLabel = value;

				// Only fusion and volumetric beams keep a zone name; switching to any other usage
				// clears it so a stale zone is not saved.
				if(Usage != UsageType.Fusion && Usage != UsageType.Volumetric)
					ZoneName = "";
			}
		}

		#endregion
		#region		Specific methods

		public override PABeamset Clone()
		{
			PABeamZonal clone = new PABeamZonal(Piece,Probe);
			clone.Copy(this);
			return clone;
		}
		public void Copy(PABeamZonal source)
		{
			base.Copy(source);

			_segmentIntersectionNumber = source._segmentIntersectionNumber;
			// The intersection point is shared with the source, not copied.
			_zoneIntersection = source._zoneIntersection;
			_zoneName = source._zoneName;

		}

		#endregion
		#region		Override methods

		public override XmlElement BuildXMLNode(XmlDocument doc)
		{
			XmlElement node = base.BuildXMLNode(doc);

            // Only the zone name is saved; the zone intersection and segment number are not
            // written to or read from XML.
            sytarexXML.AddAttribute(node, "ZoneName", _zoneName);

			return node;
		}

		public override void ParseXMLNode(XmlElement node)
		{
			base.ParseXMLNode(node);

            // A missing attribute loads as an empty zone name.
            _zoneName = sytarexXML.GetAttribute(node, "ZoneName", "");
		}

		#endregion

	   #endregion
	}

}
