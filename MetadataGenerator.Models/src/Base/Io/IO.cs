/*
 * Nested component carrying external-data and command-mask attributes read from XML.
 */
namespace MetadataGenerator.Models.Base.Io;

public class IO : NestedComponent
{
    [System.Xml.Serialization.XmlAttribute]
    public string ExternalData { get; set; }

    [System.Xml.Serialization.XmlAttribute]
    public string CommandMask { get; set; }
}
