using System.Drawing;

namespace DXFImport
{
    /// <summary>
    /// Marker colours for "by layer", "by block" and "no colour", and the rule that resolves an
    /// entity's colour.
    /// </summary>
    public static class DXFConst
    {
        // The markers are transparent, so no colour read from a file (always opaque) matches them.
        public static readonly Color clByLayer = Color.FromArgb(1, 0, 0, 0);
        public static readonly Color clByBlock = Color.FromArgb(2, 0, 0, 0);
        public static readonly Color clNone = Color.FromArgb(0, 0, 0, 0);

        /// <summary>
        /// The colour the entity is drawn in: its own, else its layer's, else (by block) that of
        /// the insert it lies in; clNone when none of them gives one.
        /// </summary>
        public static Color EntColor(DXFEntity E, DXFInsert Ins)
        {
            Color Result = E.FColor;
            if (Result == clByLayer)
                Result = (E.layer == null) ? clNone : E.layer.color;
            if (Result == clByBlock)
                Result = (Ins == null) ? clNone : EntColor(Ins, null);
            if (Result == clByLayer || Result == clByBlock)
                Result = clNone;
            return Result;
        }
    }
}
