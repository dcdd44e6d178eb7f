using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an electric charge, internally always expressed in Coulomb.
    /// </summary>
    [Serializable]
    public class ElectricCharge : Quantity
    {
        /// <summary>
        /// The unit every ElectricCharge is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Coulomb;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricCharge"/> class with no value.
        /// </summary>
        public ElectricCharge() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricCharge"/> class with no value. It is private,
        /// not internal, so that new ElectricCharge(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private ElectricCharge(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricCharge"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Coulomb.</param>
        public ElectricCharge(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal ElectricCharge(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public ElectricCharge(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(time: this.Exponent, electricCurrent: this.Exponent); }
        }

        #endregion
    }
}
