/*
 * A LineSegment holds two endpoints as Length points and answers geometric questions about the
 * stretch between them. Length and Slope are computed from the endpoints on each call, and Resize
 * changes only P2, moving it along the line from P1. ContainsPoint and TryGetIntersection build a
 * LinearModel from the segment's slope and P1, then bound that infinite line by distances to the
 * endpoints. Equality is ordered: (P1, P2) and (P2, P1) are different segments, and GetHashCode
 * follows the same order.
 */
namespace Rendario.Common.Quantities.Positioning
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows;

    using Rendario.Common.Types;

    public class LineSegment : IEquatable<LineSegment>
    {
        #region Properties

        public Point<Length> P1 { get; set; }

        public Point<Length> P2 { get; set; }

        public Length Epsilon { get; set; }

        #endregion Properties

        #region Constructor & Destructor

        /// <summary>
        /// Private so that every segment is created with endpoints; the public constructor chains
        /// here to set Epsilon first.
        /// </summary>
        private LineSegment()
        {
            this.Epsilon = new Length(1, SIPrefix.Pico);
        }

        public LineSegment(Point<Length> p1, Point<Length> p2)
            : this()
        {
            this.P1 = p1;
            this.P2 = p2;
        }

        #endregion Constructor & Destructor

        #region Interface Methods

        /// <summary>
        /// Length 
        /// </summary>
        public Length Length
        {
            get
            {
                return new Length((this.P1 - this.P2).Magnitude());
            }
        }

        public double Slope
        {
            get
            {
                // Equal X values mean a vertical segment: the slope is +∞ when P2 lies above P1,
                // -∞ when below, and NaN when both endpoints coincide and no direction exists.
                if (this.P1.X == this.P2.X)
                {
                    if (this.P1.Y == this.P2.Y)
                    {
                        return double.NaN;
                    }

                    return this.P2.Y > this.P1.Y ? double.PositiveInfinity : double.NegativeInfinity;
                }

                // Rise over run from P1 to P2, e.g. (0,0) to (2,1) gives 0.5; swapping the
                // endpoints flips both differences, so the sign stays the same.
                return (this.P2.Y - this.P1.Y) / (this.P2.X - this.P1.X);
            }
        }

        /// <summary>
        /// Resize 
        /// </summary>
        /// <param name="target">The target</param>
        public void Resize(Length target)
        {
            // P1 stays fixed and P2 moves along the line: for P1 (0,0), P2 (3,4) and target 10,
            // the factor is 10/5 = 2, P1-P2 = (-3,-4) becomes (-6,-8), and P2 becomes (0,0) -
            // (-6,-8) = (6,8).
            var factor = target / this.Length;
            var currentDirection = this.P1 - this.P2;
            currentDirection = MultiplyVector(currentDirection, factor);
            this.P2 = this.P1 - currentDirection;
        }

        private static Point<Length> MultiplyVector(Point<Length> p, double scalar)
        {
            // The coordinates pass through System.Windows.Vector as plain doubles, and the scaled
            // result is rebuilt with Length(double) for each axis.
            var vector = new Vector((double)p.X, (double)p.Y);
            vector = vector * scalar;
            return new Point<Length>(new Length(vector.X), new Length(vector.Y));
        }

        /// <summary>
        /// ContainsPoint Check whether a point is in the scope of the LineSegment
        /// </summary>
        /// <param name="point">Point needs to be checked</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "To remind programmer the coming maintainability need")]
        public bool ContainsPoint(Point<Length> point)
        {
            var line = new LinearModel(this);
            // The infinite line through the segment must hold the point within LinearModel's
            // tolerance, and the point must be no farther from either endpoint than the segment is
            // long. For (0,0)-(4,0), the point (2,0) is 2 from each end and passes, while (5,0) is
            // 5 from P1 and fails.
            if (line.ContainsPoint(point))
            {
                var segmentToP1 = new LineSegment(point, this.P1);
                var segmentToP2 = new LineSegment(point, this.P2);
                if (segmentToP1.Length <= this.Length && segmentToP2.Length <= this.Length)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// GetMidPoint
        /// </summary>
        public Point<Length> GetMidPoint()
        {
            // Half the difference is added to P1, e.g. (0,0) and (4,2) give (2,1).
            Length x = this.P1.X + (this.P2.X - this.P1.X) / 2;
            Length y = this.P1.Y + (this.P2.Y - this.P1.Y) / 2;
            return new Point<Length>(x, y);
        }

        /// <summary>
        /// TryGetIntersection Check whether there is an intersection between a LineSegment and a LinearModel
        /// The usefull case would be treating the two points of LineSegment as inflexion
        /// </summary>
        /// <param name="linearModel">The linearModel</param>
        /// <param name="intersectPoint">The out value of Point</param>
        public bool TryGetIntersection(LinearModel linearModel, out Point<Length> intersectPoint)
        {
            var line = new LinearModel(this);
            // intersectPoint is assigned even when false is returned, so callers must check the
            // result; for parallel lines GetIntersection gives a point with infinite coordinates.
            intersectPoint = linearModel.GetIntersection(line);
            if (this.ContainsPoint(intersectPoint))
            {
                return true;
            }

            return false;
        }

        #endregion Interface Methods

        #region System.Object Override and IEquatable Implementation

        public bool Equals(LineSegment other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // Endpoints compare in order, so a reversed segment is not equal.
            return this.P1 == other.P1 && this.P2 == other.P2;
        }

        #endregion System.Object Override and IEquatable Implementation

        public override string ToString()
        {
            return this.ToString(null);
        }

        public string ToString(IFormatProvider formatProvider)
        {
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.CurrentCulture;
            }

            // Doubled braces are literal, giving text of the form {P1=...,P2=...}.
            return string.Format(formatProvider, "{{P1={0},P2={1}}}", this.P1.ToString(formatProvider), this.P2.ToString(formatProvider));
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so a subclass instance never equals a plain
            // LineSegment.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((LineSegment)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 before the XOR keeps the hash order-dependent, in line with
                // Equals.
                return (this.P1.GetHashCode() * 397) ^ this.P2.GetHashCode();
            }
        }

        public static bool operator ==(LineSegment left, LineSegment right)
        {
            // The static object.Equals returns true for the same reference, false when exactly one
            // side is null, and otherwise calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(LineSegment left, LineSegment right)
        {
            return !Equals(left, right);
        }
    }
}
