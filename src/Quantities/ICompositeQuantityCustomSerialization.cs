namespace Rendario.Common.Quantities
{
    using System.Xml;

    /// <summary>
    /// Interface declaring methods which need to be implemented for serialization of a composite Quantity.
    /// </summary>
    public interface ICompositeQuantityCustomSerialization
    {
        /// <summary>
        /// This method deserializes the composite Quantity.
        /// </summary>
        /// <param name="reader">the <c>XmlReader</c> which holds the serialized composite quantity xml</param>
        void CustomReadXml(XmlReader reader);

        /// <summary>
        /// This method serializes the composite Quantity.
        /// </summary>
        /// <param name="writer">the <c>XmlWriter</c> used to serialize the composite quantity to</param>
        void CustomWriteXml(XmlWriter writer);
    }
}
