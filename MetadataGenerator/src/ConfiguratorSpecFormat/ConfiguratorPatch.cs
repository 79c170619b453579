/*
 * XML-serialized patch element with a No attribute and optional sets of items to remove and add.
 */
using MetadataGenerator.Models.BaseExtension;
using System.Xml.Serialization;

namespace MetadataGenerator.ConfiguratorSpecFormat;

[XmlRoot("Patch")]
public class ConfiguratorPatch
{
    [XmlAttribute]
    public string? No { get; set; }

    public RemoveItems? Remove { get; set; }

    public AddItems? Add { get; set; }
}
