using System;
using System.Windows;
using System.Xml;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities.CompositeQuantities
{
    /// <summary>
    /// This class provides a two-component vector. 
    /// This class is a publicly accessible utility class that is similar to System.Windows.Vector,
    /// but the components are Length quantities rather than
    /// doubles. 
    /// </summary>
    public struct Vector2DLength : ICompositeQuantityCustomSerialization, IEquatable<Vector2DLength>
    {
        #region Constructors

        /// <summary>
        /// Replaces the default constructor.  Instantiates a
        /// Vector2DLength instance with specified x and y components.   
        /// </summary>
        public Vector2DLength(Length x, Length y) : this()
        {
            // The ": this()" call zero-initialises both fields so the property setters may run on
            // this struct. The setters throw NotSupportedException for a null component.
            X = x;
            Y = y;
        }
        /// <summary>
        /// Replaces the default constructor.  Instantiates a
        /// Vector2DLength instance with specified x and y components and optional SIPrefix.   
        /// </summary>
        public Vector2DLength(double x, double y, SIPrefix siPrefix = SIPrefix.None) : this(new Length(x, siPrefix), new Length(y, siPrefix)) { }

        /// <summary>
        /// Replaces the default constructor.  Instantiates a
        /// Vector2DLength instance with specified x and y components and SIPrefix.   
        /// </summary>
        public Vector2DLength(Vector vector, SIPrefix siPrefix = SIPrefix.None) : this(vector.X, vector.Y, siPrefix) { }

        #endregion // Constructors

        #region Public Properties

        /// <summary>
        /// Is this vector empty?  I.e., is it double.NaN, double.NaN?
        /// </summary>
        public bool IsEmpty
        {
            // Both components must be NaN, so a vector with one NaN component is not empty.
            // default(Vector2DLength) reads as the zero vector, not as empty, because unset fields
            // read as Length(0).
            get { return double.IsNaN(X.Value) && double.IsNaN(Y.Value); }
        }

        /// <summary>
        /// Returns an empty vector.
        /// </summary>
        public static Vector2DLength Empty { get { return new Vector2DLength(double.NaN, double.NaN); } }

        /// <summary>
        /// Returns a zero vector.
        /// </summary>
        public static Vector2DLength Zero { get { return new Vector2DLength(0, 0); } }

        /// <summary>
        /// Returns a length that represents the scalar component of this vector.
        /// </summary>
        public Length Length { get { return new Length(((Vector)this).Length); } }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Normalizes this vector and returns the result.
        /// </summary>
        public Vector2DLength Normalized()
        {
            // Normalising a zero vector divides by a length of zero, so the result then has NaN
            // components.
            Vector v = (Vector)this;
            v.Normalize();
            return new Vector2DLength(new Length(v.X), new Length(v.Y));
        }

        /// <summary>
        /// Rotates this vector by an angle.
        /// </summary>
        /// <returns></returns>
        public Vector2DLength Rotated(Angle angle)
        {
            double cos, sin;
            // Math.Cos and Math.Sin take radians, so this relies on the Angle-to-double conversion
            // giving radians.
            cos = Math.Cos((double)angle);
            sin = Math.Sin((double)angle);

            // Both new components come from the original X and Y, which gives a counter-clockwise
            // turn for a positive angle. For example, (1, 0) rotated by 90 degrees gives about (0,
            // 1).
            return new Vector2DLength(cos * X - sin * Y, sin * X + cos * Y);
        }

        // Multiplies the vector by a scalar
        public void MultiplyBy(double val)
        {
            // This changes the struct in place, so calling it on a copy, such as a value read from
            // a property, leaves the original unchanged.
            X *= val;
            Y *= val;
        }

        // Divides the vector by a scalar
        public void DivideBy(double val)
        {
            X /= val;
            Y /= val;
        }

        #endregion // Public Methods

        #region Static Methods

        // Computes the dot product between 2 vectors
        public static Length DotProduct(Vector2DLength v1, Vector2DLength v2)
        {
            // Multiplies the raw component values, so (1, 2) · (3, 4) = 1·3 + 2·4 = 11.
            return new Length(v1.X.Value * v2.X.Value + v1.Y.Value * v2.Y.Value);
        }

        // Computes the angle between 2 vectors
        public static Angle AngleBetween(Vector2DLength v1, Vector2DLength v2)
        {
            // WPF's Vector.AngleBetween returns a signed angle in degrees, hence
            // AngleUnit.Degrees.
            return new Angle(Vector.AngleBetween((Vector)v1, (Vector)v2), AngleUnit.Degrees);
        }

        #endregion // Static Methods

        #region Operators

        // This operator defines a conversion of the Vector2DLength type with
        // X and Y components to the Vector type.
        public static explicit operator Vector(Vector2DLength vector)
        {
            return new Vector((double)vector.X, (double)vector.Y);
        }

        // This operator defines a conversion of the Vector2DLength type with
        // X and Y components to the Point type.
        public static explicit operator Point(Vector2DLength vector)
        {
            return new Point((double)vector.X, (double)vector.Y);
        }

        // Adds 2 vectors
        public static Vector2DLength operator +(Vector2DLength v1, Vector2DLength v2)
        {
            return new Vector2DLength(v1.X + v2.X, v1.Y + v2.Y);
        }

        // Adds a scalar value to a vector
        public static Vector2DLength operator +(Vector2DLength v, double val)
        {
            // The same scalar goes onto each component, so (1, 2) + 3 gives (4, 5).
            return new Vector2DLength(v.X + new Length(val), v.Y + new Length(val));
        }

        // Subtracts 2 vectors
        public static Vector2DLength operator -(Vector2DLength v1, Vector2DLength v2)
        {
            return new Vector2DLength(v1.X - v2.X, v1.Y - v2.Y);
        }

        // Subtracts a scalar value to a vector
        public static Vector2DLength operator -(Vector2DLength v, double val)
        {
            return new Vector2DLength(v.X - new Length(val), v.Y - new Length(val));
        }

        // Unary minus: constructs the opposite vector
        public static Vector2DLength operator -(Vector2DLength v)
        {
            return new Vector2DLength(-v.X, -v.Y);
        }

        // Tests for equality between 2 vectors
        public static bool operator ==(Vector2DLength vl, Vector2DLength vr)
        {
            return (vl.X == vr.X) && (vl.Y == vr.Y);
        }

        // Tests for inequality between 2 vectors
        public static bool operator !=(Vector2DLength vl, Vector2DLength vr)
        {
            return !(vl == vr);
        }

        #endregion // Operators

        #region IEquatable

        public bool Equals(Vector2DLength other)
        {
            return this == other;
        }

        public override bool Equals(object @object)
        {
            // The type test returns false for null or another type before the unboxing cast runs.
            return @object is Vector2DLength && this == (Vector2DLength)@object;
        }

        public override int GetHashCode()
        {
            // XOR is symmetric, so (a, b) and (b, a) hash alike. Keep this in step with operator
            // ==.
            return X.GetHashCode() ^ Y.GetHashCode();
        }

        #endregion // IEquatable

        #region ToString

        /// <summary>
        /// Returns a string representation of this vector.
        /// </summary>
        public override string ToString()
        {
            // Only an all-NaN vector prints as "Empty"; a vector that is only partly NaN is
            // formatted normally.
            if (!IsEmpty)
            {
                return String.Format("[{0}, {1}]", X, Y);
            }
            else
            {
                return "Empty";
            }
        }
        #endregion // ToString

        #region ICompositeQuantityCustomSerialization

        /// <summary>
        /// Due to the font family "Symbol", RendarioQuantity components and structures
        /// have to be custom serialized.<see cref="ICompositeQuantityCustomSerialization"/>
        /// </summary>
        /// <param name="reader">The reader instance to read from</param>
        public void CustomReadXml(XmlReader reader)
        {
            // custom serialization of x and y with @name attribute
            var lengthComponentXmlReader = new LengthComponentXmlReader();

            // Move the reader ahead
            reader.MoveToContent();//The current node is <Vector2DLength>
            // An empty wrapper, as CustomWriteXml leaves for Empty, reads as Empty.
            if (reader.IsEmptyElement) { reader.Read(); this = Empty; return; }
            // Consumes the <Vector2DLength> start tag, which is expected to wrap the components
            // written by CustomWriteXml.
            reader.ReadStartElement();//<Vector2DLength>

            // If the node after the start tag is an empty element, X and Y keep their current
            // values and no end tag is read.
            if (reader.IsEmptyElement)
            {
                return;
            }

            // Move the reader ahead
            reader.MoveToContent();
            // X is read before Y, matching the order CustomWriteXml writes them; changing one
            // order means changing the other.
            X = lengthComponentXmlReader.ReadComponentXml("X", reader);
            // Move the reader ahead
            reader.MoveToContent();
            Y = lengthComponentXmlReader.ReadComponentXml("Y", reader);

            // Move the reader ahead
            reader.MoveToContent();//The current node is </Vector2DLength>
            // Consumes the closing tag so the caller's reader sits after this vector.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Due to the font family "Symbol", RendarioQuantity components and structures
        /// have to be custom serialized.
        /// </summary>
        /// <param name="writer">The writer instance to use.</param>
        public void CustomWriteXml(XmlWriter writer)
        {
            // custom serialization of x and y with @name attribute
            var lengthComponentXmlWriter = new LengthComponentXmlWriter();
            // Writes only the X and Y components; the caller writes the enclosing element.
            lengthComponentXmlWriter.WriteComponentXml("X", X, writer);
            lengthComponentXmlWriter.WriteComponentXml("Y", Y, writer);
        }
        #endregion//ICompositeQuantityCustomSerialization

        #region Private Members

        /// <summary>
        /// These are null in default(Vector2DLength), and the getters then substitute Length(0).
        /// </summary>
        private Length x;
        private Length y;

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

                // Stores a new Length built from value.Value rather than the instance passed in.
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
        #endregion // Component Properties
    }
}
