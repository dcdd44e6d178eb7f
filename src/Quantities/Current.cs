using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an electric current, internally always expressed in Ampere.
    /// </summary>
    [Serializable]
    public class Current : Quantity
    {
        /// <summary>
        /// The unit every Current is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Ampere;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Current"/> class with no value.
        /// </summary>
        public Current() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Current"/> class with no value. It is private,
        /// not internal, so that new Current(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Current(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Current"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Ampere.</param>
        public Current(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Current(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Current(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(electricCurrent: this.Exponent); }
        }

        #endregion
    }
}
