using System;

using Rendario.Common.Quantities.DimensionDescriptors;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// The dimension of a quantity: one exponent for each SI base dimension. Multiplying
    /// quantities adds their dimensions.
    /// </summary>
    [Serializable]
    public class QuantityDimension
    {
        /// <summary>
        /// The dimension of a pure number, with every exponent 0.
        /// </summary>
        public static readonly QuantityDimension Dimensionless = new QuantityDimension();

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantityDimension"/> class with the given
        /// exponents of the base dimensions.
        /// </summary>
        public QuantityDimension(int length = 0, int mass = 0, int time = 0, int electricCurrent = 0, int temperature = 0, int amountOfSubstance = 0, int luminousIntensity = 0)
        {
            this.Length = new LengthDescriptor(length);
            this.Mass = new MassDescriptor(mass);
            this.Time = new TimeDescriptor(time);
            this.ElectricCurrent = new ElectricCurrentDescriptor(electricCurrent);
            this.Temperature = new TemperatureDescriptor(temperature);
            this.AmountOfSubstance = new AmountOfSubstanceDescriptor(amountOfSubstance);
            this.LuminousIntensity = new LuminousIntensityDescriptor(luminousIntensity);
        }

        #endregion

        #region Properties

        public LengthDescriptor Length { get; private set; }

        public MassDescriptor Mass { get; private set; }

        public TimeDescriptor Time { get; private set; }

        public ElectricCurrentDescriptor ElectricCurrent { get; private set; }

        public TemperatureDescriptor Temperature { get; private set; }

        public AmountOfSubstanceDescriptor AmountOfSubstance { get; private set; }

        public LuminousIntensityDescriptor LuminousIntensity { get; private set; }

        /// <summary>
        /// True if every exponent is 0.
        /// </summary>
        public bool IsDimensionless
        {
            get { return this.Equals(Dimensionless); }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Adds the exponents, as when the quantities are multiplied.
        /// </summary>
        public static QuantityDimension operator +(QuantityDimension left, QuantityDimension right)
        {
            return new QuantityDimension
            {
                Length = left.Length.Add(right.Length),
                Mass = left.Mass.Add(right.Mass),
                Time = left.Time.Add(right.Time),
                ElectricCurrent = left.ElectricCurrent.Add(right.ElectricCurrent),
                Temperature = left.Temperature.Add(right.Temperature),
                AmountOfSubstance = left.AmountOfSubstance.Add(right.AmountOfSubstance),
                LuminousIntensity = left.LuminousIntensity.Add(right.LuminousIntensity)
            };
        }

        #endregion

        #region Equality

        public override bool Equals(object obj)
        {
            var other = obj as QuantityDimension;
            return other != null
                && this.Length.Exponent == other.Length.Exponent
                && this.Mass.Exponent == other.Mass.Exponent
                && this.Time.Exponent == other.Time.Exponent
                && this.ElectricCurrent.Exponent == other.ElectricCurrent.Exponent
                && this.Temperature.Exponent == other.Temperature.Exponent
                && this.AmountOfSubstance.Exponent == other.AmountOfSubstance.Exponent
                && this.LuminousIntensity.Exponent == other.LuminousIntensity.Exponent;
        }

        public override int GetHashCode()
        {
            // Each exponent gets its own bits, so dimensions that only swap exponents differ.
            return this.Length.Exponent
                ^ (this.Mass.Exponent << 4)
                ^ (this.Time.Exponent << 8)
                ^ (this.ElectricCurrent.Exponent << 12)
                ^ (this.Temperature.Exponent << 16)
                ^ (this.AmountOfSubstance.Exponent << 20)
                ^ (this.LuminousIntensity.Exponent << 24);
        }

        #endregion
    }
}
