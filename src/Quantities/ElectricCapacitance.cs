using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an electric capacitance, internally always expressed in Farad.
    /// </summary>
    [Serializable]
    public class ElectricCapacitance : Quantity
    {
        /// <summary>
        /// The unit every ElectricCapacitance is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Farad;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricCapacitance"/> class with no value.
        /// </summary>
        public ElectricCapacitance() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricCapacitance"/> class with no value. It is private,
        /// not internal, so that new ElectricCapacitance(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private ElectricCapacitance(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricCapacitance"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Farad.</param>
        public ElectricCapacitance(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal ElectricCapacitance(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public ElectricCapacitance(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: -2 * this.Exponent, mass: -this.Exponent, time: 4 * this.Exponent, electricCurrent: 2 * this.Exponent); }
        }

        #endregion
    }
}
