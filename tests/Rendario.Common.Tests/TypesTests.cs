/*
 * xUnit facts that fix the observable behaviour of SI text parsing and formatting, unit
 * conversions, unit symbol algebra, the TypeDescriptor converter for Unit, and approximate
 * comparison of doubles and floats. Each fact calls the library directly and checks exact strings,
 * or numbers to a stated count of decimal places given as the third argument of Assert.Equal. The
 * facts share no fields. The converter fact depends on the order of its own steps, because
 * converting unknown text changes the standard values it returns later.
 */
namespace Rendario.Common.Tests
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    using Rendario.Common.Quantities;
    using Rendario.Common.Types;
    using Rendario.Common.Types.Processing;

    using Xunit;

    using SIFormatter = Rendario.Common.Types.Processing.SIFormatter;
    using SIFormat = Rendario.Common.Types.Processing.SIFormat;

    /// <summary>
    /// SI text.
    /// </summary>
    public class SITextTests
    {
        [Fact]
        public void ParsesAndFormatsSIText()
        {
            // "1.5 km" read as meters is 1.5 × 10³ = 1500, checked to 9 decimal places.
            Assert.Equal(1500, SIFormatter.Parse("1.5 km", Unit.Meter), 9);
            // 0.00123 m is shown with the milli prefix as 1.23 mm, and these SI-format cases print
            // three fraction digits by default.
            Assert.Equal("1.230 mm", SIFormatter.Format(0.00123, Unit.Meter, SIFormat.SI));
        }

        [Fact]
        public void ParsingReadsENotationInfinityAndPrefixes()
        {
            // E-notation is read with no prefix, so 2e-3 m gives 0.002.
            Assert.Equal(0.002, SIFormatter.Parse("2e-3 m", Unit.Meter), 12);
            Assert.Equal(double.PositiveInfinity, SIFormatter.Parse("∞ m", Unit.Meter));
            Assert.Equal(double.NegativeInfinity, SIFormatter.Parse("-∞ m", Unit.Meter));
            Assert.Equal(5, SIFormatter.Parse("5 m", Unit.Meter), 12);
            // The micro prefix is 10⁻⁶, so -10.24 μm gives -1.024e-5 m.
            Assert.Equal(-1.024e-5, SIFormatter.Parse("-10.24 μm", Unit.Meter), 15);
            // A prefix on a squared unit counts twice.
            Assert.Equal(2e-6, SIFormatter.Parse("2 mm²", Unit.SquareMeter), 15);
            // With no unit in the text the given prefix applies.
            Assert.Equal(0.003, SIFormatter.Parse("3", Unit.Meter, SIPrefix.Milli), 12);

            // The out value is reused by both TryParse calls, and only their false results are
            // checked.
            double result;
            // TryParse reports failure for non-numeric and empty text, while Parse throws
            // FormatException on text it cannot read.
            Assert.False(SIFormatter.TryParse("abc", Unit.Meter, out result));
            Assert.False(SIFormatter.TryParse(string.Empty, Unit.Meter, out result));
            Assert.Throws<FormatException>(() => SIFormatter.Parse("x m", Unit.Meter));
        }

        [Fact]
        public void FormattingByDigitsPrecisionAndScientific()
        {
            // 12345 m becomes 12.345 km, which rounds to 12.35 with two fraction digits.
            Assert.Equal("12.35 km", SIFormatter.Format(12345, Unit.Meter, SIFormat.SI, numberOfFractionDigits: 2));
            // A maximum prefix of None keeps the value in plain meters.
            Assert.Equal("12345.00 m", SIFormatter.Format(12345, Unit.Meter, SIFormat.SI, maximumPrefix: SIPrefix.None, numberOfFractionDigits: 2));
            // In scientific form, 12345 with two fraction digits gives 1.23E+4.
            Assert.Equal("1.23E+4 m", SIFormatter.Format(12345, Unit.Meter, SIFormat.Scientific, numberOfFractionDigits: 2));
            // A precision of 10 on 12340 shows digits down to the tens place, giving 1.234E+4.
            Assert.Equal("1.234E+4 m", SIFormatter.Format(12340, Unit.Meter, SIFormat.Scientific, precision: 10));
            // The prefix comes from the maximum magnitude; the precision sets the digits.
            Assert.Equal("1.2346 km", SIFormatter.Format(1234.56, Unit.Meter, SIFormat.SI, precision: 0.5, maximumMagnitude: 1500));
            // The k in kg is not used to rescale the value, so 2.5 kg stays 2.500 kg.
            Assert.Equal("2.500 kg", SIFormatter.Format(2.5, Unit.Kilogram, SIFormat.SI));
            // The overload taking an int gives three significant digits here, so 0.00123 m becomes
            // 1.23 mm.
            Assert.Equal("1.23 mm", SIFormatter.Format(0.00123, Unit.Meter, 3));
            // NaN prints as a dash before the unit, and zero prints as a bare 0 with no prefix or
            // fraction digits.
            Assert.Equal("- m", SIFormatter.Format(double.NaN, Unit.Meter, SIFormat.SI));
            Assert.Equal("0 m", SIFormatter.Format(0, Unit.Meter, SIFormat.SI));
            // Sixteen fraction digits are outside the allowed range.
            Assert.Throws<ArgumentOutOfRangeException>(() => SIFormatter.Format(1, Unit.Meter, SIFormat.SI, numberOfFractionDigits: 16));
        }
    }

    /// <summary>
    /// Unit conversions.
    /// </summary>
    public class ConversionTests
    {
        [Fact]
        public void ConvertsBetweenUnits()
        {
            // 100000 Pa is 1000 mbar, and the next line converts back the other way.
            Assert.Equal(1000, Conversions.Convert(100000, Unit.Pascal, Unit.MilliBar), 9);
            Assert.Equal(100000, Conversions.Convert(1000, Unit.MilliBar, Unit.Pascal), 6);
            // 100000 Pa equals about 750.061683 Torr, checked to six decimal places.
            Assert.Equal(750.061683, Conversions.Convert(100000, Unit.Pascal, Unit.Torr), 6);
            // Kelvin and Celsius differ by an offset of 273.15, so 300 − 273.15 = 26.85.
            Assert.Equal(26.85, Conversions.Convert(300, Unit.Kelvin, Unit.DegreeCelsius), 9);
            Assert.Equal(300, Conversions.Convert(26.85, Unit.DegreeCelsius, Unit.Kelvin), 9);
            Assert.Equal(180, Conversions.Convert(Math.PI, Unit.Radian, Unit.DegreeAngle), 9);
            // One ångström is 1e-10 m, so 1.5e-9 m is 15 Å.
            Assert.Equal(15, Conversions.Convert(1.5e-9, Unit.Meter, Unit.Angstrom), 9);
            // An energy of one elementary charge in joules equals 1 eV.
            Assert.Equal(1, Conversions.Convert(Constants.ElementaryCharge, Unit.Joule, Unit.ElectronVolt), 9);
            // One square meter is 1e18 square nanometers, so e × 1e18 C/m² is one electron per
            // nm².
            Assert.Equal(1, Conversions.Convert(Constants.ElementaryCharge * 1e18, Unit.CoulombPerSquareMeter, Unit.ElectronsPerSquareNanometer), 9);
            // Converting from no unit to percent multiplies by 100.
            Assert.Equal(25, Conversions.Convert(0.25, Unit.None, Unit.Percent), 9);
            // Converting a unit to itself returns the value unchanged, so no tolerance is given.
            Assert.Equal(7, Conversions.Convert(7, Unit.Meter, Unit.Meter));
        }

        [Fact]
        public void CanConvertAndMissingPairs()
        {
            Assert.True(Conversions.CanConvert(Unit.Torr, Unit.Pascal));
            Assert.True(Conversions.CanConvert(Unit.Second, Unit.Second));
            // Conversions are never chained: Torr and mbar both go to Pa, but not to each other.
            Assert.False(Conversions.CanConvert(Unit.Torr, Unit.MilliBar));
            // Convert throws on a pair that CanConvert rejects.
            Assert.Throws<ArgumentException>(() => Conversions.Convert(1, Unit.Torr, Unit.MilliBar));
        }

        [Fact]
        public void ElectronWavelengthIsRelativistic()
        {
            // 300 kV electrons have a wavelength of about 1.97 pm.
            Assert.Equal(1.9687e-12, Conversions.ElectronWavelength(300e3), 15);
            // Only the magnitude of the voltage matters, and a voltage of zero gives an infinite
            // wavelength.
            Assert.Equal(Conversions.ElectronWavelength(200e3), Conversions.ElectronWavelength(-200e3));
            Assert.Equal(double.PositiveInfinity, Conversions.ElectronWavelength(0));
        }

        [Fact]
        public void ConvertHelperConverts()
        {
            // With kilo and exponent 2, 5 × (10³)² = 5e6, and ConvertToSiPrefix undoes it.
            Assert.Equal(5e6, ConvertHelper.ConvertToMainUnit(5, SIPrefix.Kilo, 2), 6);
            Assert.Equal(5, ConvertHelper.ConvertToSiPrefix(5e6, SIPrefix.Kilo, 2), 9);
            Assert.Equal(Math.PI, ConvertHelper.ConvertAngleDegreesToRadian(180), 12);
            Assert.Equal(90, ConvertHelper.ConvertAngleFromRadian(Math.PI / 2, AngleUnit.Degrees), 9);
            // 273.15 K is 0 °C.
            Assert.Equal(0, ConvertHelper.ConvertTemperatureFromKelvin(273.15, TemperatureUnit.DegreesCelsius), 9);
            Assert.Equal(273.15, ConvertHelper.ConvertTemperatureFromCelsiusToKelvin(0), 9);
            // Converting Torr to pascal and back returns the starting value of 1.
            Assert.Equal(1, ConvertHelper.ConvertPressureFromPascal(ConvertHelper.ConvertPressureFromTorrToPascal(1), PressureUnit.Torr), 12);
            // An AngleUnit value of 5 is not supported by ConvertAngleFromRadian.
            Assert.Throws<NotSupportedException>(() => ConvertHelper.ConvertAngleFromRadian(1, (AngleUnit)5));
        }
    }

    /// <summary>
    /// Unit algebra.
    /// </summary>
    public class UnitAlgebraTests
    {
        [Fact]
        public void MultipliesAndInvertsUnits()
        {
            // m/s times s cancels to m, in either order of operands.
            Assert.Equal("m", UnitProcessing.Multiply(Unit.MeterPerSecond, Unit.Second).Symbol);
            Assert.Equal("m", UnitProcessing.Multiply(Unit.Second, Unit.MeterPerSecond).Symbol);
            // The inverse carries a second constructor argument of -1, and equality checks that
            // argument.
            Assert.Equal(new Unit("s/m", -1), UnitProcessing.Invert(Unit.MeterPerSecond));
        }

        [Fact]
        public void UnitEqualityAndSymbols()
        {
            Assert.Equal(Unit.Meter, new Unit("m"));
            // == sees a difference between these two units that CompareTo ignores.
            Assert.False(new Unit("m²", 1) == Unit.SquareMeter);
            Assert.Equal(0, new Unit("m²", 1).CompareTo(Unit.SquareMeter));
            // Pa is found as a known symbol even with a non-default second argument, while furlong
            // is not.
            Assert.True(Unit.ContainsSymbol(new Unit("Pa", 3)));
            Assert.False(Unit.ContainsSymbol(new Unit("furlong")));
            // A second constructor argument of zero is rejected.
            Assert.Throws<ArgumentException>(() => new Unit("m", 0));
        }

        [Fact]
        public void InvertHandlesEachSymbolForm()
        {
            // A plain symbol gains ¯¹, ¯¹ is removed again, a compound symbol is wrapped as
            // "1/(…)" keeping its {0} placeholder, and "1/(m)" unwraps to m.
            Assert.Equal("s¯¹", UnitProcessing.Invert(Unit.Second).Symbol);
            Assert.Equal("s", UnitProcessing.Invert(new Unit("s¯¹")).Symbol);
            Assert.Equal("1/({0}N·m)", UnitProcessing.Invert(Unit.NewtonMeter).Symbol);
            Assert.Equal("m", UnitProcessing.Invert(new Unit("1/(m)")).Symbol);
            // Inverting the cubic meter negates its prefix exponent to -3.
            Assert.Equal(-3, UnitProcessing.Invert(Unit.CubicMeter).PrefixExponent);
            Assert.Equal("m¯²", UnitProcessing.Invert(Unit.SquareMeter).Symbol);
        }

        [Fact]
        public void MultiplyRendersExponents()
        {
            // An exponent of 2 uses the superscript ², an exponent of 4 uses the caret form ^4,
            // and negative exponents use ¯.
            Assert.Equal("m²", UnitProcessing.Multiply(Unit.Meter, Unit.Meter).Symbol);
            Assert.Equal("m^4", UnitProcessing.Multiply(new Unit("m³"), Unit.Meter).Symbol);
            Assert.Equal("m²·s¯²", UnitProcessing.Multiply(Unit.MeterPerSecond, Unit.MeterPerSecond).Symbol);
            // GetExponent reads both the caret and the superscript forms, and GetSymbol strips the
            // exponent.
            Assert.Equal(-5, UnitProcessing.GetExponent("m^-5"));
            Assert.Equal(-2, UnitProcessing.GetExponent("m¯²"));
            Assert.Equal("m", UnitProcessing.GetSymbol("m¯²"));
            // A symbol with two slashes cannot be multiplied.
            Assert.Throws<ArgumentOutOfRangeException>(() => UnitProcessing.Multiply(new Unit("a/b/c"), Unit.Meter));
        }

        [Fact]
        public void UnitConverterReadsTextAndListsStandardValues()
        {
            // TypeDescriptor resolves the converter attached to Unit.
            var converter = TypeDescriptor.GetConverter(typeof(Unit));
            Assert.IsType<UnitConverter>(converter);
            Assert.Equal(Unit.Meter, converter.ConvertFrom("m"));
            Assert.Equal("Pa", converter.ConvertToString(Unit.Pascal));

            // The standard values include known units. The DoesNotContain check must run before
            // ConvertFrom("furlong"), because that call adds the unit to the list.
            var values = converter.GetStandardValues().Cast<Unit>().ToList();
            Assert.Contains(Unit.Torr, values);
            Assert.DoesNotContain(new Unit("furlong"), values);
            // The result is ignored, because the call is made only for its effect on the standard
            // values.
            converter.ConvertFrom("furlong");
            Assert.Contains(new Unit("furlong"), converter.GetStandardValues().Cast<Unit>());
        }
    }

    /// <summary>
    /// Approximate comparison of doubles and floats.
    /// </summary>
    public class ComparisonTests
    {
        [Fact]
        public void ComparesWithinUlpsPrecisionAndDigits()
        {
            long difference;
            // Adding 3 to the bit pattern of 1.0 gives the double three ULPs above it.
            double next = BitConverter.Int64BitsToDouble(BitConverter.DoubleToInt64Bits(1.0) + 3);
            // Within a tolerance of 5 ULPs the values count as equal, and the reported distance is
            // 3.
            Assert.Equal(0, 1.0.CompareTo(next, 5u, out difference));
            Assert.Equal(3, difference);
            // The difference of 0.04 lies inside the absolute tolerance of 0.05.
            Assert.Equal(0, 1.0.CompareTo(1.04, 0.05));
            // Both values round to 1.23 at three significant digits.
            Assert.Equal(0, 1.2345.CompareRoundedSignificantDigits(1.2349, 3));
            Assert.Equal(1230, 1234.5678.RoundToSignificantDigits(3), 9);
            // Truncation gives 1.9, whereas rounding would give 2.0.
            Assert.Equal(1.9, 1.99.TruncateToSignificantDigits(2), 12);
            // Very small values keep their digits.
            Assert.Equal(1.23, 1.2345e-19.RoundToSignificantDigits(3) * 1e19, 12);
            // Multiplying back by the power of ten lets the check use 12 decimal places.
            Assert.Equal(1.23, 1.2345e-16.TruncateToSignificantDigits(3) * 1e16, 12);
            Assert.Equal(1.23, 1.2345e-27.TruncateToSignificantDigits(3) * 1e27, 12);
        }

        [Fact]
        public void UlpComparisonOrdersAcrossZero()
        {
            long difference;
            // A negative double is far from any positive one.
            Assert.Equal(-1, (-1.0).CompareTo(3.9999990463256836, 5u, out difference));
            Assert.Equal(1, 3.9999990463256836.CompareTo(-1.0, 5u));
            // Here the distance passes the range of a long and is capped.
            Assert.Equal(-1, (-1.0).CompareTo(4.0, 5u, out difference));
            // The distance exceeds the range of a long, so it is reported as long.MaxValue.
            Assert.Equal(long.MaxValue, difference);
            // Negative and positive zero compare equal even with a tolerance of zero ULPs.
            Assert.Equal(0, (-0.0).CompareTo(0.0, 0u));
            // A tolerance of 0.01 is too small for a gap of 0.04, so the order of the operands
            // decides the sign.
            Assert.Equal(-1, 1.0.CompareTo(1.04, 0.01));
            Assert.Equal(1, 1.04.CompareTo(1.0, 0.01));
        }

        [Fact]
        public void NaNSortsBelowNumbers()
        {
            // NaN sorts below numbers and equals NaN. Rounding NaN keeps NaN, and 15 significant
            // digits are out of range.
            Assert.Equal(-1, double.NaN.CompareTo(1.0, 5u));
            Assert.Equal(0, double.NaN.CompareTo(double.NaN, 5u));
            Assert.Equal(-1, double.NaN.CompareRoundedSignificantDigits(1.0, 3));
            Assert.True(double.IsNaN(double.NaN.RoundToSignificantDigits(3)));
            Assert.Throws<ArgumentOutOfRangeException>(() => 1.0.RoundToSignificantDigits(15));
        }

        [Fact]
        public void FloatsCompareInFloatSteps()
        {
            int difference;
            // Adding 1 to the Int32 bits of 1.0f gives the next float above it.
            float next = BitConverter.ToSingle(BitConverter.GetBytes(BitConverter.ToInt32(BitConverter.GetBytes(1.0f), 0) + 1), 0);
            Assert.Equal(0, 1.0f.Compare(next, 1, out difference));
            Assert.Equal(1, difference);
            Assert.Equal(-1, (-1.0f).Compare(1.0f, 5));
            Assert.Equal(-1, (-1.0f).Compare(4.0f, 5, out difference));
            // The float distance past the range of an int is capped at int.MaxValue.
            Assert.Equal(int.MaxValue, difference);
            // The default tolerance is counted in float steps.
            Assert.Equal(0, 1.0f.Compare(next));
            Assert.Equal(0, RangeComparer.Compare(1.0f, next));
        }

        [Fact]
        public void RangeComparerSortsBoxedValues()
        {
            var comparer = new RangeComparer();
            // The comparer puts null first when sorting boxed doubles.
            var values = new object[] { 3.0, null, 1.0, 2.0 };
            Array.Sort(values, comparer);
            Assert.Equal(new object[] { null, 1.0, 2.0, 3.0 }, values);
            // A gap of 1e-16 around 1.0 counts as equal.
            Assert.Equal(0, comparer.Compare(1.0, 1.0 + 1e-16));
            // Mixing a boxed float with a boxed double, or null with a string, throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => comparer.Compare(1.0f, 1.0));
            Assert.Throws<ArgumentException>(() => comparer.Compare(null, "x"));
        }
    }
}
