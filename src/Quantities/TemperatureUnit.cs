namespace Rendario.Common.Quantities
{
    using System;

    /// <summary>
    /// Enumeration which is used in the constructor of class Temperature to create a human readable constructor
    /// </summary>
    [Serializable]
    public enum TemperatureUnit
    {
        /// <summary>
        /// A temperature of 1 Kelvin
        /// </summary>
        Kelvin,

        /// <summary>
        /// Temperature of 1 degrees Celsius
        /// </summary>
        DegreesCelsius
    }
}
