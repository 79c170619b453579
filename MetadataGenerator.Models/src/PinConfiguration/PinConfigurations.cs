using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Filtering;

namespace MetadataGenerator.Models.PinConfiguration;

/// <summary>
/// Root of PinConfiguration.xml: the software-defined pins of hardware versions.
/// </summary>
public class PinConfigurations
{
    [XmlElement("PinConfiguration")]
    public List<DevicePinConfiguration> Configurations { get; set; } = [];

    /// <summary>
    /// The last configuration whose HwVersions and MinSoftwareVersion admit the hardware and
    /// layout version, or null.
    /// </summary>
    public DevicePinConfiguration GetPinConfiguration(string hardwareVersion, Version layoutVersion) =>
        Configurations?.LastOrDefault(configuration =>
            new Filter { HwVersions = configuration.HwVersions, MinSoftwareVersion = configuration.MinSoftwareVersion }
                .IsSatisfied(layoutVersion, hardwareVersion));
}

public class DevicePinConfiguration
{
    [XmlAttribute]
    public string HwVersions { get; set; }

    [XmlAttribute]
    public string MinSoftwareVersion { get; set; }

    [XmlAttribute]
    public string Configuration { get; set; }

    [XmlElement("Pin")]
    public DevicePin[] Pins { get; set; } = [];

    /// <summary>
    /// The hardware attributes the pins can provide; with the device's pin options given, only
    /// those among them.
    /// </summary>
    public IEnumerable<string> GetAllPossiblePinOptions(string[] devicePins) =>
        Pins.SelectMany(pin => (pin.Options ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            .Where(option => devicePins == null || devicePins.Contains(option, StringComparer.OrdinalIgnoreCase))
            .Distinct();
}

public class DevicePin
{
    [XmlAttribute]
    public int PinNo { get; set; }

    [XmlAttribute]
    public bool IsConfigurable { get; set; }

    /// <summary>
    /// Comma-separated hardware attributes the pin can be configured to provide.
    /// </summary>
    [XmlAttribute]
    public string Options { get; set; }

    /// <summary>
    /// The parameter that selects the pin's function.
    /// </summary>
    public Component Component { get; set; }
}
