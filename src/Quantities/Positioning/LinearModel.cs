/*
 * LinearModel represents a 2D line as A·x + B·y = C, with A and B as plain numbers and C as a
 * Length. The constructors that take a slope bring it into one of three shapes: A = 1, B = 0 for
 * vertical lines, A = 0, B = 1 for horizontal ones, and A = -slope, B = 1 otherwise. Slope,
 * IsVertical and IsHorizontal are derived from A and B on each call, and TryCompute, TryComputeX,
 * ContainsPoint, GetDistance and GetProjection branch on them first. Epsilon, a Length of 1 with
 * the Pico prefix by default, is the tolerance for the near-zero tests.
 */
namespace Rendario.Common.Quantities.Positioning
{
    using System;

    using Rendario.Common.Types;

    public class LinearModel
    {
        /// <summary>
        /// This class represents a line in 2D in the standard form Ax + By = C where A and B cannot both be 0
        /// </summary>
        #region Properties
        public double A { get; set; }

        public double B { get; set; }

        public Length C { get; set; }

        /// <summary>
        /// Compared directly against plain doubles such as slopes and determinants.
        /// </summary>
        public Length Epsilon { get; set; }

        #endregion Properties

        #region Constructor & Destructor

        private LinearModel()
        {
            this.Epsilon = new Length(1, SIPrefix.Pico);
        }

        /// <summary>
        /// The coefficients are kept as given, with a and b converted to plain numbers; there is no
        /// scaling, so A = 2, B = 2, C = 4 and A = 1, B = 1, C = 2 describe the same line.
        /// </summary>
        public LinearModel(Length a, Length b, Length c)
            : this()
        {
            this.A = a;
            this.B = b;
            this.C = c;
        }

        public LinearModel(double a, double b, double c)
            : this((Length)a, (Length)b, (Length)c)
        {
        }

        public LinearModel(double slope, double yIntercept)
            : this()
        {
            // An infinite slope gives a vertical line, but a y-intercept carries no x position, so
            // C is set to +∞.
            if (double.IsNegativeInfinity(slope) || double.IsPositiveInfinity(slope))
            {
                this.A = 1;
                this.B = 0;
                this.C = (Length)double.PositiveInfinity;
                return;
            }

            // Slopes within Epsilon of zero are stored as exactly horizontal, so later
            // IsHorizontal tests succeed.
            if (Math.Abs(slope) < this.Epsilon)
            {
                this.A = 0;
                this.B = 1;
                this.C = (Length)yIntercept;
                return;
            }

            // y = slope·x + b rewritten as -slope·x + y = b: slope 2 and intercept 3 give A = -2,
            // B = 1, C = 3.
            this.A = -slope;
            this.B = 1;
            this.C = (Length)yIntercept;
        }

        /// <summary>
        /// Uses the segment's slope and P1; a vertical segment becomes x = P1.X.
        /// </summary>
        public LinearModel(LineSegment lineSegment)
            : this(lineSegment.Slope, lineSegment.P1)
        {
        }

        public LinearModel(double slope, Point<Length> point)
            : this()
        {
            if (double.IsNegativeInfinity(slope) || double.IsPositiveInfinity(slope))
            {
                this.A = 1;
                this.B = 0;
                this.C = (Length)point.X;
                return;
            }

            if (Math.Abs(slope) < this.Epsilon)
            {
                this.A = 0;
                this.B = 1;
                this.C = (Length)point.Y;
                return;
            }

            this.A = -slope;
            this.B = 1;
            // C follows from the point: slope 2 through (1,5) gives A = -2 and C = -2·1 + 5 = 3,
            // the same line as slope 2 with intercept 3.
            this.C = this.A * point.X + point.Y;
        }

        /// <summary>
        /// The angle becomes a slope through its tangent in radians.
        /// </summary>
        public LinearModel(Angle slope, Point<Length> point)
            : this(Math.Tan(slope.GetValue(AngleUnit.Radians)), point)
        {
        }

        #endregion Constructor & Destructor

        #region TXN Construct "types"

        public static LinearModel Ox
        {
            get
            {
                // 0x + 1y = 0, the x-axis; each read builds a new instance, so changing it affects
                // no other caller.
                return new LinearModel((Length)0, (Length)1, (Length)0);
            }
        }

        public static LinearModel Oy
        {
            get
            {
                // 1x + 0y = 0, the y-axis.
                return new LinearModel((Length)1, (Length)0, (Length)0);
            }
        }

        #endregion TXN Construct "types"

        #region Misc.
        public double Slope
        {
            get
            {
                // When B is clear of zero the slope is -A/B, e.g. A = -2, B = 1 gives 2. Otherwise
                // the line counts as vertical and the sign comes from A and B. With B exactly 0,
                // as the constructors produce, neither test holds and the result is -∞; only a
                // tiny nonzero B with A of the same sign gives +∞.
                if (Math.Abs(this.B) > this.Epsilon)
                {
                    return -this.A / this.B;
                }

                if (this.A > 0 && this.B > 0 || this.A < 0 && this.B < 0)
                {
                    return double.PositiveInfinity;
                }

                return double.NegativeInfinity;
            }
        }

        public Angle SlopeAngle
        {
            get
            {
                return new Angle(Math.Atan(this.Slope), AngleUnit.Radians);
            }
        }

        public Length Intercept
        {
            get
            {
                // The y at x = 0, meaningful only when B is nonzero; TryCompute and TryComputeX
                // read it only after ruling out vertical lines.
                return new Length(this.C / this.B);
            }
        }

        public bool IsVertical
        {
            get
            {
                return double.IsInfinity(this.Slope);
            }
        }

        public bool IsHorizontal
        {
            get
            {
                // An infinite slope is never below Epsilon, so a vertical line is never also
                // horizontal.
                return Math.Abs(this.Slope) < this.Epsilon;
            }
        }

        public Point<Length> GetIntersection(LinearModel line2)
        {
            // Cramer's rule for the 2×2 system. For y = x (A = -1, B = 1, C = 0) and y = -x + 2 (A
            // = 1, B = 1, C = 2): determinant = -1·1 - 1·1 = -2, x = (1·0 - 1·2)/-2 = 1, y = (-1·2
            // - 1·0)/-2 = 1.
            var determinant = this.A * line2.B - line2.A * this.B;

            // Coincident lines also have a zero determinant and get the same infinite point as
            // parallel ones.
            if (Math.Abs(determinant) < this.Epsilon)
            {
                // two lines are parallel no intersection
                return new Point<Length>((Length)double.PositiveInfinity, (Length)double.PositiveInfinity);
            }

            var x = (line2.B * this.C - this.B * line2.C) / determinant;
            var y = (this.A * line2.C - line2.A * this.C) / determinant;
            return new Point<Length>(x, y);
        }

        public Point<Length> GetProjection(Point<Length> point)
        {
            if (this.IsVertical)
            {
                return new Point<Length>(this.C / this.A, point.Y);
            }

            if (this.IsHorizontal)
            {
                return new Point<Length>(point.X, this.C / this.B);
            }
            else
            {
                // Drops a perpendicular through the point and intersects it with this line: for y
                // = x and the point (2,0), the perpendicular y = -x + 2 meets it at (1,1).
                var perpendicular = new LinearModel(-1 / this.Slope, point);
                return this.GetIntersection(perpendicular);
            }
        }

        public Length GetDistance(Point<Length> point)
        {
            // check whether point is on the line
            if (this.ContainsPoint(point))
            {
                return new Length(0);
            }

            if (this.IsHorizontal)
            {
                return new Length(Math.Abs(point.Y - this.Intercept));
            }

            if (this.IsVertical)
            {
                return new Length(Math.Abs(point.X - (this.C / this.A)));
            }

            // For a slanted line, the horizontal and vertical gaps to the line form a right
            // triangle whose altitude is the distance: for y = x and (2,0), dy = 2 and dx = 2,
            // giving 4/√8 ≈ 1.414.
            var pointY = this.Compute(point.X);
            var distYPoint = Math.Abs((point.Y - pointY));
            var pointX = this.ComputeX(point.Y);
            var distXPoint = Math.Abs((point.X - pointX));
            return new Length(distXPoint * distYPoint / Math.Sqrt((distXPoint * distXPoint) + (distYPoint * distYPoint)));
        }

        public bool ContainsPoint(Point<Length> point)
        {
            Length yPoint;
            // The tolerance is measured along y, or along x for vertical lines, and not
            // perpendicular to the line.
            if (this.TryCompute(point.X, out yPoint))
            {
                if (Math.Abs((point.Y - yPoint)) < this.Epsilon)
                {
                    return true;
                }
            }
            else
            {
                Length xPoint;
                // Only vertical lines reach here, and for them TryComputeX always succeeds with x
                // = C/A, so its result is not checked.
                this.TryComputeX(point.Y, out xPoint);
                if (Math.Abs((point.X - (xPoint))) < this.Epsilon)
                {
                    return true;
                }
            }

            return false;
        }

        public bool TryCompute(Length x, out Length y)
        {
            if (this.IsVertical)
            {
                y = null;
                return false;
            }

            if (this.IsHorizontal)
            {
                // A horizontal line has the same y for every x.
                y = this.C / this.B;
                return true;
            }

            // Slope 2 and intercept 3 at x = 1 give 5.
            y = this.Slope * x + this.Intercept;
            return true;
        }

        public Length Compute(Length x)
        {
            Length res;
            if (this.TryCompute(x, out res))
            {
                return res;
            }

            // Reached only for vertical lines, which have no single y for a given x.
            throw new InvalidOperationException("Cannot compute Y");
        }

        public bool TryComputeX(Length y, out Length x)
        {
            if (this.IsHorizontal)
            {
                x = null;
                return false;
            }

            if (this.IsVertical)
            {
                x = this.C / this.A;
                return true;
            }

            // Inverse of TryCompute: y = 5 on slope 2 with intercept 3 gives (5 - 3)/2 = 1.
            x = (y - this.Intercept) / this.Slope;
            return true;
        }

        public Length ComputeX(Length y)
        {
            Length res;
            if (this.TryComputeX(y, out res))
            {
                return res;
            }

            // Reached only for horizontal lines.
            throw new InvalidOperationException("Cannot compute Y");
        }


        #endregion Misc.

        public override string ToString()
        {
            // Shows both the standard form and the slope-intercept form, e.g. "-2x + 1y = 3 | y =
            // 2x + 3".
            return string.Format("{0}x + {1}y = {2} | y = {3}x + {4}", this.A, this.B, (double)this.C, this.Slope, (double)this.Intercept);
        }
    }
}
