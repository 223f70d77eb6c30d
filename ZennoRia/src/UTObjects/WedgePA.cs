/*
 * Models a phased-array wedge by three dimensions: bottom length X, transducer mount offset Xt and
 * mount height Z. These are layered on the shared wedge base state and turned into geometry: the
 * transducer anchor point, a side profile polygon and a top footprint rectangle. Copy transfers
 * base state first and then the three fields, and Clone relies on Copy. XML save and load let the
 * base class handle its attributes before writing or reading the three wedge attributes by name.
 */
using System;
using System.Xml;
using SYTAREX.Services;
using MiraRa;

namespace ZennoRia.UTObjects
{
    class WedgePA : WedgeBase
    {
        #region Accessors
        public float X = 58.6f;
        // length of bottom surface measuring from the transducer attachment point
        public float Xt = 10; // offset of transducer mount point from face of wedge
        public float Z = 11; // height of transducer centerline from bottom of wedge

        #endregion Accessors

        /// <summary>
        /// Cloning goes entirely through Copy, so a new field is kept by clones only if Copy also
        /// assigns it.
        /// </summary>
        public WedgePA Clone()
        {
            var Wedge = new WedgePA();
            Wedge.Copy(this);
            return Wedge;
        }

        public void Copy(WedgePA Source)
        {
            base.Copy(Source);

            // PA Wedge parameters
            this.X = Source.X;
            this.Xt = Source.Xt;
            this.Z = Source.Z;
        }
        #region computed properties

        /// <summary>
        /// Full bottom length; with the defaults this is 58.6 + 10 = 68.6.
        /// </summary>
        public float Length => this.X + this.Xt;

        public override esgPoint TransducerAnchor
        {
            get
            {
                // With _Flip equal to 1 the Xt offset runs toward 180 + BaseAngle, otherwise
                // toward BaseAngle. The point is then raised by Z at 90 degrees to the base angle.
                if (this._Flip == 1)
                {
                    var tempPoint = this.Position.Project(this.Xt, 180 + BaseAngle);
                    return tempPoint.Project(this.Z, 90 + BaseAngle, PointTypes.utPoint);
                }
                else
                {
                    var tempPoint = this.Position.Project(this.Xt, 0 + BaseAngle);
                    return tempPoint.Project(this.Z, 90 + BaseAngle, PointTypes.utPoint);
                }
            }
        }
        #endregion computed properties
        #region computed properties in inches
        public float XIN => this.X / 25.4f;

        public float XtIN => this.Xt / 25.4f;

        public float ZIN => this.Z / 25.4f;

        /// <summary>
        /// Adding before dividing gives the same value as XIN + XtIN.
        /// </summary>
        public float LengthIN => (this.X + this.Xt) / 25.4f;

        #endregion

        /// <summary>
        /// Both the rotation and the mirror pivot on the polygon's first point, the wedge Position.
        /// The wedge therefore turns and flips about its front corner.
        /// </summary>
        private esgPolygon SideOutline()
        {
            // foundation
            var thePolygon = SideOutlineRAW();
            // Base angle, really intended for beam refraction calcs not just drawing wedges
            if (BaseAngle != 0) thePolygon.Rotate(thePolygon.FirstPoint, BaseAngle);

            if (Mirror) thePolygon.FlipH(thePolygon.FirstPoint);

            thePolygon._Name = "WedgeOutline";
            return thePolygon;
        }

        /// <summary>
        /// Traces the profile from Position toward 180 degrees. e6 is where the sloped face reaches
        /// the Height line, and e8 is where that slope meets the back end at Length.
        /// </summary>
        private esgPolygon SideOutlineRAW()
        {
            var e1 = (esgPoint)this.Position;
            var e2 = e1.Project(this.X, 180, PointTypes.utPoint);
            var e3 = e2.Project(this.Z, 90, PointTypes.utPoint);
            var e4 = e3.Project(this.TransducerInset, WedgeAngle + 90, PointTypes.utPoint);
            var e5 = e1.Project(Height, 90, PointTypes.utPoint);
            var e6 = new esgPoint(e4.X + Math.Abs(e5.Y - e4.Y) / Math.Tan(utMath.Radians(WedgeAngle)), e5.Y);
            var e7 = e1.Project(Length, 180, PointTypes.utPoint);
            var e8 = new esgPoint(e7.X, e4.Y - Math.Abs(e7.X - e4.X) * Math.Tan(utMath.Radians(WedgeAngle)));
            var _with1 = new esgPolygon(e1);
            _with1.AddPoint(e7);
            // At a zero wedge angle the profile becomes a rectangle of height Z. e5 and e8 are
            // reset to the transducer height e3.Y, and e6 is left out.
            if (WedgeAngle == 0)
            {
                e5 = new esgPoint(e1.X,e3.Y);
                e8 = new esgPoint(e7.X, e5.Y);
                _with1.AddPoint(e8);

            }
            else
            {
                _with1.AddPoint(e8);
                _with1.AddPoint(e6);
            }
            _with1.AddPoint(e5);
            _with1.ClosePolygon();
            return _with1;
        }

        /// <summary>
        /// Plan view uses Position's X and Z. The rectangle spans Width centred on Z and extends
        /// Length back from X, with the direction set by _Flip.
        /// </summary>
        private esgPolygon TopOutline()
        {
            var points = new esgPoint[4];
            points[0] = new esgPoint(this.Position.X, this.Position.Z + this.Width / 2);
            points[1] = new esgPoint(this.Position.X - this.Length * this._Flip, this.Position.Z + this.Width / 2);
            points[2] = new esgPoint(this.Position.X - this.Length * this._Flip, this.Position.Z - this.Width / 2);
            points[3] = new esgPoint(this.Position.X, this.Position.Z - this.Width / 2);
            return new esgPolygon(points);
        }
        #region save and load
        public override void XMLNodeSave(XmlElement Node)
        {
            // save the parent class
            base.XMLNodeSave(Node);

            // PA Wedge parameters
            sytarexXML.AddAttribute(Node, "X", this.X);
            sytarexXML.AddAttribute(Node, "Xt", this.Xt);
            sytarexXML.AddAttribute(Node, "Z", this.Z);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            // load the parent class
            base.XMLNodeLoad(Node);

            // Attribute names must match those written in XMLNodeSave.
            this.X = sytarexXML.GetAttributeFloat(Node, "X");
            this.Xt = sytarexXML.GetAttributeFloat(Node, "Xt");
            this.Z = sytarexXML.GetAttributeFloat(Node, "Z");
        }

        #endregion save and load
    }
}
