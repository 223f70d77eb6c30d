/*
 * Callback signature receiving a sender and a MaterialInfo instance, returning nothing.
 */
using System;

namespace MiraRa
{
    public delegate void GetMaterialInfoArgs(Object Sender, MaterialInfo Info);
}
