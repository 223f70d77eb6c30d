using System.Drawing;

namespace DXFImport
{
    /// <summary>
    /// Base of every object read from a DXF file. The converter hands each group code of the
    /// object to ReadProperty, calls Loaded after the last one, and gives the children of a
    /// Complex object to AddEntity.
    /// </summary>
    public class DXFEntity
    {
        /// <summary>
        /// The reader the entity's group codes come from.
        /// </summary>
        public DXFConverter Converter;
        /// <summary>
        /// True for an object that holds child entities up to its end marker (ENDSEC, ENDTAB,
        /// ENDBLK or SEQEND).
        /// </summary>
        public bool Complex;
        public DXFLayer layer;
        /// <summary>
        /// Colour from group 62; without one the entity takes its layer's colour.
        /// </summary>
        public Color FColor = DXFConst.clByLayer;
        /// <summary>
        /// Set on each Invoke: false when the entity's layer is frozen.
        /// </summary>
        public bool FVisible = true;

        public virtual void ReadProperty()
        {
        }

        public virtual void Loaded()
        {
        }

        /// <summary>
        /// Takes a child entity; only complex entities keep it.
        /// </summary>
        public virtual bool AddEntity(DXFEntity E)
        {
            return false;
        }

        public virtual void Draw(Graphics G)
        {
        }

        /// <summary>
        /// Hands the entity to Proc, with Params (the transform of the inserts it lies in) set on
        /// the converter so that Converter.GetPoint places its points.
        /// </summary>
        public virtual void Invoke(CADEntityProc Proc, CADIterate Params)
        {
            Converter.FParams = Params;
            FVisible = (layer == null) || layer.visible;
            Proc(this);
        }
    }
}
