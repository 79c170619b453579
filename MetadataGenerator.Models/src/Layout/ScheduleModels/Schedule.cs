using System.Xml.Serialization;
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Models.Layout.ScheduleModels;

// A weekly schedule as written in the layout; its components are given with their parameters'
// attributes.

public class Schedule : Localized
{
    [XmlAttribute]
    public bool Border { get; set; }

    [XmlAttribute]
    public string DefaultReference { get; set; }

    [XmlElement("Weekday")]
    public List<Weekday> Weekdays { get; set; } = [];

    public ScheduleSettings Settings { get; set; }

    public ScheduleStartSettings StartSettings { get; set; }

    public ScheduleEndSettings EndSettings { get; set; }
}

public class ScheduleSettings
{
    public Component TimeZone { get; set; }

    public Component Daylight { get; set; }

    /// <summary>
    /// Read from Component elements placed directly in the settings, with no wrapping element.
    /// </summary>
    [XmlElement("Component")]
    public List<Component> Components { get; set; }
}

public class Weekday : Localized
{
    public Component Status { get; set; }

    public Component Start { get; set; }

    public Component End { get; set; }
}

/// <summary>
/// Start and end settings share month, week, day and time; the end adds only a Description
/// attribute.
/// </summary>
public class ScheduleSettingsBase : Localized
{
    public Component Month { get; set; }

    public Component Week { get; set; }

    public Component Day { get; set; }

    public Component Time { get; set; }
}

public class ScheduleStartSettings : ScheduleSettingsBase
{
}

public class ScheduleEndSettings : ScheduleSettingsBase
{
    [XmlAttribute]
    public string Description { get; set; }
}
