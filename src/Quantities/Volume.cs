using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a volume, internally always expressed in CubicMeter.
    /// </summary>
    [Serializable]
    public class Volume : Quantity
    {
        /// <summary>
        /// The unit every Volume is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.CubicMeter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> class with no value.
        /// </summary>
        public Volume() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> class with no value. It is private,
        /// not internal, so that new Volume(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Volume(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> class.
        /// </summary>
        /// <param name="value">Provides the value in CubicMeter.</param>
        public Volume(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Volume(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Volume(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 3 * this.Exponent); }
        }

        #endregion
    }
}
