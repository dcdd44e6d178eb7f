using System;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents an energy in electronvolts, internally always expressed in ElectronVolt. It is dimensionless, so QuantityDimensionCache maps it by its unit.
    /// </summary>
    [Serializable]
    public class ElectronVolt : Quantity
    {
        /// <summary>
        /// The unit every ElectronVolt is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.ElectronVolt;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectronVolt"/> class with no value.
        /// </summary>
        public ElectronVolt() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectronVolt"/> class with no value. It is private,
        /// not internal, so that new ElectronVolt(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private ElectronVolt(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectronVolt"/> class.
        /// </summary>
        /// <param name="value">Provides the value in ElectronVolt.</param>
        public ElectronVolt(double value) : this(value, 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal ElectronVolt(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public ElectronVolt(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion
    }
}
