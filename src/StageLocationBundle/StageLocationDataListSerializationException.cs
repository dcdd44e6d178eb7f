namespace Rendario.Common.StageLocationBundle
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Thrown when a property set cannot be read from XML.
    /// </summary>
    [Serializable]
    public class StageLocationDataListSerializationException : Exception
    {
        public StageLocationDataListSerializationException(string message) : base(message)
        {
        }

        /// <summary>
        /// The message names the line and position of <paramref name="lineInfo"/> when it has them.
        /// </summary>
        public StageLocationDataListSerializationException(string message, XmlLineInfo lineInfo)
            : base(lineInfo != null && lineInfo.HasLineInfo()
                ? string.Format("{0} Line {1}, position {2}.", message, lineInfo.LineNumber, lineInfo.LinePosition)
                : message)
        {
        }

        /// <summary>
        /// This constructor lets the exception be deserialized.
        /// </summary>
        protected StageLocationDataListSerializationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
