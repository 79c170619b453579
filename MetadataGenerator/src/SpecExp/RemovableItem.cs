/*
 * XML entry naming one component to remove, identified by GUID, AVL id or parameter id attributes.
 */
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.SpecExp;

[XmlRoot(nameof(RemovableItem))]
public class RemovableItem
{
    [XmlAttribute]
    public string Guid { get; set; }

    [XmlAttribute]
    public int AvlId { get; set; }

    [XmlAttribute]
    public int ParameterId { get; set; }
}
