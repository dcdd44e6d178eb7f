/*
 * Percent stores a percentage as a fraction in Value, so 25 % is held as 0.25, and each way in or
 * out converts at that point. The ZeroToHundred constructor divides by 100, GetValue and the
 * ToString overloads multiply by 100, and XML and serialization carry the fraction unchanged. The
 * arithmetic helpers check their operands, do plain double math on the fractions and return a new
 * Percent built through the internal ZeroToOne constructor, so results always have exponent 1 and
 * operands are never changed. The binary operators forward to these helpers, or to Quantity when
 * the other operand is a general Quantity.
 */
namespace Rendario.Common.Quantities
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.Serialization;

    using Rendario.Common.Types;

    [Serializable]
    public class Percent : Quantity
    {
        /// <summary>
        /// Every constructor passes this unit to the base, and FromQuantity accepts only quantities
        /// whose Unit equals it.
        /// </summary>
        public static Unit FixedUnit = Unit.Percent;

        public override string ToString()
        {
            // A null provider is replaced by the current culture in the overload below.
            return this.ToString(null);
        }

        public override string ToString(IFormatProvider formatProvider)
        {
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.CurrentCulture;
            }

            string exponentString = StringHelper.GetExponentString(this.Exponent);
            // Value 0.125 is written as 12.5, a space, the unit symbol and the exponent text; with
            // the default exponent of 1, GetExponentString returns an empty string, so no suffix
            // appears. Only the number uses formatProvider.
            return string.Format("{0} {1}{2}", (this.Value * 100).ToString(formatProvider), this.Unit.Symbol, exponentString);
        }

        /// <summary>
        /// The ToString overloads inherited from Quantity end here; they write the percentage too.
        /// </summary>
        protected override string ToString(double valueToFormat, Unit formatUnit, string format, IFormatProvider formatProvider, SIPrefix? prefix = null)
        {
            return base.ToString(valueToFormat * 100, formatUnit, format, formatProvider, prefix);
        }

        /// <summary>
        /// Value starts as NaN, which WriteXml treats as nothing to write.
        /// </summary>
        public Percent()
            : this(double.NaN, PercentType.ZeroToOne)
        {
        }

        internal Percent(double value)
            : this(value, PercentType.ZeroToOne)
        {
        }

        internal Percent(int exponent)
            : this(double.NaN, exponent, PercentType.ZeroToOne)
        {
        }

        /// <summary>
        /// With ZeroToHundred, new Percent(25, ZeroToHundred) ends with Value 0.25; with ZeroToOne
        /// the value is taken as a fraction as given.
        /// </summary>
        public Percent(double value, PercentType type)
            : this(value, 1, type)
        {
        }

        internal Percent(double value, int exponent, PercentType type)
            : base(value, FixedUnit, exponent)
        {
            // The base constructor has stored the raw value; only the ZeroToHundred scale is
            // rescaled here, e.g. 25 becomes 0.25.
            if (type == PercentType.ZeroToHundred)
            {
                this.Value = value / 100;
            }
        }

        /// <summary>
        /// The stored value is already a fraction, so it is read back with ZeroToOne and not
        /// divided again; the exponent is restored from the serialized data.
        /// </summary>
        public Percent(SerializationInfo info, StreamingContext context)
            : this(GetSerializationValue(info), GetSerializationExponent(info), PercentType.ZeroToOne)
        {
        }

        #region Computation

        #region Add

        /// <summary>
        /// Both operands are checked before any arithmetic. The fractions add directly, so 20 %
        /// plus 30 % is 0.2 + 0.3 = 0.5, i.e. 50 %, with exponent 1 whatever the operands had.
        /// </summary>
        public static Percent Add(Percent quantityA, Percent quantityB)
        {
            if (quantityB == null)
            {
                throw new ArgumentNullException("quantityB");
            }

            if (quantityA == null)
            {
                throw new ArgumentNullException("quantityA");
            }

            return new Percent(quantityA.Value + quantityB.Value);
        }

        /// <summary>
        /// The double is added to the fraction, not to the percentage: 50 % + 0.1 gives 0.6, i.e.
        /// 60 %, while adding 10 gives 10.5, i.e. 1050 %.
        /// </summary>
        public static Percent Add(Percent quantity, double value)
        {
            if (quantity == null)
            {
                throw new ArgumentNullException("quantity");
            }

            return new Percent(quantity.Value + value);
        }

        public static Percent operator +(Percent quantityA, Percent quantityB)
        {
            return Add(quantityA, quantityB);
        }

        public static Percent operator +(Percent quantity, double value)
        {
            return Add(quantity, value);
        }

        public static Percent operator +(double value, Percent quantity)
        {
            return Add(quantity, value);
        }

        public static Percent operator ++(Percent value)
        {
            // Adds 1 to the fraction, which is 100 percentage points, not one. The operand is
            // left unchanged.
            return new Percent(value.Value + 1);
        }

        #endregion Add

        #region Minus

        public static Percent Subtract(Percent quantityA, Percent quantityB)
        {
            if (quantityB == null)
            {
                throw new ArgumentNullException("quantityB");
            }

            if (quantityA == null)
            {
                throw new ArgumentNullException("quantityA");
            }

            return new Percent(quantityA.Value - quantityB.Value);
        }

        /// <summary>
        /// Subtracting from 1 gives the complement: 1 - 25 % is 0.75, i.e. 75 %.
        /// </summary>
        public static Percent Subtract(double value, Percent quantity)
        {
            if (quantity == null)
            {
                throw new ArgumentNullException("quantity");
            }

            return new Percent(value - quantity.Value);
        }


        public static Percent Subtract(Percent quantity, double value)
        {
            if (quantity == null)
            {
                throw new ArgumentNullException("quantity");
            }

            return new Percent(quantity.Value - value);
        }

        public static Percent operator -(Percent quantityA, Percent quantityB)
        {
            return Subtract(quantityA, quantityB);
        }

        public static Percent operator -(double value, Percent quantity)
        {
            return Subtract(value, quantity);
        }

        public static Percent operator -(Percent quantity, double value)
        {
            return Subtract(quantity, value);
        }

        public static Percent operator -(Percent value)
        {
            // Negates the fraction into a new Percent, so 0.4 becomes -0.4, shown as -40.
            return new Percent(-value.Value);
        }

        public static Percent operator --(Percent value)
        {
            // Mirror of ++: subtracts 1 from the fraction, i.e. 100 percentage points, so 30 %
            // becomes -70 %.
            return new Percent(value.Value - 1);
        }

        #endregion Minus

        #region Multiplication

        /// <summary>
        /// Scales the fraction: 20 % times 3 is 0.6, i.e. 60 %.
        /// </summary>
        public static Percent Multiply(Percent quantity, double value)
        {
            if (quantity == null)
            {
                throw new ArgumentNullException("quantity");
            }

            return new Percent(quantity.Value * value);
        }

        public static Percent operator *(Percent quantity, double value)
        {
            return Multiply(quantity, value);
        }

        /// <summary>
        /// Mixing with any other Quantity leaves the Percent type; the result comes from
        /// Quantity.Multiply and is typed as Quantity.
        /// </summary>
        public static Quantity operator *(Percent left, Quantity right)
        {
            return Quantity.Multiply(left, right);
        }

        #endregion Multiplication

        #region Divide

        public static Percent Divide(Percent quantity, double value)
        {
            if (quantity == null)
            {
                throw new ArgumentNullException("quantity");
            }

            // Division follows double rules, so dividing by zero gives an infinity, or NaN for 0
            // %; WriteXml later skips such values.
            return new Percent(quantity.Value / value);
        }

        public static Percent operator /(Percent quantity, double value)
        {
            return Divide(quantity, value);
        }

        public static Quantity operator /(Percent left, Quantity right)
        {
            return Quantity.Divide(left, right);
        }

        #endregion Divide

        #endregion Computation

        public override QuantityDimension Dimension
        {
            get { return QuantityDimension.Dimensionless; }
        }

        /// <summary>
        /// Converts back from the stored fraction: 0.25 gives 0.25 for ZeroToOne and 25 for
        /// ZeroToHundred; any other enum value throws NotSupportedException.
        /// </summary>
        public double GetValue(PercentType type)
        {
            switch (type)
            {
                case PercentType.ZeroToOne:
                    return this.Value;
                case PercentType.ZeroToHundred:
                    return this.Value * 100;
                default:
                    throw new NotSupportedException(string.Format("PercentType: {0} is not supported", type));
            }
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsNamedQuantity
        {
            get
            {
                return this.unit != Unit.None;
            }
        }

        public static Percent FromQuantity(Quantity quantity)
        {
            if (quantity == null)
            {
                throw new ArgumentNullException("quantity");
            }

            // Only an exact unit match is accepted. The value is taken as a fraction, and the
            // quantity's exponent is not carried over, so the result has exponent 1.
            if (quantity.Unit == FixedUnit)
            {
                return new Percent(quantity.Value);
            }

            throw new ArgumentException("The unit of the quantity is not in Percent .");
        }

        /// <summary>
        /// A null reader or empty content leaves Value unchanged; the element is read past either
        /// way.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader == null)
            {
                return;
            }

            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            // ReadString collects the element's text and ReadEndElement moves past the closing
            // tag, so the reader is past the element before the text is checked.
            var str = reader.ReadString();
            reader.ReadEndElement();
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            // The text is the fraction that WriteXml wrote in culture-independent form, so "0.25"
            // restores 25 %; malformed text makes double.Parse throw FormatException.
            this.Value = double.Parse(str, CultureInfo.InvariantCulture);
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // NaN, infinities and the double extremes are left out, so the element stays empty and
            // ReadXml then leaves Value as it was.
            if (this.Value.ShouldSerialize())
            {
                writer.WriteValue(this.Value);
            }
        }
    }
}
