/*
 * Declares four focus kinds and gives their namespace the project-wide alias Focus.
 */
global using Focus = ZennoRia.Controls.DropDown.Focus;
namespace ZennoRia.Controls.DropDown.Focus
{

    public enum FocusTypes
    {
        None,
        Depth,
        Projection,
        HalfPath
    };
}
