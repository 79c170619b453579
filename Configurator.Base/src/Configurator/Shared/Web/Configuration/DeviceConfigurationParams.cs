namespace Configurator.Shared.Web.Configuration;

/// <summary>
/// A configuration as stored in a file: its header and the parameter values by id.
/// </summary>
public class DeviceConfigurationParams
{
    public const string DesktopApplicationName = "Configurator";
    public const string WebApplicationName = "Configurator Web";

    public string? ConfigurationVersion { get; set; }
    public string? HwVersion { get; set; }
    public string? Title { get; set; }
    public string? FmType { get; set; }
    /// <summary>
    /// 0 when the file gives none.
    /// </summary>
    public int SpecId { get; set; }
    public string? Application { get; set; }
    public string? AppVersion { get; set; }
    public List<RawDeviceParameter> RawParameters { get; set; } = [];

    /// <summary>
    /// Appends, keeping existing entries, so an id already present appears twice.
    /// </summary>
    public void AddValues(Dictionary<int, string> values)
    {
        RawParameters.AddRange(values.Select(value => new RawDeviceParameter(value.Key, value.Value)));
    }
}

/// <summary>
/// Reports failure through Result.
/// </summary>
public interface ICustomDeserializer<T>
{
    Result<T> Deserialize(Stream stream);
}
