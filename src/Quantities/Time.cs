using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a time, internally always expressed in Second.
    /// </summary>
    [Serializable]
    public class Time : Quantity
    {
        /// <summary>
        /// The unit every Time is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Second;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Time"/> class with no value.
        /// </summary>
        public Time() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Time"/> class with no value. It is private,
        /// not internal, so that new Time(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Time(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Time"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Second.</param>
        public Time(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Time(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Time(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(time: this.Exponent); }
        }

        #endregion
    }
}
