using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a length, internally always expressed in Meter.
    /// </summary>
    [Serializable, TypeConverter(typeof(LengthTypeConverter))]
    public class Length : Quantity
    {
        /// <summary>
        /// The unit every Length is expressed in.
        /// </summary>
        public static Unit FixedUnit = Unit.Meter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Length"/> class with no value.
        /// </summary>
        public Length() : this(Double.NaN) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Length"/> class with no value. It is private,
        /// not internal, so that new Length(0) elsewhere in the assembly means zero metres; the cache
        /// still reaches it non-publicly.
        /// </summary>
        private Length(int exponent) : this(Double.NaN, exponent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Length"/> class.
        /// </summary>
        /// <param name="value">Provides the value in Meter.</param>
        public Length(double value) : this(value, 1) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Length"/> class.
        /// </summary>
        /// <param name="value">Provides the length value.</param>
        /// <param name="prefix">Provides the SIPrefix for <paramref name="value"/>.</param>
        public Length(double value, SIPrefix prefix) : this(ConvertHelper.ConvertToMainUnit(value, prefix), 1) { }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Length(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Length(SerializationInfo info, StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion

        #region Explicit conversion operators

        /// <summary>
        /// Converts a <see cref="Double">double</see> value, taken as meters, into a Length.
        /// </summary>
        public static explicit operator Length(double value)
        {
            return new Length(value);
        }

        #endregion

        #region Add / Subtract / Multiply / Divide

        /// <summary>
        /// Returns the sum of two lengths.
        /// </summary>
        public static Length operator +(Length quantityA, Length quantityB)
        {
            return new Length(quantityA.Value + quantityB.Value);
        }

        /// <summary>
        /// Subtracts the right hand length from the left hand length.
        /// </summary>
        public static Length operator -(Length quantityA, Length quantityB)
        {
            return new Length(quantityA.Value - quantityB.Value);
        }

        /// <summary>
        /// Returns the negative of the specified <paramref name="value"/>.
        /// </summary>
        public static Length operator -(Length value)
        {
            return new Length(-value.Value);
        }

        /// <summary>
        /// Multiplies the length by a number.
        /// </summary>
        public static Length operator *(Length quantity, double value)
        {
            return new Length(quantity.Value * value);
        }

        /// <summary>
        /// Multiplies the length by a number.
        /// </summary>
        public static Length operator *(double value, Length quantity)
        {
            return new Length(quantity.Value * value);
        }

        /// <summary>
        /// Multiplies two lengths, giving an Area.
        /// </summary>
        public static Quantity operator *(Length left, Length right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the length by another quantity, e.g. a Length by a Time.
        /// </summary>
        public static Quantity operator *(Length left, Quantity right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies a quantity by a length, e.g. an Area by a Length, giving a Volume.
        /// </summary>
        public static Quantity operator *(Quantity left, Length right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Divides the length by a number.
        /// </summary>
        public static Length operator /(Length quantity, double value)
        {
            return new Length(quantity.Value / value);
        }

        /// <summary>
        /// Divides two lengths, giving their ratio.
        /// </summary>
        public static double operator /(Length left, Length right)
        {
            return left.Value / right.Value;
        }

        /// <summary>
        /// Divides the length by another quantity, e.g. a Length by a Time, giving a Velocity.
        /// </summary>
        public static Quantity operator /(Length left, Quantity right)
        {
            return Quantity.Divide(left, right);
        }

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity, raised to its exponent.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            get { return new QuantityDimension(length: this.Exponent); }
        }

        #endregion

        #region -- Parse() --

        /// <summary>
        /// Attempts to convert the formatted string <paramref name="quantity"/>, such as "1.5 mm",
        /// to a Length.
        /// </summary>
        /// <param name="quantity">Specifies the string to convert.</param>
        /// <param name="qty">Returns the converted Length.</param>
        public static bool TryParse(string quantity, out Length qty)
        {
            Quantity q;
            bool result = Quantity.TryParse(quantity, FixedUnit, out q);
            qty = q as Length;
            return result;
        }

        #endregion
    }
}
