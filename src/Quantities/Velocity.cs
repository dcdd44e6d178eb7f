using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a velocity, internally always expressed in MeterPerSecond.
    /// </summary>
    [Serializable]
    public class Velocity : Quantity
    {
        /// <summary>
        /// The unit every Velocity is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.MeterPerSecond;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Velocity"/> class with no value.
        /// </summary>
        public Velocity() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Velocity"/> class with no value. It is private,
        /// not internal, so that new Velocity(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Velocity(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Velocity"/> class.
        /// </summary>
        /// <param name="value">Provides the value in MeterPerSecond.</param>
        public Velocity(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Velocity(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Velocity(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: this.Exponent, time: -this.Exponent); }
        }

        #endregion
    }
}
