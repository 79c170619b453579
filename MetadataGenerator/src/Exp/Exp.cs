/*
 * XML-mapped container with a string Id attribute and an optional list of Patch elements.
 */
using MetadataGenerator.ConfiguratorSpecFormat;
using System.Xml.Serialization;

namespace MetadataGenerator.Exp;

public class Exp
{
    [XmlAttribute]
    public string? Id { get; set; }

    [XmlElement("Patch")]
    public List<ConfiguratorPatch>? Patches { get; set; }
}
