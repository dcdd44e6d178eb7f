using System;
using System.ComponentModel;
using System.Xml;

namespace Rendario.Common.Quantities.CompositeQuantities
{
    internal class LengthComponentXmlReader
    {
        /// <summary>
        /// A NaN component is not written (see LengthComponentXmlWriter), so when the reader does
        /// not sit on the element named componentName, the component reads as NaN and nothing is
        /// consumed. An empty element is consumed and yields null; otherwise its text is parsed
        /// with Length's TypeConverter.
        /// </summary>
        public Length ReadComponentXml(string componentName, XmlReader reader)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof (Length));
            Length value = null;
            if (!reader.Name.Equals(componentName))
            {
                return new Length(Double.NaN);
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
