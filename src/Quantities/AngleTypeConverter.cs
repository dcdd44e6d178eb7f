namespace Rendario.Common.Quantities
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// A QuantityTypeConverter that also reads an Angle from text, through Angle.TryParse.
    /// </summary>
    public class AngleTypeConverter : QuantityTypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            Angle result;
            if (value is string && Angle.TryParse((string)value, out result))
            {
                return result;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
