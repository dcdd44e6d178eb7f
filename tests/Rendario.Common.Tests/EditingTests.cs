/*
 * Tests for editing quantities: the type converter that quantity types report through
 * TypeDescriptor, which formats, parses and creates quantities; the helper that converts text to a
 * target type and reports success; and a formatter attached to a WinForms binding. The formatter
 * shows a Length on a double or text control in a prefixed unit and turns edits back into a Length
 * on the source.
 */
namespace Rendario.Common.Tests
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Rendario.Common.Quantities;
    using Rendario.Common.Quantities.Helpers;
    using Rendario.Common.Types;

    using Xunit;

    /// <summary>
    /// A control that shows and edits a plain double.
    /// </summary>
    public class AmountControl : Control
    {
        /// <summary>
        /// A plain double, so the binding must convert between it and the Length on Stage.
        /// </summary>
        public double Amount { get; set; }
    }

    /// <summary>
    /// Binding source; a binding writes back by setting Position, and the tests then check its type
    /// and value.
    /// </summary>
    public class Stage
    {
        public Length Position { get; set; }
    }

    /// <summary>
    /// Editing support.
    /// </summary>
    public class EditingTests
    {
        [Fact]
        public void TypeConvertersWriteReadAndCreateQuantities()
        {
            var converter = TypeDescriptor.GetConverter(typeof(Mass));
            Assert.IsType<QuantityTypeConverter>(converter);
            Assert.Equal("2.5 kg", converter.ConvertToString(new Mass(2.5)));
            // The converter for the base Quantity type is expected not to convert from text,
            // unlike the one for a concrete quantity.
            Assert.False(TypeDescriptor.GetConverter(typeof(Quantity)).CanConvertFrom(typeof(string)));
            Assert.True(converter.GetCreateInstanceSupported(null));
            Assert.NotNull(converter.GetProperties(new Mass(2.5))["Value"]);

            // The created type follows the Unit entry: Meter gives a Length even though the
            // converter was obtained for Mass.
            var created = converter.CreateInstance(null, new Hashtable { { "Unit", Unit.Meter }, { "Value", 2.0 } });
            Assert.Equal(new Length(2.0), created);
            // 90 degrees is stored as π/2, so an Angle's Value is in radians whatever unit it was
            // created from.
            created = converter.CreateInstance(null, new Hashtable { { "Unit", Unit.DegreeAngle }, { "Value", 90.0 } });
            Assert.Equal(Math.PI / 2, ((Angle)created).Value, 12);

            // "1.5 mm" parses to 0.0015 meters; text with no number or unit throws
            // NotSupportedException.
            Assert.Equal(new Length(0.0015), TypeDescriptor.GetConverter(typeof(Length)).ConvertFrom("1.5 mm"));
            Assert.Throws<NotSupportedException>(() => TypeDescriptor.GetConverter(typeof(Length)).ConvertFrom("far"));
        }

        [Fact]
        public void TypeConverterHelperCallsTryParse()
        {
            object value;
            Assert.True(TypeConverterHelper.TryConvertValue("1.5 mm", typeof(Length), out value));
            Assert.Equal(new Length(0.0015), value);
            Assert.True(TypeConverterHelper.TryConvertValue("12", typeof(int?), out value));
            Assert.Equal(12, value);
            // Empty text counts as success for a nullable target and gives null; text that fails
            // to parse returns false and leaves 0.
            Assert.True(TypeConverterHelper.TryConvertValue(string.Empty, typeof(int?), out value));
            Assert.Null(value);
            Assert.False(TypeConverterHelper.TryConvertValue("x", typeof(int?), out value));
            Assert.Equal(0, value);
            Assert.False(TypeConverterHelper.TryConvertValue("Monday", typeof(DayOfWeek), out value));

            Angle angle;
            // The generic overload types the result: "250 mrad" gives 0.25 rad.
            Assert.True(TypeConverterHelper.TryConvertValue("250 mrad", out angle));
            Assert.Equal(0.25, angle.Value, 12);
            string text;
            // Strings pass through unchanged, surrounding spaces included.
            Assert.True(TypeConverterHelper.TryConvertValue(" a ", out text));
            Assert.Equal(" a ", text);
        }

        [Fact]
        public void QuantityFormatterShowsAndParsesPrefixedNumbers()
        {
            var stage = new Stage { Position = new Length(0.0025) };
            using (var control = new AmountControl { BindingContext = new BindingContext() })
            {
                var binding = new Binding("Amount", stage, "Position");
                // The formatter is attached to the binding before the binding is added to the
                // control, and the instance is not kept; with the milli prefix, 0.0025 m is shown
                // as 2.5.
                new QuantityFormatter(binding, SIPrefix.Milli);
                control.DataBindings.Add(binding);
                control.CreateControl();
                Assert.Equal(2.5, control.Amount, 12);

                // Writing 4 back through the binding gives a Length of 0.004 m.
                control.Amount = 4;
                binding.WriteValue();
                Assert.IsType<Length>(stage.Position);
                Assert.Equal(0.004, stage.Position.Value, 15);
            }

            // A text box hands on the typed text.
            using (var box = new TextBox { BindingContext = new BindingContext() })
            {
                var binding = new Binding("Text", stage, "Position");
                new QuantityFormatter(binding, SIPrefix.Milli);
                box.DataBindings.Add(binding);
                box.CreateControl();
                // Text typed into the box is read in the same prefix, so "5" becomes 0.005 m.
                box.Text = "5";
                binding.WriteValue();
                Assert.Equal(0.005, stage.Position.Value, 15);
            }
        }
    }
}
