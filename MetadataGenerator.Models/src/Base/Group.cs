/*
 * Nested component carrying a group name as an XML attribute.
 */
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base;

public class Group : NestedComponent
{
    [XmlAttribute]
    public string GroupName { get; set; }
}
