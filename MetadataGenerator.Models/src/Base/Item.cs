using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base;

/// <summary>
/// An entry of a software's Add, Remove or Replace section; a replacement names the Guid of the
/// component it replaces in ReplaceGuid.
/// </summary>
public class Item : NestedComponent
{
    [XmlAttribute]
    public string ReplaceGuid { get; set; }
}
