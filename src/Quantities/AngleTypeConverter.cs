namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A QuantityTypeConverter that reads an Angle from text, in radians.
    /// </summary>
    public class AngleTypeConverter : QuantityTypeConverter
    {
        public AngleTypeConverter() : base(typeof(Angle))
        {
        }
    }
}
