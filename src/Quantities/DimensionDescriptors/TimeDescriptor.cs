namespace Rendario.Common.Quantities.DimensionDescriptors
{
    /// <summary>
    /// Time exponent of a dimension, e.g. -1 in a per-time quantity, with 0 meaning time is absent.
    /// Results are new descriptors.
    /// </summary>
    public struct TimeDescriptor : IDimensionDescriptor<TimeDescriptor>
    {
        public TimeDescriptor(int exponent)
            : this()
        {
            Exponent = exponent;
        }

        #region IDimensionDescriptor<TimeDescriptor> Members

        public int Exponent { get; set; }

        public TimeDescriptor Add(TimeDescriptor dimensionDescriptor)
        {
            TimeDescriptor newDescriptor = new TimeDescriptor();
            newDescriptor.Exponent = Exponent + dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        /// <summary>
        /// Dividing by time squared gives -1 - 2 = -3.
        /// </summary>
        public TimeDescriptor Subtract(TimeDescriptor dimensionDescriptor)
        {
            TimeDescriptor newDescriptor = new TimeDescriptor();
            newDescriptor.Exponent = Exponent - dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public TimeDescriptor Multiply(int exponent)
        {
            TimeDescriptor newDescriptor = new TimeDescriptor();
            newDescriptor.Exponent = Exponent*exponent;

            return newDescriptor;
        }

        /// <summary>
        /// -2 becomes 2.
        /// </summary>
        public TimeDescriptor Invert()
        {
            TimeDescriptor newDescriptor = new TimeDescriptor();
            newDescriptor.Exponent = 0 - Exponent;

            return newDescriptor;
        }

        #endregion
    }
}
