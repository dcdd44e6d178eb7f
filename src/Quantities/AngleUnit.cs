/*
 * Lists the two units an angle value can be given in.
 */
namespace Rendario.Common.Quantities
{
    using System;

    [Serializable]
    public enum AngleUnit
    {
        Radians,
        Degrees
    }
}
