namespace Rendario.Common.StageLocationBundle
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The location of a stage. Its coordinates and settings are dynamic properties.
    /// </summary>
    [Serializable]
    [XmlRoot("StageLocation")]
    public class StageLocation : FlexiblePropertySet
    {
        /// <summary>
        /// Initializes a new, empty instance of the <see cref="StageLocation"/> class.
        /// </summary>
        public StageLocation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StageLocation"/> class with a copy of the
        /// properties of <paramref name="flexiblePropertySet"/>.
        /// </summary>
        public StageLocation(FlexiblePropertySet flexiblePropertySet) : base(flexiblePropertySet)
        {
        }
    }
}
