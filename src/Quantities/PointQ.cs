namespace Rendario.Common.Quantities
{
#region Using Directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

#endregion

    /// <summary>
    /// Stores an ordered pair of quantities, the coordinates of a point.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot("Point")]
    public struct Point<T>
        where T : Quantity, new()
    {
        #region Variables

        private T xCoordinate;
        private T yCoordinate;

        #endregion

        /// <summary>
        /// Initiates a new instance of a Point.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        public Point(T x, T y)
        {
            this.xCoordinate = x;
            this.yCoordinate = y;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the x-coordinate.
        /// </summary>
        public T X
        {
            get
            {
                return this.xCoordinate;
            }

            set
            {
                this.xCoordinate = value;
            }
        }

        /// <summary>
        /// Gets or sets the y-coordinate.
        /// </summary>
        public T Y
        {
            get
            {
                return this.yCoordinate;
            }

            set
            {
                this.yCoordinate = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the distance of the point from the origin, √(x² + y²) of the values.
        /// </summary>
        public double Magnitude()
        {
            return Math.Sqrt((this.X.Value * this.X.Value) + (this.Y.Value * this.Y.Value));
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Point<T> && this == (Point<T>)obj;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // The weights keep swapped coordinates apart, as in Size.
            return (3 * this.X.GetHashCode()) + (5 * this.Y.GetHashCode());
        }

        /// <summary>
        /// Gets a System.String representation for this object.
        /// </summary>
        public override string ToString()
        {
            return this.ToString(null);
        }

        /// <summary>
        /// Gets a formatted System.String representation for this object.
        /// </summary>
        /// <param name="formatProvider">The format provider.</param>
        public string ToString(IFormatProvider formatProvider)
        {
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.CurrentCulture;
            }

            return string.Format(
                "{{X={0},Y={1}}}",
                this.xCoordinate != null ? this.xCoordinate.ToString(formatProvider) : string.Empty,
                this.yCoordinate != null ? this.yCoordinate.ToString(formatProvider) : string.Empty);
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Determines whether two points have equal coordinates.
        /// </summary>
        public static bool operator ==(Point<T> left, Point<T> right)
        {
            return left.X.CompareTo(right.X) == 0 && left.Y.CompareTo(right.Y) == 0;
        }

        /// <summary>
        /// Determines whether two points differ.
        /// </summary>
        public static bool operator !=(Point<T> left, Point<T> right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Subtracts the coordinates of the right point from those of the left one.
        /// </summary>
        public static Point<T> operator -(Point<T> left, Point<T> right)
        {
            return new Point<T>((T)(left.X - right.X), (T)(left.Y - right.Y));
        }

        #endregion
    }
}
