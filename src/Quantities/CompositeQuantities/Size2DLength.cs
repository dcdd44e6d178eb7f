/*
 * Size2DLength is a value type that pairs a width and a height as Length values. An unset side
 * reads as zero, and NaN on both sides marks the Empty size. Every constructor, arithmetic
 * operator and XML read goes through the Width and Height setters, which reject null and any
 * length that compares below 0.0. Operators build a new size side by side. CustomWriteXml and
 * CustomReadXml round-trip the two sides as child elements through the Length component writer and
 * reader.
 */
using System;
using System.Xml;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities.CompositeQuantities
{
    public struct Size2DLength : ICompositeQuantityCustomSerialization, IEquatable<Size2DLength>
    {
        /// <summary>
        /// These fields are null only in a default-constructed struct, where the getters stand in
        /// zero; every setter path stores a non-null Length.
        /// </summary>
        private Length width;
        private Length height;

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
                // Stores a new Length built from the incoming value rather than the caller's
                // instance.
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

        #region Constructors

        /// <summary>
        /// Chaining to this() zero-fills the fields first, which C# requires before a struct
        /// constructor may call the property setters.
        /// </summary>
        public Size2DLength(Length width, Length height)
            : this()
        {
            Width = width;
            Height = height;
        }

        public Size2DLength(double width, double height, SIPrefix siPrefix = SIPrefix.None)
            : this(new Length(width, siPrefix), new Length(height, siPrefix))
        {
        }

        public Size2DLength(System.Windows.Size size, SIPrefix siPrefix = SIPrefix.None)
            : this(size.Width, size.Height, siPrefix)
        {
        }

        #endregion

        #region Properties and methods

        public bool IsEmpty
        {
            // Both sides must be NaN; a size with only one NaN side is not empty and still prints
            // in brackets.
            get { return Double.IsNaN(Width.Value) && Double.IsNaN(Height.Value); }
        }

        public static Size2DLength Empty
        {
            get { return new Size2DLength(Double.NaN, Double.NaN); }
        }

        public static Size2DLength Zero
        {
            get { return new Size2DLength(0.0, 0.0); }
        }

        public Area Area
        {
            get { return new Area(Width*Height); }
        }

        #endregion

        #region Implicit Operators

        public static explicit operator System.Windows.Size(Size2DLength size)
        {
            return new System.Windows.Size(size.Width, size.Height);
        }

        #endregion

        #region Overloaded Operators

        public static Size2DLength operator +(Size2DLength s, double val)
        {
            return new Size2DLength(s.Width + new Length(val), s.Height + new Length(val));
        }

        public static Size2DLength operator +(Size2DLength s1, Size2DLength s2)
        {
            return new Size2DLength(s1.Width + s2.Width, s1.Height + s2.Height);
        }

        /// <summary>
        /// If either difference compares below zero, the Width or Height setter throws
        /// ArgumentOutOfRangeException rather than clamping.
        /// </summary>
        public static Size2DLength operator -(Size2DLength s, double val)
        {
            return new Size2DLength(s.Width - new Length(val), s.Height - new Length(val));
        }

        public static Size2DLength operator *(Size2DLength s, double val)
        {
            return new Size2DLength((s.Width*new Length(val)), s.Height*new Length(val));
        }

        public static Size2DLength operator /(Size2DLength s, double val)
        {
            return new Size2DLength(s.Width/new Length(val), s.Height/new Length(val));
        }

        public static bool operator ==(Size2DLength sl, Size2DLength sr)
        {
            return sl.Width == sr.Width && sl.Height == sr.Height;
        }

        public static bool operator !=(Size2DLength sl, Size2DLength sr)
        {
            return !(sl == sr);
        }

        #endregion

        #region Equality

        public bool Equals(Size2DLength other)
        {
            return this == other;
        }

        public override bool Equals(object @object)
        {
            return @object is Size2DLength && this == (Size2DLength) @object;
        }

        public override int GetHashCode()
        {
            // XOR ignores which side is which, so a 2 by 3 size and a 3 by 2 size always hash
            // alike; the == operator still tells them apart.
            return Width.GetHashCode() ^ Height.GetHashCode();
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            if (!IsEmpty)
            {
                return String.Format(@"[{0}, {1}]", Width, Height);
            }
            return "Empty";
        }

        #endregion

        #region Xml

        /// <summary>
        /// Expects the wrapper element at the cursor and consumes its start tag. Children must come
        /// as Width then Height, the order CustomWriteXml uses; a side that is not there, as
        /// CustomWriteXml leaves out a NaN side, reads as NaN.
        /// </summary>
        public void CustomReadXml(XmlReader reader)
        {
            var componentReader = new LengthComponentXmlReader();
            reader.MoveToContent();
            // An empty wrapper, as CustomWriteXml leaves for Empty, reads as Empty.
            if (reader.IsEmptyElement) { reader.Read(); this = Empty; return; }
            reader.ReadStartElement();
            // An empty first child would come back from ReadComponentXml as null, which the Width
            // setter rejects, so the method returns here and both sides keep their earlier values.
            if (reader.IsEmptyElement)
            {
                return;
            }
            // MoveToContent skips whitespace between elements, so the name check in
            // ReadComponentXml lands on the next child element.
            reader.MoveToContent();
            Width = componentReader.ReadComponentXml("Width", reader);
            reader.MoveToContent();
            Height = componentReader.ReadComponentXml("Height", reader);
            reader.MoveToContent();
            // Consumes the wrapper's end tag, leaving the caller's reader on the node after the
            // size.
            reader.ReadEndElement();
        }

        public void CustomWriteXml(XmlWriter writer)
        {
            // Writes only the child elements and never the wrapper element that CustomReadXml
            // expects, so the caller must open and close that wrapper itself.
            var componentWriter = new LengthComponentXmlWriter();
            componentWriter.WriteComponentXml("Width", Width, writer);
            componentWriter.WriteComponentXml("Height", Height, writer);
        }

        #endregion
    }
}
