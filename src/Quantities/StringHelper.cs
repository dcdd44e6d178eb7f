/*
 * Converts unit exponents to and from the text that follows a unit symbol: -3 to 3 use superscript
 * characters, 0 and 1 add nothing, and other exponents use a "^n" suffix. GetExponentFromString
 * and GetSymbolFromString split such a symbol back into its exponent and its bare unit text.
 */
namespace Rendario.Common.Quantities
{
    using System.Linq;

    using Rendario.Common.Types;

    internal static class StringHelper
    {
        public const string MiddleDot = "·";
        public const string SuperscriptMinus = "¯";
        public const string SuperscriptOne = "¹";
        public const string SuperscriptTwo = "²";
        public const string SuperscriptThree = "³";

        /// <summary>
        /// GetSymbolFromString treats a symbol as carrying an exponent only if it contains one of
        /// these; 0 is not among them.
        /// </summary>
        public static char[] NumberArray = "¹²³123456789".ToCharArray();

        public static char[] PrefixArray = "PTGMkmnpfμuµ".ToCharArray();

        public static string GetExponentString(int exponent)
        {
            string exponentString = string.Empty;
            switch (exponent)
            {
                // Small negative exponents put the superscript minus before the digit, e.g. -2
                // gives "¯²".
                case -3:
                    exponentString = string.Format("{0}{1}", SuperscriptMinus, SuperscriptThree);
                    break;
                case -2:
                    exponentString = string.Format("{0}{1}", SuperscriptMinus, SuperscriptTwo);
                    break;
                case -1:
                    exponentString = string.Format("{0}{1}", SuperscriptMinus, SuperscriptOne);
                    break;
                case 2:
                    exponentString = SuperscriptTwo;
                    break;
                case 3:
                    exponentString = SuperscriptThree;
                    break;
                case 1:
                case 0:
                    break;
                // Exponents outside -3..3 are written plainly, e.g. 4 gives "^4" and -5 gives
                // "^-5".
                default:
                    exponentString = string.Format("^{0}", exponent);
                    break;
            }

            return exponentString;
        }

        public static int GetExponentFromString(string symbol)
        {
            // A one-character symbol such as "m" is taken to have exponent 1.
            if (symbol.Length == 1)
            {
                return 1;
            }

            int exp;
            var expStr = symbol.ToCharArray().Last().ToString();
            switch (expStr)
            {
                case SuperscriptOne:
                    exp = 1;
                    break;
                case SuperscriptTwo:
                    exp = 2;
                    break;
                case SuperscriptThree:
                    exp = 3;
                    break;
                default:
                    // TryParse leaves exp at 0 when the last character isn't a digit, so "kg"
                    // yields 0 while "m²" yields 2. A "^n" suffix is read whole, sign included.
                    int.TryParse(symbol.Contains('^') ? symbol.Substring(symbol.LastIndexOf('^') + 1) : symbol.ToCharArray().Last().ToString(), out exp);
                    break;
            }

            // "m¯²" is -2.
            return symbol.Contains(SuperscriptMinus) ? -exp : exp;
        }

        public static string GetSymbolFromString(string symbol)
        {
            string result;
            // Symbols with no listed digit, such as "kg", come back unchanged.
            if (symbol.IndexOfAny(NumberArray) == -1)
            {
                return symbol;
            }

            // The last character decides: a superscript digit is trimmed off, and anything else
            // goes to the "^" cut, so "m^10" becomes "m".
            switch (symbol.ToCharArray().Last().ToString())
            {
                case SuperscriptOne:
                case SuperscriptTwo:
                case SuperscriptThree:
                    // "m¯²" drops its minus sign too.
                    result = symbol.Substring(0, symbol.Length - 1).TrimEnd(SuperscriptMinus[0]);
                    break;
                default:

                    // A "^n" suffix is dropped whole, e.g. "m^4" and "m^-4" become "m";
                    // superscripts drop one character, "m²" becomes "m".
                    result = symbol.Contains('^') ? symbol.Substring(0, symbol.LastIndexOf('^')) : symbol.Substring(0, symbol.Length - 2);
                    break;
            }

            return result;
        }
    }
}
