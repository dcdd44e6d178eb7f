using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a voltage, internally always expressed in Volt.
    /// </summary>
    [Serializable]
    public class Voltage : Quantity
    {
        /// <summary>
        /// The unit every Voltage is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Volt;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Voltage"/> class with no value.
        /// </summary>
        public Voltage() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Voltage"/> class with no value. It is private,
        /// not internal, so that new Voltage(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Voltage(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Voltage"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Volt.</param>
        public Voltage(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Voltage(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Voltage(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 2 * this.Exponent, mass: this.Exponent, time: -3 * this.Exponent, electricCurrent: -this.Exponent); }
        }

        #endregion
    }
}
