namespace Rendario.Common.Quantities
{
    using System;

    /// <summary>
    /// An enumeration describing the offset of a percentage.
    /// </summary>
    [Serializable]
    public enum PercentType
    {
        /// <summary>
        /// A 1.0 would mean 100%
        /// </summary>
        ZeroToOne,

        /// <summary>
        /// A 100.0 would mean 100%
        /// </summary>
        ZeroToHundred
    }
}
