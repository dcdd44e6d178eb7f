using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a pressure, internally always expressed in Pascal.
    /// </summary>
    [Serializable]
    public class Pressure : Quantity
    {
        /// <summary>
        /// The unit every Pressure is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Pascal;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Pressure"/> class with no value.
        /// </summary>
        public Pressure() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pressure"/> class with no value. It is private,
        /// not internal, so that new Pressure(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Pressure(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pressure"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Pascal.</param>
        public Pressure(double value) : this(value, 1) { }

        /// <summary>
        /// Creates a new instance from a value in the given <paramref name="pressureUnit"/>.
        /// </summary>
        /// <param name="value">Provides the value.</param>
        /// <param name="pressureUnit">Provides the unit of measurement for <paramref name="value"/>.</param>
        public Pressure(double value, PressureUnit pressureUnit) : this(pressureUnit == PressureUnit.Torr ? ConvertHelper.ConvertPressureFromTorrToPascal(value) : value) { }

        /// <summary>
        /// Returns the value in the given <paramref name="pressureUnit"/>.
        /// </summary>
        public double GetValue(PressureUnit pressureUnit)
        {
            return ConvertHelper.ConvertPressureFromPascal(this.Value, pressureUnit);
        }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Pressure(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Pressure(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: -this.Exponent, mass: this.Exponent, time: -2 * this.Exponent); }
        }

        #endregion
    }
}
