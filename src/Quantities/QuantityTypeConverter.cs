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
        /// <summary>
        /// The named quantity that text is read into; null when the type is not known.
        /// </summary>
        private readonly Type quantityType;

        public QuantityTypeConverter()
        {
        }

        /// <summary>
        /// TypeDescriptor hands this constructor the type it was asked for.
        /// </summary>
        public QuantityTypeConverter(Type quantityType)
        {
            this.quantityType = quantityType;
        }

        /// <summary>
        /// Text is read into a named quantity only: Quantity itself, a DerivedQuantity and Percent
        /// have no text to read from.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof(string) && this.quantityType != null && this.quantityType.IsSubclassOf(typeof(Quantity))
                    && this.quantityType != typeof(DerivedQuantity) && this.quantityType != typeof(Percent))
                   || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Reads text such as "250 ms" in the unit of the named quantity, through Quantity.TryParse.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            Quantity result;
            if (value is string && this.CanConvertFrom(context, typeof(string))
                && Quantity.TryParse((string)value, ((Quantity)Activator.CreateInstance(this.quantityType)).Unit, out result)
                && this.quantityType.IsInstanceOfType(result))
            {
                return result;
            }

            return base.ConvertFrom(context, culture, value);
        }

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
