using System.Drawing;

namespace MiraRa
{
    /// <summary>
    /// Ellipse that marks where an indication was found, filled see-through red unless another
    /// fill is given.
    /// </summary>
    public class esgIndication : esgEllipse
    {
        public esgIndication()
        {
            CanRayTrace = false;
            FillStyle = new SolidBrush(Color.FromArgb(100, Color.Red));
        }

        public override string GeometryTypeName
        {
            get { return "Indication"; }
        }

        public override esgGraphic Clone()
        {
            esgIndication rval = new esgIndication();
            rval.Copy(this);
            return rval;
        }
    }
}
