using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an electric field strength, internally always expressed in VoltPerMeter.
    /// </summary>
    [Serializable]
    public class ElectricFieldStrength : Quantity
    {
        /// <summary>
        /// The unit every ElectricFieldStrength is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.VoltPerMeter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricFieldStrength"/> class with no value.
        /// </summary>
        public ElectricFieldStrength() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricFieldStrength"/> class with no value. It is private,
        /// not internal, so that new ElectricFieldStrength(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private ElectricFieldStrength(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricFieldStrength"/> class.
        /// </summary>
        /// <param name="value">Provides the value in VoltPerMeter.</param>
        public ElectricFieldStrength(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal ElectricFieldStrength(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public ElectricFieldStrength(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: this.Exponent, mass: this.Exponent, time: -3 * this.Exponent, electricCurrent: -this.Exponent); }
        }

        #endregion
    }
}
