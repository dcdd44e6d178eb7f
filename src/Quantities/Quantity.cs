using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Rendario.Common.Quantities.DimensionDescriptors;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a value in a unit, raised to an exponent. The named quantities derive from it
    /// and fix the unit and the dimension.
    /// </summary>
    [Serializable, TypeConverter(typeof(QuantityTypeConverter))]
    public class Quantity : IXmlSerializable, ISerializable, IComparable
    {
        /// <summary>
        /// The unit the value is expressed in.
        /// </summary>
        protected Unit unit;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Quantity"/> class with no value and no unit.
        /// </summary>
        public Quantity() : this(Double.NaN, Unit.None) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Quantity"/> class.
        /// </summary>
        /// <param name="value">Provides the value.</param>
        /// <param name="unit">Provides the unit of <paramref name="value"/>.</param>
        public Quantity(double value, Unit unit) : this(value, unit, 1) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Quantity"/> class.
        /// </summary>
        /// <param name="value">Provides the value.</param>
        /// <param name="unit">Provides the unit of <paramref name="value"/>.</param>
        /// <param name="exponent">Provides the power the quantity is raised to.</param>
        public Quantity(double value, Unit unit, int exponent)
        {
            this.Value = value;
            this.unit = unit;
            this.Exponent = exponent;
        }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        protected Quantity(SerializationInfo info, StreamingContext context)
            : this(GetSerializationValue(info), (Unit)info.GetValue("Unit", typeof(Unit)), GetSerializationExponent(info)) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value, expressed in <see cref="Unit"/>.
        /// </summary>
        public double Value { get; protected set; }

        /// <summary>
        /// Gets the power the quantity is raised to.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public int Exponent { get; private set; }

        /// <summary>
        /// Gets the unit of measurement.
        /// </summary>
        public virtual Unit Unit
        {
            get { return this.unit; }
        }

        /// <summary>
        /// Indicates the Dimension of the Quantity. A plain quantity has none.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual QuantityDimension Dimension
        {
            get { return QuantityDimension.Dimensionless; }
        }

        #endregion

        #region Computation

        /// <summary>
        /// Returns the reciprocal: a quantity of the same type holding 1 / Value, with the exponent
        /// negated so that the dimension inverts as well.
        /// </summary>
        public virtual Quantity Invert()
        {
            var inverted = (Quantity)this.MemberwiseClone();
            inverted.Value = 1 / this.Value;
            inverted.Exponent = -this.Exponent;
            return inverted;
        }

        /// <summary>
        /// Multiplies two quantities. The product is the named quantity of the combined dimension
        /// where one exists, a <see cref="DerivedQuantity"/> otherwise.
        /// </summary>
        /// <param name="quantityA">Specifies the left hand side value.</param>
        /// <param name="quantityB">Specifies the right hand side value.</param>
        public static Quantity Multiply(Quantity quantityA, Quantity quantityB)
        {
            if ((object)quantityB == null) { throw new ArgumentNullException("quantityB"); }
            if ((object)quantityA == null) { throw new ArgumentNullException("quantityA"); }

            return QuantityDimensionCache.QuantityFrom(new DerivedQuantity(quantityA.Value * quantityB.Value, quantityA, quantityB));
        }

        /// <summary>
        /// Divides two quantities, by multiplying with the inverted right hand side.
        /// </summary>
        /// <param name="quantityA">Specifies the left hand side value.</param>
        /// <param name="quantityB">Specifies the right hand side value.</param>
        public static Quantity Divide(Quantity quantityA, Quantity quantityB)
        {
            if ((object)quantityB == null) { throw new ArgumentNullException("quantityB"); }

            return Multiply(quantityA, quantityB.Invert());
        }

        /// <summary>
        /// Adds two quantities; the result has the type of the left hand side.
        /// </summary>
        public static Quantity operator +(Quantity left, Quantity right)
        {
            return QuantityDimensionCache.QuantityFrom(left, left.Value + right.Value);
        }

        /// <summary>
        /// Subtracts the right hand quantity; the result has the type of the left hand side.
        /// </summary>
        public static Quantity operator -(Quantity left, Quantity right)
        {
            return QuantityDimensionCache.QuantityFrom(left, left.Value - right.Value);
        }

        /// <summary>
        /// Multiplies two quantities; see <see cref="Multiply"/>. Without it the implicit conversion
        /// to double would multiply by the bare value.
        /// </summary>
        public static Quantity operator *(Quantity left, Quantity right)
        {
            return Multiply(left, right);
        }

        /// <summary>
        /// Divides two quantities; see <see cref="Divide"/>.
        /// </summary>
        public static Quantity operator /(Quantity left, Quantity right)
        {
            return Divide(left, right);
        }

        /// <summary>
        /// Multiplies the quantity by a number.
        /// </summary>
        public static Quantity operator *(Quantity quantity, double value)
        {
            return QuantityDimensionCache.QuantityFrom(quantity, quantity.Value * value);
        }

        /// <summary>
        /// Divides the quantity by a number.
        /// </summary>
        public static Quantity operator /(Quantity quantity, double value)
        {
            return QuantityDimensionCache.QuantityFrom(quantity, quantity.Value / value);
        }

        /// <summary>
        /// Returns the value of the quantity.
        /// </summary>
        public static implicit operator double(Quantity quantity)
        {
            return quantity.Value;
        }

        /// <summary>
        /// Returns the value expressed in the given <paramref name="prefix"/> of the unit.
        /// </summary>
        public double GetValue(SIPrefix prefix)
        {
            return ConvertHelper.ConvertToSiPrefix(this.Value, prefix, this.Unit.PrefixExponent);
        }

        /// <summary>
        /// Returns true for null or for a NaN value.
        /// </summary>
        public static bool IsNullOrNaN(Quantity quantity)
        {
            return (object)quantity == null || Double.IsNaN(quantity.Value);
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Compares the values; null sorts before any quantity.
        /// </summary>
        public int CompareTo(Quantity other)
        {
            return (object)other == null ? 1 : this.Value.CompareTo(other.Value);
        }

        /// <summary>
        /// Compares with another quantity; see <see cref="CompareTo(Quantity)"/>.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj != null && !(obj is Quantity)) { throw new ArgumentException("Object must be of type Quantity."); }

            return this.CompareTo((Quantity)obj);
        }

        private static int Compare(Quantity left, Quantity right)
        {
            return (object)left == null ? ((object)right == null ? 0 : -1) : left.CompareTo(right);
        }

        /// <summary>
        /// Two quantities are equal when they have the same unit and the same value.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Quantity;
            return (object)other != null && this.Unit == other.Unit && this.Value.Equals(other.Value);
        }

        /// <summary>
        /// Returns a hash code built from the value and the unit.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode() ^ this.Unit.GetHashCode();
        }

        /// <summary>
        /// Returns true if both are null or both are equal.
        /// </summary>
        public static bool operator ==(Quantity left, Quantity right)
        {
            return (object)left == null ? (object)right == null : left.Equals(right);
        }

        /// <summary>
        /// Returns true unless both are null or both are equal.
        /// </summary>
        public static bool operator !=(Quantity left, Quantity right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Returns true if the left hand side is less than the right hand side.
        /// </summary>
        public static bool operator <(Quantity left, Quantity right)
        {
            return Compare(left, right) < 0;
        }

        /// <summary>
        /// Returns true if the left hand side is greater than the right hand side.
        /// </summary>
        public static bool operator >(Quantity left, Quantity right)
        {
            return Compare(left, right) > 0;
        }

        /// <summary>
        /// Returns true if the left hand side is less than or equal to the right hand side.
        /// </summary>
        public static bool operator <=(Quantity left, Quantity right)
        {
            return Compare(left, right) <= 0;
        }

        /// <summary>
        /// Returns true if the left hand side is greater than or equal to the right hand side.
        /// </summary>
        public static bool operator >=(Quantity left, Quantity right)
        {
            return Compare(left, right) >= 0;
        }

        #endregion

        #region Parse()

        /// <summary>
        /// Attempts to convert the formatted string <paramref name="quantity"/>, such as "1.5 mm",
        /// into the quantity that <paramref name="unit"/> stands for.
        /// </summary>
        /// <param name="quantity">Specifies the string to convert.</param>
        /// <param name="unit">Specifies the unit of measurement of the input string.</param>
        /// <param name="qty">Returns the converted quantity, or null.</param>
        public static bool TryParse(string quantity, Unit unit, out Quantity qty)
        {
            double value;
            qty = null;
            // Masses are written in grams (see ToString), so kilogram text is read in grams too.
            Unit parseUnit = unit;
            double kilogramFactor = SIFormatter.CorrectForKilogram(ref parseUnit);
            if (!SIFormatter.TryParse(quantity, parseUnit, out value))
            {
                return false;
            }

            value /= kilogramFactor;

            // A degree parse keeps the number in degrees; Angle.TryParse converts it to radians.
            qty = unit == Unit.DegreeAngle ? new Quantity(value, unit) : QuantityDimensionCache.QuantityFrom(unit, value);
            return true;
        }

        #endregion

        #region ToString()

        public override string ToString()
        {
            // The casts on null pick the (string, IFormatProvider) overload.
            return this.ToString((string)null, (IFormatProvider)null);
        }

        public virtual string ToString(string format, SIPrefix? prefix = null)
        {
            return this.ToString(format, null, prefix);
        }

        public virtual string ToString(IFormatProvider formatProvider)
        {
            return this.ToString(null, formatProvider);
        }

        public virtual string ToString(string format, IFormatProvider formatProvider)
        {
            return this.ToString(format, formatProvider, null);
        }

        public virtual string ToString(string format, IFormatProvider formatProvider, SIPrefix? prefix = null)
        {
            return this.ToString(this.Unit, format, formatProvider, prefix);
        }

        public virtual string ToString(Unit formatUnit, string format, IFormatProvider formatProvider, SIPrefix? prefix = null)
        {
            return this.ToString(this.Value, formatUnit, format, formatProvider, prefix);
        }

        /// <summary>
        /// Formats the number in <paramref name="prefix"/>, or in the prefix that suits it, followed
        /// by the prefix and unit symbols, e.g. "1.5 mm".
        /// </summary>
        protected virtual string ToString(double valueToFormat, Unit formatUnit, string format, IFormatProvider formatProvider, SIPrefix? prefix = null)
        {
            // SIFormatter writes NaN as "- m" and an infinity as "∞ m".
            if (Double.IsNaN(valueToFormat) || Double.IsInfinity(valueToFormat))
            {
                return SIFormatter.Format(valueToFormat, formatUnit);
            }

            valueToFormat *= SIFormatter.CorrectForKilogram(ref formatUnit);
            SIPrefix usedPrefix = prefix ?? SIFormatter.FindSIPrefix(formatUnit, valueToFormat, SIPrefix.Femto, SIPrefix.Peta);
            double number = ConvertHelper.ConvertToSiPrefix(valueToFormat, usedPrefix, formatUnit.PrefixExponent);

            // Without a provider the number is written culture-independently, so it parses back.
            return (number.ToString(format, formatProvider ?? NumberFormatInfo.InvariantInfo) + " " + SIFormatter.SymbolFromPrefix(usedPrefix) + formatUnit.Symbol).TrimEnd();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Reads the value written by <see cref="GetObjectData"/>.
        /// </summary>
        protected static double GetSerializationValue(SerializationInfo info)
        {
            return info.GetDouble("Value");
        }

        /// <summary>
        /// Reads the exponent written by <see cref="GetObjectData"/>.
        /// </summary>
        protected static int GetSerializationExponent(SerializationInfo info)
        {
            return info.GetInt32("Exponent");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Value", this.Value);
            info.AddValue("Exponent", this.Exponent);
            info.AddValue("Unit", this.Unit);
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            if (reader == null) { return; }

            // Only a plain Quantity writes its unit.
            string symbol = reader.GetAttribute("Unit");
            if (symbol != null)
            {
                this.unit = new Unit(symbol);
            }

            // An empty element, as written for an unset value, is read past and changes nothing.
            if (reader.IsEmptyElement) { reader.Read(); return; }

            string quantityString = reader.ReadString();
            reader.ReadEndElement();

            if (String.IsNullOrEmpty(quantityString)) { return; }
            this.Value = Double.Parse(quantityString, CultureInfo.InvariantCulture);
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            // A named quantity fixes its unit; a plain one has to carry it.
            if (this.GetType() == typeof(Quantity))
            {
                writer.WriteAttributeString("Unit", this.unit.Symbol);
            }

            if (ShouldSerializeHelper.ShouldSerialize(this.Value))
            {
                writer.WriteValue(this.Value);
            }
        }

        #endregion
    }
}
