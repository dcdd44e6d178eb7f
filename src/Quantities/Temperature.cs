using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a thermodynamic temperature, internally always expressed in Kelvin.
    /// </summary>
    [Serializable]
    public class Temperature : Quantity
    {
        /// <summary>
        /// The unit every Temperature is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Kelvin;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Temperature"/> class with no value.
        /// </summary>
        public Temperature() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Temperature"/> class with no value. It is private,
        /// not internal, so that new Temperature(2) elsewhere in the assembly means a value; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Temperature(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Temperature"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Kelvin.</param>
        public Temperature(double value) : this(value, 1) { }

        /// <summary>
        /// Creates a new instance from a value in the given <paramref name="temperatureUnit"/>.
        /// </summary>
        /// <param name="value">Provides the value.</param>
        /// <param name="temperatureUnit">Provides the unit of measurement for <paramref name="value"/>.</param>
        public Temperature(double value, TemperatureUnit temperatureUnit) : this(temperatureUnit == TemperatureUnit.DegreesCelsius ? ConvertHelper.ConvertTemperatureFromCelsiusToKelvin(value) : value) { }

        /// <summary>
        /// Returns the value in the given <paramref name="temperatureUnit"/>.
        /// </summary>
        public double GetValue(TemperatureUnit temperatureUnit)
        {
            return ConvertHelper.ConvertTemperatureFromKelvin(this.Value, temperatureUnit);
        }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Temperature(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Temperature(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(temperature: this.Exponent); }
        }

        #endregion
    }
}
