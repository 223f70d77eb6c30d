using SYTAREX.UI.Graphite;

namespace ZennoRia.PA
{
    /// <summary>
    /// A beamset form's readout: a captioned value with its unit, spin buttons and edit box
    /// (SpinLabel).
    /// </summary>
    public class ValueLabel : SpinLabel
    {
    }
}
