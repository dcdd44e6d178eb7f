using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an energy, internally always expressed in Joule.
    /// </summary>
    [Serializable]
    public class Energy : Quantity
    {
        /// <summary>
        /// The unit every Energy is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Joule;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Energy"/> class with no value.
        /// </summary>
        public Energy() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Energy"/> class with no value. It is private,
        /// not internal, so that new Energy(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Energy(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Energy"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Joule.</param>
        public Energy(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Energy(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Energy(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 2 * this.Exponent, mass: this.Exponent, time: -2 * this.Exponent); }
        }

        #endregion
    }
}
