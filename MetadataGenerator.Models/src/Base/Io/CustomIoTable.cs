/*
 * Component that carries the name of a custom I/O item.
 */
namespace MetadataGenerator.Models.Base.Io;

public class CustomIoTable : Component
{
    [System.Xml.Serialization.XmlAttribute]
    public string CustomIoItemName { get; set; }
}
