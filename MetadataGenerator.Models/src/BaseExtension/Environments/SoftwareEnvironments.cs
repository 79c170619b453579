using System.Xml.Serialization;
using Configurator.Shared.Web.Configuration;

namespace MetadataGenerator.Models.BaseExtension.Environments;

/// <summary>
/// Per environment: the software versions it may use, hardware exceptions and the item Guids it
/// must not show.
/// </summary>
public class SoftwareEnvironments
{
    [XmlElement("Environment")]
    public List<SoftwareEnvironment> Environments { get; set; } = [];

    public SoftwareEnvironment GetEnvironment(DralavoEnvironment environment) =>
        Environments?.FirstOrDefault(entry => entry.Name == environment);
}

public class SoftwareEnvironment
{
    [XmlAttribute]
    public DralavoEnvironment Name { get; set; }

    /// <summary>
    /// First software version not allowed, e.g. "1.5.0.0" allows up to 1.4.x.
    /// </summary>
    [XmlAttribute]
    public string SoftwareVersionLessThan { get; set; }

    public HardwareOverrides HardwareOverrides { get; set; }

    public FeatureBlocklist FeatureBlocklist { get; set; }
}

public class HardwareOverride
{
    [XmlAttribute]
    public string Version { get; set; }

    [XmlAttribute]
    public string SoftwareVersionLessThan { get; set; }

    public FeatureBlocklist FeatureBlocklist { get; set; }
}

public class FeatureBlocklist
{
    [XmlElement("Feature")]
    public List<BlockedFeature> Features { get; set; } = [];
}

public class BlockedFeature
{
    [XmlAttribute]
    public string Guid { get; set; }
}
