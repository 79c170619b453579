namespace Configurator.Shared.Web.Configuration;

/// <summary>
/// Where a configuration's metadata comes from. The loader, the configuration info and its
/// readers name the same sources differently; the aliases make them meet.
/// </summary>
public enum ConfigurationSourceType
{
    None = 0,
    AssemblyResources = 1,
    BuiltIn = AssemblyResources,
    Embedded = AssemblyResources,
    Custom = 2,
    Local = Custom,
    External = Custom,
    Cloud = 3,
    Experimental = 4
}

public static class ConfigurationSourceTypeExtensions
{
    public static bool IsFileSource(this ConfigurationSourceType sourceType) =>
        sourceType is ConfigurationSourceType.Custom or ConfigurationSourceType.Experimental;
}

/// <summary>
/// Whether a layout supports the device's firmware; the three vocabularies in use are aliases.
/// </summary>
public enum ConfigurationSupport
{
    None = 0,
    Yes = None,
    Supported = None,
    EndOfLife = 1,
    MissingMinimumFirmware = EndOfLife,
    FirmwareVersionNotSupported = EndOfLife,
    SpecNotAvailable = 2,
    MissingSpecification = SpecNotAvailable,
    SpecFirmwareVersionNotSupported = SpecNotAvailable
}

/// <summary>
/// Ordered by release stage: hardware is shown where its environment is at least the current one,
/// so hardware released to Production shows everywhere.
/// </summary>
public enum DralavoEnvironment
{
    Development = 0,
    Staging,
    Production
}

public class BasicDralavoConfiguration
{
    public bool IsDesktopApplication { get; set; } = true;
    public bool HideEvaluationMenus { get; set; }
    public DralavoEnvironment Environment { get; set; } = DralavoEnvironment.Production;
}

public class ExternalConfigurationInfo
{
}
