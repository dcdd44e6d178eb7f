/*
 * Tests that property sets survive an XmlSerializer round trip and keep their rules for names,
 * values and copies. Write serializes a set as its runtime type and Read deserializes into a
 * caller-chosen type. Property builds the raw XML of one dynamic property, so tests can also feed
 * hand-made documents. MarkedLocation adds C# properties to a FlexiblePropertySet, some marked
 * XmlOptIn, which lets the tests show which of them are written, read back, copied and protected
 * against clashing dynamic names.
 */
namespace Rendario.Common.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.IO;
    using System.Xml.Serialization;

    using Rendario.Common.Quantities;
    using Rendario.Common.Quantities.CompositeQuantities;
    using Rendario.Common.StageLocationBundle;
    using Rendario.Common.Types;

    using Xunit;

    /// <summary>
    /// A set with C# properties that travel with it, as a caller of the library writes one.
    /// </summary>
    public class MarkedLocation : FlexiblePropertySet
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build the object when reading.
        /// </summary>
        public MarkedLocation()
        {
        }

        /// <summary>
        /// The base constructor copies both the opt-in properties and the dynamic entries; SetsCopy
        /// shows that the copy's dictionary is separate from the source's.
        /// </summary>
        public MarkedLocation(MarkedLocation other) : base(other)
        {
        }

        /// <summary>
        /// Properties marked XmlOptIn are written to and read from the XML along with the dynamic
        /// entries, and their names cannot be reused as dynamic property names.
        /// </summary>
        [XmlOptIn]
        public Length Height { get; set; }

        [XmlOptIn]
        public int Slot { get; set; }

        /// <summary>
        /// Without XmlOptIn this property is left out of the XML, so it is null after reading.
        /// </summary>
        public string NotSaved { get; set; }
    }

    /// <summary>
    /// Property sets.
    /// </summary>
    public class PropertySetTests
    {
        /// <summary>
        /// The serializer is built from the runtime type, so a MarkedLocation is written with its
        /// opt-in properties rather than only as the declared base type.
        /// </summary>
        private static string Write(FlexiblePropertySet set)
        {
            var text = new StringWriter();
            new XmlSerializer(set.GetType()).Serialize(text, set);
            return text.ToString();
        }

        private static T Read<T>(string xml)
        {
            // XmlSerializer wraps any exception thrown while reading in an
            // InvalidOperationException, which is why the tests below inspect InnerException.
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        private static string Property(string name, string value)
        {
            // Name and value are inserted without escaping, so callers pass only text without XML
            // special characters.
            return "<Property><Name>" + name + "</Name><Value>" + value + "</Value></Property>";
        }

        [Fact]
        public void StageLocationRoundTripsDynamicProperties()
        {
            // Each value has a different kind: number, text, enum, date, quantities, a composite
            // size, and text containing markup or XML special characters that the writer must
            // escape.
            var when = new DateTime(2026, 12, 14, 9, 30, 0);
            var location = new StageLocation();
            location.SetDynamicProperty("Z", 0.25);
            location.SetDynamicProperty("Label", "Sample A");
            location.SetDynamicProperty("Kind", DayOfWeek.Monday);
            location.SetDynamicProperty("Taken", when);
            location.SetDynamicProperty("X", new Length(1.5, SIPrefix.Milli));
            location.SetDynamicProperty("Tilt", new Angle(0.5));
            location.SetDynamicProperty("Field", new Size2DLength(2, 3, SIPrefix.Micro));
            location.SetDynamicProperty("Note", "<b>bold</b>");
            location.SetDynamicProperty("Dwell", new Time(0.25));
            location.SetDynamicProperty("Load", new Mass(0.0015));
            location.SetDynamicProperty("Pair", "Tom & Jerry < 3");

            // After the round trip, each getter converts the stored value to the requested type,
            // and every comparison must match the value that was set.
            var read = Read<StageLocation>(Write(location));

            Assert.Equal(0.25, read.GetDynamicProperty<double>("Z"));
            Assert.Equal("Sample A", read.GetDynamicProperty<string>("Label"));
            Assert.Equal(DayOfWeek.Monday, read.GetDynamicProperty<DayOfWeek>("Kind"));
            Assert.Equal(when, read.GetDynamicProperty<DateTime>("Taken"));
            Assert.Equal(new Length(1.5, SIPrefix.Milli), read.GetDynamicProperty<Length>("X"));
            Assert.Equal(new Angle(0.5), read.GetDynamicProperty<Angle>("Tilt"));
            Assert.Equal(new Size2DLength(2, 3, SIPrefix.Micro), read.GetDynamicProperty<Size2DLength>("Field"));
            Assert.Equal("<b>bold</b>", read.GetDynamicProperty<string>("Note"));
            Assert.Equal(new Time(0.25), read.GetDynamicProperty<Time>("Dwell"));
            Assert.Equal(new Mass(0.0015), read.GetDynamicProperty<Mass>("Load"));
            Assert.Equal("Tom & Jerry < 3", read.GetDynamicProperty<string>("Pair"));
            // Eleven entries were set, so a count of 11 shows that none was lost or added on the
            // way.
            Assert.Equal(11, read.GetDynamicPropertyDictionary().Count);
        }

        [Fact]
        public void DuplicateAndInvalidNamesAreRejectedWithTheirLine()
        {
            var duplicate = "<StageLocation>\n" + Property("X", "1") + "\n" + Property("X", "2") + "\n</StageLocation>";
            var error = Assert.Throws<InvalidOperationException>(() => Read<StageLocation>(duplicate));
            var inner = Assert.IsType<StageLocationDataListSerializationException>(error.InnerException);
            Assert.Equal("Duplicate property: X Line 3, position 2.", inner.Message);

            // A name that starts with a digit is rejected. Only the start of the message is
            // checked, because the position text follows it.
            var invalid = "<StageLocation>\n" + Property("2nd", "1") + "\n</StageLocation>";
            error = Assert.Throws<InvalidOperationException>(() => Read<StageLocation>(invalid));
            Assert.StartsWith("Invalid PropertyName: 2nd. Line 2,", error.InnerException.Message);

            // A child element other than Property is also rejected, with the same inner exception
            // type.
            error = Assert.Throws<InvalidOperationException>(() => Read<StageLocation>("<StageLocation><Item/></StageLocation>"));
            Assert.IsType<StageLocationDataListSerializationException>(error.InnerException);
        }

        [Fact]
        public void ValuesConvertOnRequestOrFail()
        {
            // Values from XML stay as text until they are read. "abc" fails only when it is
            // converted to double, as an ArgumentException.
            var read = Read<StageLocation>("<StageLocation>" + Property("Z", "abc") + Property("N", "42") + "</StageLocation>");
            Assert.Throws<ArgumentException>(() => read.GetDynamicProperty<double>("Z"));
            // A missing name throws KeyNotFoundException from the typed getter, while the Try form
            // returns false.
            Assert.Throws<KeyNotFoundException>(() => read.GetDynamicProperty<double>("Missing"));
            object value;
            Assert.False(read.TryGetDynamicProperty("Missing", typeof(double), out value));

            // The text read from XML converts again when another type is asked for.
            Assert.Equal(42, read.GetDynamicProperty<int>("N"));
            Assert.Equal(42.0, read.GetDynamicProperty<double>("N"));
            // A value set afterwards replaces the text read from XML.
            read.SetDynamicProperty("N", "7");
            Assert.Equal(7, read.GetDynamicProperty<int>("N"));

            // A value set in code as a double is not converted into a Length; asking for one
            // throws ArgumentException.
            var location = new StageLocation();
            location.SetDynamicProperty("Z", 1.0);
            Assert.Throws<ArgumentException>(() => location.GetDynamicProperty<Length>("Z"));
            location.RemoveDynamicProperty("Z");
            Assert.Empty(location.GetDynamicPropertyDictionary());
            // Null can be stored under a name and is read back as null.
            location.SetDynamicProperty("Nothing", null);
            Assert.Null(location.GetDynamicProperty("Nothing", typeof(string)));
        }

        [Fact]
        public void OptInPropertiesTravelWithTheSet()
        {
            // Slot is an opt-in property, so a dynamic property with the same name is refused with
            // DuplicateKeyException.
            var marked = new MarkedLocation { Height = new Length(2.0), Slot = 3, NotSaved = "x" };
            marked.SetDynamicProperty("Extra", "yes");
            Assert.Throws<DuplicateKeyException>(() => marked.SetDynamicProperty("Slot", 4));

            var xml = Write(marked);
            Assert.DoesNotContain("NotSaved", xml);
            var read = Read<MarkedLocation>(xml);
            Assert.Equal(new Length(2.0), read.Height);
            Assert.Equal(3, read.Slot);
            Assert.Null(read.NotSaved);
            // The dictionary holds only dynamic entries; opt-in properties such as Height and Slot
            // do not appear in it.
            Assert.Equal(new Dictionary<string, object> { { "Extra", "yes" } }, read.GetDynamicPropertyDictionary());

            // A property missing from the file is reset to its default.
            var empty = Read<MarkedLocation>("<MarkedLocation />");
            Assert.Equal(0, empty.Slot);
            Assert.Null(empty.Height);
        }

        [Fact]
        public void SetsCopy()
        {
            var marked = new MarkedLocation { Slot = 7 };
            marked.SetDynamicProperty("X", new Length(1.0));
            var copy = new MarkedLocation(marked);
            Assert.Equal(7, copy.Slot);
            // Changing the copy's X leaves the original at 1 m, so the copy holds its own entries.
            copy.SetDynamicProperty("X", new Length(2.0));
            Assert.Equal(new Length(1.0), marked.GetDynamicProperty<Length>("X"));

            // A StageLocation built from a MarkedLocation receives the opt-in Slot as a dynamic
            // entry, readable as int 7, next to the copied X.
            var location = new StageLocation(marked);
            Assert.Equal(new Length(1.0), location.GetDynamicProperty<Length>("X"));
            Assert.Equal(7, location.GetDynamicProperty<int>("Slot"));
        }
    }
}
