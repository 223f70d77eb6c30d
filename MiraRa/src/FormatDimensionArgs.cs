/*
 * Callback that turns a float measurement from a sender into display text.
 */
using System;

namespace MiraRa
{
    public delegate string FormatDimensionArgs(Object sender, float Measurement);
}
