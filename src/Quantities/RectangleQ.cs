namespace Rendario.Common.Quantities 
{
#region Using Directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

#endregion

    /// <summary>
    /// Stores a set of four quantities that represents the location and 
    /// size of a rectangle.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot("Rectangle")]
    [Serializable]
    public struct Rectangle<T> : ICompositeQuantityCustomSerialization, IEquatable<Rectangle<T>>
        where T : Quantity, new()
    {
        #region Static Fields

        /// <summary>
        /// Empty rectangle.
        /// </summary>
        public static readonly Rectangle<T> Empty;
        // Fixed quantity of given dimension.
        private static T fixedQuantity = new T();

        #endregion

        #region Private Fields

        /// <summary>
        /// All four are null in default and Empty instances, because a struct's default leaves
        /// reference fields unset. Members that call into them need them assigned first.
        /// </summary>
        T xCoordinate;
        T yCoordinate;
        T width;
        T height;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the Rectangle class.
        /// </summary>
        /// <param name="loc">The upper-left corner of the rectangle.</param>
        /// <param name="sz">The width and height of the rectangle.</param>
        public Rectangle(Point<T> loc, Size<T> sz)
        {
            this.xCoordinate = loc.X;
            this.yCoordinate = loc.Y;
            this.width = sz.Width;
            this.height = sz.Height;
        }

        /// <summary>
        /// Initializes a new instance of the Rectangle class.
        /// </summary>
        /// <param name="x">The x-coordinate of the upper-left corner of the rectangle.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the rectangle.</param>
        /// <param name="width">The width of the rectangle.</param>
        /// <param name="height">The height of the rectangle.</param>
        public Rectangle(T x, T y, T width, T height)
        {
            this.width = width;
            this.height = height;

            this.xCoordinate = x;
            this.yCoordinate = y;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the points composing the given rectangle.
        /// </summary>
        /// <returns>
        /// T[] array describing the given point.
        /// </returns>
        public Point<T>[] GetPoints()
        {
            // The corners are listed in the order top-left, top-right, bottom-right, bottom-left,
            // which is clockwise when y grows downward. For (1,2,3,4) they are (1,2), (4,2), (4,6)
            // and (1,6).
            Point<T>[] points = new Point<T>[]
            {
                new Point<T>(this.xCoordinate, this.yCoordinate),
                new Point<T>(
                    (T)(this.xCoordinate + this.width),
                    this.yCoordinate),
                new Point<T>(
                    (T)(this.xCoordinate + this.width),
                    (T)(this.yCoordinate + this.height)),
                new Point<T>(
                    this.xCoordinate,
                    (T)(this.yCoordinate + this.height))
            };

            return points;
        }

        /// <summary>
        /// Creates a Rectangle with the specified location and size.
        /// </summary>
        /// <param name="left">The left edge of the rectangle.</param>
        /// <param name="top">The top edge of the rectangle.</param>
        /// <param name="right">The right edge of the rectangle.</param>
        /// <param name="bottom">The bottom edge of the rectangle.</param>
        /// <returns>
        /// The Rectangle with the specified location and size.
        /// </returns>
        public static Rectangle<T> FromLTRB(
            T left,
            T top,
            T right,
            T bottom)
        {
            // Width and height are the differences between the edges; for example, left 2 and
            // right 7 give width 5. A right edge smaller than the left edge gives a negative
            // width, and such a rectangle cannot be converted to Rect.
            return new Rectangle<T>(
                left,
                top,
                (T)(right - left),
                (T)(bottom - top));
        }

        /// <summary>
        /// Inflates this Rectangle by a specified amount.
        /// </summary>
        /// <param name="r">The source rectangle.</param>
        /// <param name="x">The x value to inflate.</param>
        /// <param name="y">The y value to inflate.</param>
        /// <returns>
        /// The inflated Rectangle.
        /// </returns>
        public static Rectangle<T> Inflate(Rectangle<T> r, T x, T y)
        {
            // Works on a separate rectangle built from r's fields, so the instance Inflate changes
            // only result and r keeps its values.
            Rectangle<T> result = new Rectangle<T>(r.X, r.Y, r.Width, r.Height);

            result.Inflate(x, y);
            return result;
        }

        /// <summary>
        /// Inflates this Rectangle by a specified amount.
        /// </summary>
        /// <param name="width">The width to inflate.</param>
        /// <param name="height">The height to inflate.</param>
        public void Inflate(T width, T height)
        {
            this.Inflate(new Size<T>(width, height));
        }

        /// <summary>
        /// Inflates this Rectangle by a specified amount.
        /// </summary>
        /// <param name="sz">Size to inflate.</param>
        public void Inflate(Size<T> sz)
        {
            // The origin moves back by the amount and the size grows by twice that amount, so the
            // rectangle grows equally on every side. Inflating (10,10,4,4) by width 1 and height 2
            // gives (9,8,6,8). Negative amounts shrink it and can drive width or height below
            // zero.
            this.xCoordinate = (T)(this.xCoordinate - sz.Width);
            this.yCoordinate = (T)(this.yCoordinate - sz.Height);
            this.width = (T)(this.width + sz.Width * 2.0);
            this.height = (T)(this.height + sz.Height * 2.0);
        }

        /// <summary>
        /// Creates a new Rectangle from the overlapping of two rectangles.
        /// </summary>
        /// <param name="r1">One rectangle.</param>
        /// <param name="r2">Other rectangle.</param>
        /// <returns>Intersection rectangle.</returns>
        public static Rectangle<T> Intersect(Rectangle<T> r1, Rectangle<T> r2)
        {
            // Edges are compared as doubles because Math.Max and Math.Min take numbers. Each
            // result is then turned back into T through QuantityFrom, with fixedQuantity as the
            // template. For (0,0,10,10) and (5,5,10,10) the edges are L=5, T=5, R=10 and B=10,
            // giving (5,5,5,5).
            if (r1.IntersectsWith(r2))
            {
                return Rectangle<T>.FromLTRB(
                    (T)DimensionDescriptors.QuantityDimensionCache.QuantityFrom(
                        Rectangle<T>.fixedQuantity,
                        Math.Max((double)r1.Left, (double)r2.Left)),
                    (T)DimensionDescriptors.QuantityDimensionCache.QuantityFrom(
                        Rectangle<T>.fixedQuantity,
                        Math.Max((double)r1.Top, (double)r2.Top)),
                    (T)DimensionDescriptors.QuantityDimensionCache.QuantityFrom(
                        Rectangle<T>.fixedQuantity,
                        Math.Min((double)r1.Right, (double)r2.Right)),
                    (T)DimensionDescriptors.QuantityDimensionCache.QuantityFrom(
                        Rectangle<T>.fixedQuantity,
                        Math.Min((double)r1.Bottom, (double)r2.Bottom)));
            }
        
            // No overlap, including contact along an edge only, yields Empty. Its four fields are
            // null and IsEmpty reports true for it.
            return Rectangle<T>.Empty;
        }

        /// <summary>
        /// Creates a rectangle that represents the intersection between this Retangle 
        /// and r.
        /// </summary>
        /// <param name="r">A Rectangle to intersect.</param>
        public void Intersect(Rectangle<T> r)
        {
            // Replaces the whole struct, so when there is no overlap this instance becomes Empty
            // and all its fields become null.
            this = Rectangle<T>.Intersect(this, r);
        }

        /// <summary>    
        /// Creates a Rectangle that represents the union between a and b.    
        /// </summary>    
        /// <param name="r1">A rectangle to union.</param>    
        /// <param name="r2">A rectangle to union.</param>    
        /// <returns>Union rectangle.</returns>
        public static Rectangle<T> Union(Rectangle<T> r1, Rectangle<T> r2)
        {
            // The result spans both inputs and any gap between them. For (0,0,2,2) and (5,5,1,1)
            // the edges are L=0, T=0, R=6 and B=6, giving (0,0,6,6).
            return Rectangle<T>.FromLTRB(
                (T)DimensionDescriptors.QuantityDimensionCache.QuantityFrom(
                    Rectangle<T>.fixedQuantity,
                    Math.Min((double)r1.Left, (double)r2.Left)),
                (T)DimensionDescriptors.QuantityDimensionCache.QuantityFrom(
                    Rectangle<T>.fixedQuantity,
                    Math.Min((double)r1.Top, (double)r2.Top)),
                (T)DimensionDescriptors.QuantityDimensionCache.QuantityFrom(
                    Rectangle<T>.fixedQuantity,
                    Math.Max((double)r1.Right, (double)r2.Right)),
                (T)DimensionDescriptors.QuantityDimensionCache.QuantityFrom(
                    Rectangle<T>.fixedQuantity,
                    Math.Max((double)r1.Bottom, (double)r2.Bottom)));
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current Rectangle.
        /// </summary>
        /// <param name="left">Left side.</param>
        /// <param name="right">Right side.</param>
        /// <returns>
        /// True if the specified System.Object is equal to the current
        /// System.Object; otherwise, false.
        /// </returns>
        public static bool operator ==(Rectangle<T> left, Rectangle<T> right)
        {
            // All four fields must compare as zero with CompareTo. Position and size both count,
            // so two rectangles of the same size at different places are unequal.
            return left.X.CompareTo(right.X) == 0 &&
                left.Y.CompareTo(right.Y) == 0 &&
                left.Width.CompareTo(right.Width) == 0 &&
                left.Height.CompareTo(right.Height) == 0;
        }

        /// <summary>
        /// Determines whether the specified System.Object is not equal to the current Rectangle.
        /// </summary>
        /// <param name="left">Left side.</param>
        /// <param name="right">Right side.</param>
        /// <returns>True if unequal, false otherwise.</returns>
        public static bool operator !=(Rectangle<T> left, Rectangle<T> right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Coerces a quantity rectangle to a double rectangle.
        /// </summary>
        /// <param name="rect">Quantity rectangle to convert.</param>
        /// <returns>Double rectangle.</returns>
        public static implicit operator Rect(Rectangle<T> rect)
        {
            // The Rect constructor throws ArgumentException when width or height is negative, so a
            // rectangle with a negative size cannot be converted. Only the number from each
            // (double) conversion is kept; no unit travels with it.
            return new Rect(
                (double)rect.xCoordinate, 
                (double)rect.yCoordinate,
                (double)rect.width,
                (double)rect.height);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the y-coordinate that is the sum of the Y property value and the Height property value of this Rectangle.
        /// </summary>
        [Browsable(false)]
        public T Bottom
        {
            get
            {
                return (T)(this.Y + this.Height);
            }
        }

        /// <summary>
        /// Gets or sets the height of the rectangle.
        /// </summary>
        public T Height
        {
            get
            {
                return this.height;
            }

            set
            {
                this.height = value;
            }
        }

        /// <summary>
        /// Tests whether both the width and the height of this rectangle are unset.
        /// </summary>
        /// <returns>
        /// True if the width and height are each null, NaN or double.MinValue.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                // True only when both width and height are unset. Each counts as unset if it is
                // null, NaN or exactly double.MinValue. Width 5 with a null height gives false,
                // and so does a null width with height 5. Empty and default instances have all
                // four fields null, so they report true.
                return this.width == null || double.IsNaN(width.Value) || this.width.Value.CompareTo(double.MinValue) == 0 ? 
                    this.height == null || double.IsNaN(height.Value) ? 
                    true :
                    this.height.Value.CompareTo(double.MinValue) == 0 :
                    false;
            }
        }

        /// <summary>
        /// Gets the x-coordinate of the left edge of this Rectangle structure.
        /// </summary>
        [Browsable(false)]
        public T Left
        {
            get
            {
                return this.X;
            }
        }

        /// <summary>
        /// Gets or sets the coordinates of the upper-left corner of this Rectangle structure.
        /// </summary>
        /// <returns>
        /// A Point structure that represents the upper-left corner of this 
        /// Rectangle structure.
        /// </returns>
        [Browsable(false)]
        public Point<T> Location
        {
            get
            {
                return new Point<T>(this.xCoordinate, this.yCoordinate);
            }

            set
            {
                this.xCoordinate = value.X;
                this.yCoordinate = value.Y;
            }
        }

        /// <summary>
        /// Gets the x-coordinate that is the sum of X and Width property values 
        /// of this Rectangle structure.
        /// </summary>
        [Browsable(false)]
        public T Right
        {
            get
            {
                // Right and Bottom are computed on every read, so changing X moves the right edge
                // as well while Width stays the same.
                return (T)(this.X + this.Width);
            }
        }

        /// <summary>
        /// Gets or sets the size of this Rectangle.
        /// </summary>
        [Browsable(false)]
        public Size<T> Size
        {
            get
            {
                return new Size<T>(this.width, this.height);
            }

            set
            {
                this.width = value.Width;
                this.height = value.Height;
            }
        }

        /// <summary>
        /// Gets the y-coordinate of the top edge of this Rectangle structure.
        /// </summary>
        [Browsable(false)]
        public T Top
        {
            get
            {
                return this.Y;
            }
        }

        /// <summary>
        /// Gets or sets the width of the rectangle.
        /// </summary>
        public T Width
        {
            get
            {
                return this.width;
            }

            set
            {
                this.width = value;
            }
        }

        /// <summary>
        /// Gets or sets the x-coordinate of the upper-left corner of the rectangle.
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
        /// Gets or sets the y-coordinate of the upper-left corner of the rectangle.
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
        /// Determines if the specified point is contained within the rectangular 
        /// region defined by this Rectangle structure.
        /// </summary>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        /// <returns>
        /// True if the specified point is contained within this 
        /// Rectangle structure; otherwise, false.
        /// </returns>
        public bool Contains(T x, T y)
        {
            // This is a half-open test: the left and top edges are inside, the right and bottom
            // edges are not. With X=0 and Width=10, x=0 is contained and x=10 is not. As a result,
            // two adjacent rectangles never both claim a point on their shared edge.
            return this.X.CompareTo(x) <= 0 &&
                   x.CompareTo(this.X + this.Width) < 0 &&
                   this.Y.CompareTo(y) <= 0 &&
                   y.CompareTo(this.Y + this.Height) < 0;
        }

        /// <summary>
        /// Determines if the specified point is contained within the rectangular 
        /// region defined by this Rectangle structure.
        /// </summary>
        /// <param name="pt">X,Y coordinate pair.</param>
        /// <returns>
        /// True if the specified point is contained within this 
        /// Rectangle structure; otherwise, false.
        /// </returns>
        public bool Contains(Point<T> pt)
        {
            return this.Contains(pt.X, pt.Y);
        }

        /// <summary>
        /// Determines if the rectangular region represented by the specified Rectangle 
        /// structure is entirely contained within the rectangular region represented 
        /// by this Rectangle structure.
        /// </summary>
        /// <param name="rect">Rectangle.</param>
        /// <returns>
        /// True if the rectangular region represented by the specified  
        /// Rectangle structure is entirely contained within the rectangular region 
        /// represented by this Rectangle structure; otherwise, false.
        /// </returns>
        public bool Contains(Rectangle<T> rect)
        {
            // Unlike the point test, all four edges are inclusive here. A rectangle therefore
            // contains itself, and also contains any rectangle that reaches its right or bottom
            // edge from inside.
            return this.X.CompareTo(rect.X) <= 0 &&
                   ((double)(rect.X + rect.Width)).CompareTo((double)(this.X + this.Width)) <= 0 &&
                   this.Y.CompareTo(rect.Y) <= 0 &&
                   ((double)(rect.Y + rect.Height)).CompareTo((double)(this.Y + this.Height)) <= 0;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// System.Int32 containing has function for Rectangle,
        /// </returns>
        public override int GetHashCode()
        {
            // Each field is truncated to a whole number through double and uint. The fields are
            // then shifted by different amounts (0, 13, 26 and 7 bits) before the XOR, so equal
            // values in different fields do not cancel out. With X=0, Y=0, Width=1 and Height=0
            // the hash is 1 << 26 = 67108864. Fractions are dropped, so 1.2 and 1.8 hash alike.
            return (int)(uint)(double)this.X ^
                   (((int)(uint)(double)this.Y << 13) |
                    ((int)(uint)(double)this.Y >> 19)) ^
                   (((int)(uint)(double)this.Width << 26) |
                    ((int)(uint)(double)this.Width >> 6)) ^
                   (((int)(uint)(double)this.Height << 7) |
                    ((int)(uint)(double)this.Height >> 25));
        }

        /// <summary>
        /// Determines if this rectangle intersects with rect.
        /// </summary>
        /// <param name="r">Rectangle to test.</param>
        /// <returns>True if the rectangle intersects.</returns>
        public bool IntersectsWith(Rectangle<T> r)
        {
            // The comparisons are strict, so rectangles that only share an edge do not intersect.
            // With r1 spanning 0 to 10 and r2 spanning 10 to 20 horizontally, r1.Right (10) is not
            // greater than r2.Left (10), so this returns false and Intersect returns Empty.
            return this.Left.CompareTo(r.Right) < 0 && 
                this.Right.CompareTo(r.Left) > 0 &&        
                this.Top.CompareTo(r.Bottom) < 0 && 
                this.Bottom.CompareTo(r.Top) > 0;
        }

        /// <summary>
        /// Adjusts the location of this rectangle by the specified amount.
        /// </summary>
        /// <param name="dx">The amount to offset the location horizontally.</param>
        /// <param name="dy">The amount to offset the location vertically.</param>
        public void Offset(T dx, T dy)
        {
            // Only the origin moves. Width and height stay the same, so Right and Bottom shift by
            // the same amounts.
            this.X = (T)(this.X + dx);
            this.Y = (T)(this.Y + dy);
        }

        /// <summary>
        /// Adjusts the location of this rectangle by the specified amount.
        /// </summary>
        /// <param name="pt">Amount to offset location.</param>
        public void Offset(Point<T> pt)
        {
            // The point is treated as a displacement added to the location, not as a new location.
            this.Offset(pt.X, pt.Y);
        }

        /// <summary>    
        /// Gets a System.String representation for this object.    
        /// </summary>    
        /// <returns>    
        /// System.String representation for this object.    
        /// </returns>    
        public override string ToString()
        {
            return this.ToString(null);
        }

        /// <summary>    
        /// Gets a formatted System.String representation for this object.    
        /// </summary>    
        /// <param name="formatProvider">The format provider.</param>    
        /// <returns>    
        /// System.String representation for this object.    
        /// </returns>    
        public string ToString(IFormatProvider formatProvider)
        {
            // A null provider falls back to the current culture, so the text can differ between
            // machines, for example a comma as the decimal separator.
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.CurrentCulture;
            }

            // Null fields print as empty text, so Empty gives "{X=,Y=,Width=,Height=}". The
            // doubled braces in the format string produce literal braces.
            return string.Format(
                "{{X={0},Y={1},Width={2},Height={3}}}",
                this.xCoordinate == null ? string.Empty : this.xCoordinate.ToString(formatProvider),
                this.yCoordinate == null ? string.Empty : this.yCoordinate.ToString(formatProvider),   
                this.width == null ? string.Empty : this.width.ToString(formatProvider), 
                this.height == null ? string.Empty : this.height.ToString(formatProvider));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        /// True if the specified object is equal to this instance, otherwise
        /// false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null or a boxed value of another type gives false before any unboxing is tried.
            if (!(obj is Rectangle<T>))
            {
                return false;
            }

            Rectangle<T> other = (Rectangle<T>)obj;

            return this.Equals(other);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="other">The object to compare with this instance.</param>
        /// <returns>
        /// True if the specified object is equal to this instance, otherwise
        /// false.
        /// </returns>
        public bool Equals(Rectangle<T> other)
        {
            return other.X == this.X &&
                   other.Y == this.Y &&
                   other.Width == this.Width &&
                   other.Height == this.Height;
        }

        /// <summary>    
        /// Reads a rectangle from an XML string. 
        ///     
        /// This methods expects the following format.    
        /// &lt;Rectangle&gt;    
        ///     &lt;X Value="0" Unit="Meters"/&gt;   
        ///     &lt;Y Value="-0.5" Unit="Meters"/&gt;    
        ///     &lt;Width Value="2000" Unit="Percent"/&gt;    
        ///     &lt;Height Value="15000" Unit="Percent"/&gt;    
        /// &lt;/Rectangle&gt;
        /// If T inherits from Quantity directly, then then $UnitType attribute
        /// may be used.
        /// </summary>
        /// <param name="reader">Reader to read.</param>    
        public void CustomReadXml(XmlReader reader)
        {
            Type type = typeof(T);

            // The converter-based read has to produce a concrete subclass. A T of exactly Quantity
            // is therefore refused before anything is consumed from the reader.
            if (type == typeof(Quantity))
            {
                throw new NotSupportedException("Cannot de-serialize an expression to Quantity base type. Use a specific subclass of Quantity.");
            }

            // The reader consumes the enclosing element itself. An empty <Rectangle/> is stepped
            // over and leaves all four fields as they were.
            reader.MoveToContent();
            if (!reader.IsEmptyElement)
            {
                reader.ReadStartElement();

                    reader.MoveToContent();

                    // Children must come in the fixed order X, Y, Width, Height, the same order
                    // CustomWriteXml uses. Any other name at a position throws XmlException.
                    TypeConverter typeConverter = TypeDescriptor.GetConverter(type);

                    // X element.
                    if (!reader.Name.Equals("X"))
                    {
                        throw new XmlException(string.Format("Expecting X element but encountered {0} instead.", reader.Name));
                    }

                    // An empty child such as <X/> is stepped over and leaves its field unchanged.
                    // Otherwise the element text is converted by T's TypeConverter.
                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement();
                        if (typeConverter.CanConvertFrom(typeof(string)))
                        {
                            this.X = (T)typeConverter.ConvertFrom(reader.ReadContentAsString());
                        }

                         reader.ReadEndElement();
                    }
                    else
                    {
                        reader.ReadStartElement();
                    }

                    // Skips whitespace and comments between children, so that the name check sees
                    // the next element.
                    reader.MoveToContent();

                    // Y element.
                    if (!reader.Name.Equals("Y"))
                    {
                        throw new XmlException(string.Format("Expecting Y element but encountered {0} instead.", reader.Name));
                    }

                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement();
                        if (typeConverter.CanConvertFrom(typeof(string)))
                        {
                            this.Y = (T)typeConverter.ConvertFrom(reader.ReadContentAsString());
                        }

                        reader.ReadEndElement();
                    }
                    else
                    {
                        reader.ReadStartElement();
                    }

                    reader.MoveToContent();

                    // Width element.
                    if (!reader.Name.Equals("Width"))
                    {
                        throw new XmlException(string.Format("Expecting Width element but encountered {0} instead.", reader.Name));
                    }

                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement();
                        if (typeConverter.CanConvertFrom(typeof(string)))
                        {
                            this.Width = (T)typeConverter.ConvertFrom(reader.ReadContentAsString());
                        }

                        reader.ReadEndElement();
                    }
                    else
                    {
                        reader.ReadStartElement();
                    }

                    reader.MoveToContent();

                    // Height element.
                    if (!reader.Name.Equals("Height"))
                    {
                        throw new XmlException(string.Format("Expecting Height element but encountered {0} instead.", reader.Name));
                    }

                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement();
                        if (typeConverter.CanConvertFrom(typeof(string)))
                        {
                            this.Height = (T)typeConverter.ConvertFrom(reader.ReadContentAsString());
                        }

                        reader.ReadEndElement();
                    }
                    else
                    {
                        reader.ReadStartElement();
                    }

                    reader.MoveToContent();
                // Consumes the closing tag of the rectangle, leaving the reader positioned after
                // it for the caller.
                reader.ReadEndElement();
            }
            else
            {
                reader.ReadStartElement();
            }
        }

        /// <summary>    
        /// Writes a rectangle to an XML format. 
        ///     
        /// The serialization method makes the assumption that the translation of    
        /// a string into a quantity will be done as well as allowing a 
        /// quantity to be previously initialized to a unit that is allowed.
        /// </summary>    
        /// <param name="writer">XML writer to write.</param>    
        public void CustomWriteXml(XmlWriter writer)
        {
            // Done to avoid exceptions during serialization if an unassigned object.
            if (Quantity.IsNullOrNaN(this.X) || 
                Quantity.IsNullOrNaN(this.Y) || 
                Quantity.IsNullOrNaN(this.Height) ||
                Quantity.IsNullOrNaN(this.Width))
            {
                // Nothing at all is written when any one of the four is null or NaN. The enclosing
                // element, which is not written here, then ends up empty, and CustomReadXml treats
                // that as leaving every field unchanged.
                return;
            }

            Type type = typeof(T);
            TypeConverter typeConverter = TypeDescriptor.GetConverter(type);

            // Handle quantity conversion separately if numerical number.
            if (typeConverter.CanConvertTo(typeof(string)))
            {
                // The converter's text is the form CustomReadXml parses back. The element order
                // here must stay in step with the reader.
                writer.WriteElementString("X", typeConverter.ConvertToString(this.X));
                writer.WriteElementString("Y", typeConverter.ConvertToString(this.Y));
                writer.WriteElementString("Width", typeConverter.ConvertToString(this.Width));
                writer.WriteElementString("Height", typeConverter.ConvertToString(this.Height));

                return;
            }

            // Reached only when T's converter cannot produce a string. Each value then writes its
            // own XML inside its element.
            bool isQuantity = type == typeof(Quantity);

            writer.WriteStartElement("X");
            // If a quantities is an abstract class then we need to specify the type for 
            // serialization purposes;
            // otherwise, we will get null default
            // constructors.
            if (isQuantity)
            {
                // For T of exactly Quantity, a fresh Quantity is built from Value and Unit and
                // written in place of the value itself.
                new Quantity(this.X.Value, this.X.Unit).WriteXml(writer);
            }
            else
            {
                this.X.WriteXml(writer);
            }

            writer.WriteEndElement();
            writer.WriteStartElement("Y");
            // If a quantities is an abstract class then we need to specify the type for 
            // serialization purposes; otherwise, we will get null default
            // constructors.
            if (isQuantity)
            {
                new Quantity(this.Y.Value, this.Y.Unit).WriteXml(writer);
            }
            else
            {
                this.Y.WriteXml(writer);
            }

            writer.WriteEndElement();
            writer.WriteStartElement("Width");

            // If a quantities is an abstract class then we need to specify the type for 
            // serialization purposes; otherwise, we will get null default
            // constructors.
            if (isQuantity)
            {
                new Quantity(this.Width.Value, this.Width.Unit).WriteXml(writer);
            }
            else
            {
                this.Width.WriteXml(writer);
            }

            writer.WriteEndElement();
            writer.WriteStartElement("Height");

            // If a quantities is an abstract class then we need to specify the type for 
            // serialization purposes; otherwise, we will get null default
            // constructors.
            if (isQuantity)
            {
                new Quantity(this.Height.Value, this.Height.Unit).WriteXml(writer);
            }
            else
            {
                this.Height.WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        #endregion
    }

    /// <summary>    
    /// Stores an ordered pair of quantities.    
    /// </summary>    
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot("Size")]
    public struct Size<T> : IEquatable<Size<T>>, ICompositeQuantityCustomSerialization
        where T : Quantity, new()
    {
        #region Static Fields

        /// <summary>    
        /// Empty size.    
        /// </summary>    
        public static readonly Size<T> Empty;

        #endregion

        #region Variables

        /// <summary>
        /// Both fields are null in default and Empty instances, because a struct's default leaves
        /// reference fields unset.
        /// </summary>
        private T width;
        private T height;

        #endregion

        /// <summary>    
        /// Initiates a new instance of a Size.    
        /// </summary>    
        /// <param name="pt">The point containing X and Y values.</param>    
        public Size(Point<T> pt)
            : this()
        {
            this.width = pt.X;
            this.height = pt.Y;             
        }

        /// <summary>    
        /// Initiates a new instance of a Size.    
        /// </summary>    
        /// <param name="width">The width.</param>    
        /// <param name="height">The height.</param>    
        public Size(T width, T height)
        {
            this.width = width;
            this.height = height;
        }

        #region public Properties

        /// <summary>    
        /// Gets or sets the quantity measured.    
        /// </summary>    
        public T Width
        {
            get
            {
                return this.width;
            }

            set
            {
                this.width = value;
            }
        }

        /// <summary>    
        /// Gets or sets the quantity measured.    
        /// </summary>    
        public T Height
        {
            get
            {
                return this.height;
            }

            set
            {
                this.height = value;
            }
        }
        #endregion

        #region Public methods and operators

        /// <summary>    
        /// Determines whether the specified object is equal to this instance.    
        /// </summary>    
        /// <param name="obj">The object to compare with this instance.</param>    
        /// <returns>    
        /// True if the specified object is equal to this instance, otherwise    
        /// false.    
        /// </returns>    
        public override bool Equals(object obj)
        {
            return obj is Size<T> && this.Equals((Size<T>)obj);
        }

        /// <summary>    
        /// Determines whether the specified object is equal to this instance.    
        /// </summary>    
        /// <param name="other">The object to compare with this instance.</param>    
        /// <returns>True if the specified object is equal to this instance,    
        /// otherwise false.</returns>    
        public bool Equals(Size<T> other)
        {
            return other.Width == this.Width && other.Height == this.Height;
        }

        /// <summary>    
        /// Serves as a hash function for a particular type.    
        /// </summary>    
        /// <returns>System.Int32 containing having function for Size.</returns>    
        public override int GetHashCode()
        {
            // Null components are skipped. The weights 3 and 5 keep swapped sizes apart: component
            // hashes 2 and 1 give 3*2+5*1 = 11, and swapped they give 13. The sums wrap on
            // overflow rather than throw, since arithmetic is unchecked by default.
            int hash = 0;
            // ReSharper disable CompareNonConstrainedGenericWithNull
            // ReSharper disable CompareOfFloatsByEqualityOperator
            // ReSharper disable HeuristicUnreachableCode
            if (this.Width != null)
            {
                hash += 3 * this.Width.GetHashCode();
            }

            if (this.Height != null)
            {
                hash += 5 * this.Height.GetHashCode();
            }
            // ReSharper restore HeuristicUnreachableCode
            // ReSharper restore CompareOfFloatsByEqualityOperator
            // ReSharper restore CompareNonConstrainedGenericWithNull
            return hash;
        }
        #endregion

        #region public Operators    

        /// <summary>    
        /// QuantityAdd sz1 and sz2.    
        /// </summary>    
        /// <param name="sz1">Size to add.</param>    
        /// <param name="sz2">Size to add.</param>    
        /// <returns>Summed sizes.</returns>    
        public static Size<T> operator +(Size<T> sz1, Size<T> sz2)
        {
            return Size<T>.Add(sz1, sz2);
        }

        /// <summary>    
        /// Determines whether the specified System.Object is equal to the current    
        /// Size.    
        /// </summary>    
        /// <param name="sz1">Left side.</param>    
        /// <param name="sz2">Right side.</param>    
        /// <returns>True if equal, false otherwise.</returns>    
        public static bool operator ==(Size<T> sz1, Size<T> sz2)
        {
            // Both components must compare as zero with CompareTo for the sizes to count as equal.
            return sz1.Width.CompareTo(sz2.Width) == 0 && sz1.Height.CompareTo(sz2.Height) == 0;
        }

        /// <summary>    
        /// Extracts a Point from the Size.    
        /// </summary>    
        /// <param name="size">Size to convert.</param>    
        /// <returns>A point with the size expressed as valies.</returns>    
        public static explicit operator Point(Size<T> size)
        {
            // Drops the units: Width becomes X and Height becomes Y of a WPF Point.
            return new Point((double)size.Width, (double)size.Height);
        }

        /// <summary>    
        /// Extracts a Point from the Size.    
        /// </summary>    
        /// <param name="size">Size to convert.</param>    
        /// <returns>A point with the size expressed as valies.</returns>    
        public static explicit operator Point<T>(Size<T> size)
        {
            // Keeps the quantities as they are: Width becomes X and Height becomes Y.
            return new Point<T>(size.Width, size.Height);
        }
        /// <summary>    
        /// Coerces Size to nominal size.    
        /// </summary>    
        /// <param name="size">Size to coerce.</param>    
        /// <returns>Size in corrds.</returns>    
        public static implicit operator System.Windows.Size(Size<T> size)
        {
            // The System.Windows.Size constructor throws ArgumentException for a negative width or
            // height. A size produced by Subtract with a larger second operand therefore cannot be
            // converted.
            return new System.Windows.Size(
                (double)size.width,
                (double)size.height);
        }

        /// <summary>    
        /// Determines whether the specified System.Object is not equal to the 
        /// current Size.    
        /// </summary>    
        /// <param name="sz1">Left size.</param>    
        /// <param name="sz2">Right size.</param>    
        /// <returns>True if unequal, false otherwise.</returns>    
        public static bool operator !=(Size<T> sz1, Size<T> sz2)
        {
            return !(sz1 == sz2);
        }

        /// <summary>    
        /// QuantitySubtract sz2 from sz1.    
        /// </summary>    
        /// <param name="sz1">Initial value.</param>    
        /// <param name="sz2">Subtracting value.</param>    
        /// <returns>Difference in sizes.</returns>    
        public static Size<T> operator -(Size<T> sz1, Size<T> sz2)
        {
            return Size<T>.Subtract(sz1, sz2);
        }

        #endregion

        #region Public Static Methods

        /// <summary>    
        /// QuantityAdd two sizes.    
        /// </summary>    
        /// <param name="sz1">Left side.</param>    
        /// <param name="sz2">Right side.</param>    
        /// <returns>A new size representing the sum of the two.</returns>    
        public static Size<T> Add(Size<T> sz1, Size<T> sz2)
        {
            return new Size<T>(
                (T)(sz1.Width + sz2.Width), 
                (T)(sz1.Height + sz2.Height));
        }

        /// <summary>    
        /// QuantitySubtract two sizes.    
        /// </summary>    
        /// <param name="sz1">First size.</param>    
        /// <param name="sz2">Second size.</param>    
        /// <returns>A new size representing the difference.</returns>    
        public static Size<T> Subtract(Size<T> sz1, Size<T> sz2)
        {
            // Components may become negative; for example, width 3 minus width 5 gives -2.
            return new Size<T>(
                (T)(sz1.Width - sz2.Width), 
                (T)(sz1.Height - sz2.Height));
        }

        #endregion

        #region Public Properties

        /// <summary>    
        /// Gets a System.String representation for this object.    
        /// </summary>    
        /// <returns>    
        /// System.String representation for this object.    
        /// </returns>    
        public override string ToString()
        {
            return this.ToString(null);
        }

        /// <summary>    
        /// Gets a formatted System.String representation for this object.    
        /// </summary>    
        /// <param name="formatProvider">The format provider.</param>    
        /// <returns>    
        /// System.String representation for this object.    
        /// </returns>    
        public string ToString(IFormatProvider formatProvider)
        {
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.CurrentCulture;
            }

            // ReSharper disable CompareNonConstrainedGenericWithNull
            // ReSharper disable CompareOfFloatsByEqualityOperator
            // ReSharper disable HeuristicUnreachableCode
            return string.Format(
                "{{Width={0},Height={1}}}", 
                this.width != null ? 
                this.width.ToString(formatProvider) : 
                string.Empty,
                this.height != null ? 
                this.height.ToString(formatProvider) : 
                string.Empty);
            // ReSharper restore HeuristicUnreachableCode
            // ReSharper restore CompareOfFloatsByEqualityOperator
            // ReSharper restore CompareNonConstrainedGenericWithNull
        }
        #endregion

        #region Public methods

        /// <summary>    
        /// Reads a size from an XML string.    
        ///     
        /// This methods expects the following format.    
        /// &lt;Size&gt;    
        ///     &lt;Width Value="2000" Unit="Percent"/&gt;    
        ///     &lt;Height Value="15000" Unit="Percent"/&gt;    
        /// &lt;/Size&gt;    
        /// If T inherits from Quantity directly, then then $UnitType attribute 
        /// may be used.
        /// </summary>    
        /// <param name="reader">Reader to read.</param>    
        public void CustomReadXml(XmlReader reader)
        {
            Type type = typeof(T);

            if (type == typeof(Quantity))
            {
                throw new NotSupportedException("Cannot de-serialize an expression to Quantity base type. Use a specific subclass of Quantity.");
            }

            reader.MoveToContent();
            // An empty <Size/> is stepped over and leaves both fields as they were. Otherwise the
            // reader consumes the enclosing element itself.
            if (!reader.IsEmptyElement)
            {
                reader.ReadStartElement();

                reader.MoveToContent();

                // Children must appear as Width and then Height, the same order CustomWriteXml
                // uses. Any other name throws XmlException.
                TypeConverter typeConverter = TypeDescriptor.GetConverter(type);

                // Width element.
                if (!reader.Name.Equals("Width"))
                {
                    throw new XmlException(string.Format("Expecting Width element but encountered {0} instead.", reader.Name));
                }

                // An empty <Width/> is stepped over and leaves the field unchanged. Otherwise the
                // element text is converted by T's TypeConverter.
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                    if (typeConverter.CanConvertFrom(typeof(string)))
                    {
                        this.Width = (T)typeConverter.ConvertFrom(reader.ReadContentAsString());
                    }

                    reader.ReadEndElement();
                }
                else
                {
                    reader.ReadStartElement();
                }

                reader.MoveToContent();
                // Height element.
                if (!reader.Name.Equals("Height"))
                {
                    throw new XmlException(string.Format("Expecting Height element but encountered {0} instead.", reader.Name));
                }

                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                    if (typeConverter.CanConvertFrom(typeof(string)))
                    {
                        this.Height = (T)typeConverter.ConvertFrom(reader.ReadContentAsString());
                    }

                    reader.ReadEndElement();
                }
                else
                {
                    reader.ReadStartElement();
                }

                reader.MoveToContent();

                // Consumes the closing tag of the size, leaving the reader positioned after it.
                reader.ReadEndElement();
            }
            else
            {
                reader.ReadStartElement();
            }
        }

        /// <summary>    
        /// Writes a size to an XML format.    
        ///     
        /// The serialization method makes the assumption that the translation of    
        /// a string into a quantity will be done as well as allowing a    
        /// quantity to be previously initialized to a unit that is allowed.    
        /// </summary>    
        /// <param name="writer">XML writer to write.</param>    
        // ReSharper disable ParameterTypeCanBeEnumerable.Global
        public void CustomWriteXml(XmlWriter writer)
        {
            // Done to avoid exceptions during serialization if an unassigned object.
            if (Quantity.IsNullOrNaN(this.Width) || 
                Quantity.IsNullOrNaN(this.Height))
            {
                // Nothing is written when either component is null or NaN. The enclosing element,
                // written elsewhere, then stays empty, and CustomReadXml reads that as no change.
                return;
            }

            Type type = typeof(T);
            TypeConverter typeConverter = TypeDescriptor.GetConverter(type);

            // Handle quantity conversion separately if numerical number.
            if (typeConverter.CanConvertTo(typeof(string)))
            {
                // The converter's text is what CustomReadXml parses back. Width must precede
                // Height to match the reader.
                writer.WriteElementString(
                    "Width", 
                    typeConverter.ConvertToString(this.Width));
                writer.WriteElementString(
                    "Height", 
                    typeConverter.ConvertToString(this.Height));

                return;
            }

            // Reached only when T's converter cannot produce a string. Each value then writes its
            // own XML inside its element.
            bool isQuantity = type == typeof(Quantity);

            writer.WriteStartElement("Width");

            // If a quantities is an abstract class then we need to specify the    
            // type for serialization purposes; otherwise, we will get null     
            // default    
            // constructors.    
            if (isQuantity)
            {
                new Quantity(this.Width.Value, this.Width.Unit).WriteXml(writer);
            }
            else
            {
                this.Width.WriteXml(writer);
            }

            writer.WriteEndElement();
            writer.WriteStartElement("Height");

            // If a quantities is an abstract class then we need to specify the     
            // type for serialization purposes; otherwise, we will get null  
            // default    
            // constructors.    
            if (isQuantity)
            {
                new Quantity(this.Height.Value, this.Height.Unit).WriteXml(writer);
            }
            else
            {

                this.Height.WriteXml(writer);
            }

            writer.WriteEndElement();
        }
        // ReSharper restore ParameterTypeCanBeEnumerable.Global
        #endregion
    }
}
