/*
 * Keeps a single int exponent, which is 0 in a default struct, and combines it by plain integer
 * arithmetic. Every operation returns a new descriptor and changes neither operand.
 */
namespace Rendario.Common.Quantities.DimensionDescriptors
{
    public struct AmountOfSubstanceDescriptor : IDimensionDescriptor<AmountOfSubstanceDescriptor>
    {
        public AmountOfSubstanceDescriptor(int exponent)
            : this()
        {
            Exponent = exponent;
        }

        #region IDimensionDescriptor<AmountOfSubstanceDescriptor> Members

        public int Exponent { get; set; }

        public AmountOfSubstanceDescriptor Add(AmountOfSubstanceDescriptor dimensionDescriptor)
        {
            AmountOfSubstanceDescriptor newDescriptor = new AmountOfSubstanceDescriptor();
            // Sums the exponents, so 2 added to 1 gives 3.
            newDescriptor.Exponent = Exponent + dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public AmountOfSubstanceDescriptor Subtract(AmountOfSubstanceDescriptor dimensionDescriptor)
        {
            AmountOfSubstanceDescriptor newDescriptor = new AmountOfSubstanceDescriptor();
            newDescriptor.Exponent = Exponent - dimensionDescriptor.Exponent;

            return newDescriptor;
        }

        public AmountOfSubstanceDescriptor Multiply(int exponent)
        {
            AmountOfSubstanceDescriptor newDescriptor = new AmountOfSubstanceDescriptor();
            // Scales the exponent by the factor; exponent 2 with Multiply(3) gives 6.
            newDescriptor.Exponent = Exponent*exponent;

            return newDescriptor;
        }

        public AmountOfSubstanceDescriptor Invert()
        {
            AmountOfSubstanceDescriptor newDescriptor = new AmountOfSubstanceDescriptor();
            // Negates the exponent: 3 becomes -3, and 0 stays 0.
            newDescriptor.Exponent = 0 - Exponent;

            return newDescriptor;
        }

        #endregion
    }
}
