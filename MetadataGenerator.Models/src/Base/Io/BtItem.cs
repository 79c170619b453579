using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base.Io;

/// <summary>
/// A Bluetooth slot; the text box itself is the slot's device name.
/// </summary>
public class BtItem : TextBox
{
    public BtScenarioType ScenarioType { get; set; }

    public BtDeviceType DeviceType { get; set; }
}

public class BtDeviceType : Component
{
}

/// <summary>
/// A scenario kind: the IO elements every scenario of the kind uses and those of each scenario.
/// </summary>
public class BtScenarioType : Component
{
    [XmlElement("CommonIo")]
    public List<ScenarioIo> CommonAvlIds { get; set; }

    [XmlElement("Scenario")]
    public List<BtScenarioElement> ScenarioElements { get; set; }
}

public class BtScenarioElement
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlElement("Io")]
    public List<ScenarioIo> IoItems { get; set; } = [];
}

public class ScenarioIo
{
    [XmlAttribute]
    public int AvlId { get; set; }
}

/// <summary>
/// A device kind that can be paired, with the names of the scenarios it allows.
/// </summary>
public class BtDevice : Component
{
    [XmlAttribute]
    public string DeviceType { get; set; }

    [XmlElement("Scenario")]
    public List<BtScenarioType> DeviceScenarios { get; set; } = [];
}
