/*
 * Contract for objects that write their DXF output into a caller's StringBuilder.
 */
using System;
using System.Text;

namespace MiraRa
{
    public interface IDXF
    {
        void DxfExport(StringBuilder Buffer);
    }
}
