/*
 * Holds one int exponent, starting at 0, and yields new descriptors by adding, subtracting,
 * scaling or negating it. Every result is a new struct, and the operands stay as they were.
 */
namespace Rendario.Common.Quantities.DimensionDescriptors
{
    public struct MassDescriptor : IDimensionDescriptor<MassDescriptor>
    {
        public MassDescriptor(int exponent)
            : this()
        {
            Exponent = exponent;
        }

        #region IDimensionDescriptor<MassDescriptor> Members

        public int Exponent { get; set; }

        public MassDescriptor Add(MassDescriptor dimensionDescriptor)
        {
            MassDescriptor newDescriptor = new MassDescriptor();
            // The result is the sum of both exponents, so 1 plus 1 gives 2.
            newDescriptor.Exponent = Exponent + dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public MassDescriptor Subtract(MassDescriptor dimensionDescriptor)
        {
            MassDescriptor newDescriptor = new MassDescriptor();
            newDescriptor.Exponent = Exponent - dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public MassDescriptor Multiply(int exponent)
        {
            MassDescriptor newDescriptor = new MassDescriptor();
            // Exponent 1 scaled by 3 gives 3.
            newDescriptor.Exponent = Exponent*exponent;

            return newDescriptor;
        }

        public MassDescriptor Invert()
        {
            MassDescriptor newDescriptor = new MassDescriptor();
            // The sign is negated, so 1 becomes -1.
            newDescriptor.Exponent = 0 - Exponent;

            return newDescriptor;
        }

        #endregion
    }
}
