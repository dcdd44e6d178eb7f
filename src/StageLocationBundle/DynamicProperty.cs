namespace Rendario.Common.StageLocationBundle
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using Rendario.Common.Quantities;

    /// <summary>
    /// This class represents a dynamic property that is used by DynamicPropertyTable.
    /// </summary>
    [Serializable]
    [XmlRoot("Property")]
    internal class DynamicProperty : IXmlSerializable
    {
        /// <summary>
        /// Private default constructor for serialization.
        /// </summary>
        private DynamicProperty()
        {
        }

        /// <summary>
        /// Gets or sets the PropertyName.
        /// </summary>
        internal string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the PropertyValue.
        /// </summary>
        internal object PropertyValue { get; set; }

        /// <summary>
        /// Gets or sets SerializedPropertyValue.
        /// </summary>
        internal string SerializedPropertyValue { get; set; }

        internal DynamicProperty(string propertyName, object propertyValue)
        {
            this.PropertyName = propertyName;
            this.PropertyValue = propertyValue;
        }

        /// <summary>
        /// This method is reserved and the custom implementation of ReadXml and WriteXml methods.
        /// Users should not rely on this method to store or retrieve information to the XML file.
        /// </summary>
        /// <returns>A XmlSchema object which describes the XML representation of the object that is produced by the
        /// System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter) method and
        /// consumed by the System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader) method.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// An XML deserializer that will only deserialize an element that is subClassOf "Quantity" type.
        /// </summary>
        /// <param name="reader">An XML reader that points to an element to be deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // The empty-element flag must be read before ReadStartElement, because after that call
            // the reader is past the start tag and no longer reports it.
            reader.MoveToContent();
            var isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                reader.MoveToContent();
                // The Name element must come first; a property without it is rejected rather than
                // stored under a missing key.
                if (!reader.Name.Equals("Name"))
                {
                    throw new StageLocationDataListSerializationException("Property doesn't have a name.", new XmlLineInfo(reader));
                }

                // The name is trimmed so surrounding whitespace in the file cannot produce two
                // keys that look identical.
                this.PropertyName = reader.ReadElementContentAsString().Trim();

                if (this.PropertyName.Equals(string.Empty))
                {
                    throw new StageLocationDataListSerializationException("PropertyName can not be empty.", new XmlLineInfo(reader));
                }

                if (!Helpers.PropertyNameChecker.IsValid(this.PropertyName))
                {
                    throw new StageLocationDataListSerializationException("Invalid PropertyName: " + this.PropertyName + ".", new XmlLineInfo(reader));
                }

                reader.MoveToContent();
                // A missing Value element leaves the value null, and the table's WriteXml then
                // skips such a property on save.
                this.PropertyValue = null;
                if (reader.Name.Equals("Value"))
                {
                    // The inner XML is kept as raw text, and its type is only decided later when a
                    // caller asks for the property with a target type; the same text is kept as
                    // the serialized form for that later conversion. Plain text, with no markup,
                    // is kept as the text it stands for, so "a &amp; b" reads as "a & b".
                    this.PropertyValue = reader.ReadInnerXml();
                    if (!((string)this.PropertyValue).Contains("<"))
                    {
                        this.PropertyValue = WebUtility.HtmlDecode((string)this.PropertyValue);
                    }

                    this.SerializedPropertyValue = (string)this.PropertyValue;
                }

                // Consumes the closing Property tag so the table's loop resumes at the next
                // sibling.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// An XML serializer that will only getSerialize a object whose type is subClassOf "Quantity" type.
        /// </summary>
        /// <param name="writer">A XML writer which points to the place to write the serialized element.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Assumes PropertyName is non-null; a null name throws here.
            writer.WriteElementString("Name", this.PropertyName.ToString(CultureInfo.GetCultureInfo("en-US")));
            if (this.PropertyValue != null)
            {
                this.WriteValue(writer);
            }
        }

        private void WriteValue(XmlWriter writer)
        {
            if (this.PropertyValue != null)
            {
                Type valueType = this.PropertyValue.GetType();
                XmlDocument xmlDocument;
                // A string that parses as XML is written as child nodes rather than escaped text,
                // so it reads back the same through ReadInnerXml.
                if (valueType == typeof(string) && this.IsValidXml((string)this.PropertyValue, out xmlDocument))
                {
                    /* Write xml */
                    writer.WriteStartElement("Value");
                    xmlDocument.WriteContentTo(writer);
                    writer.WriteEndElement();
                    return;
                }

                string serializedValue = null;
                if (valueType.IsPrimitive)
                {
                    if (valueType == typeof(double))
                    {
                        // Floating-point and decimal values use the en-US culture so the decimal
                        // separator is always a period, matching the en-US parse in
                        // FlexiblePropertySet.
                        serializedValue = ((double)this.PropertyValue).ToString(CultureInfo.GetCultureInfo("en-US"));
                    }
                    else if (valueType == typeof(float))
                    {
                        serializedValue = ((float)this.PropertyValue).ToString(CultureInfo.GetCultureInfo("en-US"));
                    }
                    else
                    {
                        // Other primitives such as int or bool have no culture-dependent
                        // separator, so the default ToString is used.
                        serializedValue = this.PropertyValue.ToString();
                    }
                }
                else if (valueType == typeof(decimal))
                {
                    serializedValue = ((decimal)this.PropertyValue).ToString(CultureInfo.GetCultureInfo("en-US"));
                }
                else if (valueType == typeof(DateTime))
                {
                    serializedValue = ((DateTime)this.PropertyValue).ToString(CultureInfo.GetCultureInfo("en-US"));
                }
                else if (valueType == typeof(string))
                {
                    serializedValue = (string)this.PropertyValue;
                }
                else if (valueType.IsEnum)
                {
                    serializedValue = this.PropertyValue.ToString();
                }
                else if (valueType == typeof(Quantity) || valueType.IsSubclassOf(typeof(Quantity)))
                {
                    var typeConverter = TypeDescriptor.GetConverter(valueType);
                    if (typeConverter.CanConvertTo(typeof(string)))
                    {
                        serializedValue = typeConverter.ConvertToString(this.PropertyValue);
                    }
                }

                // A null here means no text form was found, and the value falls through to the
                // composite or XmlSerializer paths below.
                if (serializedValue != null)
                {
                    writer.WriteElementString("Value", serializedValue);
                    return;
                }

                // Composite quantities write their own child elements inside Value; this is
                // checked only after the text forms, so a type with both uses the text form.
                if (valueType.GetInterfaces().Contains(typeof(ICompositeQuantityCustomSerialization)))
                {
                    writer.WriteStartElement("Value");
                    ((ICompositeQuantityCustomSerialization)this.PropertyValue).CustomWriteXml(writer);
                    writer.WriteEndElement();
                    return;
                }

                // Fall back with standard .Net serializer
                writer.WriteStartElement("Value");
                // The fallback uses the runtime type, so a subclass stored under a base-typed
                // property is written with its own members.
                var serializer = new XmlSerializer(this.PropertyValue.GetType());
                serializer.Serialize(writer, this.PropertyValue);
                writer.WriteEndElement();
            }
        }

        private bool IsValidXml(string xml, out XmlDocument xmlDocument)
        {
            xmlDocument = null;
            string trimmedXml = xml.Trim();
            if(string.IsNullOrEmpty(trimmedXml))
            {
                return false;
            }

            // The bracket check avoids an XmlDocument parse for ordinary strings, which are the
            // common case.
            if (!(trimmedXml.StartsWith("<") && trimmedXml.EndsWith(">")))
            {
                return false;
            }

            // XmlResolver is cleared so loading the text never fetches external entities or DTDs.
            xmlDocument = new XmlDocument { XmlResolver = null };

            try
            {
                // The untrimmed text is loaded; whitespace around the root is allowed by the
                // parser, so the trim only served the checks above.
                xmlDocument.LoadXml(xml);
            }
            catch(XmlException)
            {
                xmlDocument = null;
                return false;
            }

            return true;
        }
    }
}
