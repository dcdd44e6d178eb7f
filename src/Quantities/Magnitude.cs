using System;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a level in decibels, internally always expressed in Decibel. It is dimensionless, so QuantityDimensionCache maps it by its unit.
    /// </summary>
    [Serializable]
    public class Magnitude : Quantity
    {
        /// <summary>
        /// The unit every Magnitude is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Decibel;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Magnitude"/> class with no value.
        /// </summary>
        public Magnitude() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Magnitude"/> class with no value. It is private,
        /// not internal, so that new Magnitude(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Magnitude(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Magnitude"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Decibel.</param>
        public Magnitude(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Magnitude(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Magnitude(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion
    }
}
