using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a quantity that is a multiplied combination of other quantities.
    /// </summary>
    [Serializable]
    public class DerivedQuantity : Quantity
    {
        /// <summary>
        /// Creates a new quantity that is composed of other quantities.
        /// The quantity can be compared to other quantities since it always evaluates to the Main unit type of the dimension.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <param name="exponent"></param>
        /// <param name="internalQuantities"></param>
        public DerivedQuantity(double value, Unit unit, int exponent, params Quantity[] internalQuantities)
            : base(value, unit, exponent)
        {
            // The array is stored by reference. Dimension is cached from it on first read, so
            // later changes to the array do not reach Dimension.
            InternalQuantities = internalQuantities;
        }

        /// <summary>
        /// Creates a new quantity that is composed of other quantities.
        /// The quantity can be compared to other quantities since it always evaluates to the Main unit type of the dimension.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="internalQuantities"></param>
        public DerivedQuantity(double value, params Quantity[] internalQuantities)
            : this(value, Unit.None, 1, internalQuantities)
        { }

        /// <summary>
        /// Provides constructor used when deriving from this class for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public DerivedQuantity(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Provides constructor used when deriving from this class for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        /// <param name="internalQuantities"></param>
        public DerivedQuantity(SerializationInfo info, StreamingContext context, params Quantity[] internalQuantities)
            : base(info, context)
        {
            InternalQuantities = internalQuantities;
        }

        /// <summary>
        /// Provides direct access to the list of sub-quantities that this quantity is multiplied from.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public Quantity[] InternalQuantities { get; internal set; }

        QuantityDimension dimension;

        /// <summary>
        /// Gets the dimension of this quantity.
        /// Overrides the base Dimension property to be computed from the internal quantities on first request and cached afterwards.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override QuantityDimension Dimension
        {
            get
            {
                if (dimension == null)
                {
                    // Multiplying quantities adds their dimensions, so the dimensions of the
                    // components are summed. InternalQuantities must be set before the first read,
                    // because Aggregate throws on null. The result is cached, so it is computed
                    // only once.
                    dimension = InternalQuantities.Aggregate(new QuantityDimension(), (current, aq) => current + aq.Dimension);
                }
                return dimension;
            }
        }

        /// <summary>
        /// Gets the unit type of this quantity.
        /// If a unit has been defined then the unit will be returned. Otherwise a unit is generated to match
        /// the units of the internal quantities.
        /// </summary>
        [ReadOnly(true)]  //Always compute the derived unit...
        public override Unit Unit
        {
            get
            {
                //If a custom unit has been defined and we are not to the power of anything we return that unit.
                if (unit != Unit.None && Exponent <= 1)
                    return unit;

                return GenerateUnitFromInternalQuantities();
            }
        }

        /// <summary>
        /// True if this object is defining a new concrete quantity.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsNamedQuantity
        {
            get
            {
                return unit != Unit.None;
            }
        }

        /// <summary>
        /// Generates a new Unit type by the combination of the Unit types of its sub-Quantities.
        /// </summary>
        protected virtual Unit GenerateUnitFromInternalQuantities()
        {
            // Each component symbol is split into a numerator and a denominator at '/'. A symbol
            // without '/' goes to the numerator or the denominator by the sign of its Exponent,
            // and exponent 0 drops it. Components "m" with exponent 1 and "s" with exponent -1
            // give "m/s".
            string unitNumerator = string.Empty;
            string unitDenominator = string.Empty;
            // Only numerator components update this value. The prefix exponent from the
            // denominator is read into iTempExp and discarded.
            int iPrefixExponent = 1;

            foreach (Quantity q in InternalQuantities)
            {
                String unitString = q.Unit.Symbol;
                String tUnitNumerator = string.Empty;
                String tUnitDenominator = string.Empty;

                if (unitString.Contains('/'))
                {
                    tUnitNumerator = unitString.Split('/')[0];
                    // Only the parts before and after the first '/' are used.
                    tUnitDenominator = unitString.Split('/')[1];
                }
                else
                {
                    if (q.Exponent > 0) tUnitNumerator = unitString;
                    if (q.Exponent < 0) tUnitDenominator = unitString;
                }
                // "1" marks a dimensionless side and is skipped.
                if (!string.IsNullOrEmpty(tUnitNumerator) && tUnitNumerator != "1")
                {
                    // Each numerator component overwrites iPrefixExponent, so the last one decides
                    // it.
                    combineunits(tUnitNumerator, q.Exponent, ref unitNumerator, out iPrefixExponent);
                }
                if (!string.IsNullOrEmpty(tUnitDenominator) && tUnitDenominator != "1")
                {
                    int iTempExp;
                    combineunits(tUnitDenominator, q.Exponent, ref unitDenominator, out iTempExp);
                }
            }
            mergeSymbols(ref unitNumerator, ref unitDenominator);
          
            // An empty numerator becomes "1", so a denominator-only unit reads "1/s".
            var unitSymbol = !string.IsNullOrEmpty(unitNumerator) ? unitNumerator : "1";
            if (!string.IsNullOrEmpty(unitDenominator)) unitSymbol += "/" + unitDenominator;

            // If no component raised the prefix exponent, the PrefixExponent of the first
            // component's unit is used. This applies only when there are several components and
            // the first has a positive exponent.
            if (iPrefixExponent == 1 && InternalQuantities.Length > 1 && InternalQuantities[0].Exponent > 0)
                iPrefixExponent = InternalQuantities[0].Unit.PrefixExponent;

            return new Unit(unitSymbol, iPrefixExponent);
        }

        private void combineunits(string iq, int exponent, ref string unitString, out int prefixExponent)
        {
            prefixExponent = 1;
            // Pieces of a product are separated by the middle dot '·'. Each piece may carry its
            // own exponent after the symbol.
            var strings = iq.Split('·');
            foreach (string s in strings)
            {
                string symbol = StringHelper.GetSymbolFromString(s);
                int iExp = StringHelper.GetExponentFromString(s);
                if (string.IsNullOrEmpty(unitString))
                {
                    // The first piece takes its own exponent when that exceeds 1. Otherwise it
                    // takes the absolute exponent of the component. A piece with a negative power,
                    // such as "m¯¹", is kept as it is written, here and below.
                    prefixExponent = (iExp > 1) ? iExp : Math.Abs(exponent);
                    unitString = iExp < 0 ? s : symbol + StringHelper.GetExponentString(prefixExponent);
                }
                else
                {
                    if (iExp < 0 || !unitString.Split('·').Select(StringHelper.GetSymbolFromString).Contains(symbol))
                    {
                        unitString += "·" + s;
                        if (Math.Abs(exponent) > 1)
                        {
                            unitString += StringHelper.GetExponentString(Math.Abs(exponent));
                            prefixExponent = Math.Abs(exponent);
                        }
                    }
                    else
                    {
                        // When the string is exactly the bare symbol, the summed power is appended
                        // directly.
                        if (unitString.Length == symbol.Length)
                        {
                            unitString += StringHelper.GetExponentString(Math.Abs(exponent) + iExp);
                            prefixExponent = Math.Abs(exponent) + iExp;
                        }
                        else
                        {
                            // Otherwise the power already written after the symbol is increased in
                            // place.
                            unitString = AddExponent(unitString, symbol, Math.Abs(iExp));
                            prefixExponent = Math.Abs(exponent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the exponent written right after the first piece of symbol, adds
        /// exponentToAdd, and writes the sum back in its place. A symbol at the end of the string
        /// counts as power 1. Superscripts ¹ ² ³ are read directly. Any other character is taken as
        /// a marker followed by decimal digits up to the end of the string, and all of it is
        /// replaced. If those digits fail to parse, the existing power is 0.
        /// </summary>
        public string AddExponent(string addTo, string symbol, int exponentToAdd)
        {
            // The symbol is matched as a whole piece, so "m" is not found inside "mol".
            var indexOfSymbol = Regex.Match(addTo, "(?<![^·])" + Regex.Escape(symbol) + "(?![^·¯¹²³^])").Index + symbol.Length;
            int existingExp = 1;
            int exponentLength = 1;

            if (indexOfSymbol < addTo.Length)
            {
                string nextCharacter = addTo.Substring(indexOfSymbol, 1);
                switch (nextCharacter)
                {
                    case "¹":
                        existingExp = 1;
                        break;
                    case "·":
                        // The separator to the next piece stays.
                        existingExp = 1;
                        exponentLength = 0;
                        break;
                    case "²":
                        existingExp = 2;
                        break;
                    case "³":
                        existingExp = 3;
                        break;
                    default:
                        int.TryParse(addTo.Substring(indexOfSymbol + 1, addTo.Length - (indexOfSymbol + 1)), out existingExp);
                        exponentLength = addTo.Length - indexOfSymbol;
                        break;
                }
                addTo = addTo.Remove(indexOfSymbol, exponentLength);
            }

            var strSuffix = StringHelper.GetExponentString(Math.Abs(exponentToAdd + existingExp));
            return addTo.Insert(indexOfSymbol, strSuffix);
        }

        /// <summary>
        /// Cancels symbols that appear on both sides of the fraction. For example, "m³" over "m"
        /// gives "m²" with an empty denominator.
        /// </summary>
        private void mergeSymbols(ref string unitNumerator, ref string unitDenominator)
        {
            //Make sure we don't compare dimensionless numbers!
            if (string.IsNullOrEmpty(unitNumerator) || unitNumerator == "1") return;
            if (string.IsNullOrEmpty(unitDenominator) || unitDenominator == "1") return;

            var symbolsNum = unitNumerator.Split('·');
            foreach (string s in symbolsNum)
            {
                // Once every denominator piece has cancelled, there is nothing left to compare.
                if (string.IsNullOrEmpty(unitDenominator)) break;
                string symbol = StringHelper.GetSymbolFromString(s);
                int expNum = StringHelper.GetExponentFromString(s);

                // The denominator is split again for every numerator symbol, so pieces removed by
                // earlier matches are not compared again.
                var symbolsDenom = unitDenominator.Split('·');
                foreach (string d in symbolsDenom)
                {
                    string symbolD = StringHelper.GetSymbolFromString(d);
                    int expDenom = StringHelper.GetExponentFromString(d);

                    if (symbol == symbolD)
                    {
                        var difference = expNum - expDenom;
                        if (difference > 0)
                        {
                            // Adding difference - expNum leaves expNum - expDenom as the numerator
                            // power. For "m³"/"m", 3 + (2 - 3) gives 2.
                            unitNumerator = AddExponent(unitNumerator, symbol, difference - expNum);
                            var iPos = ("·" + unitDenominator + "·").LastIndexOf("·" + d + "·");
                            unitDenominator = unitDenominator.Remove(iPos, d.Length);
                            if (!string.IsNullOrEmpty(unitDenominator))
                            {
                                // The separator in front of the removed piece, or after it when
                                // it was the first, is dropped as well, so no dangling '·' remains.
                                if (unitDenominator.Substring(iPos = Math.Max(iPos - 1, 0), 1) == "·")
                                    unitDenominator = unitDenominator.Remove(iPos, 1);
                            }
                        }
                        if (difference < 0)
                        {
                            unitDenominator = AddExponent(unitDenominator, symbolD, difference - expDenom);
                            var iPos = ("·" + unitNumerator + "·").LastIndexOf("·" + s + "·");
                            unitNumerator = unitNumerator.Remove(iPos, s.Length);
                            if (!string.IsNullOrEmpty(unitNumerator))
                            {
                                if (unitNumerator.Substring(iPos = Math.Max(iPos - 1, 0), 1) == "·")
                                    unitNumerator = unitNumerator.Remove(iPos, 1);
                            }
                        }
                        if (difference == 0)
                        {
                            // Equal powers cancel completely. For example, "kg·m"/"m" leaves "kg"
                            // with an empty denominator.
                            var iPos = ("·" + unitNumerator + "·").LastIndexOf("·" + s + "·");
                            unitNumerator = unitNumerator.Remove(iPos, s.Length);
                            if (!string.IsNullOrEmpty(unitNumerator))
                            {
                                if (unitNumerator.Substring(iPos = Math.Max(iPos - 1, 0), 1) == "·")
                                    unitNumerator = unitNumerator.Remove(iPos, 1);
                            }
                            iPos = ("·" + unitDenominator + "·").LastIndexOf("·" + d + "·");
                            unitDenominator = unitDenominator.Remove(iPos, d.Length);
                            if (!string.IsNullOrEmpty(unitDenominator))
                            {
                                if (unitDenominator.Substring(iPos = Math.Max(iPos - 1, 0), 1) == "·")
                                    unitDenominator = unitDenominator.Remove(iPos, 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the reciprocal of this quantity, built from the inverted internal quantities.
        /// </summary>
        /// <returns></returns>
        public override Quantity Invert()
        {
            // Each component is inverted so that the derived unit and dimension flip with the
            // value. A named quantity keeps its unit and negates its exponent. A zero Value gives
            // infinity under double division, not an exception.
            var quants = (from qty in InternalQuantities select qty.Invert()).ToList();

            if(this.IsNamedQuantity)
                return new DerivedQuantity(1 / Value, unit, 0 - Exponent, quants.ToArray());
            if (double.IsNaN(Value))
                return new DerivedQuantity(Double.NaN, quants.ToArray());
            return new DerivedQuantity(1 / Value, quants.ToArray());
        }
    }
}
