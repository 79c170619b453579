/*
 * Operand component whose control type lives in the base ComponentType and round-trips through XML
 * as a string. It also carries an offset and custom scenario collection names, while their
 * resolved configurations stay out of XML.
 */
using System;
using System.Xml.Serialization;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Io;

public class IoOperand : Component
{
    [XmlAttribute(nameof(ControlType))]
    public string ControlTypeString
    {
        get => ControlType.ToString();
        // Parsing is case-sensitive and also accepts numeric strings. For example, "textbox" fails
        // to parse and becomes Unknown.
        set
        {
            if (System.Enum.TryParse(value, out ComponentType type))
                ControlType = type;
            else
                ControlType = ComponentType.Unknown;
        }
    }

    [XmlIgnore]
    public ComponentType ControlType { get => ComponentType; set => ComponentType = value; }

    [XmlAttribute]
    public string? Offset { get; set; }

    [XmlAttribute]
    public string? CustomScenarioCollection { get; set; }

    [XmlAttribute]
    public string? CustomScenarioDeactivationCollection { get; set; }

    [XmlIgnore]
    public CollectionConfiguration CustomScenarioCollectionConfig { get; set; }

    [XmlIgnore]
    public CollectionConfiguration CustomScenarioDeactivationCollectionConfig { get; set; }
}
