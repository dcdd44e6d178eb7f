using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an inductance, internally always expressed in Henry.
    /// </summary>
    [Serializable]
    public class Inductance : Quantity
    {
        /// <summary>
        /// The unit every Inductance is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Henry;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Inductance"/> class with no value.
        /// </summary>
        public Inductance() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Inductance"/> class with no value. It is private,
        /// not internal, so that new Inductance(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Inductance(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Inductance"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Henry.</param>
        public Inductance(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Inductance(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Inductance(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 2 * this.Exponent, mass: this.Exponent, time: -2 * this.Exponent, electricCurrent: -2 * this.Exponent); }
        }

        #endregion
    }
}
