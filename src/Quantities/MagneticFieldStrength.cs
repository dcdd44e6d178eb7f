using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a magnetic field strength, internally always expressed in AmperePerMeter.
    /// </summary>
    [Serializable]
    public class MagneticFieldStrength : Quantity
    {
        /// <summary>
        /// The unit every MagneticFieldStrength is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.AmperePerMeter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFieldStrength"/> class with no value.
        /// </summary>
        public MagneticFieldStrength() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFieldStrength"/> class with no value. It is private,
        /// not internal, so that new MagneticFieldStrength(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private MagneticFieldStrength(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticFieldStrength"/> class.
        /// </summary>
        /// <param name="value">Provides the value in AmperePerMeter.</param>
        public MagneticFieldStrength(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal MagneticFieldStrength(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public MagneticFieldStrength(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: -this.Exponent, electricCurrent: this.Exponent); }
        }

        #endregion
    }
}
