using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an area, internally always expressed in SquareMeter.
    /// </summary>
    [Serializable]
    public class Area : Quantity
    {
        /// <summary>
        /// The unit every Area is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.SquareMeter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Area"/> class with no value.
        /// </summary>
        public Area() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Area"/> class with no value. It is private,
        /// not internal, so that new Area(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Area(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Area"/> class.
        /// </summary>
        /// <param name="value">Provides the value in SquareMeter.</param>
        public Area(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Area(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Area(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 2 * this.Exponent); }
        }

        #endregion
    }
}
