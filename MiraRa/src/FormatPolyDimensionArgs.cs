/*
 * Callback that turns a double length from a sender into display text.
 */
using System;

namespace MiraRa
{
    public delegate string FormatPolyDimensionArgs(Object sender,
                         double Length);
}
