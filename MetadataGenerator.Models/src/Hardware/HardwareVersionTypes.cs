using System.Xml.Serialization;
using Configurator.Base.Device;
using Configurator.Shared.Web.Configuration;

namespace MetadataGenerator.Models.Hardware;

/// <summary>
/// Root of Hardware.xml.
/// </summary>
public class HardwareVersionTypes
{
    [XmlElement("HardwareVersionType")]
    public List<HardwareVersionType> VersionTypes { get; set; } = [];
}

public class HardwareVersionType
{
    /// <summary>
    /// Hardware version, e.g. "AB1:1".
    /// </summary>
    [XmlAttribute]
    public string Version { get; set; }

    [XmlAttribute]
    public string BaseOf { get; set; }

    /// <summary>
    /// Model name; several comma-separated names give one entry each.
    /// </summary>
    [XmlAttribute]
    public string FmType { get; set; }

    /// <summary>
    /// Comma-separated hardware attributes that components may require (HWAttribute).
    /// </summary>
    [XmlAttribute]
    public string Attributes { get; set; }

    [XmlAttribute]
    public string Technology { get; set; }

    /// <summary>
    /// The hardware is shown while the current environment is this one or a lower one (Development
    /// &lt; Staging &lt; Production); by default in all of them.
    /// </summary>
    [XmlAttribute]
    public DralavoEnvironment Environment { get; set; } = DralavoEnvironment.Production;

    /// <summary>
    /// Set by the documents collector from the family the document belongs to.
    /// </summary>
    [XmlIgnore]
    public DeviceFamily Family { get; set; }

    /// <summary>
    /// A new list of the hardware's attributes, which the caller may extend; the attributes do not
    /// depend on the layout version.
    /// </summary>
    public List<string> GetListOfAttributes(Version layoutVersion) =>
        (Attributes ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
}

public class HardwareInfo
{
    public List<HardwareVersionType> HardwareVersionTypes { get; set; } = [];

    public List<TechnologyPriority> TechnologyPriorities { get; set; } = [];
}

public class TechnologyPriority
{
    [XmlAttribute]
    public string Technology { get; set; }
}

/// <summary>
/// Root of TechnologyPriorities.xml.
/// </summary>
public class TechnologyPriorities
{
    [XmlElement("TechnologyPriority")]
    public List<TechnologyPriority> Priorities { get; set; } = [];
}
