using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an acceleration, internally always expressed in MeterPerSecondSquared.
    /// </summary>
    [Serializable]
    public class Acceleration : Quantity
    {
        /// <summary>
        /// The unit every Acceleration is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.MeterPerSecondSquared;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Acceleration"/> class with no value.
        /// </summary>
        public Acceleration() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Acceleration"/> class with no value. It is private,
        /// not internal, so that new Acceleration(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Acceleration(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Acceleration"/> class.
        /// </summary>
        /// <param name="value">Provides the value in MeterPerSecondSquared.</param>
        public Acceleration(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Acceleration(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Acceleration(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: this.Exponent, time: -2 * this.Exponent); }
        }

        #endregion
    }
}
