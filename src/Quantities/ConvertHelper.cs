using System;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Unit conversions
    /// </summary>
    public static class ConvertHelper
    {
        /// <summary>
        /// Convert from a given value (expressed in milli, mega, giga ...) to the corresponding value expressed in basic SI MainUnit
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <param name="prefix">Current prefix</param>
        /// <returns>corresponding value in main unit</returns>
        public static double ConvertToMainUnit(double value, SIPrefix prefix)
        {
            return ConvertToMainUnit(value, prefix, 1);
        }

        /// <summary>
        /// Convert from a given value raised to <paramref name="exponent"/> expressed in milli, mega, giga ...
        /// to the corresponding value expressed in basic SI MainUnit
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <param name="prefix">Current prefix</param>
        /// <param name="exponent">The power of the value to be transformed</param>
        /// <returns>corresponding value in Main Unit</returns>
        public static double ConvertToMainUnit(double value, SIPrefix prefix, int exponent)
        {
            // None returns the value unchanged, whatever the exponent.
            if (prefix == SIPrefix.None)
                return value;

            // The integer value of the prefix is used as the power of ten and is multiplied by the
            // exponent. With a prefix value of 3 and exponent 2, 5 becomes 5·10⁶.
            return (Math.Pow(10, (int) prefix*exponent)*value);
        }

        /// <summary>
        /// Convert from a given MainUnit value to respective MainUnit*siPrefix
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="prefix">Current prefix</param>
        /// <returns>corresponding value in SIPrefix</returns>
        public static double ConvertToSiPrefix(double value, SIPrefix prefix)
        {
            return ConvertToSiPrefix(value, prefix, 1);
        }

        /// <summary>
        /// Convert from a given MainUnit value to respective MainUnit*siPrefix raised to <paramref name="exponent"/>
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="prefix">Current prefix</param>
        /// <param name="exponent">The power of the value to be transformed</param>
        /// <returns>corresponding value in SIPrefix raised to exponent</returns>
        public static double ConvertToSiPrefix(double value, SIPrefix prefix, int exponent)
        {
            long difference;
            // This is the inverse of ConvertToMainUnit. Values that
            // RangeComparerExtensions.CompareTo reports as within 3 ULPs of 0 are returned as they
            // are. Other values are divided by 10^(prefix·exponent), so with a prefix
            // value of 3 and exponent 2, 5·10⁶ becomes 5.
            return RangeComparerExtensions.CompareTo(value, 0d, 3, out difference) != 0 ? value / Math.Pow(10, (int)prefix * exponent) : value;
        }

        /// <summary>
        /// Converts a value in degrees to radians
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <returns>the value in rad</returns>
        public static double ConvertAngleDegreesToRadian(double value)
        {
            return value*(Math.PI/180);
        }

        /// <summary>
        /// Converts a value in radians to the specified <paramref name="unit"/>
        /// </summary>
        /// <param name="value">The value to be converted from radians</param>
        /// <param name="unit">The specified unit</param>
        /// <returns>The corresponding value in the desired unit</returns>
        public static double ConvertAngleFromRadian(double value, AngleUnit unit)
        {
            switch (unit)
            {
                case AngleUnit.Radians:
                    return value;
                case AngleUnit.Degrees:
                    return value * (180/Math.PI);
                default:
                    // Any other enum value throws rather than returning the input unconverted.
                    throw new NotSupportedException(String.Format("Conversion to unit: {0} is not supported", unit));
            }
        }

        /// <summary>
        /// Converts a value in Kelvins to the specified <paramref name="unit"/>
        /// </summary>
        /// <param name="value">The value to be converted from Kelvins</param>
        /// <param name="unit">The specified unit</param>
        /// <returns>The corresponding value in the desired unit</returns>
        public static double ConvertTemperatureFromKelvin(double value, TemperatureUnit unit)
        {
            switch (unit)
            {
                case TemperatureUnit.Kelvin:
                    return value;
                case TemperatureUnit.DegreesCelsius:
                    // Uses the same 273.15 offset as ConvertTemperatureFromCelsiusToKelvin, so a
                    // round trip gives back the input. For example, 273.15 K becomes 0 °C.
                    return value - 273.15;
                default:
                    throw new NotSupportedException(String.Format("Conversion to unit: {0} is not supported", unit));
            }
        }

        /// <summary>
        /// Converts a value in degrees Celsius to Kelvins
        /// </summary>
        /// <param name="value">The value to be converted from degrees Celsius</param>
        /// <returns>The corresponding value in Kelvins</returns>
        public static double ConvertTemperatureFromCelsiusToKelvin(double value)
        {
            return value + 273.15;
        }

        /// <summary>
        /// Converts a value in Torr to Pascals
        /// </summary>
        /// <param name="value">The value to be converted from Torr</param>
        /// <returns>The corresponding value in Pascals</returns>
        public static double ConvertPressureFromTorrToPascal(double value)
        {
            // 1 Torr is taken as 133.3224 Pa. ConvertPressureFromPascal divides by the same
            // factor, so the two are inverses.
            return value * 133.3224;
        }
        /// <summary>
        /// Converts a value in Pascals to the specified <paramref name="unit"/>
        /// </summary>
        /// <param name="value">The value to be converted from Pascals</param>
        /// <param name="unit">The specified unit</param>
        /// <returns>The corresponding value in the desired unit</returns>
        public static double ConvertPressureFromPascal(double value, PressureUnit unit)
        {
            switch (unit)
            {
                case PressureUnit.Pascal:
                    return value;
                case PressureUnit.Torr:
                    return value / 133.3224;
                default:
                    throw new NotSupportedException(String.Format("Conversion to unit: {0} is not supported", unit));
            }
        }
    }
}
