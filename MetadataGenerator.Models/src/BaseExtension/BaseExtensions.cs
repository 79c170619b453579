using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.BaseExtension.Environments;

namespace MetadataGenerator.Models.BaseExtension;

/// <summary>
/// Root of BaseExtension.xml: the software versions, oldest first, each a diff of the version
/// named in DiffFor, and the limits per environment.
/// </summary>
public class BaseExtensions
{
    [XmlElement("Software")]
    public List<Software> Softwares { get; set; } = [];

    public SoftwareEnvironments Environments { get; set; }
}

/// <summary>
/// Items a version or hardware removes, replaces and adds.
/// </summary>
public class BaseItems
{
    public AddItems Add { get; set; }

    public RemoveItems Remove { get; set; }

    public ReplaceItems Replace { get; set; }
}

public class Software : BaseItems
{
    [XmlAttribute]
    public string Version { get; set; }

    [XmlAttribute]
    public string Title { get; set; }

    [XmlAttribute]
    public string DiffFor { get; set; }

    /// <summary>
    /// End of life: the configuration of this firmware is no longer supported.
    /// </summary>
    [XmlAttribute]
    public bool Eol { get; set; }

    [XmlElement("Hardware")]
    public List<Hardware> Hardwares { get; set; } = [];
}

/// <summary>
/// Addenda of a software for the hardware versions listed in Version (e.g. "AB1:[1-3]"); Extends
/// names the hardware version whose addenda this one also takes.
/// </summary>
public class Hardware : BaseItems
{
    [XmlAttribute]
    public string Version { get; set; }

    [XmlAttribute]
    public string Extends { get; set; }

    [XmlElement("Spec")]
    public List<ConfiguratorSpecRef> Specs { get; set; }

    [XmlElement("Exp")]
    public List<ConfiguratorSpecRef> Exp { get; set; }
}

public class RemoveItems
{
    [XmlElement("Item")]
    public List<Item> Items { get; set; } = [];
}

public class AddItems : RemoveItems
{
}

public class ReplaceItems
{
    [XmlElement("Item")]
    public List<Item> Items { get; set; } = [];
}

public class ConfiguratorSpecRef
{
    [XmlAttribute]
    public string Id { get; set; }
}
