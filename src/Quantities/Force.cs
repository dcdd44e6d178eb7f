using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a force, internally always expressed in Newton.
    /// </summary>
    [Serializable]
    public class Force : Quantity
    {
        /// <summary>
        /// The unit every Force is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Newton;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Force"/> class with no value.
        /// </summary>
        public Force() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Force"/> class with no value. It is private,
        /// not internal, so that new Force(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Force(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Force"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Newton.</param>
        public Force(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Force(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Force(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: this.Exponent, mass: this.Exponent, time: -2 * this.Exponent); }
        }

        #endregion
    }
}
