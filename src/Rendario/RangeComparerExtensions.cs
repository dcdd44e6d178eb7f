namespace Rendario
{
    using Rendario.Common.Types;

    /// <summary>
    /// This is a helper class to support user's comparison against double value.
    /// </summary>
    public static class RangeComparerExtensions
    {
        /// <summary>
        /// Compares two doubles according to a specified precision.
        /// </summary>
        /// <param name="valueToCompare"> The value to compare.</param>
        /// <param name="valueToCompareTo">The value to compare against.</param>
        /// <param name="precision"> The precision to apply for the comparison.</param>
        /// <returns></returns>
        public static int CompareTo(this double valueToCompare, double valueToCompareTo, double precision)
        {
            // A new comparer is created on every call because this overload goes through an
            // instance method, while the other overloads use static members of RangeComparer.
            var rangeComparer = new RangeComparer();
            return rangeComparer.Compare(valueToCompare, valueToCompareTo, precision);
        }

        /// <summary>
        /// Compares the double with <tt>compareTo</tt>with allowed difference (counted by ULP).
        /// If the difference is smaller than the specified tolerance,returns 0. Otherwise, retrun -1 if this double
        /// is smaller than <tt>compareTo</tt> and 1 if this bigger.
        /// </summary>
        /// <param name="valueToCompare">The double to be compared with.</param>
        /// <param name="compareToValue">The double to compare.</param>
        /// <param name="tolerance">Allowed difference counted by ULP (unit of least precision) </param>
        /// <param name="difference">The distance between two values counted in ulps.</param>
        /// <returns></returns>
        public static int CompareTo(this double valueToCompare, double compareToValue, uint tolerance, out long difference)
        {
            // Forwards to the static double overload; the returned difference is the ULP distance
            // as a long, wide enough for the gap between any two doubles.
            return RangeComparer.Compare(valueToCompare, compareToValue, tolerance, out difference);
        }

        /// <summary>
        /// Compares the double with <tt>compareTo</tt> with allowed difference (counted by ULP).
        /// </summary>
        /// <param name="valueToCompare">The double to be compared with.</param>
        /// <param name="compareToValue">The double to compare.</param>
        /// <param name="tolerance">Allowed difference counted by ULP (unit of least precision) </param>
        /// <returns></returns>
        public static int CompareTo(this double valueToCompare, double compareToValue, uint tolerance)
        {
            return RangeComparer.Compare(valueToCompare, compareToValue, tolerance);
        }

        /// <summary>
        /// Compares two floating point numbers taking into consideration the accumulated error due to the incrorrect representation of decimal values.
        /// The greatest source of floating point errors takes place during minimal increments during movement, this is the reason why algorythm is working
        /// with float rather than double values.
        /// </summary>
        /// <param name="valueToCompare">The value to compare to comparable.</param>
        /// <param name="compareToValue">Comparable value.</param>
        /// <param name="tolerance">Defines how many ULPs we will ignore.</param>
        /// <param name="difference">
        /// Number of float values on number line between compare values. If one of the parameters is greater,
        /// difference will be a positive value, otherwise negative.
        /// </param>
        /// <returns>
        /// Result of the comparison:
        /// -1 - if "value" &lt; "compareValue";
        ///  0 - if "value" and "compareValue" are equal or the difference between them is at maximum "tolerance" ULPs;
        ///  1 - if "value" &gt; "compareValue".
        /// </returns>
        public static int Compare(this float value, float compareToValue, int tolerance, out int difference)
        {
            // Unlike the double overloads, this keeps float precision, and the tolerance and
            // difference are ints because float ULP distances fit in 32 bits.
            return RangeComparer.Compare(value, compareToValue, tolerance, out difference);
        }

        /// <summary>
        /// Compares two float values.
        /// </summary>
        /// <param name="value">The float to be compared with.</param>
        /// <param name="compareToValue">The float to compare.</param>
        /// <returns></returns>
        public static int Compare(this float value, float compareToValue)
        {
            int difference;
            // The fixed tolerance of 5 ULPs is counted in float steps, so floats that differ by one
            // float ULP compare equal.
            return RangeComparer.Compare(value, compareToValue, RangeComparer.DefaultTolerance, out difference);
        }

        /// <summary>
        /// Compares two float values.
        /// </summary>
        /// <param name="value">The float to be compared with.</param>
        /// <param name="compareToValue">The float to compare.</param>
        /// <param name="tolerance">Allowed difference counted by ULP (unit of least precision) </param>
        /// <returns>Returns -1 if the value to be compared is smaller than the value to be compared against, 
        /// 1 if the value to be compared is bigger than the value to be compared against,0 otherwise. </returns>
        public static int Compare(this float value, float compareToValue, int tolerance)
        {
            int difference;
            // The difference is discarded; callers that need the ULP distance must use the
            // overload with the out parameter.
            return RangeComparer.Compare(value, compareToValue, tolerance, out difference);
        }

        /// <summary>
        ///  Compare the double value with the specified value that has been rounded by some significant digits.
        /// </summary>
        /// <param name="input">The double value to be compared.</param>
        /// <param name="compareTo">The value of double to be compared against.</param>
        /// <param name="digits"> The digits to be rounded.</param>
        /// <returns>
        /// Returns -1 if the "input" is smaller than the "compareTo", 0 if the two values are equal and
        /// 1 if the "input" is bigger than the "compareTo".
        /// </returns>
        public static int CompareRoundedSignificantDigits(this double input, double compareTo, uint digits)
        {
            // Both values are compared after rounding to the given number of significant digits,
            // so 1.2345 and 1.2349 compare equal at 3 digits (both 1.23).
            return RangeComparer.CompareRoundedSignificantDigits(input, compareTo, digits);
        }
        
        /// <summary>
        /// Rounds the double value to a specified number of significant digits.
        /// </summary>
        /// <param name="value">The input value to be rounded.</param>
        /// <param name="digits">significant digits.</param>
        /// <returns>A double number which has been rounded by the specified significant digits.</returns>
        public static double RoundToSignificantDigits(this double value, uint digits)
        {
            // Example: 123.456 rounded to 2 significant digits gives 120, and 0.0012345 gives
            // 0.0012.
            return DoubleMath.RoundToSignificantDigits(value, digits);
        }

        /// <summary>
        /// Truncates the double value to a specified number of significant digits.
        /// </summary>
        /// <param name="value">The input value to be truncated.</param>
        /// <param name="digits">significant digits after truncation.</param>
        /// <returns> A double number which has been truncated by the specified number of significant digits.</returns>
        public static double TruncateToSignificantDigits(this double value, uint digits)
        {
            // Truncation drops digits without rounding, so 1.99 truncated to 2 significant digits
            // gives 1.9, where rounding would give 2.0.
            return DoubleMath.TruncateToSignificantDigits(value, digits);
        }
    }
}
