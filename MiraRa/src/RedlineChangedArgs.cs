/*
 * Callback signature with sender, caption text and a geometry-changed flag.
 */
using System;

namespace MiraRa
{
    public delegate void RedlineChangedArgs(Object sender, string Caption, bool GeometryChanged);
}
