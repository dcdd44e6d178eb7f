/*
 * Holds a single integer exponent, 0 in a default struct, together with four operations that
 * return new descriptors computed from it. Neither the descriptor nor any argument is changed by
 * these operations.
 */
namespace Rendario.Common.Quantities.DimensionDescriptors
{
    public struct LuminousIntensityDescriptor : IDimensionDescriptor<LuminousIntensityDescriptor>
    {
        public LuminousIntensityDescriptor(int exponent)
            : this()
        {
            Exponent = exponent;
        }

        #region IDimensionDescriptor<LuminousIntensityDescriptor> Members

        public int Exponent { get; set; }

        public LuminousIntensityDescriptor Add(LuminousIntensityDescriptor dimensionDescriptor)
        {
            LuminousIntensityDescriptor newDescriptor = new LuminousIntensityDescriptor();
            // Exponents add, so -1 plus 1 gives 0.
            newDescriptor.Exponent = Exponent + dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public LuminousIntensityDescriptor Subtract(LuminousIntensityDescriptor dimensionDescriptor)
        {
            LuminousIntensityDescriptor newDescriptor = new LuminousIntensityDescriptor();
            // Subtracts the argument's exponent from this one, so 2 minus 5 gives -3.
            newDescriptor.Exponent = Exponent - dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public LuminousIntensityDescriptor Multiply(int exponent)
        {
            LuminousIntensityDescriptor newDescriptor = new LuminousIntensityDescriptor();
            // Multiplies by the integer factor: exponent -1 with Multiply(2) gives -2.
            newDescriptor.Exponent = Exponent*exponent;

            return newDescriptor;
        }

        public LuminousIntensityDescriptor Invert()
        {
            LuminousIntensityDescriptor newDescriptor = new LuminousIntensityDescriptor();
            // Gives 0 minus Exponent, so -4 becomes 4.
            newDescriptor.Exponent = 0 - Exponent;

            return newDescriptor;
        }

        #endregion
    }
}
