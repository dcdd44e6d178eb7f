namespace Rendario.Common.StageLocationBundle
{
    using System.Xml;

    /// <summary>
    /// The line number and position an XmlReader stood at, where the reader knows them.
    /// </summary>
    public class XmlLineInfo : IXmlLineInfo
    {
        private readonly bool hasLineInfo;

        /// <summary>
        /// Keeps the position of <paramref name="reader"/>.
        /// </summary>
        public XmlLineInfo(XmlReader reader)
        {
            var lineInfo = reader as IXmlLineInfo;
            if (lineInfo != null && lineInfo.HasLineInfo())
            {
                this.hasLineInfo = true;
                this.LineNumber = lineInfo.LineNumber;
                this.LinePosition = lineInfo.LinePosition;
            }
        }

        public int LineNumber { get; private set; }

        public int LinePosition { get; private set; }

        public bool HasLineInfo()
        {
            return this.hasLineInfo;
        }
    }
}
