using System;
using System.Windows.Media.Media3D;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities.CompositeQuantities
{
    /// <summary>
    /// This class provides a three-component vector. 
    /// This class is a publicly accessible utility class that is similar to System.Windows.Media.Media3D.Vector3D,
    /// but the components are Length quantities rather than doubles. 
    /// </summary>
    public struct Vector3DLength : IEquatable<Vector3DLength>
    {
        #region Constructors

        /// <summary>
        /// Replaces the default constructor.  Instantiates a
        /// Vector3DLength instance with specified x, y, and z components.   
        /// </summary>
        public Vector3DLength(Length x, Length y, Length z) : this()
        {
            // The ": this()" call zero-initialises all three fields, which a struct needs before
            // its property setters can run.
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Replaces the default constructor.  Instantiates a
        /// Vector3DLength instance with specified x, y, and z components and optional
        /// SIPrefix.   
        /// </summary>
        public Vector3DLength(double x, double y, double z, SIPrefix siPrefix = SIPrefix.None) : this(new Length(x, siPrefix), new Length(y, siPrefix), new Length(z, siPrefix)) { }

        /// <summary>
        /// Replaces the default constructor.  Instantiates a
        /// Vector3DLength instance with specified x, y, and z components and
        /// optional SIPrefix.   
        /// </summary>
        public Vector3DLength(Vector3D vector, SIPrefix siPrefix = SIPrefix.None) : this(vector.X, vector.Y, vector.Z, siPrefix) { }

        #endregion // Constructors

        /// <summary>
        /// Is this vector empty?  I.e., is it double.NaN, double.NaN, double.NaN?
        /// </summary>
        public bool IsEmpty
        {
            // The vector is empty only when all three components are NaN. default(Vector3DLength)
            // reads as the zero vector.
            get { return double.IsNaN(X.Value) && double.IsNaN(Y.Value) && double.IsNaN(Z.Value); }
        }

        /// <summary>
        /// Returns an empty vector.
        /// </summary>
        public static Vector3DLength Empty { get { return new Vector3DLength(double.NaN, double.NaN, double.NaN); } }

        /// <summary>
        /// Returns a zero vector.
        /// </summary>
        public static Vector3DLength Zero { get { return new Vector3DLength(0, 0, 0); } }

        /// <summary>
        /// Returns a length that represents the scalar component of this vector.
        /// </summary>
        public Length Length { get { return new Length(((Vector3D)this).Length); } }

        #region Public Methods

        /// <summary>
        /// Normalizes this vector and returns the result.
        /// </summary>
        public Vector3DLength Normalized()
        {
            // Vector3D.Normalize on a zero vector yields NaN components.
            Vector3D v = (Vector3D)this;
            v.Normalize();
            return new Vector3DLength(new Length(v.X), new Length(v.Y), new Length(v.Z));
        }

        #endregion // Public Methods

        #region Scaling

        // Multiplies the vector by a scalar
        public void MultiplyBy(double val)
        {
            // Only this instance is scaled, so a copy obtained from a property or collection
            // leaves its source unchanged.
            X *= val;
            Y *= val;
            Z *= val;
        }

        // Divides the vector by a scalar
        public void DivideBy(double val)
        {
            X /= val;
            Y /= val;
            Z /= val;
        }

        #endregion // Scaling

        #region Static Methods

        // Computes the dot product between 2 vectors
        public static Length DotProduct(Vector3DLength v1, Vector3DLength v2)
        {
            // For example, (1, 2, 3) · (4, 5, 6) = 4 + 10 + 18 = 32.
            return new Length(Vector3D.DotProduct((Vector3D)v1, (Vector3D)v2));
        }

        // Computes the cross product between 2 vectors
        public static Vector3DLength CrossProduct(Vector3DLength v1, Vector3DLength v2)
        {
            // The cross product is right-handed: (1, 0, 0) × (0, 1, 0) gives (0, 0, 1). The result
            // is built through the Vector3D constructor with SIPrefix.None.
            return new Vector3DLength(Vector3D.CrossProduct((Vector3D)v1, (Vector3D)v2));
        }

        // Computes the angle between 2 vectors
        public static Angle AngleBetween(Vector3DLength v1, Vector3DLength v2)
        {
            // Vector3D.AngleBetween returns an unsigned angle in degrees, from 0 to 180.
            return new Angle(Vector3D.AngleBetween((Vector3D)v1, (Vector3D)v2), AngleUnit.Degrees);
        }

        #endregion // Static Methods

        #region Operators

        // This operator defines a conversion of the Vector3DLength type with
        // X, Y and Z components to the Vector3D type.
        public static explicit operator Vector3D(Vector3DLength vector)
        {
            return new Vector3D((double)vector.X, (double)vector.Y, (double)vector.Z);
        }

        // This operator defines a conversion of the Vector3DLength type with
        // X, Y and Z components to the Point3D type.
        public static explicit operator Point3D(Vector3DLength vector)
        {
            return new Point3D((double)vector.X, (double)vector.Y, (double)vector.Z);
        }

        // Adds 2 vectors
        public static Vector3DLength operator +(Vector3DLength v1, Vector3DLength v2)
        {
            return new Vector3DLength(v1.X + v2.X, v1.Y + v2.Y, v1.Z + v2.Z);
        }

        // Adds a scalar value to a vector
        public static Vector3DLength operator +(Vector3DLength v, double val)
        {
            // Adds val to every component, so (1, 2, 3) + 1 gives (2, 3, 4).
            return new Vector3DLength(v.X + new Length(val), v.Y + new Length(val), v.Z + new Length(val));
        }

        // Subtracts 2 vectors
        public static Vector3DLength operator -(Vector3DLength v1, Vector3DLength v2)
        {
            return new Vector3DLength(v1.X - v2.X, v1.Y - v2.Y, v1.Z - v2.Z);
        }

        // Subtracts a scalar value to a vector
        public static Vector3DLength operator -(Vector3DLength v, double val)
        {
            return new Vector3DLength(v.X - new Length(val), v.Y - new Length(val), v.Z - new Length(val));
        }

        // Unary minus: constructs the opposite vector
        public static Vector3DLength operator -(Vector3DLength v)
        {
            return new Vector3DLength(-v.X, -v.Y, -v.Z);
        }

        // Tests for equality between 2 vectors
        public static bool operator ==(Vector3DLength vl, Vector3DLength vr)
        {
            // All three components must match; GetHashCode uses the same three.
            return (vl.X == vr.X) && (vl.Y == vr.Y) && (vl.Z == vr.Z);
        }

        // Tests for inequality between 2 vectors
        public static bool operator !=(Vector3DLength vl, Vector3DLength vr)
        {
            return !(vl == vr);
        }

        #endregion // Operators

        #region IEquatable

        public bool Equals(Vector3DLength other)
        {
            return this == other;
        }

        public override bool Equals(object @object)
        {
            // The type test comes first so that null or another type returns false instead of
            // failing the cast.
            return @object is Vector3DLength && this == (Vector3DLength)@object;
        }

        public override int GetHashCode()
        {
            // XOR ignores order, so permuted components share a hash.
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }

        #endregion // IEquatable

        #region ToString

        /// <summary>
        /// Returns a string representation of this vector.
        /// </summary>
        public override string ToString()
        {
            // Prints "Empty" only when every component is NaN.
            if (!IsEmpty)
            {
                return String.Format("[{0}, {1}, {2}]", X, Y, Z);
            }
            else
            {
                return "Empty";
            }
        }

        #endregion // ToString

        #region Private Members

        /// <summary>
        /// These are left null by default(Vector3DLength), and each getter then yields Length(0).
        /// </summary>
        private Length x;
        private Length y;
        private Length z;

        #endregion // Private Members

        #region Component Properties

        /// <summary>
        /// Get or Set the X value of the given vector
        /// </summary>
        public Length X
        {
            get { return x ?? new Length(0); }
            set
            {
                if (value == null)
                    throw new NotSupportedException("X cannot be null!");

                // Keeps a new Length built from value.Value, not the instance passed in; null was
                // already rejected above.
                x = new Length(value.Value);
            }
        }

        /// <summary>
        /// Get or Set the Y value of the given
        /// vector
        /// </summary>
        public Length Y
        {
            get { return y ?? new Length(0); }
            set
            {
                if (value == null)
                    throw new NotSupportedException("Y cannot be null!");

                y = new Length(value.Value);
            }
        }

        /// <summary>
        /// Gets or Sets the Z value of the given
        /// vector.
        /// </summary>
        public Length Z
        {
            get { return z ?? new Length(0); }
            set
            {
                if (value == null)
                    throw new NotSupportedException("Z cannot be null!");

                z = new Length(value.Value);
            }
        }

        /// <summary>
        /// Gets the <c>X</c> and <c>Y</c> components of the given
        /// vector.
        /// </summary>
        public Vector2DLength XY { get { return new Vector2DLength(X, Y); } }

        /// <summary>
        /// Gets the <c>X</c> and <c>Z</c> components of the given
        /// vector.
        /// </summary>
        public Vector2DLength XZ { get { return new Vector2DLength(X, Z); } }

        /// <summary>
        /// Gets the <c>Y</c> and <c>Z</c> components of the given
        /// vector.
        /// </summary>
        public Vector2DLength YZ { get { return new Vector2DLength(Y, Z); } }

        #endregion // Component Properties
    }
}
