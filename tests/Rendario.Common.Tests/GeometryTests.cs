/*
 * Tests for geometry built from quantities: generic rectangles, sizes and points with set
 * operations, conversion to WPF types and XML round-trips; length vectors and sizes with
 * arithmetic, empty states and side checks; and the line, segment and circle types. Expected
 * values are worked by hand from small integer coordinates in meters. Every XML test goes through
 * the Xml helper, which writes a composite inside an Item element and reads it back through the
 * custom serialization interface.
 */
namespace Rendario.Common.Tests
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Xml;

    using Rendario.Common.Quantities;
    using Rendario.Common.Quantities.CompositeQuantities;
    using Rendario.Common.Quantities.Positioning;
    using Rendario.Common.Types;

    using Xunit;

    internal static class Xml
    {
        /// <summary>
        /// Writes the composite inside an element and reads it back into a new one.
        /// </summary>
        public static T RoundTrip<T>(T source, out string xml)
            where T : struct, ICompositeQuantityCustomSerialization
        {
            // Declaration omitted so the captured text holds only the Item element, which lets
            // tests compare it as a whole.
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("Item");
                source.CustomWriteXml(writer);
                writer.WriteEndElement();
            }

            xml = text.ToString();
            // Assigning default(T) to the interface boxes the struct; CustomReadXml fills in the
            // boxed copy, and the cast unboxes it.
            ICompositeQuantityCustomSerialization target = default(T);
            // The reader starts before the Item element, so CustomReadXml has to move onto it
            // itself.
            target.CustomReadXml(XmlReader.Create(new StringReader(xml)));
            return (T)target;
        }
    }

    /// <summary>
    /// Rectangles, sizes and points of quantities.
    /// </summary>
    public class RectangleTests
    {
        /// <summary>
        /// Shorthand for a Length in meters.
        /// </summary>
        private static Length L(double value)
        {
            return new Length(value);
        }

        private static Rectangle<Length> Rect(double x, double y, double width, double height)
        {
            return new Rectangle<Length>(L(x), L(y), L(width), L(height));
        }

        [Fact]
        public void RectangleGeometry()
        {
            var r1 = Rect(0, 0, 10, 10);
            var r2 = Rect(5, 5, 10, 10);
            // Squares 0..10 and 5..15 overlap in 5..10, a 5 by 5 rectangle at (5,5); their union
            // spans 0..15.
            Assert.Equal(Rect(5, 5, 5, 5), Rectangle<Length>.Intersect(r1, r2));
            Assert.Equal(Rect(0, 0, 15, 15), Rectangle<Length>.Union(r1, r2));
            Assert.True(r1.IntersectsWith(r2));
            // Index 1 of GetPoints is the corner at (X + Width, Y), here (10, 0).
            Assert.Equal(new Point<Length>(L(10), L(0)), r1.GetPoints()[1]);
            Assert.IsType<Length>(r1.Right);

            // Inflate widens both sides: X 10 - 1 = 9, Width 4 + 2 = 6; Y 10 - 2 = 8, Height 4 + 4
            // = 8. Offset then moves the local copy by (1, 2) without changing its size.
            var inflated = Rectangle<Length>.Inflate(Rect(10, 10, 4, 4), L(1), L(2));
            Assert.Equal(Rect(9, 8, 6, 8), inflated);
            inflated.Offset(new Point<Length>(L(1), L(2)));
            Assert.Equal(Rect(10, 10, 6, 8), inflated);

            // Explicit conversions to WPF types drop the units, leaving the values in meters.
            Assert.Equal(new System.Windows.Rect(5, 5, 5, 5), (System.Windows.Rect)Rectangle<Length>.Intersect(r1, r2));
            var size = new Size<Length>(L(3), L(4));
            Assert.Equal(new System.Windows.Size(3, 4), (System.Windows.Size)size);
            // A size also converts to a WPF Point, width as X and height as Y.
            Assert.Equal(new System.Windows.Point(3, 4), (System.Windows.Point)size);
            Assert.Equal(new Size<Length>(L(6), L(8)), size + size);
        }

        [Fact]
        public void ContainsIsHalfOpenForPointsAndInclusiveForRectangles()
        {
            var r = Rect(0, 0, 10, 10);
            // Points are tested half-open: the left edge at x = 0 is inside, the right edge at x =
            // 10 is not.
            Assert.True(r.Contains(L(0), L(0)));
            Assert.False(r.Contains(L(10), L(5)));
            Assert.True(r.Contains(new Point<Length>(L(9.9), L(9.9))));
            // Rectangles are tested inclusively: 5 + 5 reaches the edge at 10 and fits, 5 + 6 = 11
            // does not.
            Assert.True(r.Contains(r));
            Assert.True(r.Contains(Rect(5, 5, 5, 5)));
            Assert.False(r.Contains(Rect(5, 5, 6, 5)));
        }

        [Fact]
        public void TouchingEdgesGiveEmpty()
        {
            var left = Rect(0, 0, 10, 10);
            var right = Rect(10, 0, 10, 10);
            // Sharing only the edge x = 10 is no overlap, so Intersect gives Empty, whose fields
            // are null.
            Assert.False(left.IntersectsWith(right));
            Assert.True(Rectangle<Length>.Intersect(left, right).IsEmpty);
            // The instance Intersect replaces left in place, so its X becomes null.
            left.Intersect(right);
            Assert.Null(left.X);
            Assert.Equal("{X=,Y=,Width=,Height=}", Rectangle<Length>.Empty.ToString());
        }

        [Fact]
        public void EqualityComparesEveryField()
        {
            // Equality compares all four fields, and an object of another type is never equal.
            Assert.True(Rect(1, 2, 3, 4) == Rect(1, 2, 3, 4));
            Assert.True(Rect(1, 2, 3, 4) != Rect(2, 2, 3, 4));
            Assert.False(Rect(1, 2, 3, 4).Equals(Rect(1, 2, 3, 5)));
            Assert.False(Rect(1, 2, 3, 4).Equals("rectangle"));
            // Pins the exact hash of one rectangle, so any change to how the hash combines fields
            // fails here.
            Assert.Equal(1 << 26, Rect(0, 0, 1, 0).GetHashCode());
            Assert.True(new Point<Length>(L(1), L(2)) != new Point<Length>(L(2), L(1)));
            // Point subtraction works per component: (3 - 1, 4 - 2) = (2, 2).
            Assert.Equal(new Point<Length>(L(2), L(2)), new Point<Length>(L(3), L(4)) - new Point<Length>(L(1), L(2)));
        }

        [Fact]
        public void RectangleAndSizeXmlRoundTrip()
        {
            string xml;
            var read = Xml.RoundTrip(Rect(0.001, -0.5, 2, 1500), out xml);
            // Each field is written as text with a prefix chosen from its value: 0.001 m becomes
            // "1 mm".
            Assert.Contains("<X>1 mm</X>", xml);
            Assert.Equal(Rect(0.001, -0.5, 2, 1500), read);

            // Sizes are generic over the quantity, so Angle and Time sizes round-trip the same
            // way.
            var size = Xml.RoundTrip(new Size<Angle>(new Angle(0.5), new Angle(1.0)), out xml);
            Assert.Equal(new Size<Angle>(new Angle(0.5), new Angle(1.0)), size);
            var times = new Size<Time>(new Time(0.25), new Time(2));
            Assert.Equal(times, Xml.RoundTrip(times, out xml));

            // Nothing is written for a rectangle with an unset field.
            Xml.RoundTrip(new Rectangle<Length>(L(1), L(1), L(1), new Length()), out xml);
            Assert.Equal("<Item />", xml);
            // A rectangle of the base Quantity type cannot be read, since there is no concrete
            // quantity to create.
            Assert.Throws<NotSupportedException>(() => new Rectangle<Quantity>().CustomReadXml(XmlReader.Create(new StringReader("<R/>"))));
        }
    }

    /// <summary>
    /// Length vectors and sizes.
    /// </summary>
    public class CompositeTests
    {
        [Fact]
        public void VectorsAndSizesOfLengths()
        {
            // (1, 2) + (2, 2) = (3, 4), whose length is 5, dot product with itself 25 and unit
            // vector (0.6, 0.8).
            var v = new Vector2DLength(1, 2) + new Vector2DLength(2, 2);
            Assert.Equal(new Vector2DLength(3, 4), v);
            Assert.Equal(5, v.Length.Value, 12);
            Assert.Equal(25, Vector2DLength.DotProduct(v, v).Value, 12);
            Assert.Equal(new Vector2DLength(0.6, 0.8), v.Normalized());
            // Rotating (1, 0) by 90 degrees gives (0, 1), compared to 12 digits because of
            // floating-point error.
            var rotated = new Vector2DLength(1, 0).Rotated(new Angle(90, AngleUnit.Degrees));
            Assert.Equal(0, rotated.X.Value, 12);
            Assert.Equal(1, rotated.Y.Value, 12);
            Assert.Equal(90, Vector2DLength.AngleBetween(new Vector2DLength(1, 0), new Vector2DLength(0, 1)).GetValue(AngleUnit.Degrees), 9);

            // With the milli prefix the sides are 0.002 and 0.003 m, so the area is 6e-6 m², typed
            // as Area.
            var size = new Size2DLength(2, 3, SIPrefix.Milli);
            Assert.IsType<Area>(size.Area);
            Assert.Equal(6e-6, size.Area.Value, 15);

            var box = new Size3DLength(2, 3, 4);
            Assert.Equal(24, box.Volume.Value, 12);

            var vector3D = new Vector3DLength(new Length(1.0), new Length(2.0), new Length(3.0));
            // XZ and YZ each drop one component of the 3D vector.
            Assert.Equal(new Vector2DLength(1, 3), vector3D.XZ);
            Assert.Equal(new Vector2DLength(2, 3), vector3D.YZ);
        }

        [Fact]
        public void VectorArithmeticAndState()
        {
            var v = new Vector2DLength(1, 2);
            // MultiplyBy and DivideBy change the vector in place, bringing it back to (1, 2);
            // adding a scalar adds it to each component.
            v.MultiplyBy(3);
            Assert.Equal(new Vector2DLength(3, 6), v);
            v.DivideBy(3);
            Assert.Equal(new Vector2DLength(4, 5), v + 3);
            Assert.Equal(new Vector2DLength(-1, -2), -v);
            Assert.Equal(new Vector2DLength(0, 1), v - 1);
            // The default struct equals Zero, while Empty is a separate state that prints "Empty";
            // a component cannot be set to null.
            Assert.Equal(Vector2DLength.Zero, default(Vector2DLength));
            Assert.True(Vector2DLength.Empty.IsEmpty);
            Assert.Equal("Empty", Vector2DLength.Empty.ToString());
            Assert.Equal("[1 m, 2 m]", v.ToString());
            Assert.Throws<NotSupportedException>(() => v.X = null);
            Assert.Equal(new Vector3DLength(new Length(2.0), new Length(2.0), new Length(2.0)), new Vector3DLength(new Length(1.0), new Length(1.0), new Length(1.0)) + 1);
        }

        [Fact]
        public void SizesRejectNegativeSides()
        {
            // Negative sides throw, also when a subtraction takes a side below zero (1 - 2 = -1);
            // a null side throws NotSupportedException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Size2DLength(-1, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Size2DLength(1, 1) - 2);
            Assert.Throws<NotSupportedException>(() => new Size3DLength(null, new Length(1.0), new Length(1.0)));
            Assert.True(Size2DLength.Empty.IsEmpty);
            // Scalar multiplication and division apply to each side.
            Assert.Equal(new Size2DLength(4, 6), new Size2DLength(2, 3) * 2);
            Assert.Equal(new Size2DLength(1, 1.5), new Size2DLength(2, 3) / 2);
            Assert.Equal(new Size3DLength(3, 4, 5), new Size3DLength(1, 2, 3) + 2);
            Assert.Equal(new System.Windows.Size(2, 3), (System.Windows.Size)new Size2DLength(2, 3));
        }

        [Fact]
        public void CompositesXmlRoundTrip()
        {
            string xml;
            var vector = Xml.RoundTrip(new Vector2DLength(1.5, -2, SIPrefix.Micro), out xml);
            // The micro prefix is written as "μm", X before Y.
            Assert.Equal("<Item><X>1.5 μm</X><Y>-2 μm</Y></Item>", xml);
            Assert.Equal(new Vector2DLength(1.5, -2, SIPrefix.Micro), vector);

            // A kilo size reads back equal to 2000 by 3000 meters, so equality compares values,
            // not the prefix used.
            Assert.Equal(new Size2DLength(2000, 3000), Xml.RoundTrip(new Size2DLength(2, 3, SIPrefix.Kilo), out xml));
            Assert.Equal(new Size3DLength(1, 2, 3, SIPrefix.Milli), Xml.RoundTrip(new Size3DLength(1, 2, 3, SIPrefix.Milli), out xml));

            // A NaN side is not written and reads back as NaN.
            var size = Xml.RoundTrip(new Size2DLength(new Length(double.NaN), new Length(2.0)), out xml);
            Assert.True(double.IsNaN(size.Width.Value));
            Assert.Equal(2, size.Height.Value);
            Assert.True(Xml.RoundTrip(Size2DLength.Empty, out xml).IsEmpty);
            // Height written before Width throws XmlException, so the reader expects Width first.
            Assert.Throws<XmlException>(() => new Size2DLength().CustomReadXml(XmlReader.Create(new StringReader("<S><Height>1 m</Height><Width>1 m</Width></S>"))));
        }
    }

    /// <summary>
    /// Lines, segments and circles.
    /// </summary>
    public class PositioningTests
    {
        /// <summary>
        /// Shorthand for a point in meters.
        /// </summary>
        private static Point<Length> P(double x, double y)
        {
            return new Point<Length>(new Length(x), new Length(y));
        }

        [Fact]
        public void LinesIntersectProjectAndMeasure()
        {
            // Slope 2 through (1, 5) gives intercept 5 - 2 × 1 = 3; y = 2x + 1 and y = -x + 4 meet
            // at x = 1, y = 3.
            var line = new LinearModel(2, P(1, 5));
            Assert.Equal(2, line.Slope, 12);
            Assert.Equal(3, line.Intercept.Value, 12);
            Assert.Equal(P(1, 3), new LinearModel(2, 1).GetIntersection(new LinearModel(-1, 4)));

            // The model through (0,0) and (2,2) has slope 1: (0, 2) projects to (1, 1) at distance
            // √2, and a point on the line has distance 0.
            var diagonal = new LinearModel(new LineSegment(P(0, 0), P(2, 2)));
            Assert.Equal(P(1, 1), diagonal.GetProjection(P(0, 2)));
            Assert.Equal(Math.Sqrt(2), diagonal.GetDistance(P(0, 2)).Value, 12);
            Assert.Equal(0, diagonal.GetDistance(P(3, 3)).Value);
            Assert.Equal(7, diagonal.Compute(new Length(7.0)).Value, 12);
            Assert.Equal(-4, diagonal.ComputeX(new Length(-4.0)).Value, 12);
            // ContainsPoint covers the whole line, so (5, 5) counts although it lies past the
            // segment's end.
            Assert.True(diagonal.ContainsPoint(P(5, 5)));
        }

        [Fact]
        public void VerticalHorizontalAndParallelLines()
        {
            // On the vertical line x = 2, TryCompute returns false and Compute throws, while
            // ComputeX gives 2 for any y; distance to (5, 1) is 5 - 2 = 3.
            var vertical = new LinearModel(new LineSegment(P(2, 0), P(2, 5)));
            Assert.True(vertical.IsVertical);
            Length y;
            Assert.False(vertical.TryCompute(new Length(2.0), out y));
            Assert.Throws<InvalidOperationException>(() => vertical.Compute(new Length(2.0)));
            Assert.Equal(2, vertical.ComputeX(new Length(9.0)).Value, 12);
            Assert.Equal(3, vertical.GetDistance(P(5, 1)).Value, 12);

            // For y = 4, ComputeX throws and projection keeps x, so (7, 1) projects to (7, 4).
            var horizontal = new LinearModel(0, 4);
            Assert.True(horizontal.IsHorizontal);
            Assert.Throws<InvalidOperationException>(() => horizontal.ComputeX(new Length(1.0)));
            Assert.Equal(P(7, 4), horizontal.GetProjection(P(7, 1)));
            Assert.Equal(P(2, 4), vertical.GetIntersection(horizontal));

            // Parallel lines give a point at positive infinity instead of throwing.
            var parallel = new LinearModel(0, 1).GetIntersection(horizontal);
            Assert.True(double.IsPositiveInfinity(parallel.X.Value));
        }

        [Fact]
        public void SegmentsMeasureResizeAndContain()
        {
            // The 3-4-5 segment has length 5, slope 4/3 and midpoint (1.5, 2); unlike the line
            // model, ContainsPoint rejects (6, 8) beyond the end.
            var segment = new LineSegment(P(0, 0), P(3, 4));
            Assert.Equal(5, segment.Length.Value, 12);
            Assert.Equal(4.0 / 3, segment.Slope, 12);
            Assert.Equal(P(1.5, 2), segment.GetMidPoint());
            Assert.True(segment.ContainsPoint(P(1.5, 2)));
            Assert.False(segment.ContainsPoint(P(6, 8)));

            Point<Length> crossing;
            // y = 2 crosses the segment at x = 1.5; y = 9 lies past its end, so the call returns
            // false.
            Assert.True(segment.TryGetIntersection(new LinearModel(0, 2), out crossing));
            Assert.Equal(P(1.5, 2), crossing);
            Assert.False(segment.TryGetIntersection(new LinearModel(0, 9), out crossing));

            // Resize keeps P1 and the direction and moves P2 to length 10: (3, 4) × 2 = (6, 8).
            segment.Resize(new Length(10.0));
            Assert.Equal(P(6, 8), segment.P2);
            // A vertical segment has slope +∞ and a zero-length one NaN (0/0); equality depends on
            // point order.
            Assert.Equal(double.PositiveInfinity, new LineSegment(P(1, 0), P(1, 2)).Slope);
            Assert.True(double.IsNaN(new LineSegment(P(1, 1), P(1, 1)).Slope));
            Assert.Equal(new LineSegment(P(0, 0), P(1, 1)), new LineSegment(P(0, 0), P(1, 1)));
            Assert.NotEqual(new LineSegment(P(0, 0), P(1, 1)), new LineSegment(P(1, 1), P(0, 0)));
        }

        [Fact]
        public void CirclesGiveBothCoordinatesOrNull()
        {
            // Radius 5 at (1, 0): for y = 3, x = 1 ± 4, larger root first; for x = 6, x - 1 = 5,
            // so both y are 0.
            var circle = new Circle(new Length(5.0), P(1, 0));
            var xs = circle.CalculateX(new Length(3.0));
            Assert.Equal(5, xs.Item1.Value, 12);
            Assert.Equal(-3, xs.Item2.Value, 12);
            var ys = circle.CalculateY(new Length(6.0));
            Assert.Equal(0, ys.Item1.Value, 12);
            Assert.Equal(0, ys.Item2.Value, 12);
            // y = 5.5 and x - 1 = -5.5 lie outside the radius, so no root exists and the result is
            // null.
            Assert.Null(circle.CalculateX(new Length(5.5)));
            Assert.Null(circle.CalculateY(new Length(-4.5)));
        }
    }
}
