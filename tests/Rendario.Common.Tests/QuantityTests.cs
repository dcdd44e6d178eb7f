/*
 * Tests for the quantity types covering text parsing and formatting, XML and binary round trips,
 * arithmetic, dimensions, unit enums, constants, null handling, and the special behaviour of Angle
 * and Percent. The tests show values held in SI base units: 1.5 mm is stored as 0.0015, 25 °C as
 * 298.15 and 90° as π/2. Prefixes and other units are applied only when text is parsed or
 * formatted, or when GetValue is called. QuantityXmlTests.RoundTrip is shared by the Angle and
 * Percent tests. Arithmetic tests show products and quotients mapped to named types through
 * QuantityDimensionCache, falling back to DerivedQuantity when no named type matches.
 */
namespace Rendario.Common.Tests
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml;

    using Rendario.Common.Quantities;
    using Rendario.Common.Quantities.DimensionDescriptors;
    using Rendario.Common.Types;

    using Xunit;

    /// <summary>
    /// Quantity text.
    /// </summary>
    public class QuantityTextTests
    {
        [Fact]
        public void ParsesAndFormatsQuantities()
        {
            Quantity quantity;
            // Parsing against the base unit Meter yields a Length holding metres, so "1.5 mm"
            // becomes 0.0015.
            Assert.True(Quantity.TryParse("1.5 mm", Unit.Meter, out quantity));
            Assert.IsType<Length>(quantity);
            Assert.Equal(0.0015, quantity.Value, 15);
            // With no prefix given, ToString picks milli for 0.0015 m. An explicit Micro prefix
            // gives 1500 μm, and a format string applies to the number after the prefix is chosen,
            // giving 1.50 mm.
            Assert.Equal("1.5 mm", quantity.ToString());
            Assert.Equal("1500 μm", quantity.ToString(null, SIPrefix.Micro));
            Assert.Equal("1.50 mm", quantity.ToString("F2", CultureInfo.InvariantCulture));
            // GetValue divides by the prefix factor: 0.0015 / 1e-3 = 1.5.
            Assert.Equal(1.5, quantity.GetValue(SIPrefix.Milli), 12);

            // The text is the same under a culture with a decimal comma, so it reads back.
            var culture = CultureInfo.CurrentCulture;
            // CurrentCulture is shared state, so it is put back in finally even when an assertion
            // fails.
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Assert.True(Quantity.TryParse(quantity.ToString(), Unit.Meter, out quantity));
                Assert.Equal(0.0015, quantity.Value, 15);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TextRulesOfQuantities()
        {
            Quantity quantity;
            // A failed parse sets the out value to null.
            Assert.False(Quantity.TryParse("fast", Unit.Meter, out quantity));
            Assert.Null(quantity);

            // Small values keep their significant digits; e-notation is not raised to the
            // unit's power and reaches past Peta.
            Assert.True(Quantity.TryParse("1.5 fm", Unit.Meter, out quantity));
            // Femto is 1e-15, so the stored value is 1.5e-15 m. Multiplying by 1e15 lets the
            // comparison use 12 decimal places.
            Assert.Equal(1.5, quantity.Value * 1e15, 12);
            Assert.True(Quantity.TryParse("2e3 mm^2", Unit.SquareMeter, out quantity));
            // The squared unit squares the prefix but not the mantissa: 2e3 × (1e-3)² = 0.002 m².
            Assert.Equal(0.002, quantity.Value, 15);
            Assert.True(Quantity.TryParse("1e18 m", Unit.Meter, out quantity));
            // 1e18 is beyond the peta factor of 1e15, and the value is still read as written.
            Assert.Equal(1e18, quantity.Value);
            Assert.True(Quantity.TryParse("1.5 rad", Unit.Radian, out quantity));
            Assert.IsType<Angle>(quantity);

            // A prefix on a squared unit counts twice.
            var area = new Area(2.5e-6);
            // 2.5e-6 m² prints as mm² because (1e-3)² = 1e-6, and GetValue(Milli) divides by that
            // same 1e-6.
            Assert.Equal("2.5 mm²", area.ToString());
            Assert.Equal(2.5, area.GetValue(SIPrefix.Milli), 12);

            // The base unit of mass is kg, so 2.5 prints as 2.5 kg.
            Assert.Equal("2.5 kg", new Mass(2.5).ToString());
            // A Length built without a value is unset and prints as "-", while an explicit zero
            // prints as "0 m".
            Assert.Equal("- m", new Length().ToString());
            Assert.Equal("0 m", new Length(0).ToString());
        }
    }

    /// <summary>
    /// XML of quantities.
    /// </summary>
    public class QuantityXmlTests
    {
        /// <summary>
        /// Writes source inside a wrapper element Q, then MoveToContent places the reader on Q
        /// before target.ReadXml. The target is supplied by the caller, so a test can observe what
        /// ReadXml leaves unchanged. The same instance is returned.
        /// </summary>
        internal static T RoundTrip<T>(Quantity source, T target)
            where T : Quantity
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("Q");
                source.WriteXml(writer);
                writer.WriteEndElement();
            }

            var reader = XmlReader.Create(new StringReader(text.ToString()));
            reader.MoveToContent();
            target.ReadXml(reader);
            return target;
        }

        [Fact]
        public void PlainQuantityXmlCarriesItsUnit()
        {
            // A plain Quantity writes its unit with the value, so Torr and 3 come back. A Length
            // reads back in metres.
            var read = RoundTrip(new Quantity(3, Unit.Torr), new Quantity());
            Assert.Equal(Unit.Torr, read.Unit);
            Assert.Equal(3, read.Value);
            Assert.Equal(Unit.Meter, RoundTrip(new Length(2.0), new Length()).Unit);
        }
    }

    /// <summary>
    /// Quantity arithmetic and dimensions.
    /// </summary>
    public class QuantityAlgebraTests
    {
        [Fact]
        public void ProductsAndQuotientsAreNamedQuantities()
        {
            // The product of two lengths is mapped to Area: 2 × 3 = 6.
            var area = new Length(2) * new Length(3);
            Assert.IsType<Area>(area);
            Assert.Equal(6, area.Value, 12);

            // 100 m / 8 s gives Velocity 12.5. Energy over time gives Power in the same way: 10 /
            // 2 = 5.
            var velocity = new Length(100) / new Time(8);
            Assert.IsType<Velocity>(velocity);
            Assert.Equal(12.5, velocity.Value, 12);

            var power = new Energy(10) / new Time(2);
            Assert.IsType<Power>(power);
            Assert.Equal(5, power.Value, 12);
        }

        [Fact]
        public void ProductWithoutNamedTypeStaysDerived()
        {
            // No named type has dimension length·time, so the product stays a DerivedQuantity with
            // the combined symbol m·s.
            var product = new Length(2) * new Time(3);
            Assert.IsType<DerivedQuantity>(product);
            Assert.Equal("m·s", product.Unit.Symbol);
            Assert.Equal(new QuantityDimension(length: 1, time: 1), product.Dimension);

            // The factors are Length and an inverted Time, giving m/s. Inverting the whole
            // quantity flips the symbol to s/m, the value to 1/2 = 0.5 and every exponent's sign.
            var velocity = new DerivedQuantity(2, new Length(1), new Time(1).Invert());
            Assert.Equal("m/s", velocity.Unit.Symbol);
            var inverted = velocity.Invert();
            Assert.Equal("s/m", inverted.Unit.Symbol);
            Assert.Equal(0.5, inverted.Value, 12);
            Assert.Equal(new QuantityDimension(length: -1, time: 1), inverted.Dimension);

            // Symbols cancel, add up and stay apart piece by piece, whatever their place.
            Assert.Equal("m/s", new DerivedQuantity(1, new Area(1), new Length(1).Invert(), new Time(1).Invert()).Unit.Symbol);
            // Tracing this case: m·mol·s/m cancels the metres and leaves mol·s. The next line adds
            // the exponents of two metres into m².
            Assert.Equal("mol·s", (new Length(2) * new AmountOfSubstance(3) * new Time(1) / new Length(1)).Unit.Symbol);
            Assert.Equal("m²·s", (new Length(2) * new Time(3) * new Length(1)).Unit.Symbol);
            Assert.Equal("mol·m", (new AmountOfSubstance(2) * new Length(3)).Unit.Symbol);
            // A negative superscript is read with its sign.
            Assert.Equal("s/m²", new DerivedQuantity(1, new Quantity(1, Unit.ReciprocalMeter), new Time(1), new Length(1).Invert()).Unit.Symbol);
        }

        [Fact]
        public void DimensionlessQuotientKeepsTheRatio()
        {
            // Dividing two angles yields a plain double, π / (π/2) = 2. Quantity.Divide of two
            // lengths yields a dimensionless quantity that casts to 2.
            Assert.Equal(2, new Angle(Math.PI) / new Angle(Math.PI / 2), 12);
            var ratio = Quantity.Divide(new Length(6), new Length(3));
            Assert.True(ratio.Dimension.IsDimensionless);
            Assert.Equal(2, (double)ratio, 12);
        }

        [Fact]
        public void DimensionsCompareByExponents()
        {
            // Dimensions are compared by their exponents. Adding the dimension of a length to that
            // of an inverted time gives length 1, time -1, and equal dimensions give equal hash
            // codes.
            var velocity = new QuantityDimension(length: 1, time: -1);
            Assert.Equal(velocity, new Length(1).Dimension + new Time(1).Invert().Dimension);
            Assert.Equal(velocity.GetHashCode(), new Velocity(1).Dimension.GetHashCode());
            Assert.NotEqual(velocity, new QuantityDimension(length: -1, time: 1));
            // Dimensions with the same exponent on different base quantities must hash
            // differently.
            Assert.NotEqual(new QuantityDimension(length: 1).GetHashCode(), new QuantityDimension(mass: 1).GetHashCode());
            Assert.True(new QuantityDimension().IsDimensionless);
            Assert.False(velocity.IsDimensionless);
            // The exponent of a quantity multiplies its dimension.
            Assert.Equal(new Area(1).Dimension, new Length(1).Dimension + new Length(1).Dimension);
        }

        [Fact]
        public void CacheMapsEveryNamedType()
        {
            // Reflection creates every non-abstract Quantity subclass in the library except
            // DerivedQuantity, allowing non-public constructors, and drops dimensionless types.
            // The loop then maps each dimension back to a single type. 33 is the number of types
            // that remain, so adding or removing a named dimensional quantity changes it.
            var named = typeof(Quantity).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(Quantity)) && t != typeof(DerivedQuantity) && !t.IsAbstract)
                .Select(t => (Quantity)Activator.CreateInstance(t, true))
                .Where(q => !q.Dimension.IsDimensionless)
                .ToList();
            Assert.Equal(33, named.Count);
            foreach (var quantity in named)
            {
                // Each named type must come back both from its dimension and from its unit.
                Assert.Equal(quantity.GetType(), QuantityDimensionCache.QuantityTypeFrom(quantity.Dimension));
                Assert.IsType(quantity.GetType(), QuantityDimensionCache.QuantityFrom(quantity.Unit, 1));
            }

            // A dimension without a named type, such as length to the seventh, throws
            // QuantityNotFoundException. Types that the dimension check skips are found by unit,
            // and 180 in DegreeAngle converts to π radians.
            Assert.Throws<QuantityNotFoundException>(() => QuantityDimensionCache.QuantityTypeFrom(new QuantityDimension(length: 7)));
            Assert.IsType<SolidAngle>(QuantityDimensionCache.QuantityFrom(Unit.Steradian, 1));
            Assert.IsType<ElectronVolt>(QuantityDimensionCache.QuantityFrom(Unit.ElectronVolt, 1));
            Assert.IsType<Magnitude>(QuantityDimensionCache.QuantityFrom(Unit.Decibel, 1));
            Assert.Equal(Math.PI, QuantityDimensionCache.QuantityFrom(Unit.DegreeAngle, 180).Value, 12);

            // A prefixed unit that names a type is built through that type.
            var milliSecond = QuantityDimensionCache.QuantityFrom(new Unit("s", 3), 2);
            // The second Unit argument acts as an exponent, since the dimension is time cubed. No
            // named type has that dimension, so a DerivedQuantity comes back.
            Assert.IsType<DerivedQuantity>(milliSecond);
            Assert.Equal(new QuantityDimension(time: 3), milliSecond.Dimension);
        }

        [Fact]
        public void UnitEnumsConvertTemperatureAndPressure()
        {
            // 25 °C is stored as 298.15 K, and GetValue converts it back to 25.
            var temperature = new Temperature(25, TemperatureUnit.DegreesCelsius);
            Assert.Equal(298.15, temperature.Value, 9);
            Assert.Equal(25, temperature.GetValue(TemperatureUnit.DegreesCelsius), 9);

            // 760 Torr is stored as 101325 Pa, checked to zero decimals.
            var pressure = new Pressure(760, PressureUnit.Torr);
            Assert.Equal(101325, pressure.Value, 0);
            Assert.Equal(760, pressure.GetValue(PressureUnit.Torr), 9);
        }

        [Fact]
        public void PhysicalConstantsCombine()
        {
            // Mass times velocity gives Momentum. The electron mass times the speed of light is
            // about 2.7309e-22, compared as a ratio to four decimals.
            var momentum = PhysicalConstants.ElectronMass * PhysicalConstants.SpeedOfLight;
            Assert.IsType<Momentum>(momentum);
            Assert.Equal(1, momentum.Value / 2.7309e-22, 4);
            Assert.IsType<ElectricCharge>(PhysicalConstants.ElementaryCharge);
            Assert.Equal("m²·kg/s", PhysicalConstants.PlanckConstant.Unit.Symbol);
        }

        [Fact]
        public void ComparisonsAcceptNull()
        {
            // Null is handled by the operators: it equals null, is unequal to a value and sorts
            // below it, and CompareTo(null) is 1. IsNullOrNaN is true both for null and for an
            // unset Length, and Equals is false across types even at the same value.
            Length nothing = null;
            Assert.True((Quantity)nothing == null);
            Assert.False(new Length(1) == nothing);
            Assert.True(new Length(1) != nothing);
            Assert.True(nothing < new Length(1));
            Assert.True(new Length(1) > nothing);
            Assert.True(new Length(1) <= new Length(1));
            Assert.Equal(1, new Length(1).CompareTo(nothing));
            Assert.True(Quantity.IsNullOrNaN(nothing));
            Assert.True(Quantity.IsNullOrNaN(new Length()));
            Assert.False(new Length(1).Equals(new Time(1)));
            // Comparing with an object that is not a quantity throws ArgumentException rather than
            // parsing the text.
            Assert.Throws<ArgumentException>(() => new Length(1).CompareTo((object)"1 m"));
        }

        [Fact]
        public void LengthArithmetic()
        {
            // The usual precedence applies: 1 + 2·3 − (2·1)/4 = 1 + 6 − 0.5 = 6.5.
            Length sum = new Length(1) + new Length(2) * 3 - 2 * new Length(1) / 4;
            Assert.Equal(6.5, sum.Value, 12);
            Assert.Equal(-6.5, (-sum).Value, 12);
            Assert.Equal(2, new Length(6) / new Length(3), 12);
            // A Length can be compared with a double directly, and a double casts explicitly into
            // metres.
            Assert.True(new Length(-1) < 0.0);
            Assert.Equal(3, ((Length)3.0).Value);
            Assert.Equal(0.002, new Length(2, SIPrefix.Milli).Value, 15);
            Assert.IsType<Volume>(new Length(2) * new Length(3) * new Length(4));
            // Quantities of one type add into that type.
            Assert.IsType<Time>(new Time(1) + new Time(2));
            Assert.IsType<Mass>(new Mass(1) * 2.0);
        }
    }

    /// <summary>
    /// Binary serialization of quantities.
    /// </summary>
    public class QuantitySerializationTests
    {
        /// <summary>
        /// Rewinding the stream to 0 is required before deserializing, because serializing leaves
        /// the position at the end.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void QuantitiesSurviveBinaryRoundTrip()
        {
            Assert.Equal(new Length(1.5), RoundTrip(new Length(1.5)));
            Assert.Equal(new Angle(2.0), RoundTrip(new Angle(2.0)));
            // 25 in ZeroToHundred is stored as 0.25 and keeps that value through the round trip.
            Assert.Equal(0.25, RoundTrip(new Percent(25, PercentType.ZeroToHundred)).Value, 12);
            // The unit and the exponent survive the round trip, including -1 from Invert. A
            // derived product keeps its combined symbol, giving "6 m·s".
            var plain = RoundTrip(new Quantity(3, Unit.Torr, 2));
            Assert.Equal(Unit.Torr, plain.Unit);
            Assert.Equal(2, plain.Exponent);
            Assert.Equal(-1, RoundTrip(new Time(4).Invert()).Exponent);
            Assert.Equal("6 m·s", RoundTrip(new Length(2) * new Time(3)).ToString());
        }
    }

    /// <summary>
    /// Angle.
    /// </summary>
    public class AngleTests
    {
        [Fact]
        public void ConvertsFormatsAndParsesAngles()
        {
            // 90 degrees is stored as π/2 radians, and ToString(Degrees) converts it back to "90
            // °".
            var angle = new Angle(90, AngleUnit.Degrees);
            Assert.Equal(Math.PI / 2, angle.Value, 12);
            Assert.Equal(90, angle.GetValue(AngleUnit.Degrees), 9);
            Assert.Equal("90 °", angle.ToString(AngleUnit.Degrees));

            Angle parsed;
            // With DegreeAngle given as the unit, a bare number is read as degrees. The overload
            // without a unit reads back the angle's own text.
            Assert.True(Angle.TryParse("90", Unit.DegreeAngle, out parsed));
            Assert.Equal(Math.PI / 2, parsed.Value, 12);
            Assert.True(Angle.TryParse(angle.ToString(), out parsed));
            Assert.Equal(angle.Value, parsed.Value, 12);

            // TypeDescriptor finds AngleTypeConverter for Angle. "500 mrad" converts to 0.5 rad,
            // and 0.5 rad converts back to text with the milli prefix.
            var converter = TypeDescriptor.GetConverter(typeof(Angle));
            Assert.IsType<AngleTypeConverter>(converter);
            Assert.Equal(0.5, ((Angle)converter.ConvertFrom("500 mrad")).Value, 12);
            Assert.Equal("500 mrad", converter.ConvertToString(new Angle(0.5)));
        }

        [Fact]
        public void NormalizesAndComparesNormalized()
        {
            // Normalizing maps 3π to π and leaves −π/2 negative. Passing true shifts −π/2 by 2π to
            // 3π/2.
            Assert.Equal(Math.PI, new Angle(3 * Math.PI).GetNormalizedAngle().Value, 12);
            Assert.Equal(-Math.PI / 2, new Angle(-Math.PI / 2).GetNormalizedAngle().Value, 12);
            Assert.Equal(3 * Math.PI / 2, new Angle(-Math.PI / 2).GetNormalizedAngle(true).Value, 12);
            // The comparison normalizes both sides first, so 3π and π compare equal and π/2 does
            // not. A null angle throws ArgumentNullException.
            Assert.Equal(0, new Angle(3 * Math.PI).CompareToNormalized(new Angle(Math.PI), 1e-9));
            Assert.Equal(0, new Angle(3 * Math.PI).CompareToNormalized(100u, new Angle(Math.PI)));
            Assert.NotEqual(0, new Angle(3 * Math.PI).CompareToNormalized(100u, new Angle(Math.PI / 2)));
            Assert.Throws<ArgumentNullException>(() => new Angle(1.0).CompareToNormalized(1u, null));
        }

        [Fact]
        public void AngleArithmetic()
        {
            Assert.Equal(3 * Math.PI, (new Angle(Math.PI) + new Angle(2 * Math.PI)).Value, 12);
            Assert.Equal(1, (new Angle(3.0) - new Angle(2.0)).Value, 12);
            Assert.Equal(4, (2 * new Angle(2.0)).Value, 12);
            Assert.Equal(0.5, (new Angle(2.0) / 4).Value, 12);
            Assert.Equal(-2, (-new Angle(2.0)).Value, 12);
            Assert.True(new Angle(1.0) < new Angle(2.0));
            Assert.Equal(0.5, (2 / new Angle(4.0)).Value, 12);
            var angle = new Angle(1.0);
            // ++ and -- change the value by one radian, and the postfix forms return the value
            // from before the change.
            var before = angle++;
            Assert.Equal(1, before.Value);
            Assert.Equal(2, angle.Value);
            before = angle--;
            Assert.Equal(2, before.Value);
            Assert.Equal(1, angle.Value);
            // A null operand throws. FromQuantity accepts a radian quantity but rejects a degree
            // one instead of converting it.
            Assert.Throws<ArgumentNullException>(() => new Angle(1.0) + null);
            Assert.Throws<ArgumentException>(() => Angle.FromQuantity(new Quantity(1, Unit.DegreeAngle)));
            Assert.Equal(1, Angle.FromQuantity(new Quantity(1, Unit.Radian)).Value);
        }

        [Fact]
        public void AngleXmlRoundTrip()
        {
            // A set value reads back as written. The following lines show an unset Length behaving
            // like an unset Angle.
            Assert.Equal(0.25, QuantityXmlTests.RoundTrip(new Angle(0.25), new Angle()).Value);
            // An unset value is written as an empty element, which leaves the value as it is.
            Assert.Equal(1, QuantityXmlTests.RoundTrip(new Angle(), new Angle(1.0)).Value);
            Assert.Equal(2, QuantityXmlTests.RoundTrip(new Length(), new Length(2.0)).Value);
        }
    }

    /// <summary>
    /// Percent.
    /// </summary>
    public class PercentTests
    {
        [Fact]
        public void PercentScalesAndFormats()
        {
            // 25 in ZeroToHundred is stored as the fraction 0.25, which ToString shows as "25 %".
            var percent = new Percent(25, PercentType.ZeroToHundred);
            Assert.Equal(0.25, percent.GetValue(PercentType.ZeroToOne), 12);
            Assert.Equal(25, percent.GetValue(PercentType.ZeroToHundred), 9);
            Assert.Equal("25 %", percent.ToString(CultureInfo.InvariantCulture));
            Assert.Equal("25.0 %", percent.ToString("F1"));
            Assert.Equal("25 %", percent.ToString(null, CultureInfo.InvariantCulture));
            // Arithmetic works on the stored fraction: 0.25 + 0.05 = 0.3, 0.25 × 2 = 0.5 and 1 −
            // 0.25 = 0.75. ++ adds 1 to the fraction, giving 1.25, which is 125 %.
            Assert.Equal(0.3, (percent + 0.05).Value, 12);
            Assert.Equal(0.5, (percent * 2).Value, 12);
            Assert.Equal(0.75, (1 - percent).Value, 12);
            var before = percent++;
            Assert.Equal(0.25, before.Value, 12);
            Assert.Equal(1.25, percent.Value, 12);
            before = percent--;
            Assert.Equal(1.25, before.Value, 12);
            Assert.Equal(0.25, percent.Value, 12);
            // FromQuantity accepts only the Percent unit, and a Length throws. Add rejects a null
            // operand.
            Assert.Equal(0.25, Percent.FromQuantity(new Quantity(0.25, Unit.Percent)).Value);
            Assert.Throws<ArgumentException>(() => Percent.FromQuantity(new Length(1)));
            Assert.Throws<ArgumentNullException>(() => Percent.Add(null, percent));
        }

        [Fact]
        public void PercentXmlRoundTrip()
        {
            // A value set as ZeroToOne 0.4 reads back as 0.4.
            Assert.Equal(0.4, QuantityXmlTests.RoundTrip(new Percent(0.4, PercentType.ZeroToOne), new Percent()).Value);

            // An unset value is written as an empty element, which is read past.
            var reader = XmlReader.Create(new StringReader("<R><P/><L>3</L></R>"));
            // ReadToDescendant places the reader on P. After ReadXml the reader must stand on the
            // next sibling L, so an enclosing reader can go on.
            reader.ReadToDescendant("P");
            new Percent().ReadXml(reader);
            Assert.Equal("L", reader.Name);
        }
    }
}
