namespace Rendario.Common.StageLocationBundle
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a dynamic property table.
    /// </summary>
    [Serializable]
    internal class DynamicPropertyTable : IXmlSerializable
    {
        /// <summary>
        /// Property data dictionary.
        /// </summary>
        private readonly Dictionary<string, DynamicProperty> dataTable;

        /// <summary>
        /// Initializes a new instance of the DynamicPropertyTable class.
        /// </summary>
        public DynamicPropertyTable()
        {
            this.dataTable = new Dictionary<string, DynamicProperty>();
        }

        /// <summary>
        /// Initializes a new instance of the DynamicPropertyTable class using an existing DynamicPropertyTable
        /// </summary>
        /// <param name="dynamicPropertyTable">A given DynamicPropertyTable</param>
        public DynamicPropertyTable(DynamicPropertyTable dynamicPropertyTable)
            : this()
        {
            // Each entry gets a new DynamicProperty, so renaming or replacing a value in the copy
            // does not affect the source; the value objects themselves are shared.
            foreach (var keyValuePair in dynamicPropertyTable.dataTable)
            {
                this.dataTable.Add(keyValuePair.Key, new DynamicProperty(keyValuePair.Value.PropertyName, keyValuePair.Value.PropertyValue));
            }
        }

        /// <summary>
        /// Load the values in DynamicPropertyTable in to a new dictionary.
        /// </summary>
        /// <returns>A dictionary that contains the dynamic property values by property name.</returns>
        public Dictionary<string, object> GetDynamicPropertiesDictionary()
        {
            // Keys come from PropertyName, which equals the dictionary key for every entry this
            // class adds, so ToDictionary cannot meet a duplicate.
            return this.dataTable.ToDictionary(dynamicProperty => dynamicProperty.Value.PropertyName, dynamicProperty => dynamicProperty.Value.PropertyValue);
        }

        /// <summary>
        /// Sets the dynamic property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="propertyValue">The property value.</param>
        public void SetProperty(string propertyName, object propertyValue)
        {
            if (!this.dataTable.ContainsKey(propertyName))
            {
                var property = new DynamicProperty(propertyName, propertyValue);
                this.dataTable[propertyName] = property;
                return;
            }

            // An existing entry is updated in place, leaving its SerializedPropertyValue from the
            // file unchanged.
            this.dataTable[propertyName].PropertyValue = propertyValue;
        }

        /// <summary>
        /// Gets the dynamic property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <returns>True if get the property value, false otherwise.</returns>
        public bool TryGetProperty(string propertyName, out object propertyValue)
        {
            propertyValue = null;
            if (this.dataTable.ContainsKey(propertyName))
            {
                propertyValue = this.dataTable[propertyName].PropertyValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Safely obtains the serialized property value (e.g. xml string) of the property associated with the property name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="serializedPropertyValue">The serialized property value (e.g. xml string) if property is found; null otherwise.</param>
        /// <returns></returns>
        public bool TryGetSerializedPropertyValue(string propertyName, out string serializedPropertyValue)
        {
            serializedPropertyValue = null;
            if (this.dataTable.ContainsKey(propertyName))
            {
                serializedPropertyValue = this.dataTable[propertyName].SerializedPropertyValue;
                // A property set in code rather than read from XML has no serialized form, so this
                // returns false even though the name exists.
                if (serializedPropertyValue == null)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the dynamic property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        public void RemoveProperty(string propertyName)
        {
            if (this.dataTable.ContainsKey(propertyName))
            {
                this.dataTable.Remove(propertyName);
            }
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
        /// An XML deserializer that will only deserialize an element that have a subClassOf Quantity type.
        /// </summary>
        /// <param name="reader">An XML reader that points to an element to be deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Reads Property elements until the parent's end tag; the caller must leave the reader
            // on the first child or on the end tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (!reader.Name.Equals("Property"))
                {
                    throw new StageLocationDataListSerializationException("Cannot recognize XML Element: " + reader.Name, new XmlLineInfo(reader));
                }

                // Line info is captured before ReadXml moves the reader, so a duplicate error
                // points at the start of the offending Property.
                var lineInfo = new XmlLineInfo(reader);
                // The private parameterless constructor is reached through reflection with
                // nonPublic set to true.
                var property = (DynamicProperty)Activator.CreateInstance(typeof(DynamicProperty), true);
                property.ReadXml(reader);
                // A repeated name in the file is an error rather than letting the later value
                // silently win.
                if (this.dataTable.ContainsKey(property.PropertyName))
                {
                    throw new StageLocationDataListSerializationException("Duplicate property: " + property.PropertyName, lineInfo);
                }

                this.dataTable[property.PropertyName] = property;
                reader.MoveToContent();
            }
        }

        /// <summary>
        /// An XML serializer that will serialize objects whose type have subClassOf Quantity type.
        /// </summary>
        /// <param name="writer">A XML writer which points to the place to write the serialized element.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Properties with a null value are left out, so a null reads back as absent rather
            // than as an empty element.
            this.dataTable.Values.ToList().ForEach(
                dynamicProperty =>
                {
                    if (dynamicProperty.PropertyValue != null)
                    {
                        writer.WriteStartElement("Property");
                        dynamicProperty.WriteXml(writer);
                        writer.WriteEndElement();
                    }
                });
        }
    }
}
