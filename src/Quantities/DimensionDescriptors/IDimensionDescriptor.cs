/*
 * Declares what a dimension descriptor supports: an exponent, adding or subtracting another
 * descriptor, scaling by an integer, and inverting.
 */
namespace Rendario.Common.Quantities.DimensionDescriptors
{
    public interface IDimensionDescriptor<TDimensionDescriptor>
    {
        int Exponent { get; set; }

        TDimensionDescriptor Add(TDimensionDescriptor dimensionDescriptor);

        TDimensionDescriptor Subtract(TDimensionDescriptor dimensionDescriptor);

        TDimensionDescriptor Multiply(int exponent);

        TDimensionDescriptor Invert();
    }
}
