namespace Rendario.Common.StageLocationBundle
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using Rendario.Common.Quantities;
    using Rendario.Common.Quantities.Helpers;

    /// <summary>
    /// Represents a base class for property set that allow users to add more properties dynamically.
    /// </summary>
    [Serializable]
    [XmlRoot("PropertySet")]
    public abstract class FlexiblePropertySet : IXmlSerializable
    {
        /// <summary>
        /// A table used to store Dynamic Properties. This table will be build from existing Xml Opt-In
        /// Property Infos.
        /// </summary>
        private DynamicPropertyTable DynamicPropertyTable { get; set; }

        /// <summary>
        /// A dictionary used to store the refelction of Xml Opt-In property that shouldn't change during run-time.
        /// This table will only need to be built one time.
        /// </summary>
        private static Dictionary<Type, ICollection<PropertyInfo>> reflectionCacheTable;

        protected FlexiblePropertySet()
        {
            this.DynamicPropertyTable = new DynamicPropertyTable();
        }

        /// <summary>
        /// Make a copy of FlexiblePropertySet.
        /// </summary>
        /// <param name="flexiblePropertySet">A given set of property to be copied</param>
        protected FlexiblePropertySet(FlexiblePropertySet flexiblePropertySet) : this()
        {
            // The source's opt-in properties are pushed into its table first so the copy carries
            // their current values, not the ones last read or written.
            flexiblePropertySet.ExportPropertyValues();
            this.DynamicPropertyTable = new DynamicPropertyTable(flexiblePropertySet.DynamicPropertyTable);
            // Copies the table's values back into this instance's opt-in properties.
            this.ImportPropertyValues();
        }

        /// <summary>
        /// Set dynamic properties for the FlextiblePropertySet.
        /// </summary>
        /// <param name="propertyName">Dynamic property name.</param>
        /// <param name="propertyValue">Dynamic property value.</param>
        public void SetDynamicProperty(string propertyName, object propertyValue)
        {
            // Only opt-in property names are reserved; an existing dynamic name is overwritten by
            // SetProperty.
            if (this.IsPropertyNameTaken(propertyName))
            {
                var message = string.Format("A property has already existed with the same name: \"{0}\".", propertyName);
                throw new DuplicateKeyException(propertyName, message);
            }
            // The text read from a file for this name no longer stands for the value.
            this.DynamicPropertyTable.RemoveProperty(propertyName);
            this.DynamicPropertyTable.SetProperty(propertyName, propertyValue);
        }

        /// <summary>
        /// Gets the value of the dynamic property.
        /// </summary>
        /// <param name="propertyName">The name of the dynamic property.</param>
        /// <param name="propertyType">The type of the property object.</param>
        /// <returns>An object of the specific type.</returns>
        public object GetDynamicProperty(string propertyName, Type propertyType)
        {
            object result;
            if (this.DynamicPropertyTable.TryGetProperty(propertyName, out result))
            {
                string serializedPropertyValue;
                if (!this.DynamicPropertyTable.TryGetSerializedPropertyValue(propertyName, out serializedPropertyValue))
                {
                    serializedPropertyValue = null;
                }

                // A null, or an object of the requested type, a subclass or an implementation of
                // it, is returned with no conversion.
                if (result == null || propertyType.IsInstanceOfType(result))
                {
                    return result;
                }

                object newValue;
                // The text read from XML is preferred over the stored value, so a value first
                // converted to one type can still be converted again to another.
                if (serializedPropertyValue != null
                    && this.TryConvertStringToObject(serializedPropertyValue, propertyType, out newValue))
                {
                    // The converted value replaces the stored one, so the next request for the
                    // same type takes the fast path.
                    this.DynamicPropertyTable.SetProperty(propertyName, newValue);
                    return newValue;
                }

                if (result is string)
                {
                    if (this.TryConvertStringToObject((string)result, propertyType, out newValue))
                    {
                        this.DynamicPropertyTable.SetProperty(propertyName, newValue);
                        return newValue;
                    }

                    throw new ArgumentException(string.Format("Cannot convert \"{0}\" into type \"{1}\".", result, propertyType));
                }

                throw new ArgumentException(string.Format(
                    "Property \"{0}\" of type \"{1}\" is mismatched with requested type \"{2}\"",
                    propertyName,
                    result.GetType(),
                    propertyType));
            }

            throw new KeyNotFoundException("Cannot find a property under the name: \"" + propertyName + "\"");
        }

        /// <summary>
        /// Gets the value of the dynamic property.
        /// </summary>
        /// <typeparam name="T">The type of the dynamic property value.</typeparam>
        /// <param name="propertyName">The name of the dynamic property.</param>
        /// <returns>An object of the specific type.</returns>
        public T GetDynamicProperty<T>(string propertyName)
        {
            return (T)this.GetDynamicProperty(propertyName, typeof(T));
        }

        /// <summary>
        /// Safely gets the value of the dynamic property.
        /// </summary>
        /// <param name="propertyName">The name of the dynamic property.</param>
        /// <param name="propertyType">The type of the property object.</param>
        /// <param name="value">An object of specific type.</param>
        /// <returns>True if a dynamic property value is found; false otherwise.</returns>
        public bool TryGetDynamicProperty(string propertyName, Type propertyType, out object value)
        {
            // Every failure, including a missing name and a failed conversion, is turned into
            // false.
            try
            {
                value = this.GetDynamicProperty(propertyName, propertyType);
                return true;
            }
            catch
            {
                value = null;
                return false;
            }
        }

        /// <summary>
        /// Removes the dynamic property associated with the specified property name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        public void RemoveDynamicProperty(string propertyName)
        {
            // Opt-in names are excluded from the dictionary, so this never removes a fixed
            // property's entry.
            if (this.GetDynamicPropertyDictionary().ContainsKey(propertyName))
            {
                this.DynamicPropertyTable.RemoveProperty(propertyName);
            }
        }

        /// <summary>
        /// Gets the dynamic properties as a dictionary.
        /// </summary>
        /// <returns>A dictionary of dynamic properties.</returns>
        public IDictionary<string,object> GetDynamicPropertyDictionary()
        {
            // Opt-in properties share the table with dynamic ones, so their names are filtered out
            // to return only the freely added values.
            var staticPropertyNames = this.GetXmlOptInPropertyInfos().Select(pi => pi.Name).ToList();

            return
                this.DynamicPropertyTable.GetDynamicPropertiesDictionary()
                    .Where(property => !staticPropertyNames.Contains(property.Key))
                    .ToDictionary(property => property.Key, property => property.Value);
        }
        
        /// <summary>
        /// Validate name uniqueness.
        /// </summary>
        /// <param name="propertyName">name to check.</param>
        /// <returns>True if there is a collision, false otherwise.</returns>
        private bool IsPropertyNameTaken(string propertyName)
        {
            return this.GetXmlOptInPropertyInfos().Any(p => p.Name.Equals(propertyName));
        }
        
        /// <summary>
        /// Load the values in C# properties annotated with the XmlOptIn attribute into
        /// the dynamic property table, so that the values in C# properties will be serialized
        /// when calling WriteXml.
        /// </summary>
        private void ExportPropertyValues()
        {
            // Helps the case if the user instantiate this class directly using "new" keyword.
            if (this.DynamicPropertyTable == null)
            {
                this.DynamicPropertyTable = new DynamicPropertyTable();
            }

            foreach (var item in this.GetXmlOptInPropertyInfos())
            {
                var propertyValue = item.GetValue(this, null);
                this.DynamicPropertyTable.SetProperty(item.Name, propertyValue);
            }
        }
        
        /// <summary>
        /// Use the values from DynamicPropertyTable to initialize the C# properties that are annotated
        /// with the XmlOptIn attribute, so that users can use these properties without the overhead of
        /// retrieving values from the dynamic property table.
        /// </summary>
        private void ImportPropertyValues()
        {
            // Helps the case if the user instantiate this class directly using "new" keyword.
            if (this.DynamicPropertyTable == null)
            {
                return;
            }

            foreach (var item in this.GetXmlOptInPropertyInfos())
            {
                object propertyValue;
                if (this.DynamicPropertyTable.TryGetProperty(item.Name, out propertyValue))
                {
                    if (propertyValue == null)
                    {
                        // A null cannot be stored in a non-nullable value type, so the set fails
                        // with a serialization error rather than SetValue throwing.
                        if (item.PropertyType.IsValueType && Nullable.GetUnderlyingType(item.PropertyType) == null)
                        {
                            throw new StageLocationDataListSerializationException(
                                string.Format("Error occurred when trying to assign value for property \"{0}\"", item.Name));
                        }

                        item.SetValue(this, null, null);    
                        continue;
                    }

                    // An int? property accepts a boxed int, since a boxed nullable is its
                    // underlying type.
                    if (propertyValue.GetType() == item.PropertyType || propertyValue.GetType() == Nullable.GetUnderlyingType(item.PropertyType))
                    {
                        // The properties that are annotated with XmlOptIn attribute cannot be null.
                        // Nullable types are allowed.
                        // Property types are either reference types or value types.

                        item.SetValue(this, propertyValue, null);
                    }
                    else
                    {
                        // Backward compatibility support from Serial.Dynamic.xml.
                        var stringPropertyValue = propertyValue as string;
                        // A non-string value of the wrong type is skipped and the property keeps
                        // its current value.
                        if (stringPropertyValue != null)
                        {
                            object newValue;
                            if (this.TryConvertStringToObject(stringPropertyValue, item.PropertyType, out newValue))
                            {
                                item.SetValue(this, newValue, null);
                                // The converted value is stored back so later writes and reads see
                                // the typed object.
                                this.DynamicPropertyTable.SetProperty(item.Name, newValue);
                            }
                            else
                            {
                                throw new StageLocationDataListSerializationException(
                                    string.Format(
                                        "Error occurred when trying to convert the following string in to Type \"{0}\":{1}{2}",
                                        item.PropertyType,
                                        Environment.NewLine,
                                        stringPropertyValue));
                            }
                        }
                    }
                }
                else
                {
                    // A property absent from the file is reset to its type's default, so values
                    // from earlier reads are not left behind.
                    item.SetValue(this, this.GetDefaultValue(item.PropertyType), null);
                }
            }
        }
        
        private object GetDefaultValue(Type type)
        {
            // Nullable types and reference types default to null; other value types get their
            // default from the helper.
            if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                // Doesn't support special default value for value type yet.
                return TypeConverterHelper.GetDefault(type);
            }

            return null;
        }
        
        private bool TryConvertStringToObject(string valueExpression, Type type, out object result)
        {
            result = null;
            if (type != typeof(string))
            {
                // Strings keep their whitespace; any other type is parsed from trimmed text.
                valueExpression = valueExpression.Trim();
            }

            if (valueExpression.Equals(string.Empty))
            {
                if (type == typeof(string))
                {
                    // Compatibility with Serial.Dynamic.xml
                    result = string.Empty;
                    return true;
                }
                else if (!type.IsValueType || Nullable.GetUnderlyingType(type) != null || // Empty string will cause Enum.Parse to fail and Int.TryParse to return 0, which may cause problems.
                         type.IsValueType && type.GetInterfaces().Contains(typeof(ICompositeQuantityCustomSerialization))) // Serialized as empty element
                {
                    // Returns true with result still null, so the caller stores null as the value.
                    return true; // simply return without set result, this means the value is empty and leaves it as default.
                }

                return false;
            }

            if (type.IsPrimitive)
            {
                if (type == typeof(double))
                {
                    double doubleValue;
                    // NumberStyles.Any accepts signs, thousands separators, exponents and currency
                    // symbols, so "1,000.5" parses as 1000.5.
                    if (double.TryParse(valueExpression, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out doubleValue))
                    {
                        result = doubleValue;
                        return true;
                    }
                }
                else if (type == typeof(float))
                {
                    float floatValue;
                    if (float.TryParse(valueExpression, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out floatValue))
                    {
                        result = floatValue;
                        return true;
                    }
                }
                else
                {
                    object valueObject;
                    if (TypeConverterHelper.TryConvertValue(valueExpression, type, out valueObject))
                    {
                        result = valueObject;
                        return true;
                    }
                }
            }
            else if (type == typeof(decimal))
            {
                decimal decimalValue;
                if (decimal.TryParse(valueExpression, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out decimalValue))
                {
                    result = decimalValue;
                    return true;
                }
            }
            else if (type == typeof(DateTime))
            {
                DateTime dateTimeValue;
                     if (DateTime.TryParse(valueExpression, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out dateTimeValue))
                {
                    result = dateTimeValue;
                    return true;
                }
            }
            else
            {
                if (type.IsEnum)
                {
                    object enumValue;
                    try
                    {
                        // Enum.Parse accepts a name or a number, and a number outside the defined
                        // values is still accepted.
                        enumValue = Enum.Parse(type, valueExpression);
                    }
                    catch
                    {
                        return false;
                    }

                    result = enumValue;
                    return true;
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    var underlyingType = Nullable.GetUnderlyingType(type);
                    object valueObject;
                    // The nullable's underlying type is parsed; empty text was handled above, so
                    // it never reaches here.
                    if (this.TryConvertStringToObject(valueExpression, underlyingType, out valueObject))
                    {
                        result = valueObject;
                        return true;
                    }
                }
                else
                {
                    if (type == typeof(Quantity))
                    {
                        // Quantity itself has no converter to build from text, so the caller must
                        // ask for a concrete subclass.
                        throw new NotSupportedException("Cannot de-serialize an expression to Quantity base type. Use a specific subclass of Quantity.");
                    }
                    else if (type.IsSubclassOf(typeof(Quantity)))
                    {
                        var typeConverter = TypeDescriptor.GetConverter(type);
                        if (typeConverter.CanConvertFrom(typeof(string)))
                        {
                            result = typeConverter.ConvertFrom(valueExpression);
                            return true;
                        }
                    }
                    else if (type.GetInterfaces().Contains(typeof(ICompositeQuantityCustomSerialization)))
                    {
                        var compositeQuantity = (ICompositeQuantityCustomSerialization)Activator.CreateInstance(type, true);
                        try
                        {
                            // The xml fragment are just concatenated strings. So we need to use a fakeroot to encapsulate
                            // the xml fragments so that the XmlReader can be created.
                            var fakedRootedXmlString = "<FakeRoot>" + valueExpression + "</FakeRoot>";
                            var settings = new XmlReaderSettings { IgnoreWhitespace = true };
                            var xmlReader = XmlReader.Create(new StringReader(fakedRootedXmlString), settings);
                            compositeQuantity.CustomReadXml(xmlReader);

                            // Closes the opened xml reader.
                            xmlReader.Close();
                        }
                        catch
                        {
                            return false;
                        }

                        result = compositeQuantity;
                        return true;
                    }
                    else
                    {
                        object valueObject;
                        try
                        {
                            var serializer = new XmlSerializer(type);

                            // The default XmlSerializer is case insensitive to the tag names, which means
                            // the two strings on the right will be consumed as the same element.
                            // <ZoomFactor>1</ZoomFactor>
                            // <zoomFactor>2</zoomFactor>
                            // This may cause problem when parsing quantities, such as ScanAcceleration, which
                            // has a default constructor having no default arguments and writes a string "(Null)"
                            // into the XML when invalid input is encountered. However, the default serializer
                            // may not complain about the discrepancy of element cases and will create a new
                            // instance after consuming
                            //     <zoomFactor>2</zoomFactor>
                            // Before this change, the Zoom Factor will show 2 x "(Null)".
                            // To fix this, we need to use a case sensitive xml reader.
                            var xmlTextReader = new XmlTextReader(new StringReader(valueExpression)) { XmlResolver = null };
                            valueObject = serializer.Deserialize(xmlTextReader);
                        }
                        catch
                        {
                            return false;
                        }

                        result = valueObject;
                        return true;                        
                    }
                }
            }

            return false;
        }

        private ICollection<PropertyInfo> GetXmlOptInPropertyInfos()
        {
            // The cache is static and has no lock, so concurrent first use from several threads
            // can race.
            if (reflectionCacheTable == null)
            {
                reflectionCacheTable = new Dictionary<Type, ICollection<PropertyInfo>>();
            }

            if (!reflectionCacheTable.ContainsKey(this.GetType()))
            {
                var pis = new List<PropertyInfo>();
                // Static and non-public properties are scanned too, so any of them marked XmlOptIn
                // is serialized.
                foreach (var pi in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    foreach (var attribute in pi.GetCustomAttributes(false))
                    {
                        // Exact type match means an attribute derived from XmlOptInAttribute is
                        // not counted.
                        if (attribute.GetType() == typeof(XmlOptInAttribute))
                        {
                            pis.Add(pi);
                        }
                    }
                }

                reflectionCacheTable[this.GetType()] = pis;
            }

            return reflectionCacheTable[this.GetType()];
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
        /// <param name="reader">An XML reader pointer points to an element to be deserialized.</param>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            var isEmptyElement = reader.IsEmptyElement;
            // An empty PropertySet element still goes on to ImportPropertyValues, which resets
            // every opt-in property to its default.
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                reader.MoveToContent();

                this.DynamicPropertyTable.ReadXml(reader);
                reader.ReadEndElement();
            }

            // Runs after the table is read so opt-in properties get the file's values.
            this.ImportPropertyValues();
        }

        /// <summary>
        /// An XML serializer that will only getSerialize a object whose type is subClassOf "Quantity" type.
        /// </summary>
        /// <param name="writer">A XML writer.</param>
        public virtual void WriteXml(XmlWriter writer)
        {
            // Opt-in values are copied into the table first, so changes made through the C#
            // properties are what gets written.
            this.ExportPropertyValues();
            this.DynamicPropertyTable.WriteXml(writer);
        }
    }
}
