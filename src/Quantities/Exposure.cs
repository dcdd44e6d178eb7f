using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an exposure, internally always expressed in CoulombPerKilogram.
    /// </summary>
    [Serializable]
    public class Exposure : Quantity
    {
        /// <summary>
        /// The unit every Exposure is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.CoulombPerKilogram;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Exposure"/> class with no value.
        /// </summary>
        public Exposure() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Exposure"/> class with no value. It is private,
        /// not internal, so that new Exposure(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Exposure(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Exposure"/> class.
        /// </summary>
        /// <param name="value">Provides the value in CoulombPerKilogram.</param>
        public Exposure(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Exposure(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Exposure(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(mass: -this.Exponent, time: this.Exponent, electricCurrent: this.Exponent); }
        }

        #endregion
    }
}
