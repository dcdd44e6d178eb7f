using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Rendario.Common.Types
{	
	/// <summary>
	/// Defines a static Format() method that formats floating point numbers using the SI prefixes.
	/// </summary>
	internal class SIFormatter
	{
		#region Member Variables
        /// <summary>
        /// The whole string must match, with optional surrounding parentheses. It is either an
        /// infinity sign with an optional minus, or a decimal number with optional e-notation.
        /// Either may be followed by prefix-and-unit letters and an optional ^exponent. Spaces and
        /// commas are not allowed, so callers strip them first.
        /// </summary>
        private static readonly Regex RegexForFindExponent = new Regex(
            @"^\(?((?<Infinity>[-]?[\u221E])|(?<Value>[-+]?([0-9]*\.)?[0-9]+)(?<ENotation>[eE](?<PlusMinus>[-+]?)(?<EValue>[0-9]+))?)((?<PrefixAndUnit>[a-zA-Z\u00B5\u00B0\u03BC\u03A9\u2126]+)(\^?(?<Exponent>[-+]?[0-9]+))?)?\)?$"
            );

		/// <summary>
		/// Math.Round accepts at most 15 decimal places, so this caps the requested fraction digits;
		/// the parse keeps as many significant digits.
		/// </summary>
		private const int MaximumFractionDigits = 15;

		private const SIPrefix MinimumSIPrefix = SIPrefix.Femto;
		private const SIPrefix MaximumSIPrefix = SIPrefix.Peta;
  	    private const string InfinitySign = "\u221E";

        #endregion // Member Variables

        #region Static Methods

        /// <summary>
        /// Returns the numeric part of the text.
        /// </summary>
        /// <param name="text"> A string representing the string.</param>
        /// <returns>A string that contains the numeric part of the string.</returns>
        public static string ExtractNumericPart(string text)
        {
            // remove the spaces
            text = Regex.Replace(text.Trim(), " ", "");

            // remove formating "," characters
            text = Regex.Replace(text, ",", "");

            Match theMatch;
            // The Value group ends before any e-notation, so the ENotation length is added back.
            // For "1.5e3mm", Value ends at index 2 and "e3" adds 2, giving "1.5e3". Text the
            // pattern does not fully match yields an empty string.
            int ixValue = LastIndexOfNumberInString(text, out theMatch);
            if (ixValue >= 0)
            {
                ixValue += theMatch.Groups["ENotation"].Length;
                return text.Substring(0, ixValue + 1);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Parse the given string value to a double.
        /// Treats the SI postfix also - e.g. (123M or 123E6 cm).
        /// </summary>
        /// <param name="text">Is the input string</param>
        /// <param name="expectedUnit"> The unit to expected after the prefix</param>
        /// <param name="prefix">Declares the SIPrefix in case no such prefix is found</param>
        public static double Parse(string text, Unit expectedUnit, SIPrefix prefix = SIPrefix.None)
        {
            double retValue = 0;
            int modVal = 0;
            double logAdjust = 0;
            SIPrefix eNotationPrefix = SIPrefix.None;

            // Whitespace-only text passes this check and later fails as a FormatException.
            if (string.IsNullOrEmpty(text))
                throw new ArgumentNullException(text, "The input string is invalid");

            // remove the spaces
            text = Regex.Replace(text.Trim(), " ", "");

            // remove formating "," characters
            text = Regex.Replace(text, ",", "");

            // remove the parentheses the pattern allows around the text
            text = text.TrimStart('(').TrimEnd(')');

            // find the index of the text part
            Match theMatch;
            // This is one past the end of the mantissa, or 0 when nothing matches. In that case an
            // empty string is parsed, which ends in FormatException.
            int valEndIndex = LastIndexOfNumberInString(text, out theMatch) + 1;
            string formatString;

            if (valEndIndex < text.Length)
            {
                // With e-notation this tail still begins with the exponent text, which is why that
                // branch reads the PrefixAndUnit group instead.
                string prefixAndUnit = text.Substring(valEndIndex).Trim();
                // Check for e notation
                if (theMatch.Groups["EValue"].Success)
                {
                    int exponentValue = int.Parse(theMatch.Groups["EValue"].Value);

                    bool isMinus = theMatch.Groups["PlusMinus"].Value.Equals("-");
                    // The exponent splits into a prefix for its multiple of three and a remainder
                    // applied as a power of logAdjust. "2e7" gives Mega and 10^1, so 2 × 10^6 × 10
                    // = 2e7. "5e-7" gives Micro and 0.1^1. Past Peta or Femto the remainder is the
                    // rest of the exponent: "1e18" gives Peta and 10^3.
                    modVal = exponentValue > 14 ? exponentValue - (int)MaximumSIPrefix : exponentValue%3;
                    logAdjust = isMinus ? 0.1 : 10; // multiply or divide by this, depending on the sign
                    eNotationPrefix = SIPrefixFromENotation(isMinus, exponentValue); // Gets the rounded value for the SI

                    // Without e-notation the whole tail is used, and text exactly equal to the
                    // unit symbol means no prefix. With unit "m", "5m" parses as 5 and "5mm" as 5
                    // milli. A prefix read from the text replaces the prefix argument.
                    if (!Unit.ContainsSymbol(expectedUnit) || (expectedUnit != Unit.None && theMatch.Groups["PrefixAndUnit"].Value.Length > 1))
                        prefix = PrefixFromString(theMatch.Groups["PrefixAndUnit"].Value, expectedUnit.Symbol);
                }
                else
                    prefix = PrefixFromString(prefixAndUnit, expectedUnit.Symbol);
            }

            // Now parse the value
            formatString = text.Substring(0, valEndIndex);
            try
            {
                // The mantissa is parsed without its exponent, which is reapplied below through
                // the prefix and remainder factors.
                retValue = ParseExtendedWithInfinity(formatString);

                // The e-notation belongs to the number, so unlike a prefix it is not raised to the
                // unit's power.
                retValue *= FactorFromPrefix(eNotationPrefix, 1);
                // Prefix factors are raised to the unit's PrefixExponent, so milli on a squared
                // unit scales by 10^-6.
                retValue *= FactorFromPrefix(prefix, expectedUnit.PrefixExponent);
                retValue *= Math.Pow(logAdjust, modVal);

                // Round off to the maximum number of significant digits. This handles the squaring/cubing errors.
                // e.g. 9.9999999999999995E-07 ^ 3 will give 9.9999999999999385E-19 and when converted to micro cubed size will
                // give 0.00099999999999999385 or 9.9999999999999995E-07 with rounding to 15 significant fraction digits.
                retValue = double.Parse(retValue.ToString("G" + MaximumFractionDigits, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
            }
            catch
            {
                // Every failure, including overflow in double.Parse, surfaces as FormatException.
                throw new FormatException("The string can not be parsed.");
            }
            return retValue;
        }

        /// <summary>
        /// Tries to parse the given string value.
        /// Treats the SI postfix also - e.g. "123M" or "123E6 cm".
        /// </summary>
        /// <param name="text">Is the input string</param>
        /// <param name="expectedUnit">The unit to expected after the prefix</param>
        /// <param name="prefix">Declares the SIPrefix in case no such prefix is found</param>
        /// <param name="result">the parsing result</param>
        /// <returns>Returns <c>true</c> if successful; <c>false</c> otherwise.</returns>
        public static bool TryParse(string text, Unit expectedUnit, SIPrefix prefix, out double result)
        {
            // Any exception, including the ArgumentNullException for null or empty text, becomes
            // false with result 0.
            try
            {
                result = Parse(text, expectedUnit, prefix);
                return true;
            }
            catch
            {
                result = 0;
                return false;
            }
        }

        /// <summary>
        /// Tries to parse the given string value.
        /// Treats the SI postfix also - e.g. "123M" or "123E6 cm".
        /// </summary>
        /// <param name="text">Is the input string</param>
        /// <param name="expectedUnit">The unit to expected after the prefix</param>
        /// <param name="result">the parsing result</param>
        /// <returns>Returns <c>true</c> if successful; <c>false</c> otherwise.</returns>
        public static bool TryParse(string text, Unit expectedUnit, out double result)
        {
            return TryParse(text, expectedUnit, SIPrefix.None, out result);
        }

        /// <summary>
        /// Returns a string representation of a <see cref="System.Double"/> in the specified format.
        /// </summary>
        /// <param name="value">Double value to format</param>
        ///<param name="unit">The unit the double relates too</param>
        /// <param name="siFormat">This format to return the value in</param>
        /// <param name="minimumPrefix">Minimum SI prefix to use if supported</param>
        /// <param name="maximumPrefix">Maximum SI prefix to use if supported</param>
        ///<param name="numberOfFractionDigits">Zero to fifteen decimal places to use in the output value</param>
        ///<param name="precision">Optional allowable loss in precision in scientific notation format tto round off output to the closest SI prefix. Default value is double.Nan which implies that the numberOfFractionDigits will be used insetad of precision</param>
        ///<param name="maximumMagnitude">Used with precision to determine the correct SIPrefix to use</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the SIFormat is not supported.</exception>
        /// <returns>A string representation of this object.</returns>
        public static string Format(double value, Unit unit, SIFormat siFormat, SIPrefix minimumPrefix = SIPrefix.Femto, SIPrefix maximumPrefix = SIPrefix.Peta, int numberOfFractionDigits = 3, double precision = double.NaN, double maximumMagnitude = double.NaN)
        {
            switch (siFormat)
            {
                case SIFormat.SI:
                    return ToSIFormat(value, unit, minimumPrefix, maximumPrefix, numberOfFractionDigits, precision, maximumMagnitude);

                case SIFormat.Scientific:
                    return ToScientificFormat(value, unit, numberOfFractionDigits, precision);

                default:
                    break;
            }
            // Reached for any SIFormat value other than SI and Scientific.
            throw new ArgumentOutOfRangeException("SIFormat" + siFormat + " is not supported");
        }

        #region SIFormat

        private static string ToScientificFormat(double value, Unit unit, int numberOfFractionDigits, double precision)
        {
            // A NaN precision selects fraction-digit formatting. IsNaN is needed because NaN never
            // equals itself.
            return double.IsNaN(precision) ? ToScientificFormatUsingFractionDigits(value, unit, numberOfFractionDigits) : ToScientificFormatUsingPrecision(value, unit, precision);
        }

        private static string ToSIFormat(double value, Unit unit, SIPrefix minimumPrefix, SIPrefix maximumPrefix, int numberOfFractionDigits, double precision, double maximumMagnitude)
        {
            // Without maximumMagnitude, the prefix is chosen from the value itself.
            return double.IsNaN(precision) ? ToSIFormatUsingFractionDigits(value, unit, minimumPrefix, maximumPrefix, numberOfFractionDigits) : ToSIFormatUsingPrecision(value, unit, double.IsNaN(maximumMagnitude) ? value : maximumMagnitude, precision);
        }

        #endregion // SIFormat

        /// <summary>
        /// Formats the unit appropriately, using a siignificantDigits value of 3.
        /// </summary>
        /// <param name="value">Unit value</param>
        /// <param name="unit">The unit of "value".
        /// <remarks>
        /// If you have powewer ^3 of the unit then symbol must have ^3 or some values will be incorrect
        /// </remarks></param>
        /// <returns>The string representation</returns>
        public static string Format(double value, Unit unit, int significantDigits = 3)
        {
            if (IsNaNOrInfinity(value))
                return ToNaNOrInfinity(value, unit);

            // After this the unit is gram-based and the value is in grams, so a kilo prefix can be
            // chosen like any other.
            value *= CorrectForKilogram(ref unit);

            // Prefixes are capped at Tera here, not Peta.
            SIPrefix prefix = FindSIPrefix(unit, value, SIPrefix.Femto, SIPrefix.Tera, significantDigits);
            string symb = SymbolFromPrefix(prefix);
            value = value/FactorFromPrefix(prefix, unit.PrefixExponent);

            // Picks fraction digits so that significantDigits digits show. For 12.3456 with 3,
            // floor(log10) is 1, giving 3 - 1 - 1 = 1 and "12.3". Zero gets significantDigits - 1.
            int neededPrecision = value == 0
                ? Math.Abs(significantDigits - 1)
                : Math.Max(0, significantDigits - (int)Math.Floor(Math.Log10(Math.Abs(value))) - 1);
            // Always leaves a space before the prefix and symbol, even when both are empty.
            return String.Format(SIFormatInfo, "{0:F" + neededPrecision + "} ", value) + symb + unit.Symbol;
        }

        #region Value Conversions

        internal static string SymbolFromPrefix(SIPrefix prefix)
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
                default:
                    return String.Empty;
            }
        }

        #endregion // Value Conversions

        #region Helper Methods

        /// <summary>
        /// Keeps only the last ',' or '.' as the decimal point and drops the rest, so "1,234.5"
        /// becomes "1234.5".
        /// </summary>
        private static string CleanNumericSeparators(string valueString)
        {
            int ixEnd = valueString.LastIndexOfAny(new[] { ',', '.' });
            if (ixEnd != -1)
            {
                valueString = valueString.Replace(',', ' ');
                valueString = valueString.Replace('.', ' ');
                valueString = valueString.Insert(ixEnd, ".");
                valueString = valueString.Replace(" ", string.Empty);
            }
            return valueString;
        }

		private static double ParseExtendedWithInfinity(string textToParse)
		{
			textToParse = CleanNumericSeparators(textToParse);
            // Only a leading infinity sign, or "-" followed by one, is recognised.
            if (textToParse.StartsWith(InfinitySign))
                return double.PositiveInfinity;
            if (textToParse.StartsWith("-" + InfinitySign))
                return double.NegativeInfinity;

            // Note: default - CultureInfo to make sure we do not get culture problems.
            return double.Parse(textToParse, NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Counts the decimals needed for precision to reach at least 1 once scaled to the prefix.
		/// For example, 0.0005 in milli (exponent -3, power 1) becomes 0.5, so 1 digit is needed.
		/// Zero or negative precision runs to the cap of 15, and NaN gives 0.
		/// </summary>
		private static int NumberOfFractionalDigitsRequired(double precision, int exponent, int prefixPower)
		{
			int fractionalDigits = 0;
			precision = precision / (Math.Pow(10, exponent * prefixPower));
			while (precision < 1 && fractionalDigits < MaximumFractionDigits)
			{
				precision *= 10;
				fractionalDigits++;
			}
			return fractionalDigits;
		}

		private static SIPrefix PrefixFromString(string text, string expectedUnit)
		{
			var prefix = SIPrefix.None;
			text = text.Trim();
			// An exact unit match means no prefix, so a unit symbol that begins with a prefix
			// letter is not misread. Otherwise only the first character counts, and an unknown one
			// gives None.
			if (text == expectedUnit)
				return SIPrefix.None;

			// find the prefix exponent
			if (text.Length > 0)
				prefix = SIPrefixFromChar(text[0]);

			return prefix;
		}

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
				// 'u' is accepted as a plain-text spelling of micro, alongside both mu characters.
				case 'u':
				case 'µ':
				case 'μ':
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
				default:
					return SIPrefix.None;
			}
		}

		private static SIPrefix SIPrefixFromENotation(bool isNegative, int value)
		{
			// Rounds the exponent magnitude down to a multiple of three. Exponents 0 to 2 give
			// None, and 15 upward give Femto or Peta. Parse applies the leftover power separately.
			switch (value)
			{
				case 3:
				case 4:
				case 5:
					return isNegative ? SIPrefix.Milli : SIPrefix.Kilo;
				case 6:
				case 7:
				case 8:
					return isNegative ? SIPrefix.Micro : SIPrefix.Mega;
				case 9:
				case 10:
				case 11:
					return isNegative ? SIPrefix.Nano : SIPrefix.Giga;
				case 12:
				case 13:
				case 14:
					return isNegative ? SIPrefix.Pico : SIPrefix.Tera;
				default:
					if (value > 14)
						return isNegative ? SIPrefix.Femto : SIPrefix.Peta;

					return SIPrefix.None;
			}
		}

		private static double FactorFromPrefix(SIPrefix prefix, int prefixPower)
		{
			// (int)prefix is the prefix's decimal exponent, multiplied by the unit's power, so
			// kilo on a squared unit gives 10^6.
			return Math.Pow(10, (int) prefix*prefixPower);
		}

		private static SIPrefix PrefixFromExponent(int exponent, SIPrefix minimumPrefix, SIPrefix maximumPrefix)
		{
			// The exponent is clamped to the allowed range. Otherwise it is rounded toward zero to
			// a multiple of three, because C# % keeps the dividend's sign: 7 gives Mega and -4
			// gives Milli.
			if (exponent < (int)minimumPrefix)
				return minimumPrefix;
			else if (exponent > (int)maximumPrefix)
				return maximumPrefix;
			return (SIPrefix)(exponent - (exponent%3));
		}

		private static int LastIndexOfNumberInString(string originalString, out Match match)
		{
			// Returns -1 for null or a non-matching string. Otherwise it returns the index of the
			// last character of the mantissa or infinity sign.
			var ix = -1;
			match = Match.Empty;
			if (originalString != null)
			{
				match = RegexForFindExponent.Match(originalString);
				if (match.Success)
				{
                    if (match.Groups["Infinity"].Success)
                    {
                        ix = match.Groups["Infinity"].Length - 1;
                    }
                    else
                    {
                        ix = match.Groups["Value"].Index + match.Groups["Value"].Length - 1;
                    }
				}
			}
			return ix;
		}

		internal static SIPrefix FindSIPrefix(Unit unit, double value, SIPrefix minimumPrefix, SIPrefix maximumPrefix, int significantDigits = MaximumFractionDigits)
		{
			// These units never take a prefix.
			if (unit == Unit.DegreeAngle || unit == Unit.Percent || unit == Unit.None)
			{
				return SIPrefix.None;
			}

			// only positive values are tested; since the sign of the value does not affect the magnitude.
            value = (value.CompareTo(0.0) == 0) ? 1.0 : Math.Abs(value);

			// Calculate the magnitude of the value
			int exponent = 3 * unit.PrefixExponent;

			var factor = 1.0;
			// The factor applies only when significant digits are fewer than the exponent's
			// magnitude. For example, 3 digits on a squared unit (exponent 6) multiplies by 10^3.
			// With the default of 15 it stays 1.
			if (significantDigits < Math.Abs(exponent))
				factor = Math.Pow(10, Math.Abs(exponent - significantDigits));

			// For a squared unit and 2e-6: log10 is about -5.7, divided by 6 is about -0.95, floor
			// gives -1, times 6 gives -6, and divided by 2 gives -3, so milli. Zero was replaced
			// by 1 above, so it gets no prefix unless None lies outside the limits.
			var mag = (int)Math.Floor(Math.Log10(value*factor)/exponent)*exponent;
            return PrefixFromExponent(mag/unit.PrefixExponent, minimumPrefix, maximumPrefix);
		}

        private static bool IsNaNOrInfinity(double value)
        {
            return double.IsInfinity(value) || double.IsNaN(value);
        }

        private static string ToSIFormatUsingFractionDigits(double value, Unit unit, SIPrefix minimumPrefix, SIPrefix maximumPrefix, int numberOfFractionDigits)
        {
            if (IsNaNOrInfinity(value))
                return ToNaNOrInfinity(value, unit);

            // Fraction digits are limited to 0 through 15, matching MaximumFractionDigits.
            if (numberOfFractionDigits < 0 || numberOfFractionDigits > MaximumFractionDigits)
                throw new ArgumentOutOfRangeException(@"numberOfFractionDigits must be between 0 and 15");

            var formatString = "{0:F" + numberOfFractionDigits + "} ";

            value *= CorrectForKilogram(ref unit);

            SIPrefix prefix = FindSIPrefix(unit, value, minimumPrefix, maximumPrefix, MaximumFractionDigits);
            value /= FactorFromPrefix(prefix, unit.PrefixExponent);

            var unitSymbol = SymbolFromPrefix(prefix) + unit.Symbol;

            if (!string.IsNullOrEmpty(unitSymbol))
                unitSymbol = @" " + unitSymbol;
            // Trimming drops the format's trailing space. The space before the unit is added only
            // when a prefix or symbol exists.
            return string.Format(SIFormatInfo, formatString.Trim(), value).Trim() + unitSymbol;
        }

        internal static double CorrectForKilogram(ref Unit unit)
        {
            // Kilogram (kg) has a k built into the name.
            // So when it comes to conversion it must remove the base 'g' from the symbol
            // then do the side calculations and prepend the 'k' the according element. (SI notation fix)
            var symbol = unit.Symbol;
            double weightcorrection = 1;
            // Only symbols beginning with "kg" are rewritten; any other unit is left unchanged
            // with factor 1.
            if (!unit.Symbol.StartsWith("kg"))
                return weightcorrection;

            symbol = symbol.Substring(1, symbol.Length - 1);
            unit = new Unit(symbol, unit.PrefixExponent);
            // Converts to grams for each power of the unit. Plain kg gives 10^3, so 2.5 kg becomes
            // 2500 g; a squared kg unit gives 10^6.
            weightcorrection = Math.Pow(10, 3 * Math.Abs(unit.PrefixExponent));

            return weightcorrection;
        }

		private static string ToSIFormatUsingPrecision(double value, Unit unit, double maximumValue, double precision)
		{
            var valueString = ToNaNOrInfinity(value, unit);

            // A non-empty string means NaN or infinity, already formatted.
            if (!string.IsNullOrEmpty(valueString))
	            return valueString;

			maximumValue = Math.Abs(maximumValue);
			precision = Math.Abs(precision);

            // handles SI correct kilogram case <- kilogram _MUST_ be kg!
            double weightFix = CorrectForKilogram(ref unit);
            maximumValue *= weightFix;
            // Precision and maximum are scaled with the value so that all three stay in grams.
            precision *= weightFix;
            value *= weightFix;

			// The prefix comes from maximumValue and is then forced as both minimum and maximum. A
			// maximum of 1500 m and precision 0.5 give kilo, and 0.5 / 10^3 = 0.0005 needs 4
			// digits, so 1234.56 prints as "1.2346 km".
			var prefix = FindSIPrefix(unit, maximumValue, SIPrefix.Femto, SIPrefix.Peta);
			int digits = NumberOfFractionalDigitsRequired(precision, (int)prefix, unit.PrefixExponent);
			return ToSIFormatUsingFractionDigits(value, unit, prefix, prefix, digits);
		}

		private static string ToScientificFormatUsingFractionDigits(double value, Unit unit, int numberOfFractionDigits)
		{
            var valueString = ToNaNOrInfinity(value, unit);

            if (!string.IsNullOrEmpty(valueString))
                return valueString;

            if (numberOfFractionDigits < 0 || numberOfFractionDigits > MaximumFractionDigits)
                throw new ArgumentOutOfRangeException("numberOfFractionDigits");

            // Builds a custom format such as "0.00E+0" for 2 digits, so 12345 prints as "1.23E+4".
            var sbFormatString = new StringBuilder(@"{0:0.");
            var fractionDigits = new string('0', numberOfFractionDigits);
            sbFormatString.Append(fractionDigits);
            sbFormatString.Append(@"E+0}");
            var unitSymbol = unit.Symbol;
	        if (!string.IsNullOrEmpty(unitSymbol))
		        unitSymbol = @" " + unitSymbol;
			return string.Format(SIFormatInfo, sbFormatString.ToString(), value) + unitSymbol;
		}

		private static string ToScientificFormatUsingPrecision(double value, Unit unit, double precision)
		{
			// This is the decimal exponent of the value. For 12345 it is 4, so precision 10 scales
			// to 0.001 and needs 3 fraction digits.
			var valueExponent = ((int)Math.Floor(Math.Log10(Math.Abs(value))));
			int numberOfFractionalDigits = NumberOfFractionalDigitsRequired(precision, valueExponent, 1);
			return ToScientificFormatUsingFractionDigits(value, unit, numberOfFractionalDigits);
		}

		private static NumberFormatInfo SIFormatInfo
		{
			get
			{
			    // A new NumberFormatInfo carries invariant defaults, with '.' as the decimal
			    // point, whatever the current culture.
			    return new NumberFormatInfo
			    {
			        NumberGroupSeparator = string.Empty // Avoid comma seperators for thousands
			    };
			}
		}

        private static string ToNaNOrInfinity(double value, Unit unit)
        {
            string symbol = unit.Symbol;
            // NaN prints as a dash before the symbol.
            if (double.IsNaN(value))
                return "- " + symbol;

            if (double.IsPositiveInfinity(value))
                return String.Format("{0} {1}", InfinitySign, symbol);

            if (double.IsNegativeInfinity(value))
                return String.Format("-{0} {1}", InfinitySign, symbol);

            // Finite values return an empty string, which callers test before formatting normally.
            return string.Empty;
        }
		#endregion	//Helper Methods

        #endregion // Static Methods
    }
}
