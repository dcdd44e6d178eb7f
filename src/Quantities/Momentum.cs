using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a momentum, internally always expressed in NewtonSecond.
    /// </summary>
    [Serializable]
    public class Momentum : Quantity
    {
        /// <summary>
        /// The unit every Momentum is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.NewtonSecond;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Momentum"/> class with no value.
        /// </summary>
        public Momentum() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Momentum"/> class with no value. It is private,
        /// not internal, so that new Momentum(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Momentum(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Momentum"/> class.
        /// </summary>
        /// <param name="value">Provides the value in NewtonSecond.</param>
        public Momentum(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Momentum(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Momentum(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: this.Exponent, mass: this.Exponent, time: -this.Exponent); }
        }

        #endregion
    }
}
