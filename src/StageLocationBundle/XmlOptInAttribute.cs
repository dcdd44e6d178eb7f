namespace Rendario.Common.StageLocationBundle
{
    using System;

    /// <summary>
    /// Marks a property of a FlexiblePropertySet subclass that is written to and read from XML
    /// with the set's dynamic properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XmlOptInAttribute : Attribute
    {
    }
}
