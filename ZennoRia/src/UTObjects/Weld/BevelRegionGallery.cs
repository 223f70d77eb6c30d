/*
 * Builds a gallery drop-down listing six weld bevel regions, adding them in a fixed order that
 * runs from upper fill to root fill. Each item gets a short code, two text arguments, a project
 * resource image and a back colour. The colour is read from the Color member of the matching
 * region type, so the gallery swatches follow those types. Both hot-pass variants share one colour
 * and one description.
 */
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Plastic.Gallery;

namespace ZennoRia.UTObjects.Weld
{
    class BevelRegionGallery : GalleryDropDown
    {
        public BevelRegionGallery()
        {
            // AddItem returns the created item, and this variable holds it so its back colour can
            // be set right after it is added.
            GalleryItem item;
            const bool large = false;

            item = AddItem("UF", "$1557 Upper Fill", "$1558 Upper Fill Description", Properties.Resources.WRupperfill, large);
            item.BackColor = WeldBevelRegionUpperFill.Color;

            item = AddItem("F", "$1537 Fill", "$1538 Fill Description", Properties.Resources.WRfill, true);
            item.BackColor = WeldBevelRegionFill.Color;

            item = AddItem("HPJ", "$1542 Hot Pass - J-Type", "$1559 Hot Pass Description", Properties.Resources.WRhotpassj, true);
            item.BackColor = WeldBevelRegionHotPass.Color;

            item = AddItem("HPV", "$1543 Hot Pass - V-Type", "$1559 Hot Pass Description", Properties.Resources.WRhotpassv, true);
            item.BackColor = WeldBevelRegionHotPass.Color;

            item = AddItem("R", "$1554 Root", "$1560 Root Description", Properties.Resources.WRroot, true);
            item.BackColor = WeldBevelRegionRoot.Color;

            item = AddItem("RF", "$1556 Root Fill", "$1561 Root Fill Description", Properties.Resources.WRrootfill, true);
            item.BackColor = WeldBevelRegionRootFill.Color;
        }
    }
}
