using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a surface tension, internally always expressed in NewtonPerMeter.
    /// </summary>
    [Serializable]
    public class SurfaceTension : Quantity
    {
        /// <summary>
        /// The unit every SurfaceTension is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.NewtonPerMeter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceTension"/> class with no value.
        /// </summary>
        public SurfaceTension() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceTension"/> class with no value. It is private,
        /// not internal, so that new SurfaceTension(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private SurfaceTension(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceTension"/> class.
        /// </summary>
        /// <param name="value">Provides the value in NewtonPerMeter.</param>
        public SurfaceTension(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal SurfaceTension(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public SurfaceTension(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(mass: this.Exponent, time: -2 * this.Exponent); }
        }

        #endregion
    }
}
