namespace Rendario.Common.Quantities
{
    using System;

    /// <summary>
    /// Enumeration which is used in the constructor of class Pressure to create a human readable constructor
    /// </summary>
    [Serializable]
    public enum PressureUnit
    {
        /// <summary>
        /// A pressure of 1 Pascal
        /// </summary>
        Pascal,

        /// <summary>
        /// A pressure of 1 Torr
        /// </summary>
        Torr
    }
}
