/*
 * Runs a few quantity calculations and prints the results, with the runtime type of each product
 * and quotient, then writes a StageLocation's properties to XML and reads them back into a new
 * StageLocation.
 */
using System;
using System.IO;
using System.Xml;
using Rendario.Common.Quantities;
using Rendario.Common.Quantities.Positioning;
using Rendario.Common.StageLocationBundle;
using Rendario.Common.Types;

/// <summary>
/// Shows what the library computes from a few values.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Length length;
        Length.TryParse("11.2 mm", out length);
        Console.WriteLine("\"11.2 mm\" parsed: {0} m, shown as {1}", length.Value, length);

        var sum = length + new Length(3, SIPrefix.Milli);
        Console.WriteLine("11.2 mm + 3 mm = {0}", sum);

        // 11.2 mm × 11.2 mm is 125.44 mm², or 0.00012544 m²; the printed type name shows which
        // class the product became.
        var area = length * length;
        Console.WriteLine("11.2 mm x 11.2 mm = {0} ({1})", area, area.GetType().Name);

        // 100 / 9.58 gives about 10.44 m/s.
        var velocity = new Length(100) / new Time(9.58);
        Console.WriteLine("100 m / 9.58 s = {0} ({1})", velocity, velocity.GetType().Name);

        var angle = new Angle(30, AngleUnit.Degrees);
        Console.WriteLine("30 degrees = {0} = {1}", angle, angle.ToString(AngleUnit.Degrees));

        var r1 = new Rectangle<Length>(new Length(0), new Length(0), new Length(10), new Length(10));
        var r2 = new Rectangle<Length>(new Length(5), new Length(5), new Length(10), new Length(10));
        Console.WriteLine("{0} intersected with {1} = {2}", r1, r2, Rectangle<Length>.Intersect(r1, r2));

        var line1 = new LinearModel(2, 1);
        var line2 = new LinearModel(-1, 4);
        // Solving 2x + 1 = -x + 4 gives x = 1 and y = 3.
        Console.WriteLine("y = 2x + 1 meets y = -x + 4 at {0}", line1.GetIntersection(line2));

        var location = new StageLocation();
        location.SetDynamicProperty("X", new Length(1.5, SIPrefix.Milli));
        location.SetDynamicProperty("Tilt", new Angle(2, AngleUnit.Degrees));
        location.SetDynamicProperty("Label", "Sample A");
        var text = new StringWriter();
        using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
        {
            // Main writes the enclosing element itself, and WriteXml writes inside it.
            writer.WriteStartElement("StageLocation");
            location.WriteXml(writer);
            writer.WriteEndElement();
        }

        // The using block has ended, so the writer has been disposed and flushed into text before
        // it is printed.
        Console.WriteLine("StageLocation as XML:");
        Console.WriteLine(text);
        var copy = new StageLocation();
        copy.ReadXml(XmlReader.Create(new StringReader(text.ToString())));
        // Each value is read back under the key it was stored with, as the type it was stored as.
        Console.WriteLine(
            "Read back: X = {0}, Tilt = {1}, Label = {2}",
            copy.GetDynamicProperty<Length>("X"),
            copy.GetDynamicProperty<Angle>("Tilt").ToString(AngleUnit.Degrees),
            copy.GetDynamicProperty<string>("Label"));
    }
}
