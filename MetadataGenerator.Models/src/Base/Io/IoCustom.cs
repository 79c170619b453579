/*
 * Custom option component whose Offset is added to the item's IoId.
 */
namespace MetadataGenerator.Models.Base.Io;

public class IoCustom : Component
{
    [System.Xml.Serialization.XmlAttribute]
    public int Offset { get; set; }
}
