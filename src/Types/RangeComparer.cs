using System;
using System.Collections;

namespace Rendario.Common.Types
{
    /// <summary>
    /// This class is used to compare equality or inequality between doubles or floats. 
    /// Provides a static method to compare floats or doubles with ULP (units in the last place)
    /// precision need to specify the "tolerance" an integer representing
    /// the number of units of least precision that can be different, for the 
    /// two numbers to be considered equal.
    /// </summary>
    internal class RangeComparer : IComparer
    {

        /// <summary>
        /// Lays a float and an int over the same four bytes, so each can be read as the other's bit
        /// pattern with no numeric conversion.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
        private struct FloatBitReinterpreter
        {
            [System.Runtime.InteropServices.FieldOffset(0)]
            private readonly Single f;
            [System.Runtime.InteropServices.FieldOffset(0)]
            private readonly int i;

            /// <summary>
            /// Reinterprets a float to int.
            /// </summary>
            /// <param name="f">The float to convert.</param>
            /// <returns>The value of f, converted to int.</returns>
            /// <remarks>
            /// Reinterprets to int without conversion.
            /// </remarks>
            public static int Convert(float f)
            {
                return new FloatBitReinterpreter(f).i;
            }
            /// <summary>
            /// Reinterprets an int to float.
            /// </summary>
            /// <param name="i">The int to convert.</param>
            /// <returns>The value of i, converted to float.</returns>
            /// <remarks>
            /// Reinterprets to float without conversion.
            /// </remarks>
            public static float Convert(int i)
            {
                return new FloatBitReinterpreter(i).f;
            }

            FloatBitReinterpreter(float f)
            {
                // A struct constructor must assign every field. The overlapping field is zeroed
                // first and the real value is written last. Reversing the two lines would zero the
                // value just stored.
                this.i = 0;
                this.f = f;
            }
            FloatBitReinterpreter(int i)
            {
                // Same order as above: the int is written last so its bits survive.
                this.f = 0;
                this.i = i;
            }
        }


		/// <summary>
		/// Default number of representable values (units in the last place) by which two numbers
		/// may differ and still compare equal.
		/// </summary>
		public const int DefaultTolerance = 5;

		/// <summary>
		/// Both values are rounded to the given number of significant digits first, so values that
		/// agree in those digits return 0.
		/// </summary>
		public static int CompareRoundedSignificantDigits(double value, double compareToValue, UInt32 digits)
		{
			value = value.RoundToSignificantDigits(digits);
			compareToValue = compareToValue.RoundToSignificantDigits(digits);

			if (value == compareToValue)
			{
				return 0;
			}
			else if (value > compareToValue)
			{
				return 1;
			}
			else if (value < compareToValue)
			{
				return -1;
			}
			else
			{
				// Reached only when a NaN made all three tests false. CompareTo orders NaN below
				// every number and equal to another NaN.
				return value.CompareTo(compareToValue);
			}
		}
        /// <summary>
        /// Absolute-tolerance comparison, unlike the ULP overloads. For example, 1.0 against 1.04
        /// gives 0 with precision 0.05 and -1 with precision 0.01.
        /// </summary>
        public int Compare(double double1, double double2, double precision)
        {
            double diff = double1 - double2;

            return (Math.Abs(diff) <= precision) ? 0 : (diff > precision ? 1 : -1);
        }

		/// <summary>
		/// Compares the 'value' double to the 'compareToValue' double, using the default tolerance value - to see if they're
		/// nearly the same.
		/// Call this once you've established that the two doubleing point numbers are not equal to one another.
		/// </summary>
		/// <param name="value">The first double to compare</param>
		/// <param name="compareToValue">The second double to compare</param>
		/// <returns>
		/// An integer respresenting the outcome of the operation:
		///		MinusOne: The two numbers are not equal to one-another and the 'value' parameter is less than the 'compareToValue' parameter.
		///		Zero: The two numbers are equal to one-another.
		///		One: The two numbers are not equal to one-another and the 'value' parameter is greater than the 'compareToValue' parameter.
		/// </returns>
		public static int Compare(double value, double compareToValue)
		{
			long difference;

			// The distance is discarded; only the ordering is wanted.
			return Compare(value, compareToValue, DefaultTolerance, out difference);
		}

		/// <summary>
		/// Compares the 'value' double to the 'compareToValue' double using the specified tolerance - to see if they're
		/// nearly the same.
		/// Call this once you've established that the two doubleing point numbers are not equal to one another.
		/// </summary>
		/// <param name="value">The first double to compare</param>
		/// <param name="compareToValue">The second double to compare</param>
		/// <param name="tolerance">The tolerance within which the two numbers are considered equal</param>
		/// <returns>
		/// An integer respresenting the outcome of the operation:
		///		MinusOne: The two numbers are not equal to one-another and the 'value' parameter is less than the 'compareToValue' parameter.
		///		Zero: The two numbers are equal to one-another.
		///		One: The two numbers are not equal to one-another and the 'value' parameter is greater than the 'compareToValue' parameter.
		/// </returns>
		public static int Compare(double value, double compareToValue, UInt32 tolerance)
		{
			long difference;

			return Compare(value, compareToValue, tolerance, out difference);
		}

		/// <summary>
		/// Compares the 'value' double to the 'compareToValue' double using the specified tolerance - to see if they're
		/// nearly the same.
		/// Call this once you've established that the two floating point numbers are not equal to one another.
		/// </summary>
		/// <param name="value">The first float to compare</param>
		/// <param name="compareToValue">The second float to compare</param>
		/// <param name="tolerance">The tolerance within which the two numbers are considered equal</param>
		/// <param name="difference">The numerical difference between the two values which were compared.</param>
		/// <returns>
		/// An integer respresenting the outcome of the operation:
		///		MinusOne: The two numbers are not equal to one-another and the 'value' parameter is less than the 'compareToValue' parameter.
		///		Zero: The two numbers are equal to one-another.
		///		One: The two numbers are not equal to one-another and the 'value' parameter is greater than the 'compareToValue' parameter.
		/// </returns>
		public static int Compare(double value, double compareToValue, UInt32 tolerance, out long difference)
		{
			// For positive doubles the bit patterns rise with the values, so their integer
			// distance counts the representable doubles between them.
			long intValue = BitConverter.DoubleToInt64Bits(value);
			long intCompareToValue = BitConverter.DoubleToInt64Bits(compareToValue);

			// Make intValue lexicographically ordered as a twos-complement int
			if (intValue < 0)
			{
				intValue = Int64.MinValue - intValue;
			}
			// Make intCompareToValue lexicographically ordered as a twos-complement int
			if (intCompareToValue < 0)
			{
				intCompareToValue = Int64.MinValue - intCompareToValue;
			}

			// Now we can compare without introducing rounding error. Across zero the distance can
			// pass Int64.MaxValue, so it is taken as unsigned and capped there.
			ulong distance = (ulong)(Math.Max(intValue, intCompareToValue) - Math.Min(intValue, intCompareToValue));
			difference = (long)Math.Min(distance, (ulong)Int64.MaxValue);
			// Two adjacent positive doubles differ by 1 here, so tolerance 5 accepts values up to
			// five steps apart.
			if (difference <= tolerance)
			{
				// These numbers are nearly the same.
				return 0;
			}
			else
			{
				if (value > compareToValue)
				{
					return 1;
				}
				else if (value < compareToValue)
				{
					return -1;
				}
				else
				{
					// As in the other overloads, only NaN reaches this point.
					return value.CompareTo(compareToValue);
				}
			}
		}
		
		/// <summary>
		/// Compares the 'value' float to the 'compareToValue' float, using the default tolerance value - to see if they're
		/// nearly the same.
		/// Call this once you've established that the two floating point numbers are not equal to one another.
		/// </summary>
		/// <param name="value">The first float to compare</param>
		/// <param name="compareToValue">The second float to compare</param>
		/// <returns>
		/// An integer respresenting the outcome of the operation:
		///		MinusOne: The two numbers are not equal to one-another and the 'value' parameter is less than the 'compareToValue' parameter.
		///		Zero: The two numbers are equal to one-another.
		///		One: The two numbers are not equal to one-another and the 'value' parameter is greater than the 'compareToValue' parameter.
		/// </returns>
		public static int Compare(float value, float compareToValue)
		{
			int difference;
			return Compare(value, compareToValue, RangeComparer.DefaultTolerance, out difference);
		}

		/// <summary>
		/// Compares the 'value' float to the 'compareToValue' float using the specified tolerance - to see if they're
		/// nearly the same.
		/// Call this once you've established that the two floating point numbers are not equal to one another.
		/// </summary>
		/// <param name="value">The first float to compare</param>
		/// <param name="compareToValue">The second float to compare</param>
		/// <param name="tolerance">The tolerance within which the two numbers are considered equal</param>
		/// <returns>
		/// An integer respresenting the outcome of the operation:
		///		MinusOne: The two numbers are not equal to one-another and the 'value' parameter is less than the 'compareToValue' parameter.
		///		Zero: The two numbers are equal to one-another.
		///		One: The two numbers are not equal to one-another and the 'value' parameter is greater than the 'compareToValue' parameter.
		/// </returns>
		public static int Compare(float value, float compareToValue, int tolerance)
		{
			int difference;

			return Compare(value, compareToValue, tolerance, out difference);
		}

		/// <summary>
		/// Compares the 'value' float to the 'compareToValue' float using the specified tolerance - to see if they're
		/// nearly the same.
		/// Call this once you've established that the two floating point numbers are not equal to one another.
		/// </summary>
		/// <param name="value">The first float to compare</param>
		/// <param name="compareToValue">The second float to compare</param>
		/// <param name="tolerance">The tolerance within which the two numbers are considered equal</param>
		/// <param name="difference">The numerical difference between the two values which were compared.</param>
		/// <returns>
		/// An integer respresenting the outcome of the operation:
		///		MinusOne: The two numbers are not equal to one-another and the 'value' parameter is less than the 'compareToValue' parameter.
		///		Zero: The two numbers are equal to one-another.
		///		One: The two numbers are not equal to one-another and the 'value' parameter is greater than the 'compareToValue' parameter.
		/// </returns>
		public static int Compare(float value, float compareToValue, int tolerance, out int difference)
		{
			// Same steps as the double overload, on the 32-bit patterns.
			int intValue = RangeComparer.FloatBitReinterpreter.Convert(value);
			int intCompareToValue = RangeComparer.FloatBitReinterpreter.Convert(compareToValue);

			// Make intValue lexicographically ordered as a twos-complement int
			if (intValue < 0)
			{
				// Maps a negative float to the negated pattern of its magnitude. For example,
				// -1.0f becomes -0x3F800000 and -0.0f becomes 0, like +0.0f, so the integers rise
				// steadily across zero.
				intValue = Int32.MinValue - intValue;
			}
			// Make intCompareToValue lexicographically ordered as a twos-complement int
			if (intCompareToValue < 0)
			{
				intCompareToValue = Int32.MinValue - intCompareToValue;
			}

			// Now we can compare without introducing rounding error; the distance is taken as a
			// long and capped at Int32.MaxValue.
			difference = (int)Math.Min(Math.Abs((long)intValue - intCompareToValue), Int32.MaxValue);
			if (difference <= tolerance)
			{
				// These numbers are nearly the same.
				return 0;
			}
			else
			{
				if (value > compareToValue)
				{
					return 1;
				}
				else if (value < compareToValue)
				{
					return -1;
				}
				else
				{
					return value.CompareTo(compareToValue);
				}
			}
		}

		/// <summary>
		/// IComparer entry point. Null sorts below any Single or Double, and two nulls are equal.
		/// Both non-null arguments must be the same one of those two types; a Single paired with a
		/// Double throws ArgumentException.
		/// </summary>
		public int Compare(object value, object compareToValue)
		{
			if (value == null && compareToValue == null)
			{
				return 0; // If both are null, they're equal.
			}
			else if (value == null)
			{
				if (compareToValue is Single || compareToValue is Double)
				{
					return -1; // Null is less than the second item.
				}
				else
				{
					throw new ArgumentException("Object must be of type Single or Double.", "value");
				}
			}
			else if (compareToValue == null)
			{
				if (value is Single || value is Double)
				{
					return 1; // First item is greater than null.
				}
				else
				{
					throw new ArgumentException("Object must be of type Single or Double.", "compareToValue");
				}
			}

			if (value is Double && compareToValue is Double)
			{
				// Boxed values use the ULP overloads with DefaultTolerance, so nearly equal values
				// sort as equal.
				return RangeComparer.Compare((Double)value, (Double)compareToValue, RangeComparer.DefaultTolerance);
			}
			else if (value is Single && compareToValue is Single)
			{
				return RangeComparer.Compare((Single)value, (Single)compareToValue, RangeComparer.DefaultTolerance);
			}
			else
			{
				throw new ArgumentException("X and Y must be of the same type.");
			}
		}
    }
}
