/*
 * Size3DLength holds width, height and depth as Length values in a struct, and it can be converted
 * to and from a WPF Size3D. A side that was never set reads as zero, and the Empty size has NaN in
 * all three sides. Every value that comes in, from constructors, arithmetic operators or XML,
 * passes through the three setters, which refuse null and anything comparing below 0.0. Arithmetic
 * builds a new size one side at a time. The XML methods store each non-NaN side as its own child
 * element through the shared Length component reader and writer.
 */
using System;
using System.Xml;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities.CompositeQuantities
{
    public struct Size3DLength : ICompositeQuantityCustomSerialization, IEquatable<Size3DLength>
    {
        /// <summary>
        /// A default struct leaves all three fields null, and the getters then report zero; the
        /// setters always store a non-null Length.
        /// </summary>
        private Length width;
        private Length height;
        private Length depth;

        public Length Width
        {
            get { return width ?? new Length(0.0); }
            set
            {
                if (value == null)
                {
                    throw new NotSupportedException("Width cannot be null!");
                }
                if (value < 0.0)
                {
                    throw new ArgumentOutOfRangeException("value", "Width cannot be negative!");
                }
                // Keeps a new Length made from the value, not the instance the caller passed.
                width = new Length(value.Value);
            }
        }

        public Length Height
        {
            get { return height ?? new Length(0.0); }
            set
            {
                if (value == null)
                {
                    throw new NotSupportedException("Height cannot be null!");
                }
                if (value < 0.0)
                {
                    throw new ArgumentOutOfRangeException("value", "Height cannot be negative!");
                }
                height = new Length(value.Value);
            }
        }

        public Length Depth
        {
            get { return depth ?? new Length(0.0); }
            set
            {
                if (value == null)
                {
                    throw new NotSupportedException("Depth cannot be null!");
                }
                if (value < 0.0)
                {
                    throw new ArgumentOutOfRangeException("value", "Depth cannot be negative!");
                }
                depth = new Length(value.Value);
            }
        }

        #region Constructors

        /// <summary>
        /// The this() call assigns every field its default before the setters run, as C# demands of
        /// a struct constructor that uses its own properties.
        /// </summary>
        public Size3DLength(Length width, Length height, Length depth)
            : this()
        {
            Width = width;
            Height = height;
            Depth = depth;
        }

        public Size3DLength(double width, double height, double depth, SIPrefix siPrefix = SIPrefix.None)
            : this(new Length(width, siPrefix), new Length(height, siPrefix), new Length(depth, siPrefix))
        {
        }

        /// <summary>
        /// Takes X as width, Y as height and Z as depth.
        /// </summary>
        public Size3DLength(System.Windows.Media.Media3D.Size3D size, SIPrefix siPrefix = SIPrefix.None)
            : this(size.X, size.Y, size.Z, siPrefix)
        {
        }

        #endregion

        #region Properties and methods

        public bool IsEmpty
        {
            // Only a size with all three sides NaN counts as empty; with just one or two NaN sides
            // it is not empty and prints as a bracketed list.
            get { return Double.IsNaN(Width.Value) && Double.IsNaN(Height.Value) && Double.IsNaN(Depth.Value); }
        }

        public static Size3DLength Empty
        {
            get { return new Size3DLength(Double.NaN, Double.NaN, Double.NaN); }
        }

        public static Size3DLength Zero
        {
            get { return new Size3DLength(0.0, 0.0, 0.0); }
        }

        public Volume Volume
        {
            get { return new Volume(Width*Height*Depth); }
        }

        #endregion

        #region Implicit Operators

        public static explicit operator System.Windows.Media.Media3D.Size3D(Size3DLength size)
        {
            return new System.Windows.Media.Media3D.Size3D(size.Width, size.Height, size.Depth);
        }

        #endregion

        #region Overloaded Operators

        public static Size3DLength operator +(Size3DLength s, double val)
        {
            return new Size3DLength(s.Width + new Length(val), s.Height + new Length(val), s.Depth + new Length(val));
        }

        public static Size3DLength operator +(Size3DLength s1, Size3DLength s2)
        {
            return new Size3DLength(s1.Width + s2.Width, s1.Height + s2.Height, s1.Depth + s2.Depth);
        }

        public static Size3DLength operator -(Size3DLength s, double val)
        {
            // Any side whose difference compares below zero makes its setter throw
            // ArgumentOutOfRangeException; no side is clamped.
            return new Size3DLength(s.Width - new Length(val), s.Height - new Length(val), s.Depth - new Length(val));
        }

        public static Size3DLength operator *(Size3DLength s, double val)
        {
            return new Size3DLength((s.Width*new Length(val)), s.Height*new Length(val), s.Depth*new Length(val));
        }

        public static Size3DLength operator /(Size3DLength s, double val)
        {
            return new Size3DLength(s.Width/new Length(val), s.Height/new Length(val), s.Depth/new Length(val));
        }

        public static bool operator ==(Size3DLength sl, Size3DLength sr)
        {
            return sl.Width == sr.Width && sl.Height == sr.Height && sl.Depth == sr.Depth;
        }

        public static bool operator !=(Size3DLength sl, Size3DLength sr)
        {
            return !(sl == sr);
        }

        #endregion

        #region Equality

        public bool Equals(Size3DLength other)
        {
            return this == other;
        }

        public override bool Equals(object @object)
        {
            return @object is Size3DLength && this == (Size3DLength) @object;
        }

        public override int GetHashCode()
        {
            // Because XOR does not depend on order, sizes 1 by 2 by 3 and 3 by 2 by 1 always share
            // a hash, while the == operator still separates them.
            return Width.GetHashCode() ^ Height.GetHashCode() ^ Depth.GetHashCode();
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            if (!IsEmpty)
            {
                return String.Format(@"[{0}, {1}, {2}]", Width, Height, Depth);
            }
            return "Empty";
        }

        #endregion

        #region Xml

        /// <summary>
        /// Consumes the wrapper start tag at the cursor, then reads Width, Height and Depth in the
        /// order CustomWriteXml writes them. A side that is not there reads as NaN.
        /// </summary>
        public void CustomReadXml(XmlReader reader)
        {
            var componentReader = new LengthComponentXmlReader();
            reader.MoveToContent();
            // An empty wrapper, as CustomWriteXml leaves for Empty, reads as Empty.
            if (reader.IsEmptyElement) { reader.Read(); this = Empty; return; }
            reader.ReadStartElement();
            // If the first child is an empty element, ReadComponentXml would return null, which
            // the Width setter refuses. The method stops here instead, and all three sides keep
            // their previous values.
            if (reader.IsEmptyElement)
            {
                return;
            }
            // Skipping whitespace nodes keeps the reader on an element, so ReadComponentXml
            // compares the right name.
            reader.MoveToContent();
            Width = componentReader.ReadComponentXml("Width", reader);
            reader.MoveToContent();
            Height = componentReader.ReadComponentXml("Height", reader);
            reader.MoveToContent();
            Depth = componentReader.ReadComponentXml("Depth", reader);
            reader.MoveToContent();
            // Reads the wrapper's closing tag, so the caller continues after this size.
            reader.ReadEndElement();
        }

        public void CustomWriteXml(XmlWriter writer)
        {
            // Emits the child elements only; the wrapper element that CustomReadXml consumes has
            // to be written by the caller.
            var componentWriter = new LengthComponentXmlWriter();
            componentWriter.WriteComponentXml("Width", Width, writer);
            componentWriter.WriteComponentXml("Height", Height, writer);
            componentWriter.WriteComponentXml("Depth", Depth, writer);
        }

        #endregion
    }
}
