/*
 * Represents one face of a weld as a line segment that carries a name, a target point, a maximum
 * zone length, a zone type and two flags. The constructors copy their arguments into fields, and
 * the properties only get and set them without checking values.
 */
using System;
using System.Windows.Forms;
using MiraRa;
using SYTAREX.Services;

namespace ZennoRia.UTObjects.Weld
{
	public class WeldFace : esgLine
	{
		private string _name;
		public string Name
		{
			set
			{
				_name = value;
			}
			get
			{
				return _name;
			}
		}
		
		public WeldFace(esgPoint start,esgPoint end, string prefix, double maxZoneLength, esgPoint target, WeldZone.ZoneTypes type)
		: base(start, end)
		{
			_name = prefix;
			_maxZoneLength = maxZoneLength;
			_target = target;
			_type = type;
		}

		public WeldFace(esgPoint start, esgPoint end, string prefix, double maxZoneLength, WeldZone.ZoneTypes type)
		: base(start, end)
		{
			_name = prefix;
			_maxZoneLength = maxZoneLength;
			// Without an explicit target, the target defaults to the segment's midpoint, taken
			// from the Center of a temporary line.
			var tempLine = new esgLine(start, end);
			_target = tempLine.Center;
			_type = type;
		}

		private esgPoint _target;
		public esgPoint Target
		{
			get
			{
				return _target;
			}
			set
			{
				_target = value;
			}
		}

		private double _maxZoneLength;
		public double MaxZoneLength
		{
			set
			{
				_maxZoneLength = value;
			}
			get
			{
				return _maxZoneLength;
			}
		}

		/// <summary>
		/// Faces start combinable and not manual unless a caller changes them.
		/// </summary>
		private bool _combinable = true;
		public bool Combinable
		{
			set
			{
				_combinable = value;
			}
			get
			{
				return _combinable;
			}
		}

		private bool _manual;
		public bool Manual
		{
			get
			{
				return _manual;
			}
			set
			{
				_manual = value;
			}
		}

		private WeldZone.ZoneTypes _type;
		public WeldZone.ZoneTypes Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}
	}
}
