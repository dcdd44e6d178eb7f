using System;

namespace Rendario.Common.Types
{
    /// <summary>
    /// These methods are helpful in trimming the output to a set of significant digits or
    /// fraction digits.
    /// </summary>
    internal static class DoubleMath
    {
        /// <summary>
        /// Rounds a double to a specified number of significant digits. Current implmentation
        /// limits digits to be between 1 and 14, inclusive. Rounding only happens if the value
        /// has too many essential digits.
        /// </summary>
        /// <param name="d">The 64-bit double-precision floating point number to round.</param>
        /// <param name="digits">An integer value that represents the number of essential digits to
        /// which <c>d</c> is to be rounded. It must be between 1 and 14, inclusive.</param>
        /// <returns>D_rounded</returns>
        internal static double RoundToSignificantDigits(double d, uint digits)
        {
            // Check if zero, NaN or Infinity, return if so.
            if (d == 0.0)
                return d;
            // Zero, NaN and the infinities return before the digits check, so they never throw.
            if (double.IsNaN(d))
                return double.NaN;
            if(double.IsPositiveInfinity(d))
                return double.PositiveInfinity;
            if (double.IsNegativeInfinity(d))
                return double.NegativeInfinity;

            // Checked for digit range validation.
            if (digits < 1 || digits > 14)
                throw new ArgumentOutOfRangeException("digits", digits, "The digits argument must be between 0 and 15 exclusive");

            // Ported from an existing routine to optimize and counteract
            // for factorization error.
            double integralDigits =  (Math.Floor(Math.Log10(Math.Abs(d))) + 1);
            // Scales d into [0.1, 1) before rounding. 1234.5678 with 3 digits has integralDigits
            // 4, so 0.12345678 rounds to 0.123 and the result is 1230.
            double scaleFactor = Math.Pow(10.0, integralDigits);
            double result = scaleFactor * Math.Round(d / scaleFactor, (int)digits, MidpointRounding.AwayFromZero);

            // The second round clears multiplication error. It rounds to a whole number when every
            // kept digit is integral, otherwise to digits - integralDigits places. For 0.012345
            // with 3 digits that is 4 places, giving 0.0123. Beyond 14 places it would cut
            // significant digits, so a smaller value is returned as scaled.
            if ((int)integralDigits >= digits)
            {
                return Math.Round(result, 0, MidpointRounding.AwayFromZero);
            }

            if ((int)digits - (int)integralDigits > 14)
            {
                return result;
            }

            // Apparently this is the maximum size we can support... go figure
            int decimalPlaces = ((int) digits - (int) integralDigits > 14) ? 14 : ((int) digits - (int) integralDigits);
            return Math.Round(result, decimalPlaces, MidpointRounding.AwayFromZero);
        }
        
        /// <summary>
        /// Truncates a double to a specified number of significant digits. Current implmentation
        /// limits digits to be between 1 and 14, inclusive. Truncating only happens if the value
        /// has too many essential digits.
        /// </summary>
        /// <param name="d">The 64-bit double-precision floating point number to truncate.</param>
        /// <param name="digits">An integer value that represents the number of essential digits to
        /// which <paramref name="d"/> is to be truncated. It must be between 1 and 14, 
        /// inclusive.</param>
        /// <returns>D_truncated</returns>
        internal static double TruncateToSignificantDigits(double d, uint digits)
        {
            // Check if zero, NaN or infinity, return if so.
            if (d == 0.0)
                return d;
            if (double.IsNaN(d))
                return double.NaN;
            if (double.IsPositiveInfinity(d))
                return double.PositiveInfinity;
            if (double.IsNegativeInfinity(d))
                return double.NegativeInfinity;

            // Check validity of digits to range 1-14
            if (digits < 1 || digits > 14)
                throw new ArgumentOutOfRangeException("digits", digits, "The digits argument must be between 0 and 15 exclusive");

            // Ported from an existing routine to optimize and counteract
            // for factorization error.
            double integralDigits = (Math.Floor(Math.Log10(Math.Abs(d))) + 1 - digits),
                    exponential = Math.Pow(10, integralDigits);

            // Decimal arithmetic avoids binary error while truncating; the kept digits are
            // truncated as a decimal, so values of any size stay within decimal's range.
            // Truncation is toward zero: 1239 with 2 digits gives 1200, and -1239 gives -1200.
            d = exponential * Convert.ToDouble(Math.Truncate(new decimal(d / exponential)));

            // Here integralDigits already has digits subtracted, so it is the power of ten of the
            // last kept digit. For 0.012345 with 3 digits it is -4, giving 0.0123 rounded to 7
            // places. Beyond 15 places the rounding would cut the kept digits.
            if ((int)integralDigits >= digits)
            {
                return Math.Round(d, 0, MidpointRounding.AwayFromZero);
            }

            if ((int)integralDigits < -15)
            {
                return d;
            }

            int decimalPlaces = ((int)digits - (int)integralDigits > 15) ? 15 : ((int)digits - (int)integralDigits);
            return Math.Round(d, decimalPlaces, MidpointRounding.AwayFromZero);
        }
    }
}
