/*
 * Stores one integer exponent, zero by default, and offers add, subtract, scale and negate on it.
 * Each operation builds a fresh descriptor and leaves the current one and the argument as they
 * were.
 */
namespace Rendario.Common.Quantities.DimensionDescriptors
{
    public struct ElectricCurrentDescriptor : IDimensionDescriptor<ElectricCurrentDescriptor>
    {
        public ElectricCurrentDescriptor(int exponent)
            : this()
        {
            Exponent = exponent;
        }

        #region IDimensionDescriptor<ElectricCurrentDescriptor> Members

        public int Exponent { get; set; }

        public ElectricCurrentDescriptor Add(ElectricCurrentDescriptor dimensionDescriptor)
        {
            ElectricCurrentDescriptor newDescriptor = new ElectricCurrentDescriptor();
            newDescriptor.Exponent = Exponent + dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public ElectricCurrentDescriptor Subtract(ElectricCurrentDescriptor dimensionDescriptor)
        {
            ElectricCurrentDescriptor newDescriptor = new ElectricCurrentDescriptor();
            // Takes the difference, so exponent 1 minus exponent 3 gives -2.
            newDescriptor.Exponent = Exponent - dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public ElectricCurrentDescriptor Multiply(int exponent)
        {
            ElectricCurrentDescriptor newDescriptor = new ElectricCurrentDescriptor();
            // Exponent 2 scaled by -1 gives -2, the same as Invert.
            newDescriptor.Exponent = Exponent*exponent;

            return newDescriptor;
        }

        public ElectricCurrentDescriptor Invert()
        {
            ElectricCurrentDescriptor newDescriptor = new ElectricCurrentDescriptor();
            // Flips the sign: -2 becomes 2.
            newDescriptor.Exponent = 0 - Exponent;

            return newDescriptor;
        }

        #endregion
    }
}
