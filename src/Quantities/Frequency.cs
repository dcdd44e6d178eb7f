using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a frequency, internally always expressed in Hertz.
    /// </summary>
    [Serializable]
    public class Frequency : Quantity
    {
        /// <summary>
        /// The unit every Frequency is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Hertz;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Frequency"/> class with no value.
        /// </summary>
        public Frequency() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Frequency"/> class with no value. It is private,
        /// not internal, so that new Frequency(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Frequency(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Frequency"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Hertz.</param>
        public Frequency(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Frequency(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Frequency(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(time: -this.Exponent); }
        }

        #endregion
    }
}
