namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A QuantityTypeConverter that reads a Length from text.
    /// </summary>
    public class LengthTypeConverter : QuantityTypeConverter
    {
        public LengthTypeConverter() : base(typeof(Length))
        {
        }
    }
}
