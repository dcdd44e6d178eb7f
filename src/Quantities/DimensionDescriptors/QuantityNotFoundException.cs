/*
 * Exception type for a quantity lookup that finds nothing. QuantityTypeFrom throws it with the
 * KeyNotFoundException inside, and the protected constructor lets it be deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace Rendario.Common.Quantities.DimensionDescriptors
{
    [Serializable]
    public class QuantityNotFoundException : ApplicationException
    {
        public QuantityNotFoundException()
        {
        }

        public QuantityNotFoundException(string message) : base(message)
        {
        }

        public QuantityNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected QuantityNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
