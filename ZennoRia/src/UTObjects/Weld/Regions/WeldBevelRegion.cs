namespace ZennoRia.UTObjects.Weld.Regions
{
    /// <summary>
    /// One band of a weld bevel, from the root up to the cap; esgAdvancedWeldBevel stacks its
    /// regions into the bevel outline. Each region edits in its own parameter panel.
    /// </summary>
    public abstract class WeldBevelRegion
    {
        /// <summary>
        /// The region's name, as shown and saved.
        /// </summary>
        public abstract string Name { get; set; }

        /// <summary>
        /// The short label its weld zones are named with, such as "F" for the F1, F2... zones.
        /// </summary>
        public abstract string Prefix { get; set; }

        /// <summary>
        /// A new parameter panel that edits this region.
        /// </summary>
        public abstract WeldBevelRegionParams GetParamUI();
    }
}
