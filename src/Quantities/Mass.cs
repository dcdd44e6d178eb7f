using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a mass, internally always expressed in Kilogram.
    /// </summary>
    [Serializable]
    public class Mass : Quantity
    {
        /// <summary>
        /// The unit every Mass is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Kilogram;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Mass"/> class with no value.
        /// </summary>
        public Mass() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Mass"/> class with no value. It is private,
        /// not internal, so that new Mass(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Mass(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Mass"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Kilogram.</param>
        public Mass(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Mass(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Mass(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(mass: this.Exponent); }
        }

        #endregion
    }
}
