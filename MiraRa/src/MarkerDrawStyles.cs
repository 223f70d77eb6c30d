/*
 * Flag values combined with OR; Target is Circle plus Cross, value 5.
 */
using System;

namespace MiraRa
{
    [Flags()]
    public enum MarkerDrawStyles
    {
        Circle = 1,
        Center = 2,
        Cross = 4,
        Target = (Circle | Cross)
    }
}
