/*
 * Writes one Length component as an XML element named by the caller, holding the text from
 * Length's TypeConverter or, when that cannot produce a string, the Length's own WriteXml output.
 */
using System;
using System.ComponentModel;
using System.Xml;


namespace Rendario.Common.Quantities.CompositeQuantities
{
    internal class LengthComponentXmlWriter
    {
        public void WriteComponentXml(string componentName, Length component, XmlWriter writer)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof (Length));
            // A NaN component writes no element at all, which is why the reader returns NaN when
            // the element is absent.
            if (Double.IsNaN(component.Value))
            {
                return;
            }
            writer.WriteStartElement(componentName);
            if (converter.CanConvertTo(typeof (string)))
            {
                writer.WriteString(converter.ConvertToString(component));
            }
            else
            {
                component.WriteXml(writer);
            }
            writer.WriteEndElement();
        }
    }
}
