using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DXFImport
{
    public class DXFSection : DXFTable   // Section in a DXF file
    {
        public override void ReadProperty()
        {
            // Set the section name which advises what the sections use is.

            if ((Name == null) && (Converter.FCode == 2))
                Name = Converter.FValue;

            // Group code 2 carries the section name and only the first one sets it; BLOCKS and
            // ENTITIES sections are recorded on the converter.
            switch (Name)
            {
                case "BLOCKS":
                    // Blocks are drawings the consist of entities. 
                    Converter.FBlocks = this;
                    break;

                case "ENTITIES":
                    Converter.FEntities = this;
                    break;
            }
        }
    }
}
