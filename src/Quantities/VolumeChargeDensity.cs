using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a volume charge density, internally always expressed in CoulombPerCubicMeter.
    /// </summary>
    [Serializable]
    public class VolumeChargeDensity : Quantity
    {
        /// <summary>
        /// The unit every VolumeChargeDensity is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.CoulombPerCubicMeter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeChargeDensity"/> class with no value.
        /// </summary>
        public VolumeChargeDensity() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeChargeDensity"/> class with no value. It is private,
        /// not internal, so that new VolumeChargeDensity(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private VolumeChargeDensity(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeChargeDensity"/> class.
        /// </summary>
        /// <param name="value">Provides the value in CoulombPerCubicMeter.</param>
        public VolumeChargeDensity(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal VolumeChargeDensity(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public VolumeChargeDensity(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: -3 * this.Exponent, time: this.Exponent, electricCurrent: this.Exponent); }
        }

        #endregion
    }
}
