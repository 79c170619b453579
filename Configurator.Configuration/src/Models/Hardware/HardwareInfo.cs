/*
 * Holds hardware data for configuration: technology priorities and version types. Each version
 * type carries a family and optional comma separated attributes and technologies, and the
 * technologies are split into a trimmed list each time they are read.
 */
using System.Text.Json.Serialization;

namespace Configurator.Configuration.Models.Hardware;

public class HardwareInfo
{
    public List<TechnologyPriority> TechnologyPriorities { get; set; } = [];

    public List<HardwareVersionType> HardwareVersionTypes { get; set; } = [];
}

public class HardwareVersionType
{
    public string Version { get; set; } = string.Empty;

    public string FmType { get; set; } = string.Empty;

    public string? BaseOf { get; set; }

    /// <summary>
    /// Comma separated list of optional attributes.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? Attributes { get; set; }

    /// <summary>
    /// Comma separated list of optional technologies. See <see cref="TechnologyPriority"/> for their priority.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? Technology { get; set; }

    public Base.Device.DeviceFamily Family { get; set; }

    /// <summary>
    /// Recomputed on every read, so each access returns a new list and editing it leaves Technology
    /// unchanged.
    /// </summary>
    public List<string> Technologies => ParseTechnologies();

    public override string ToString()
    {
        return $"{nameof(FmType)}={FmType} {nameof(Version)}={Version}";
    }

    private List<string> ParseTechnologies()
    {
        // Null or empty gives an empty list instead of a list with one empty entry.
        if (string.IsNullOrEmpty(Technology))
        {
            return [];
        }

        // Empty entries are kept, so "a, ,b" yields "a", "" and "b".
        return Technology.Split(",", StringSplitOptions.None).Select(tech => tech.Trim()).ToList();
    }
}

public class TechnologyPriority
{
    public string Technology { get; set; } = string.Empty;
}
