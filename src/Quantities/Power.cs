using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a power, internally always expressed in Watt.
    /// </summary>
    [Serializable]
    public class Power : Quantity
    {
        /// <summary>
        /// The unit every Power is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Watt;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Power"/> class with no value.
        /// </summary>
        public Power() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Power"/> class with no value. It is private,
        /// not internal, so that new Power(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Power(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Power"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Watt.</param>
        public Power(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Power(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Power(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 2 * this.Exponent, mass: this.Exponent, time: -3 * this.Exponent); }
        }

        #endregion
    }
}
