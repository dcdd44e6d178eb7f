using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a luminous intensity, internally always expressed in Candela.
    /// </summary>
    [Serializable]
    public class Luminosity : Quantity
    {
        /// <summary>
        /// The unit every Luminosity is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Candela;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Luminosity"/> class with no value.
        /// </summary>
        public Luminosity() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Luminosity"/> class with no value. It is private,
        /// not internal, so that new Luminosity(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Luminosity(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Luminosity"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Candela.</param>
        public Luminosity(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Luminosity(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Luminosity(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(luminousIntensity: this.Exponent); }
        }

        #endregion
    }
}
