using System.Drawing;
using System.Windows.Forms;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;

namespace ZennoRia
{
    /// <summary>
    /// Helpers shared by the drawings and forms: measurements in the preferred units, the
    /// standard dimension and the catalog file.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// A length in mm written in the preferred units: 12.3 gives "12.30 mm", or "0.484 in".
        /// </summary>
        public static string FormatMeasurement(double Measurement)
        {
            if (Program.Options.PreferedUnits() == ValueScaleUnit.IN)
                return (Measurement / 25.4).ToString("0.000") + " in";
            return Measurement.ToString("0.00") + " mm";
        }

        /// <summary>
        /// Adds a dimension from Start to End in the options' dimension colours, its line Offset
        /// to the left of Start to End, and returns it.
        /// </summary>
        public static esgDimension AddStandardDimension(esgLayer Layer, esgPoint Start, esgPoint End, float Offset = 5f, float TextScale = 1f)
        {
            esgDimension Dimension = new esgDimension(Start, End);
            Dimension.Height = Offset;
            Dimension.TextScale = TextScale;
            Dimension.LineStyle = new Pen(Program.Options.DimensionLineColor, 1);
            Dimension.TextColor = Program.Options.DimensionTextColor;
            Layer.Add(Dimension);
            return Dimension;
        }

        public static esgDimension AddStandardDimension(esgLayer Layer, double X1, double Y1, double X2, double Y2, float Offset = 5f)
        {
            return AddStandardDimension(Layer, new esgPoint(X1, Y1), new esgPoint(X2, Y2), Offset);
        }

        /// <summary>
        /// Sets every length slider on Parent, at any depth, to show the preferred units.
        /// </summary>
        public static void InitValueScale(Control Parent)
        {
            UnitsScales Scale = Program.Options.PreferedUnits() == ValueScaleUnit.IN ? UnitsScales.US : UnitsScales.mm;
            foreach (Control Child in Parent.Controls)
            {
                SpinSlider Slider = Child as SpinSlider;
                if (Slider != null && Slider.UnitMode == UnitModes.Length)
                    Slider.UnitScale = Scale;
                InitValueScale(Child);
            }
        }

        /// <summary>
        /// The probe and wedge catalog database, beside the program.
        /// </summary>
        public static string CatalogFileSpec()
        {
            return sytarexFileSpec.ExtractPath(Application.ExecutablePath) + "Catalog.mdb";
        }
    }
}
