using MiraRa;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// One inspection zone of the weld: a stretch of a fusion face (or of the weld axis, for a
    /// volumetric zone) that a zonal beam must hit at Target.
    /// </summary>
    public class WeldZone
    {
        /// <summary>
        /// What part of the weld a zone covers, which sets the beam angles the zonal solver tries.
        /// </summary>
        public enum ZoneTypes
        {
            Root,
            HotPass,
            Fill,
            UpperFill,
            Volumetric
        }

        private string _name;
        private ZoneTypes _type;
        private esgLine _face;
        private esgPoint _target;
        private float _angle;

        public WeldZone(string name, ZoneTypes type, esgLine face, esgPoint target, float angle)
        {
            _name = name;
            _type = type;
            _face = face;
            _target = target;
            _angle = angle;
        }

        /// <summary>
        /// The zone label, such as "F2" or "VR1".
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        public ZoneTypes Type
        {
            get { return _type; }
        }

        /// <summary>
        /// The stretch of face the zone covers, from its lower end to its upper end.
        /// </summary>
        public esgLine Face
        {
            get { return _face; }
        }

        /// <summary>
        /// The point on the face a beam is focused on.
        /// </summary>
        public esgPoint Target
        {
            get { return _target; }
        }

        /// <summary>
        /// The lean of the face from vertical in degrees: positive when its top lies further left
        /// than its bottom (the left face of a V), negative the other way, 0 when vertical.
        /// </summary>
        public float Angle
        {
            get { return _angle; }
        }
    }
}
