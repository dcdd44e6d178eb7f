/*
 * Reads and writes doubles as text with SI prefixes and unit symbols. Parse splits the text after
 * its last digit or infinity sign, treats the last ',' or '.' of the number as the decimal point,
 * reads the rest as prefix plus unit, and scales by ten to the prefix value times the unit's
 * PrefixExponent. The Format overloads either pick a prefix from the magnitude, clamped to bounds,
 * with fixed or precision-derived fraction digits, or write scientific notation without a prefix.
 * Symbols starting with "kg" are formatted as grams so prefixes attach to "g", and NaN and
 * infinities are written as fixed text.
 */
using System;
using System.Globalization;
using System.Text;
using System.Linq;

namespace Rendario.Common.Types.Processing
{
	/// <summary>
	/// This class encapsulates the code to write and read doubles with
	/// SI unit symbols.
	/// </summary>
	/// <example>
	/// double Height = SIFormatter.Parse("11.2 cm", Unit.Meter);
	/// string HeightString = SIFormatter.Format(Height, Unit.Meter);
	/// </example>
	public class SIFormatter
	{
		/// <summary>
		/// Prefix bounds used only by the precision-driven SI path; the other formatting paths take
		/// their bounds as arguments.
		/// </summary>
		private static SIPrefix MinimumSIPrefix = SIPrefix.Femto;
		private static SIPrefix MaximumSIPrefix = SIPrefix.Peta;
		private static string InfinitySign = "∞";
		private const int MaximumFractionDigits = 15;

		/// <summary>
		/// This method extracts the numeric part of a text. 
		/// </summary>
		/// <returns>numeric part of a string or empty string if none found</returns>
		public static string ExtractNumericPart(string text)
		{
			// Keeps everything up to and including the last digit or infinity sign, so "-10.24 μm"
			// gives "-10.24"; text with neither gives an empty string.
			int i = LastIndexOfNumberInString(text);

			if (i >= 0)
			{
				return text.Substring(0, i + 1);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Parses a string for double and SI prefix.
		/// </summary>
		/// <param name="text">String to parse.</param>
		/// <param name="expectedUnit">
		/// Specifies the expected unit. This can also be Unit.None.
		/// </param>
		/// <param name="prefix">Expected optional SIPrefix value.</param>
		public static double Parse(string text, Unit expectedUnit, SIPrefix prefix = SIPrefix.None)
		{         
			double result = 0;

			// Whitespace-only text passes this check; after trimming nothing is left to parse, so
			// it ends as a FormatException below.
			if (string.IsNullOrEmpty(text))
			{
				throw new ArgumentNullException("The input string is invalid");
			}

			// For "1.55 mm" the last digit is at 3 and " mm" has its first unit character at 1, so
			// the unit starts at 5 and "1.55 " is kept as the number. With no digit at all the
			// index is -1 and the whole text is searched.
			text = text.Trim();
			///search for the index of last numeral or infinity symbol (last index of double).
			///e.g. 1.55 <B>mm</B> = index 3, or -10.24 <B>μm</B> = index 5
			int lastDoubleIndex = LastIndexOfNumberInString(text);

			///search for starting index of Unit, and ignore any white space.
			int unitStartIndex = FirstIndexOfUnit(text.Substring(lastDoubleIndex + 1));

            string textToParse = string.Empty;

			///if Unit found in string
			if (unitStartIndex > -1)
			{
				///Remove white space from in between double and Unit (i.e. 10.4 <i>m</i> --> 10.4m) 
				int startOfUnit = (lastDoubleIndex + 1) + unitStartIndex;
                // A unit text overrides the prefix argument, which only matters when the text has
                // no unit. The unit is not checked against the expected symbol: "1.55 mm" yields
                // milli, while "5 V" with an expected meter yields no prefix and no error.
                prefix = PrefixFromString(text.Substring(startOfUnit).Trim(), expectedUnit.Symbol);
				textToParse = text.Substring(0, startOfUnit);
			}
			else
			{
                //there is no unit
				textToParse = text;
			}

			///Parse the double portion of the input string.
			try
			{
				// Any failure here, from Double.Parse or the scaling, is rethrown as
				// FormatException.
				result = ParseExtendedWithInfinity(textToParse);
				///Apply prefix to double value.
				result *= FactorFromPrefix(prefix, expectedUnit.PrefixExponent);
			}
			catch
			{
				throw new FormatException("The string can not be parsed.");
			}
			return result;
		}

		/// <summary>
		/// Converts the specified string to an equivalent double number. A return value indicates whether the conversion succeeded or failed.
		/// </summary>
		/// <returns>true if the conversion succeeded; false otherwise.</returns>
		public static bool TryParse(string text, Unit expectedUnit, SIPrefix prefix, out double result)
		{
            // Any exception becomes false with result 0, so a failed parse and a real zero differ
            // only in the return value.
            try
            {
                result = SIFormatter.Parse(text, expectedUnit, prefix);
                return true;
            }
            catch
            {
                result = 0;
                return false;
            }
		}

		/// <summary>
		/// Converts the specified string to an equivalent double number. A return value indicates whether the conversion succeeded or failed.
		/// </summary>
		/// <returns>true if the conversion succeeded; false otherwise.</returns>
		public static bool TryParse(string text, Unit expectedUnit, out double result)
		{
			return SIFormatter.TryParse(text, expectedUnit, SIPrefix.None, out result);
		}

        public static string Format(double value, Unit unit, SIFormat siFormat,
		    SIPrefix minimumPrefix = SIPrefix.Femto, SIPrefix maximumPrefix = SIPrefix.Peta, int numberOfFractionDigits = 3, double precision = double.NaN, double maximumMagnitude = double.NaN)
		{
            return SIFormatter.Format(value, unit, siFormat, minimumPrefix, maximumPrefix, SIPrefix.None, numberOfFractionDigits, precision, maximumMagnitude, false);
	    }

		public static string Format(double value, Unit unit, SIFormat siFormat, SIPrefix minimumPrefix,
            SIPrefix maximumPrefix, SIPrefix defaultPrefix, int numberOfFractionDigits = 3,
            double precision = double.NaN, double maximumMagnitude = double.NaN, bool useExponent = false)
        {

            switch (siFormat)
            {
                case SIFormat.SI:
                    return ToSIFormat(value, unit, minimumPrefix, maximumPrefix, defaultPrefix, numberOfFractionDigits, precision, maximumMagnitude, useExponent);
                case SIFormat.Scientific:
                    return ToScientificFormat(value, unit, numberOfFractionDigits, precision);
                default:
                    throw new ArgumentOutOfRangeException("SIFormat" + siFormat.ToString() + " is not supported");

            }
            
        }

	    private static string ToScientificFormat(double value, Unit unit, int numberOfFractionDigits, double precision)
	    {
            string resultValueString;
            // A NaN precision selects fraction-digit mode; any real precision switches to digits
            // derived from it.
            if (double.IsNaN(precision))
            {
                resultValueString = ToScientificFormatUsingFractionDigits(value, unit, numberOfFractionDigits);
            }
	        else
	        {
                resultValueString = ToScientificFormatUsingPrecision(value, unit, precision);
	        }
	            
            return resultValueString;
	    }

	    private static string ToSIFormat(double value, Unit unit, SIPrefix minimumPrefix, SIPrefix maximumPrefix, SIPrefix defaultPrefix, int numberOfFractionDigits, double precision, double maximumMagnitude, bool useExponent)
	    {
	        string resultValueString;
            if (double.IsNaN(precision))
            {
                resultValueString = ToSIFormatUsingFractionDigits(value, unit, minimumPrefix, maximumPrefix, defaultPrefix, numberOfFractionDigits, useExponent);
            }
            else
            {
                // Without an explicit maximum the value itself picks the prefix; a maximum lets
                // several values share the prefix chosen for it.
                if (double.IsNaN(maximumMagnitude))
                    maximumMagnitude = value;

                resultValueString = ToSIFormatUsingPrecision(value, unit, maximumMagnitude, defaultPrefix, precision);
            }
	        return resultValueString;
	    }


        /// <summary>
        /// Counts significant digits, not fraction digits, and limits prefixes to femto through
        /// tera. Tracing 0.0123 m with 3 digits: the prefix exponent is -3, the value is divided by
        /// 10^-3 to 12.3, floor(log10 12.3) is 1, so 3 - 1 - 1 = 1 fraction digit and the text is
        /// "12.3 " plus the prefix symbol and "m".
        /// </summary>
        public static string Format(double value, Unit unit, int significantDigits = 3)
		{
            if(IsNaNOrInfinity(value))
            {
                return ToNaNOrInfinity(value, unit);
            }

            // The kilogram rewrite must come before the prefix search so the prefix is chosen for
            // grams.
            value *= CorrectForKilogram(ref unit);

            SIPrefix usedPrefix = FindSIPrefix(unit, value, SIPrefix.Femto, SIPrefix.Tera, SIPrefix.None, significantDigits);
            string symbolOfPrefix = SymbolFromPrefix(usedPrefix);

            value /= FactorFromPrefix(usedPrefix, unit.PrefixExponent);

            int fractionDigits = 0;
            // Zero keeps 0 fraction digits because its logarithm is negative infinity.
            if (value != 0)
            {
                fractionDigits = Math.Max(0, significantDigits - (int)Math.Floor(Math.Log10(Math.Abs(value))) - 1);
                fractionDigits = Math.Min(99, fractionDigits);
            }

            // The space is always written, so an empty prefix and an empty symbol leave a trailing
            // space.
            return string.Format("{0:F" + fractionDigits.ToString() + "} ", value) + symbolOfPrefix + unit.Symbol;
		}

        private static string SymbolFromPrefix(SIPrefix prefix)
        {
            switch (prefix)
            {
                case SIPrefix.Femto:
                    return "f";
                case SIPrefix.Pico:
                    return "p";
                case SIPrefix.Nano:
                    return "n";
                case SIPrefix.Micro:
                    // Writes the Greek mu; the parser also accepts 'u' and the micro sign.
                    return "μ";
                case SIPrefix.Milli:
                    return "m";
                case SIPrefix.None:
                    return String.Empty;
                case SIPrefix.Kilo:
                    return "k";
                case SIPrefix.Mega:
                    return "M";
                case SIPrefix.Giga:
                    return "G";
                case SIPrefix.Tera:
                    return "T";
                case SIPrefix.Peta:
                    return "P";
            }

            return string.Empty;
        }

        /// <summary>
        /// Every ',' and '.' becomes a space, a '.' goes in at the last separator's index
        /// (replacements keep the length), and spaces are dropped. "1,234.5" becomes "1234.5" and
        /// "1,5" becomes "1.5", but "1.234" stays 1.234. Text without a separator keeps its spaces.
        /// </summary>
        private static string CleanNumericSeparators(string valueString)
        {
            int separatorIndex = valueString.LastIndexOfAny(new char[] { ',', '.' });

            if (separatorIndex != -1)
            {
                valueString = valueString.Replace(',', ' ');
                valueString = valueString.Replace('.', ' ');
                valueString = valueString.Insert(separatorIndex, ".");
                valueString = valueString.Replace(" ", String.Empty);
            }

            return valueString;
        }

        /// <summary>
        /// Infinity is recognised only at the start of the cleaned text; anything else is parsed
        /// with invariant culture.
        /// </summary>
        private static double ParseExtendedWithInfinity(string textToParse)
        {
            textToParse = CleanNumericSeparators(textToParse);

            if (textToParse.StartsWith(InfinitySign))
            {
                return Double.PositiveInfinity;
            }

            if (textToParse.StartsWith("-" + InfinitySign))
            {
                return Double.NegativeInfinity;
            }

            return Double.Parse(textToParse, NumberFormatInfo.InvariantInfo);
        }

		/// <summary>
		/// Converts precision into units of the given exponent, then counts decimal places until it
		/// reaches 1. Precision 0.0005 with exponent -3 and power 1 becomes about 0.5, so 1 digit;
		/// a precision of 1 or more gives 0, and zero runs to the 15-digit cap.
		/// </summary>
		private static int NumberOfFractionalDigitsRequired(double precision, int exponent, int prefixPower)
		{
			int digits = 0;			
			precision /= Math.Pow(10, exponent * prefixPower);
            while (precision < 1 && digits < MaximumFractionDigits)
			{
				precision *= 10;
				digits++;
			}
			return digits;
		}

        /// <summary>
        /// A whole-text match with the expected symbol, ignoring case, means no prefix, so with
        /// meters "M" alone reads as meters while "Mm" reads as mega.
        /// </summary>
        private static SIPrefix PrefixFromString(string text, string expectedUnit)
        {
            SIPrefix prefix = SIPrefix.None;

            text = text.Trim();
            if (string.Equals(text, expectedUnit, StringComparison.CurrentCultureIgnoreCase))
            {
                return SIPrefix.None;
            }

            if (text.Length > 0)
            {
                prefix = SIPrefixFromChar(text[0]);
            }

            return prefix;
        }

        /// <summary>
        /// Case-sensitive, so 'm' is milli and 'M' is mega; any other first character, such as 'c',
        /// gives no prefix and leaves the number unscaled.
        /// </summary>
        private static SIPrefix SIPrefixFromChar(char character)
        {
            switch (character)
            {
                case 'f':
                    return SIPrefix.Femto;
                case 'p':
                    return SIPrefix.Pico;
                case 'n':
                    return SIPrefix.Nano;
                case 'u':
                case 'µ': //Alt+0181 is the ANSI code for 'µ'
                case 'μ': //Unicode character for greek lower case 'mu' is (Alt+956 is the ANSI code for this)
                    return SIPrefix.Micro;
                case 'm':
                    return SIPrefix.Milli;
                case 'k':
                    return SIPrefix.Kilo;
                case 'M':
                    return SIPrefix.Mega;
                case 'G':
                    return SIPrefix.Giga;
                case 'T':
                    return SIPrefix.Tera;
                case 'P':
                    return SIPrefix.Peta;
            }

            return SIPrefix.None;
        }

        /// <summary>
        /// The prefix value is a power of ten multiplied by PrefixExponent, so for m² a prefix
        /// counts twice and for m¯¹ it inverts.
        /// </summary>
        private static double FactorFromPrefix(SIPrefix prefix, int prefixPower)
        {
            return Math.Pow(10.0, ((int)prefix) * prefixPower);
        }

        /// <summary>
        /// Bounds are compared as integers and returned as given; otherwise the exponent is cut to
        /// a multiple of three toward zero because C# % keeps the dividend's sign: 4 gives 3, -4
        /// gives -3.
        /// </summary>
        private static SIPrefix PrefixFromExponent(int exponent, SIPrefix minimumPrefix, SIPrefix maximumPrefix)
        {
            if (exponent < (int)minimumPrefix)
            {
                return minimumPrefix;
            }

            if (exponent > (int)maximumPrefix)
            {
                return maximumPrefix;
            }

            return (SIPrefix)(exponent - (exponent % 3));
        }        

        private static int LastIndexOfNumberInString(string text)
        {
            return text.LastIndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', InfinitySign[0] });
        }

        /// <summary>
        /// Skips whitespace, '.' and ',' so separators trailing the number stay with the number
        /// text; -1 when nothing else follows.
        /// </summary>
        private static int FirstIndexOfUnit(string text)
        {
            return text.ToList<char>().FindIndex(c => !char.IsWhiteSpace(c) && c != '.' && !(c == ','));
        }

        /// <summary>
        /// Degree, percent and no-unit values never get a prefix, and zero takes defaultPrefix
        /// clamped into the bounds. Otherwise the decade is floored to steps of 3 × PrefixExponent
        /// and divided back, giving -3 for 0.001 m and for 1e-6 m². The extra multiplier applies
        /// only when significantDigits is below that step: for m³ with 3 digits it is 10^6, so
        /// 0.001 m³ gets exponent 0 instead of -3, which would have printed 1000000.
        /// </summary>
        private static SIPrefix FindSIPrefix(Unit unit, double value, SIPrefix minimumPrefix, SIPrefix maximumPrefix, SIPrefix defaultPrefix, int significantDigits = MaximumFractionDigits)
        {
            if (unit == Unit.DegreeAngle || unit == Unit.Percent || unit == Unit.None)
            {
                return SIPrefix.None;
            }
           
            if (value != 0)
            {   
                value = Math.Abs(value);
                int prefixMultiplier = 3 * unit.PrefixExponent;
                double additionalMultiplier = 1;

                if (significantDigits < Math.Abs(3 * unit.PrefixExponent))
                {
                    additionalMultiplier = Math.Pow(10, Math.Abs(3 * unit.PrefixExponent - significantDigits));
                }
                return PrefixFromExponent((int)Math.Floor(Math.Log10(value * additionalMultiplier) / prefixMultiplier) * prefixMultiplier / unit.PrefixExponent, 
                                          minimumPrefix, maximumPrefix);
            }

            return (SIPrefix)Math.Max((int)minimumPrefix, Math.Min((int)defaultPrefix, (int)maximumPrefix));
        }

        private static bool IsNaNOrInfinity(double value)
        {
            return Double.IsInfinity(value) || Double.IsNaN(value);
        }

        /// <summary>
        /// NaN and infinities return before the digit range is checked. Zero prints as a bare "0",
        /// useExponent switches the scaled value to E notation, and the symbol gets a leading space
        /// only when prefix or unit text exists. For 1500 V with default bounds the exponent is 3
        /// and 1.5 prints as "1.500", then the prefix symbol and "V".
        /// </summary>
        private static string ToSIFormatUsingFractionDigits(double value, Unit unit, SIPrefix minimumPrefix, SIPrefix maximumPrefix, SIPrefix defaultPrefix, int numberOfFractionDigits, bool useExponent)
        {   
            if(IsNaNOrInfinity(value))
            {
                return ToNaNOrInfinity(value, unit);
            }

            if((numberOfFractionDigits < 0) || (numberOfFractionDigits > MaximumFractionDigits))
            {
                throw new ArgumentOutOfRangeException("numberOfFractionDigits must be between 0 and " + MaximumFractionDigits);                   
            }

            value *= CorrectForKilogram(ref unit);

            SIPrefix usedPrefix = FindSIPrefix(unit, value, minimumPrefix, maximumPrefix, defaultPrefix);
            double result = value / FactorFromPrefix(usedPrefix, unit.PrefixExponent);

			string resultFormat;
			//use exponent only if value is not 0 and useExponent is specified
            if (value != 0 && useExponent)
            {
                resultFormat = GetStringFormat(numberOfFractionDigits);
            }
			else
			{
				resultFormat = "{0:F" + (value == 0 ? "0" : numberOfFractionDigits.ToString()) + "} ";
			}

            string prefixSymbol = SymbolFromPrefix(usedPrefix) + unit.Symbol;
            if (!string.IsNullOrEmpty(prefixSymbol))
            {
                prefixSymbol = " " + prefixSymbol;
            }
            // The Trim calls drop the space built into the F pattern.
            return string.Format(SIFormatInfo, resultFormat.Trim(), result).Trim() + prefixSymbol;               
        }

        /// <summary>
        /// Drops the 'k' from symbols starting with "kg" and returns 10^(3 × |PrefixExponent|), so
        /// 2.5 kg becomes 2500 in "g" and "kg/m³" becomes "g/m³" with factor 1000. The unit is
        /// replaced through ref, so callers must use it afterwards.
        /// </summary>
        private static double CorrectForKilogram(ref Unit unit)
        {
            string unitSymbol = unit.Symbol;
            double kilogramAdditionalMultiplier = 1;
            if (unit.Symbol.StartsWith("kg"))
            {
                unitSymbol = unitSymbol.Substring(1, unitSymbol.Length - 1); //just remove the 'k'
                unit = new Unit(unitSymbol, unit.PrefixExponent);
                kilogramAdditionalMultiplier = Math.Pow(10, 3 * Math.Abs(unit.PrefixExponent));
            }
            return kilogramAdditionalMultiplier;
        }

        /// <summary>
        /// The prefix comes from the maximum magnitude, and passing it as minimum, maximum and
        /// default pins it. Value 0.0123 m with maximum 0.0123 and precision 0.0005 gives exponent
        /// -3 and precision about 0.5 prefix units, so 1 digit and "12.3" with that prefix.
        /// </summary>
        private static string ToSIFormatUsingPrecision(double value, Unit unit, double maximumValue, SIPrefix defaultPrefix, double precision)
        {
            string valueString = ToNaNOrInfinity(value, unit);

            if (!String.IsNullOrEmpty(valueString))
            {
                return valueString;
            }

            maximumValue = Math.Abs(maximumValue);
            precision = Math.Abs(precision);

            // Value, maximum and precision get the same factor so all three stay in grams.
            double kilogramAdditionalMultiplier = CorrectForKilogram(ref unit);
            maximumValue *= kilogramAdditionalMultiplier;
            precision *= kilogramAdditionalMultiplier;
            value *= kilogramAdditionalMultiplier;



            SIPrefix usedPrefix = FindSIPrefix(unit, maximumValue, MinimumSIPrefix, MaximumSIPrefix, defaultPrefix);
            int fractionDigits = NumberOfFractionalDigitsRequired(precision, (int)usedPrefix, unit.PrefixExponent);
            return ToSIFormatUsingFractionDigits(value, unit, usedPrefix, usedPrefix, usedPrefix, fractionDigits, false);
        }

        /// <summary>
        /// For 2 digits this gives "{0:0.00E+0}", so 12345 prints as "1.23E+4".
        /// </summary>
        private static string GetStringFormat(int numberOfFractionDigits)
        {
            StringBuilder builder = new StringBuilder("{0:0.");
            string fractionString = new string('0', numberOfFractionDigits);
            builder.Append(fractionString);
            builder.Append("E+0}");
            return builder.ToString();
        }

        /// <summary>
        /// No prefix and no kilogram rewrite: the value is printed as given, with the unit's own
        /// symbol after a space.
        /// </summary>
        private static string ToScientificFormatUsingFractionDigits(double value, Unit unit, int numberOfFractionDigits)
        {
            string valueString = ToNaNOrInfinity(value, unit);

            if (!String.IsNullOrEmpty(valueString))
            {
                return valueString;
            }

            if ((numberOfFractionDigits < 0) || (numberOfFractionDigits > MaximumFractionDigits))
            {
                throw new ArgumentOutOfRangeException("numberOfFractionDigits");
            }
            
            string formatString = GetStringFormat(numberOfFractionDigits);

            string unitSymbol = unit.Symbol;
            if (!String.IsNullOrEmpty(unitSymbol))
            {
                unitSymbol = " " + unitSymbol;
            }

            return string.Format(SIFormatInfo, formatString, value) + unitSymbol;
        }

        /// <summary>
        /// Digits are counted relative to the value's leading decade: 12345 with precision 100 has
        /// exponent 4, and 100 / 10^4 = 0.01 needs 2 places, giving "1.23E+4" plus the unit.
        /// </summary>
        private static string ToScientificFormatUsingPrecision(double value, Unit unit, double precision)
        {
            int exponent = (int)Math.Floor(Math.Log10(Math.Abs(value)));
            int fractionDigits = NumberOfFractionalDigitsRequired(precision, exponent, 1);
            
            return ToScientificFormatUsingFractionDigits(value, unit, fractionDigits);
        }

        /// <summary>
        /// A fresh NumberFormatInfo carries invariant settings, so the decimal separator is '.'
        /// whatever the current culture; each access builds a new instance.
        /// </summary>
        private static NumberFormatInfo SIFormatInfo
        {
            get
            {
                return new NumberFormatInfo { NumberGroupSeparator = String.Empty };
            }
        }

        /// <summary>
        /// Returns an empty string for finite values, which callers test before formatting
        /// normally; NaN becomes a dash followed by the symbol.
        /// </summary>
        private static string ToNaNOrInfinity(double value, Unit unit)
        {
            string unitSymbol = unit.Symbol;

            if (Double.IsNaN(value))
            {
                return "- " + unitSymbol;
            }

            if (Double.IsPositiveInfinity(value))
            {
                return string.Format("{0} {1}", InfinitySign, unitSymbol);
            }

            if (Double.IsNegativeInfinity(value))
            {
                return string.Format("-{0} {1}", InfinitySign, unitSymbol);
            }

            return string.Empty;
        }

	}
}
