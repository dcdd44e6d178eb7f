namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A circle in the plane, given by a Length radius and a center point.
    /// </summary>
    public class Circle
    {
        public Length Radius { get; set; }

        public Point<Length> Center { get; set; }

        public Circle(Length radius, Point<Length> center)
        {
            Radius = radius;
            Center = center;
        }

        /// <summary>
        /// Calculates the X value(s) on the circle for a specific y coordinate.
        /// </summary>
        /// <param name="y">The y value of interest.</param>
        /// <returns>A tuple of values representing the two positions on the circle. Returns null for values out of bounds.</returns>
        public CustomTuple<Length, Length> CalculateX(Length y)
        {
            var yCoord = y - Center.Y;
            double dYCoord = (double)yCoord;
            double dRadius = (double)Radius;
            // Offsets beyond the radius have no intersection and return null. An offset equal to
            // the radius touches the circle once, so both returned values are equal.
            if (System.Math.Abs(dYCoord) > dRadius) //If yCoord is too large to hit the circle
            {
                return null;
            }
            // From x = cx ± √(r² − dy²). With radius 5 centred at (0,0) and y = 3, the results are
            // 4 and −4.
            var sqrt = dRadius * dRadius - dYCoord * dYCoord; //calculate the square, the remaining calculations are now just in the x axis
            var requiredHalfCircleWidth = System.Math.Sqrt(sqrt);
            var x1 = requiredHalfCircleWidth + (double)Center.X;
            var x2 = -requiredHalfCircleWidth + (double)Center.X;

            // The first item is always the larger coordinate, from the positive root.
            return new CustomTuple<Length, Length>(new Length(x1), new Length(x2));
        }

        /// <summary>
        /// Calculates the Y value(s) on the circle for a specific x coordinate.
        /// </summary>
        /// <param name="x">The x value of interest.</param>
        /// <returns>A tuple of values representing the two positions on the circle. Returns null for values out of bounds.</returns>
        public CustomTuple<Length, Length> CalculateY(Length x)
        {
            var xCoord = x - Center.X;
            double dXCoord = (double)xCoord;
            double dRadius = (double)Radius;
            // The same bound as in CalculateX, applied along the x axis.
            if (System.Math.Abs(dXCoord) > dRadius) //If xCoord is too large to hit the circle
            {
                return null;
            }
            var sqrt = dRadius * dRadius - dXCoord * dXCoord; //calculate the square, the remaining calculations are now just in the y axis
            var requiredHalfCircleHeight = System.Math.Sqrt(sqrt);
            var y1 = requiredHalfCircleHeight + (double)Center.Y;
            var y2 = -requiredHalfCircleHeight + (double)Center.Y;

            return new CustomTuple<Length, Length>(new Length(y1), new Length(y2));
        }

    }
}
