/*
 * Rewrites unit symbol strings made of symbols joined by "·", at most one "/", and exponent
 * suffixes such as "²", "¯¹" or "^4". Invert rewrites the symbol text and negates the prefix
 * exponent. Multiply splits both units into numerator and denominator lists, folds denominators
 * into negative exponents, and merges all of it in CombineSymbols.
 */
using System;
using System.Collections.Generic;

namespace Rendario.Common.Types.Processing
{
    public class UnitProcessing
    {
        /// <summary>
        /// The first matching pattern decides the rewrite, with "/" tested before "·" and "·"
        /// before "¯¹", so "m²·s¯¹" takes the "·" branch.
        /// </summary>
        public static Unit Invert(Unit unitToInvert)
        {
            string symbol = unitToInvert.Symbol;
            int prefixExponent = unitToInvert.PrefixExponent;

            if (symbol.Contains("/"))
            {
                string[] splitedUnitString = symbol.Split('/');
                // A "1" numerator marks a reciprocal, so "1/(m·s)" becomes "m·s". Otherwise the
                // two sides swap, so "m/s" becomes "s/m". Parts after the second one are ignored.
                if (splitedUnitString[0] == "1")
                {
                    splitedUnitString[1] = RemoveBrackets(splitedUnitString[1]);
                    return new Unit(splitedUnitString[1], -prefixExponent);
                }
                else
                {
                    splitedUnitString[1] = RemoveBrackets(splitedUnitString[1]);
                    return new Unit(splitedUnitString[1] + "/" + splitedUnitString[0], -prefixExponent);
                }

            }
            else if (symbol.Contains("·"))
            {
                // "{0}" is prepended only when absent, so "m·s" becomes "1/({0}m·s)".
                if (!symbol.Contains("{0}"))
                {
                    symbol = "{0}" + symbol;
                }

                return new Unit("1/(" + symbol + ")", -prefixExponent);
            }
            else if (symbol.Contains("¯¹"))
            {

                return new Unit(symbol.Replace("¯¹", string.Empty), -prefixExponent);
            }
            else
            {
                // The exponent is negated, so "m" inverts to "m¯¹" and "m²" to "m¯²".
                return new Unit(GetSymbol(symbol) + CreateExponent(-GetExponent(symbol)), -prefixExponent);
            }

        }

        /// <summary>
        /// "m·s/K²" gives numerator [m, s] and denominator [K²]. The denominator is null, not
        /// empty, when there is no "/", and more than one "/" throws.
        /// </summary>
        private static void SplitUnitInSymbols(Unit unit, out List<string> numeratorSymbols, out List<string> denominatorSymbols)
        {
            string[] splitedBySymbol = unit.Symbol.Split('/');

            if (splitedBySymbol.Length > 2)
            {
                throw new ArgumentOutOfRangeException("There can only be one devisor in the unit.");
            }

            numeratorSymbols = new List<string>(splitedBySymbol[0].Split('·'));
            if (splitedBySymbol.Length == 2)
            {
                denominatorSymbols = new List<string>(splitedBySymbol[1].Split('·'));
            }
            else
            {
                denominatorSymbols = null;
            }
        }

        public static Unit Multiply(Unit unitA, Unit unitB)
        {
            List<string> symbolsFromUnitANumerator;
            List<string> symbolsFromUnitBNumerator;
            List<string> symbolsFromUnitADenominator;
            List<string> symbolsFromUnitBDenominator;

            SplitUnitInSymbols(unitA, out symbolsFromUnitANumerator, out symbolsFromUnitADenominator);
            SplitUnitInSymbols(unitB, out symbolsFromUnitBNumerator, out symbolsFromUnitBDenominator);

            // Split always returns at least one element, so A's numerator is never null and can be
            // extended in place. Both denominators may be null, so the returned list is kept.
            // Example: "m/s" times "s" gives [m, s] plus the negated [s¯¹], which combines to "m".
            AppendSymbols(symbolsFromUnitANumerator, symbolsFromUnitBNumerator);
            symbolsFromUnitADenominator = AppendSymbols(symbolsFromUnitADenominator, symbolsFromUnitBDenominator);
            AppendSymbols(symbolsFromUnitANumerator, InvertSymbols(symbolsFromUnitADenominator));

            return new Unit(CombineSymbols(symbolsFromUnitANumerator));
        }

        /// <summary>
        /// Appends B to A when both exist. Otherwise it returns whichever list is not null, or null
        /// when both are.
        /// </summary>
        private static List<string> AppendSymbols(List<string> symbolsA, List<string> symbolsB)
        {
            if (symbolsA != null && symbolsB != null)
            {
                symbolsA.AddRange(symbolsB);
            }
            return symbolsA ?? symbolsB;
        }

        /// <summary>
        /// "K²" becomes "K¯²". A null list yields an empty result, so Multiply can append it
        /// without a check.
        /// </summary>
        private static List<string> InvertSymbols(List<string> symbols)
        {
            List<string> result = new List<string>();

            if (symbols != null)
            {
                foreach (string symbolWithExponent in symbols)
                {
                    result.Add(GetSymbol(symbolWithExponent) + CreateExponent(-GetExponent(symbolWithExponent)));
                }
            }

            return result;
        }

        /// <summary>
        /// Sums exponents per base symbol, so [m, s, s¯¹] gives m:1 and s:0. Zero totals are
        /// dropped and the rest are joined with "·". If every exponent cancels, the result is an
        /// empty string.
        /// </summary>
        private static string CombineSymbols(List<string> symbolsAndExponents)
        {
            Dictionary<string, int> allSymbols = new Dictionary<string, int>();
            foreach (string symbolWithExponent in symbolsAndExponents)
            {
                string symbol = GetSymbol(symbolWithExponent);
                int exponent = GetExponent(symbolWithExponent);
                if (allSymbols.ContainsKey(symbol))
                {
                    allSymbols[symbol] += exponent;
                }
                else
                {
                    allSymbols.Add(symbol, exponent);
                }
            }
            RemoveZeroExponentSymbols(allSymbols);

            string unitString = string.Empty;

            foreach (KeyValuePair<string, int> symbolAndExponent in allSymbols)
            {
                if (!string.IsNullOrEmpty(unitString))
                {
                    unitString += "·";
                }

                unitString += symbolAndExponent.Key + CreateExponent(symbolAndExponent.Value);
            }

            return unitString;
        }

        /// <summary>
        /// 0 and 1 give no suffix, and only -3 to 3 use superscripts. Other values become "^" plus
        /// the number, so -4 gives "^-4".
        /// </summary>
        private static string CreateExponent(int exponent)
        {
            switch (exponent)
            {
                case -3:
                    return "¯³";
                case -2:
                    return "¯²";
                case -1:
                    return "¯¹";
                case 0:
                case 1:
                    return string.Empty;
                case 2:
                    return "²";
                case 3:
                    return "³";
                default:
                    return "^" + exponent.ToString();
            }
        }

        private static void RemoveZeroExponentSymbols(Dictionary<string, int> symbols)
        {
            // Iterates over a copy because removing entries while enumerating the dictionary
            // itself throws.
            foreach (KeyValuePair<string, int> symbolAndExponent in new List<KeyValuePair<string, int>>(symbols))
            {
                if (symbolAndExponent.Value == 0)
                {
                    symbols.Remove(symbolAndExponent.Key);
                }
            }
        }

        public static string GetSymbol(string symbolAndExponent)
        {
            // Cuts at the first exponent character, so "m²" and "s^-4" give "m" and "s". Text
            // without one is returned whole.
            int exponentIndex = symbolAndExponent.IndexOfAny("¯¹²³^".ToCharArray());
            if (exponentIndex < 0)
            {
                return symbolAndExponent;
            }

            return symbolAndExponent.Substring(0, exponentIndex);
        }

        public static int GetExponent(string symbol)
        {
            // Each "¯" form also contains its plain superscript, so it must be tested first or it
            // would read as positive.
            if (symbol.Contains("¯³"))
            {
                return -3;
            }
            if (symbol.Contains("¯²"))
            {
                return -2;
            }
            if (symbol.Contains("¯¹"))
            {
                return -1;
            }
            if (symbol.Contains("¹"))
            {
                return 1;
            }
            if (symbol.Contains("²"))
            {
                return 2;
            }
            if (symbol.Contains("³"))
            {
                return 3;
            }
            // The value after the last "^" is parsed, so "s^-4" gives -4. Unparsable text, like no
            // suffix at all, counts as 1.
            if (symbol.Contains("^"))
            {
                int exponent;
                if (int.TryParse(symbol.Substring(symbol.LastIndexOf('^') + 1), out exponent))
                {
                    return exponent;
                }
                return 1;
            }

            return 1;
        }

        private static string RemoveBrackets(string text)
        {
            text = text.Replace("(", string.Empty);
            text = text.Replace(")", string.Empty);
            return text;
        }

    }

    public enum SIFormat
    {
        SI,
        Scientific
    }
}
