using System;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a solid angle, internally always expressed in Steradian. It is dimensionless, so QuantityDimensionCache maps it by its unit.
    /// </summary>
    [Serializable]
    public class SolidAngle : Quantity
    {
        /// <summary>
        /// The unit every SolidAngle is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Steradian;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidAngle"/> class with no value.
        /// </summary>
        public SolidAngle() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidAngle"/> class with no value. It is private,
        /// not internal, so that new SolidAngle(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private SolidAngle(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidAngle"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Steradian.</param>
        public SolidAngle(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal SolidAngle(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public SolidAngle(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion
    }
}
