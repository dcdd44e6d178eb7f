using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a magnetic flux, internally always expressed in Weber.
    /// </summary>
    [Serializable]
    public class MagneticFlux : Quantity
    {
        /// <summary>
        /// The unit every MagneticFlux is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Weber;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFlux"/> class with no value.
        /// </summary>
        public MagneticFlux() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFlux"/> class with no value. It is private,
        /// not internal, so that new MagneticFlux(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private MagneticFlux(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFlux"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Weber.</param>
        public MagneticFlux(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal MagneticFlux(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public MagneticFlux(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 2 * this.Exponent, mass: this.Exponent, time: -2 * this.Exponent, electricCurrent: -this.Exponent); }
        }

        #endregion
    }
}
