namespace Rendario.Common.Types
{
    using System;

    /// <summary>
    /// Holds the prefix as enum which is used for the unit creation
    /// It contains also the prifix exponents and the prefix symbols
    /// </summary>
    [Serializable]
    public enum SIPrefix
    {
        /// <summary>
        /// Metric prefix for 10ˆ(-15)
        /// </summary>
        Femto = -15,

        /// <summary>
        /// Metric prefix for 10ˆ(-12)
        /// </summary>
        Pico = -12,

        /// <summary>
        /// Metric prefix for 10ˆ(-9)
        /// </summary>
        Nano = -9,

        /// <summary>
        /// Metric prefix for 10ˆ(-6)
        /// </summary>
        Micro = -6,

        /// <summary>
        /// Metric prefix for 10ˆ(-3)
        /// </summary>
        Milli = -3,

        /// <summary>
        /// Metric prefix for 10ˆ(0) = 1
        /// </summary>
        None = 0, // 10^0

        /// <summary>
        /// Metric prefix for 10ˆ3
        /// </summary>
        Kilo = 3,

        /// <summary>
        /// Metric prefix for 10ˆ6
        /// </summary>
        Mega = 6,

        /// <summary>
        /// Metric prefix for 10ˆ9
        /// </summary>
        Giga = 9,

        /// <summary>
        /// Metric prefix for 10ˆ12
        /// </summary>
        Tera = 12,

        /// <summary>
        /// Metric prefix for 10ˆ15
        /// </summary>
        Peta = 15
    }
}
