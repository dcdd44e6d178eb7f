/*
 * Wraps one int exponent, 0 unless set, and derives new descriptors from it by integer arithmetic.
 * No operation mutates this descriptor or its argument; each returns a new one.
 */
namespace Rendario.Common.Quantities.DimensionDescriptors
{
    public struct LengthDescriptor : IDimensionDescriptor<LengthDescriptor>
    {
        public LengthDescriptor(int exponent)
            : this()
        {
            Exponent = exponent;
        }

        #region IDimensionDescriptor<LengthDescriptor> Members

        public int Exponent { get; set; }

        public LengthDescriptor Add(LengthDescriptor dimensionDescriptor)
        {
            LengthDescriptor newDescriptor = new LengthDescriptor();
            // Adds the exponents, so 1 plus 2 gives 3.
            newDescriptor.Exponent = Exponent + dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public LengthDescriptor Subtract(LengthDescriptor dimensionDescriptor)
        {
            LengthDescriptor newDescriptor = new LengthDescriptor();
            newDescriptor.Exponent = Exponent - dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public LengthDescriptor Multiply(int exponent)
        {
            LengthDescriptor newDescriptor = new LengthDescriptor();
            // Exponent 3 scaled by 2 gives 6; scaling by 0 gives 0.
            newDescriptor.Exponent = Exponent*exponent;

            return newDescriptor;
        }

        public LengthDescriptor Invert()
        {
            LengthDescriptor newDescriptor = new LengthDescriptor();
            // Returns the negated exponent, so 3 gives -3.
            newDescriptor.Exponent = 0 - Exponent;

            return newDescriptor;
        }

        #endregion
    }
}
