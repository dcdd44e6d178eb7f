using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a volume flow rate, internally always expressed in CubicMeterPerSecond.
    /// </summary>
    [Serializable]
    public class VolumeFlowRate : Quantity
    {
        /// <summary>
        /// The unit every VolumeFlowRate is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.CubicMeterPerSecond;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeFlowRate"/> class with no value.
        /// </summary>
        public VolumeFlowRate() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeFlowRate"/> class with no value. It is private,
        /// not internal, so that new VolumeFlowRate(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private VolumeFlowRate(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeFlowRate"/> class.
        /// </summary>
        /// <param name="value">Provides the value in CubicMeterPerSecond.</param>
        public VolumeFlowRate(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal VolumeFlowRate(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public VolumeFlowRate(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: 3 * this.Exponent, time: -this.Exponent); }
        }

        #endregion
    }
}
