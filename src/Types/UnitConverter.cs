/*
 * Lets the component model turn text into Unit values and back, and offers a sorted list of
 * standard units for the Unit type it is attached to. Text becomes a Unit with PrefixExponent 1. A
 * unit not yet in this instance's list is appended and the list is re-sorted, so later
 * GetStandardValues calls include it. Because equality also compares PrefixExponent, typing "m²"
 * adds an entry separate from Unit.SquareMeter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Rendario.Common.Types
{
    public class UnitConverter : TypeConverter
    {
        /// <summary>
        /// Holds known unit values.
        /// </summary>
        private ArrayList values;

        /// <summary>
		/// Creates a new instance of the UnitConverter class.
		/// </summary>
        public UnitConverter()
        {
            values = new ArrayList(new Unit[] { Unit.None, Unit.Meter, Unit.ReciprocalMeter, Unit.Volt, Unit.Ampere, Unit.DegreeAngle,	
                Unit.Radian, Unit.DegreeCelsius, Unit.Kelvin, Unit.Pascal, Unit.Torr, Unit.MilliBar, Unit.Second, 
                Unit.SquareMeter, Unit.CubicMeter, Unit.Percent, Unit.Kilogram });
            // Sorting relies on Unit.CompareTo, which orders by symbol only.
            values.Sort();
        }

        private bool IsKnownValue(Unit newUnit)
        {
            return values.Cast<Unit>().Any<Unit>(unit => unit == newUnit);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string str = (string)value;
                Unit newValue = new Unit(str);
                if (!IsKnownValue(newValue))
                {
                    values.Add(newValue);
                    values.Sort();
                }
                // Culture is ignored; an empty string gives a unit equal to Unit.None.
                return newValue;
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(values);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Only a Unit going to string is handled here, by its symbol; other pairs fall to the
            // base converter.
            if (destinationType == typeof(string) && value.GetType() == typeof(Unit))
            {
                return ((Unit)value).ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
