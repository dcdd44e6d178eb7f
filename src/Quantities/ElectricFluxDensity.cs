using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an electric flux density, internally always expressed in CoulombPerSquareMeter.
    /// </summary>
    [Serializable]
    public class ElectricFluxDensity : Quantity
    {
        /// <summary>
        /// The unit every ElectricFluxDensity is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.CoulombPerSquareMeter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricFluxDensity"/> class with no value.
        /// </summary>
        public ElectricFluxDensity() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricFluxDensity"/> class with no value. It is private,
        /// not internal, so that new ElectricFluxDensity(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private ElectricFluxDensity(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricFluxDensity"/> class.
        /// </summary>
        /// <param name="value">Provides the value in CoulombPerSquareMeter.</param>
        public ElectricFluxDensity(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal ElectricFluxDensity(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public ElectricFluxDensity(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: -2 * this.Exponent, time: this.Exponent, electricCurrent: this.Exponent); }
        }

        #endregion
    }
}
