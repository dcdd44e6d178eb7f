using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an electric resistance, internally always expressed in Ohm.
    /// </summary>
    [Serializable]
    public class ElectricResistance : Quantity
    {
        /// <summary>
        /// The unit every ElectricResistance is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Ohm;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricResistance"/> class with no value.
        /// </summary>
        public ElectricResistance() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricResistance"/> class with no value. It is private,
        /// not internal, so that new ElectricResistance(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private ElectricResistance(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricResistance"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Ohm.</param>
        public ElectricResistance(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal ElectricResistance(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public ElectricResistance(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 2 * this.Exponent, mass: this.Exponent, time: -3 * this.Exponent, electricCurrent: -2 * this.Exponent); }
        }

        #endregion
    }
}
