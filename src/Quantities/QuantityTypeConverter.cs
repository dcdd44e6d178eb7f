namespace Rendario.Common.Quantities
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    using Rendario.Common.Types;

    using DimensionDescriptors;

    /// <summary>
    /// Lets property grids show a Quantity as expandable text and rebuild it from its edited Unit
    /// and Value entries.
    /// </summary>
    public class QuantityTypeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Quantity)
            {
                return ((Quantity)value).ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            // propertyValues must hold both "Unit" and "Value"; the cache builds the quantity from
            // that unit and value.
            return
                QuantityDimensionCache.QuantityFrom(
                    (Unit)propertyValues["Unit"], (double)propertyValues["Value"]);
        }
    }
}
