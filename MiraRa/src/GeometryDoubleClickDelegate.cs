/*
 * Callback signature carrying the esgGraphic that was double-clicked.
 */
namespace MiraRa
{
    public delegate void GeometryDoubleClickDelegate(esgGraphic Geometry);
}
