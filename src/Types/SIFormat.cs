namespace Rendario.Common.Types
{
    /// <summary>
    /// An Enumeration which defines different kinds of SI formats.
    /// </summary>
    internal enum SIFormat
    {
        /// <summary>
        /// A normal SI format.
        /// </summary>
        SI,

        /// <summary>
        /// A scientific SI format.
        /// </summary>
        Scientific
    }
}
