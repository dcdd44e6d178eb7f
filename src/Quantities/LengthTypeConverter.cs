namespace Rendario.Common.Quantities
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// A QuantityTypeConverter that also reads a Length from text, through Length.TryParse.
    /// </summary>
    public class LengthTypeConverter : QuantityTypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            Length result;
            if (value is string && Length.TryParse((string)value, out result))
            {
                return result;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
