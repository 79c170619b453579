/*
 * XML Spec root with an integer Id attribute and the list of its Patch child elements.
 */
using System.Xml.Serialization;

namespace MetadataGenerator.ConfiguratorSpecFormat;

[XmlRoot("Spec")]
public class ConfiguratorSpec
{
    [XmlAttribute]
    public int Id { get; set; }

    [XmlElement("Patch")]
    public List<ConfiguratorPatch> Patches { get; set; } = null!;
}
