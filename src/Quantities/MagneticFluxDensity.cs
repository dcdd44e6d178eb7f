using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a magnetic flux density, internally always expressed in Tesla.
    /// </summary>
    [Serializable]
    public class MagneticFluxDensity : Quantity
    {
        /// <summary>
        /// The unit every MagneticFluxDensity is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Tesla;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFluxDensity"/> class with no value.
        /// </summary>
        public MagneticFluxDensity() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFluxDensity"/> class with no value. It is private,
        /// not internal, so that new MagneticFluxDensity(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private MagneticFluxDensity(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFluxDensity"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Tesla.</param>
        public MagneticFluxDensity(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal MagneticFluxDensity(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public MagneticFluxDensity(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(mass: this.Exponent, time: -2 * this.Exponent, electricCurrent: -this.Exponent); }
        }

        #endregion
    }
}
