/*
 * Contract that turns distance and angle doubles into readout strings.
 */
namespace MiraRa
{
    public interface IFormatReadout
    {
        string FormatDistance(double Value);
        string FormatAngle(double Value);
    }
}
