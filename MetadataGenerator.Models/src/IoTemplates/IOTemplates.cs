using System.Xml.Serialization;
using MetadataGenerator.Models.Base.Io;

namespace MetadataGenerator.Models.IoTemplates;

/// <summary>
/// Root of Templates.xml: IO and CAN items whose values complete the items naming them in
/// IOTemplate.
/// </summary>
public class IOTemplates
{
    [XmlElement("Template")]
    public List<IoTemplate> Templates { get; set; } = [];
}

public class IoTemplate
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlElement("IOItem")]
    public IOItem IoItem { get; set; }

    [XmlElement("CanItem")]
    public CanItem CanItem { get; set; }
}
