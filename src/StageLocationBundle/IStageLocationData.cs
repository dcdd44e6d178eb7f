namespace Rendario.Common.StageLocationBundle
{
    using System.Xml.Serialization;

    /// <summary>
    /// Interface for the StageLocationData object.
    /// </summary>
    public interface IStageLocationData : IXmlSerializable
    {
        /// <summary>
        /// The StageLocation for this StageLocationData object
        /// </summary>
        StageLocation StageLocation { get; set; }
    }
}
