using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;

using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Represents a value measured as Angle, internally it is always expressed in
    /// Radian.
    /// </summary>
    [Serializable, TypeConverter(typeof(AngleTypeConverter))]
    public class Angle : Quantity
    {

        /// <summary>
        /// <para>Angle</para>
        /// </summary>
        /// <value>Radian</value>
        /// <remarks>
        /// <para>Angle</para>
        /// </remarks>
        public static Unit FixedUnit = Unit.Radian;

        #region -- Constructors --

        /// <summary>
        /// Creates a new instance using the given unit of measurement.
        /// </summary>
        /// <param name="value">Provides the angle value.</param>
        /// <param name="unit">Provides the unit of measurement for <paramref name="value"/>.</param>
        public Angle(double value, AngleUnit unit) : this(getConstructorValue(value, unit)) { }
        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Angle(double value, int exponent, AngleUnit unit) : this(getConstructorValue(value, unit), exponent) { }

        /// <summary>
        /// Only Degrees is converted to radians. Every other AngleUnit value is taken to be radians
        /// already and passes through unchanged.
        /// </summary>
        private static double getConstructorValue(double value, AngleUnit unit)
        {
            switch (unit)
            {
                case AngleUnit.Degrees:
                    return ConvertHelper.ConvertAngleDegreesToRadian(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Returns the value of the Angle in any specified Angle <paramref name="angleunit"/> of measurement.
        /// </summary>
        /// <param name="angleunit">Specifies the unit the return value should be in.</param>
        /// <returns>Returns the angle value in Angle unit specified in <paramref name="angleunit"/></returns>
        public double GetValue(AngleUnit angleunit)
        {
            // Value is always in radians, so the conversion starts from radians.
            return ConvertHelper.ConvertAngleFromRadian(Value, angleunit);
        }

        #endregion

        #region ToString()

        public string ToString(AngleUnit angleUnit)
        {
            // The casts on null pick the (string, IFormatProvider) overload. Without them the call
            // would be ambiguous.
            return this.ToString(angleUnit, (string)null, (IFormatProvider)null);
        }

        public virtual string ToString(AngleUnit angleUnit, string format, SIPrefix? prefix = null)
        {
            return ToString(angleUnit, format, null, prefix);
        }

        public virtual string ToString(AngleUnit angleUnit, IFormatProvider formatProvider)
        {
            return ToString(angleUnit, null, formatProvider);
        }

        public virtual string ToString(AngleUnit angleUnit, string format, IFormatProvider formatProvider)
        {
            return ToString(angleUnit, format, formatProvider, null);
        }

        public virtual string ToString(AngleUnit angleUnit, string format, IFormatProvider formatProvider, SIPrefix? prefix)
        {

            var unit = this.Unit;
            // Only Degrees switches the display unit. Any other AngleUnit formats in this
            // instance's own unit, which is radians.
            if (angleUnit == AngleUnit.Degrees)
            {
                unit = Unit.DegreeAngle;
            }

            return ToString(this.Value, unit, format, formatProvider, prefix);
        }

        public override string ToString()
        {
            // The casts on null pick the (string, IFormatProvider) overload. Without them the call
            // would be ambiguous.
            return ToString((string)null, (IFormatProvider)null);
        }

        public override string ToString(string format, SIPrefix? prefix = null)
        {
            return ToString(format, null, prefix);
        }

        public override string ToString(IFormatProvider formatProvider)
        {
            return ToString(null, formatProvider);
        }

        public override string ToString(string format, IFormatProvider formatProvider)
        {
            return ToString(format, formatProvider, null);
        }

        public override string ToString(string format, IFormatProvider formatProvider, SIPrefix? prefix = null)
        {
            // this.Unit is the radian unit, so the parameterless formats print radians.
            return ToString(this.Unit, format, formatProvider, prefix);
        }

        public override string ToString(Unit formatUnit, string format, IFormatProvider formatProvider, SIPrefix? prefix = null)
        {
            return ToString(this.Value, formatUnit, format, formatProvider, prefix);
        }

        protected override string ToString(double valueToFormat, Unit formatUnit, string format, IFormatProvider formatProvider, SIPrefix? prefix = null)
        {
            // Value is held in radians, so formatting in degrees replaces the number with this
            // instance's degree value. In that case the valueToFormat argument is ignored.
            if (formatUnit == Unit.DegreeAngle)
            {
                valueToFormat = GetValue(AngleUnit.Degrees);
            }

            return base.ToString(valueToFormat, formatUnit, format, formatProvider, prefix);
        }

        #endregion

        #region NormalizeAngle
        /// <summary>
        /// Returns the naormalized angle representing the value of this instance, taking into
        /// account all Full Rotations.
        /// </summary>
        /// <param name="normalizePositive">if true the angle returned is returned as a positive angle.
        /// If false the resulting normalized angle could be negative. </param>
        /// <example><para>
        /// Suppose the current Angle in this instance is equal to 3 * Math.PI.
        /// This angle contains one full rotation so the result of this method is equal to
        /// 3 * Math.PI - 2 * Math.PI = Math.PI.
        /// </para><para>
        /// If the angle is -2 * Math.PI the return value of this method is equal to 0.
        /// </para></example>
        public Angle GetNormalizedAngle(bool normalizePositive)
        {
            double normalizedAngle;
            // The C# % operator keeps the sign of the dividend, so whole turns are removed toward
            // zero. For example, 3π gives π, -3π gives -π, and -2π gives -0.0, which compares
            // equal to 0.
            normalizedAngle = this.Value % (2 * Math.PI);
            // With normalizePositive set, a negative remainder is moved up by one full turn,
            // giving a result in [0, 2π). For example, -π/2 becomes 3π/2. Without the flag the
            // result stays in (-2π, 2π) and keeps its sign.
            if (normalizePositive && normalizedAngle < 0) { normalizedAngle += 2 * Math.PI; }

            // The result is built through the radian constructor with exponent 1, whatever
            // exponent this instance has.
            return new Angle ( normalizedAngle );
        }

        /// <summary>
        /// Returns the naormalized angle representing the value of this instance, taking into
        /// account all Full Rotations.
        /// </summary>
        /// <example><para>Suppose the current Angle in this instance is equal to 3 * Math.PI.
        /// This angle contains one full rotation so the result of this method is equal to
        /// 3 * Math.PI - 2 * Math.PI = Math.PI.
        /// </para></example>
        public Angle GetNormalizedAngle()
        {
            return this.GetNormalizedAngle(false);
        }
        #endregion

        #region -- Parse() --
        /// <summary>
        /// Attemps to convert a the formatted string <paramref name="quantity"/> to an Angle Quantity.
        /// </summary>
        /// <param name="quantity">Specifies the string to convert.</param>
        /// <param name="unit">Specifies the unit of measurement of the input string.</param>
        /// <param name="qty">Returns the value converted to its Angle equivalent.</param>
        public static bool TryParse(string quantity, Unit unit, out Angle qty)
        {
            Quantity q;
            bool result = Quantity.TryParse(quantity, unit, out q);

            // qty is null whenever the base parse produced no quantity.
            qty = null;
            if (q != null)
            {
                // A degree-unit parse yields a number in degrees, so it is converted to radians
                // here. For any other unit the parsed Quantity is only cast, so qty is null when
                // it is not an Angle, even if result is true.
                qty = unit == Unit.DegreeAngle ? new Angle((double)q, AngleUnit.Degrees) : q as Angle;
            }

            return result;
        }
        #endregion
        #region -- Comparison Operators --

        /// <summary>
        /// Returns true if the left hand side constant is greater than the right hand side constant.
        /// </summary>
        public static bool operator >(Angle lhs, Angle rhs)
        {
            return (Quantity)lhs > (Quantity)rhs;
        }

        /// <summary>
        /// Returns true if the left hand side constant is greater than or equal the right hand side constant.
        /// </summary>
        public static bool operator >=(Angle lhs, Angle rhs)
        {
            return (Quantity)lhs >= (Quantity)rhs;
        }

        /// <summary>
        /// Returns true if the left hand side constant is less than the right hand side constant.
        /// </summary>
        public static bool operator <(Angle lhs, Angle rhs)
        {
            return (Quantity)lhs < (Quantity)rhs;
        }

        /// <summary>
        /// Returns true if the left hand side constant is less than or equal the right hand side constant.
        /// </summary>
        public static bool operator <=(Angle lhs, Angle rhs)
        {
            return (Quantity)lhs <= (Quantity)rhs;
        }

        /// <summary>
        /// Returns true if the left hand side constant is equal to the right hand side constant.
        /// </summary>
        public static bool operator ==(Angle lhs, Angle rhs)
        {
            return (Quantity)lhs == (Quantity)rhs;
        }

        /// <summary>
        /// Returns true if the left hand side constant is not equal to the right hand side constant.
        /// </summary>
        public static bool operator !=(Angle lhs, Angle rhs)
        {
            return (Quantity)lhs != (Quantity)rhs;
        }

        /// <summary>
        /// <para>This method overrides <see cref="Object.Equals(object)"/>.</para>
        /// <para>Returns whether the left hand side object is equal to the right hand side object.</para>
        /// </summary>
        /// <param name="obj">Specifies the object to compare with.</param>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// <para>Returns a hash code for the object.</para>
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares this instance with the specified value, after normalizing
        /// the angle values.
        /// </summary>
        /// <param name="compareToValue">Specifies the value to compare with.</param>
        /// <param name="precision">Specifies the precision that should be used to compare the values.</param>
        /// <seealso cref="double.Epsilon"/>
        /// <seealso cref="double.CompareTo"/>
        public int CompareToNormalized(Angle compareToValue, double precision)
        {
            if (compareToValue == null) { throw new ArgumentNullException("compareToValue"); }
            // This uses the signed normalization, so -π/2 and 3π/2 are not treated as the same
            // direction here. The precision argument goes to a double CompareTo overload that is
            // not part of the double type itself.
            return this.GetNormalizedAngle().Value.CompareTo((double)compareToValue.GetNormalizedAngle(), precision);
        }

        public int CompareToNormalized(uint tolerance, Angle compareToValue, out long difference)
        {
            // Casting to Quantity sends the null test to the Quantity equality operator rather
            // than the Angle one.
            if ((Quantity)compareToValue == null) { throw new ArgumentNullException("compareToValue"); }
            // difference is passed on from the tolerance-based double comparison of the two
            // signed, normalized values.
            return this.GetNormalizedAngle().Value.CompareTo((double)compareToValue.GetNormalizedAngle(), tolerance, out difference);
        }

        public int CompareToNormalized(uint tolerance, Angle compareToValue)
        {
            long difference;
            return CompareToNormalized(tolerance, compareToValue, out difference);
        } 
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Angle"/> class.
        /// </summary>
        public Angle() : this(Double.NaN){}

        /// <summary>
        /// Initializes a new instance of the <see cref="Angle"/> class.
        /// </summary>
        internal Angle(int exponent) : this(Double.NaN, exponent){}

        /// <summary>
        /// Initializes a new instance of the <see cref="Angle" /> class using the given unit of measurement.
        /// </summary>
        /// <param name="value">Provides the angle value.</param>
        public Angle(double value)
            : this(value, 1)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Angle" /> class using the given unit of measurement.
        /// </summary>
        /// <param name="value">Provides the angle value.</param>
        /// <param name="prefix">Provides the SIPrefix for <paramref name="value"/>.</param>
        public Angle(double value, SIPrefix prefix)
            : this(ConvertHelper.ConvertToMainUnit(value, prefix), 1)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Angle" /> class using the given unit of measurement.
        /// </summary>
        /// <param name="value">Provides the angle value.</param>
        /// <param name="prefix">Provides the SIPrefix for <paramref name="value"/>.</param>
        /// <param name="exponent">Represents the angle exponent.</param>
        internal Angle(double value, SIPrefix prefix, int exponent)
            : this(ConvertHelper.ConvertToMainUnit(value, prefix), exponent)
        {
        }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal Angle(double value, int exponent) : base(value, FixedUnit, exponent) { }

        /// <summary>
        /// Constructor for serialization purposes.
        /// </summary>
        public Angle(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : this(Quantity.GetSerializationValue(info), Quantity.GetSerializationExponent(info)) { }

        #endregion


        #region Explicit conversion operators

        /// <summary>
        /// Converts a <see cref="Double">double</see> value into a <see cref="Angle">Angle</see> value
        /// </summary>
        /// <param name="value">A double</param>
        /// <returns>A <see cref="Angle">Angle</see></returns>
        public static explicit operator Angle(double value)
        {
            // The double is taken as radians.
            return new Angle(value);
        }

        #endregion



        #region Add / Subtract / Multiply / Divide

        #region Add


        /// <summary>
        /// Returns a new instance containing the values of the two operand instances added together.
        /// </summary>
        /// <param name="quantityA">Specifies the left hand side value.</param>
        /// <param name="quantityB">Specifies the right hand side value.</param>
        public static Angle Add(Angle quantityA, Angle quantityB)
        {
            // quantityB is checked before quantityA, so when both are null the exception names
            // quantityB.
            if (quantityB == null) { throw new ArgumentNullException("quantityB"); }
            if (quantityA == null) { throw new ArgumentNullException("quantityA"); }

            // Both operands are already in radians, so the sum needs no conversion. It is not
            // normalized, so π + 2π gives 3π.
            return new Angle(quantityA.Value + quantityB.Value);

        }

        /// <summary>
        /// Returns a new instance containing the values of the two operand instances added together.
        /// </summary>
        /// <param name="quantityA">Specifies the left hand side value.</param>
        /// <param name="quantityB">Specifies the right hand side value.</param>
        public static Angle operator +(Angle quantityA, Angle quantityB)
        {
            return Add(quantityA, quantityB);
        }

        /// <summary>
        /// Returns a new instance with an incremeted value.
        /// </summary>
        /// <param name="value">Value to be incremented.</param>
        public static Angle operator ++(Angle value)
        {
            return new Angle(value.Value + 1);
        }


        #endregion

        #region Subtract

        /// <summary>
        /// Subtracts the right hand constant from the left hand constant.
        /// </summary>
        /// <param name="quantityA">Specifies the left hand side value.</param>
        /// <param name="quantityB">Specifies the right hand side value.</param>
        public static Angle Subtract(Angle quantityA, Angle quantityB)
        {
            // quantityB is checked before quantityA, so when both are null the exception names
            // quantityB.
            if (quantityB == null) { throw new ArgumentNullException("quantityB"); }
            if (quantityA == null) { throw new ArgumentNullException("quantityA"); }

            return new Angle(quantityA.Value - quantityB.Value);
        }

        /// <summary>
        /// Subtracts the right hand constant from the left hand constant.
        /// </summary>
        /// <param name="quantityA">Specifies the left hand side value.</param>
        /// <param name="quantityB">Specifies the right hand side value.</param>
        public static Angle operator -(Angle quantityA, Angle quantityB)
        {
            return Subtract(quantityA, quantityB);
        }

        /// <summary>
        /// Returns the negative of the specified <paramref name="value"/>.
        /// </summary>
        /// <param name="value">Provides the value to negate.</param>
        public static Angle operator -(Angle value)
        {
            return new Angle(-value.Value);
        }

        /// <summary>
        /// Returns a new instance with a decremeted value.
        /// </summary>
        /// <param name="value">Value to be decremented.</param>
        public static Angle operator --(Angle value)
        {
            return new Angle(value.Value - 1);
        }


        #endregion

        #region Multiply

        /// <summary>
        /// Returns a new instance containing the value of the left hand quantity multiplied with the specified value.
        /// </summary>
        /// <param name="quantity">Specifies the left hand side value.</param>
        /// <param name="value">Specifies the value to multiply with.</param>
        public static Angle Multiply(Angle quantity, double value)
        {
            if (quantity == null) { throw new ArgumentNullException("quantity"); }

            // The factor is unitless, and the result follows double rules, so an infinite or NaN
            // factor gives an infinite or NaN angle.
            return new Angle(quantity.Value * value);
        }

        /// <summary>
        /// Returns a new instance containing the value of the left hand quantity multiplied with the specified value.
        /// </summary>
        /// <param name="quantity">Specifies the left hand side value.</param>
        /// <param name="value">Specifies the value to multiply with.</param>
        public static Angle operator *(Angle quantity, double value)
        {
            return Angle.Multiply(quantity, value);
        }

        /// <summary>
        /// Returns a new instance containing the value of the left hand quantity multiplied with the specified value.
        /// </summary>
        /// <param name="value">Specifies the value to multiply with.</param>
        /// <param name="quantity">Specifies the right hand side quantity.</param>
        public static Angle operator *(double value, Angle quantity)
        {
            return Angle.Multiply(quantity, value);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle quantity, Quantity value)
        {
            return Quantity.Multiply(quantity, value);
        }


        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, AmountOfSubstance right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Current right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Luminosity right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Temperature right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Length right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Time right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, ElectricCapacitance right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, ElectricCharge right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, ElectricConductance right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, ElectricResistance right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Energy right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Force right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Frequency right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Inductance right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, MagneticFlux right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, MagneticFluxDensity right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Power right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Pressure right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Voltage right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Acceleration right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Area right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, ElectricFieldStrength right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, ElectricFluxDensity right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Exposure right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, MagneticFieldStrength right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Momentum right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, SurfaceCurrentDensity right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, SurfaceTension right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Velocity right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Volume right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, VolumeChargeDensity right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, VolumeFlowRate right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Magnitude right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, SolidAngle right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, ElectronVolt right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Mass right)
        {
            return Quantity.Multiply(left, right);
        }

        /// <summary>
        /// Multiplies the left hand constant with the right hand constant.
        /// </summary>
        public static Quantity operator *(Angle left, Angle right)
        {
            return Quantity.Multiply(left, right);
        }

        #endregion

        #region Divide


        /// <summary>
        /// Returns a new instance containing the value of the left hand quantity divided by the specified value.
        /// </summary>
        /// <param name="quantity">Specifies the left hand side value.</param>
        /// <param name="value">Specifies the value to divide by.</param>
        public static Angle Divide(Angle quantity, double value)
        {
            if (quantity == null) { throw new ArgumentNullException("quantity"); }

            // Division by zero follows double rules and gives an infinity or NaN rather than
            // throwing.
            return new Angle(quantity.Value / value);
        }


        /// <summary>
        /// Returns a new instance containing the specified value divided by the right hand quantity.
        /// </summary>
        /// <param name="value">Specifies the value to divide.</param>
        /// <param name="quantity">Specifies the right hand side quantity.</param>
        public static Quantity Divide(double value, Angle quantity)
        {
            if (quantity == null) { throw new ArgumentNullException("quantity"); }
            // The result is value / radians, tagged with the radian symbol and the exponent of the
            // inverted quantity. For example, 2 divided by an angle of 4 rad gives 0.5 in that
            // inverted unit.
            return new Quantity(value / quantity.Value, new Unit(quantity.Unit.Symbol, quantity.Invert().Exponent));
        }

        /// <summary>
        /// Returns a new instance containing the value of the left hand quantity divided by the specified value.
        /// </summary>
        /// <param name="quantity">Specifies the left hand side value.</param>
        /// <param name="value">Specifies the value to divide by.</param>
        public static Angle operator /(Angle quantity, double value)
        {
            return Angle.Divide(quantity, value);
        }

        /// <summary>
        /// Returns a new instance containing the specified value divided by the right hand quantity.
        /// </summary>
        /// <param name="value">Specifies the value to divide.</param>
        /// <param name="quantity">Specifies the right hand side quantity.</param>
        public static Quantity operator /(double value, Angle quantity)
        {
            return Angle.Divide(value, quantity);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Quantity right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, AmountOfSubstance right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Current right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Luminosity right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Temperature right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Length right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Time right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, ElectricCapacitance right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, ElectricCharge right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, ElectricConductance right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, ElectricResistance right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Energy right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Force right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Frequency right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Inductance right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, MagneticFlux right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, MagneticFluxDensity right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Power right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Pressure right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Voltage right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Acceleration right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Area right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, ElectricFieldStrength right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, ElectricFluxDensity right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Exposure right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, MagneticFieldStrength right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Momentum right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, SurfaceCurrentDensity right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, SurfaceTension right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Velocity right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Volume right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, VolumeChargeDensity right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, VolumeFlowRate right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Magnitude right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, SolidAngle right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, ElectronVolt right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static Quantity operator /(Angle left, Mass right)
        {
            return Quantity.Divide(left, right);
        }

        /// <summary>
        /// Divides the left hand constant by the right hand constant.
        /// </summary>
        public static double operator /(Angle left, Angle right)
        {
            // Angle divided by angle cancels the unit, so the result is returned as a plain double
            // ratio. For example, π / (π/2) gives 2.
            return (double)Quantity.Divide(left, right);
        }


        #endregion

        #endregion

        #region Dimension

        /// <summary>
        /// Indicates the Dimension of the Quantity.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override QuantityDimension Dimension
        {
            // The radian is a ratio of two lengths, so an angle reports no dimension.
            get { return QuantityDimension.Dimensionless; }
        }


        #endregion

        #region IsNamedQuantity

        /// <summary>
        /// Indicates whether the Quantity is a Named Quantity.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsNamedQuantity
        {
            // This compares the unit field, not the Unit property.
            get { return unit != Unit.None; }
        }

        #endregion

        /// <summary>
        /// Converts the specified quantity to an Angle instance.
        /// </summary>
        /// <returns>Returns an Angle instance with the value of the quantity, if the quantity is expressed in Radian.</returns>
        public static Angle FromQuantity(Quantity quantity)
        {
            if (quantity == null) { throw new ArgumentNullException("quantity"); }

            // Only radian quantities are accepted. A degree-unit quantity throws rather than being
            // converted.
            if (quantity.Unit == FixedUnit)
            {
                return new Angle(quantity.Value);
            }

            throw new ArgumentException("The unit of the quantity is not in Angle.");
        }     

        #region IXmlSerializable Members
        public override void ReadXml(XmlReader reader)
        {
            // A null reader leaves Value unchanged, which is NaN for the parameterless
            // constructor.
            if (reader == null) { return; }

            // An empty element, as WriteXml gives for an unset value, is read past and leaves the
            // value as it is.
            if (reader.IsEmptyElement) { reader.Read(); return; }

            string quantityString = reader.ReadString();
            // The end tag must be consumed even when the content is empty, so the reader is left
            // past this element before any early return.
            reader.ReadEndElement();

            // Empty content leaves Value unchanged. This matches WriteXml, which writes nothing
            // when the value is not to be serialized.
            if (String.IsNullOrEmpty(quantityString)) { return; }
            // The invariant culture matches the culture-independent number text that
            // XmlWriter.WriteValue produces.
            Value = Double.Parse(quantityString, CultureInfo.InvariantCulture);
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            // When ShouldSerialize returns false the element is written empty, and ReadXml then
            // keeps the default value.
            if (ShouldSerializeHelper.ShouldSerialize(Value))
            {
                writer.WriteValue(Value);
            }
        }
        #endregion

        /// <summary>
        /// Attemps to convert a the formatted string <paramref name="quantity"/> to an Angle Quantity.
        /// </summary>
        /// <param name="quantity">Specifies the string to convert.</param>
        /// <param name="qty">Returns the value converted to its Angle equivalent.</param>
        public static bool TryParse(string quantity, out Angle qty)
        {
            Quantity q;
            // The text is parsed in radians, the fixed unit.
            bool result = Quantity.TryParse(quantity, FixedUnit, out q);

            // A parsed quantity that is not an Angle gives null, while result may still be true.
            // Callers should check qty as well as the return value.
            qty = q as Angle;

            return result;
        }
       
    }
}
