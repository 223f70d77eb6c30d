namespace DXFImport
{
    /// <summary>
    /// A TABLE of the TABLES section (its entries, such as LAYER, are its entities); also the
    /// base of DXFSection.
    /// </summary>
    public class DXFTable : DXFGroup
    {
        /// <summary>
        /// Name from group code 2, such as LAYER, or ENTITIES for a section.
        /// </summary>
        public string Name;
    }
}
