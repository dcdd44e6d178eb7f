using System;
using System.ComponentModel;
using System.Xml;

namespace Rendario.Common.Quantities.CompositeQuantities
{
    internal class LengthComponentXmlReader
    {
        /// <summary>
        /// The reader must sit on the element named componentName, otherwise XmlException is
        /// thrown. An empty element is consumed and yields null; otherwise its text is parsed with
        /// Length's TypeConverter.
        /// </summary>
        public Length ReadComponentXml(string componentName, XmlReader reader)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof (Length));
            Length value = null;
            if (!reader.Name.Equals(componentName))
            {
                throw new XmlException("Expecting " + componentName + " element but encountered " + reader.Name +
                                       " instead.");
            }
            if (!reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                if (converter.CanConvertFrom(typeof (string)))
                {
                    value = (Length) converter.ConvertFrom(reader.ReadContentAsString());
                }
                reader.ReadEndElement();
            }
            else
            {
                reader.ReadStartElement();
            }
            return value;
        }
    }
}
