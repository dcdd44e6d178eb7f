using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a surface current density, internally always expressed in AmperePerSquareMeter.
    /// </summary>
    [Serializable]
    public class SurfaceCurrentDensity : Quantity
    {
        /// <summary>
        /// The unit every SurfaceCurrentDensity is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.AmperePerSquareMeter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceCurrentDensity"/> class with no value.
        /// </summary>
        public SurfaceCurrentDensity() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceCurrentDensity"/> class with no value. It is private,
        /// not internal, so that new SurfaceCurrentDensity(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private SurfaceCurrentDensity(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceCurrentDensity"/> class.
        /// </summary>
        /// <param name="value">Provides the value in AmperePerSquareMeter.</param>
        public SurfaceCurrentDensity(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal SurfaceCurrentDensity(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public SurfaceCurrentDensity(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: -2 * this.Exponent, electricCurrent: this.Exponent); }
        }

        #endregion
    }
}
