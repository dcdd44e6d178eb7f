namespace Rendario.Common.Quantities.DimensionDescriptors
{
    /// <summary>
    /// Temperature exponent of a dimension, where the default 0 means temperature is absent.
    /// Operations return new descriptors.
    /// </summary>
    public struct TemperatureDescriptor : IDimensionDescriptor<TemperatureDescriptor>
    {
        public TemperatureDescriptor(int exponent)
            : this()
        {
            Exponent = exponent;
        }

        #region IDimensionDescriptor<TemperatureDescriptor> Members

        public int Exponent { get; set; }

        public TemperatureDescriptor Add(TemperatureDescriptor dimensionDescriptor)
        {
            TemperatureDescriptor newDescriptor = new TemperatureDescriptor();
            newDescriptor.Exponent = Exponent + dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        /// <summary>
        /// Exponents subtract on division, e.g. 0 - 1 = -1 for a quantity per temperature.
        /// </summary>
        public TemperatureDescriptor Subtract(TemperatureDescriptor dimensionDescriptor)
        {
            TemperatureDescriptor newDescriptor = new TemperatureDescriptor();
            newDescriptor.Exponent = Exponent - dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public TemperatureDescriptor Multiply(int exponent)
        {
            TemperatureDescriptor newDescriptor = new TemperatureDescriptor();
            newDescriptor.Exponent = Exponent*exponent;

            return newDescriptor;
        }

        /// <summary>
        /// Negates the exponent, so 1 becomes -1.
        /// </summary>
        public TemperatureDescriptor Invert()
        {
            TemperatureDescriptor newDescriptor = new TemperatureDescriptor();
            newDescriptor.Exponent = 0 - Exponent;

            return newDescriptor;
        }

        #endregion
    }
}
