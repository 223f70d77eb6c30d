/*
 * Callback signature carrying the esgGraphic that has been modified.
 */
namespace MiraRa
{
    public delegate void GraphicModifiedArgs(esgGraphic Graphic);
}
