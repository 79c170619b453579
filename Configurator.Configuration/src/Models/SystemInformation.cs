/*
 * Builds an immutable snapshot of the application's name, version, build date and configuration
 * information. Create reads the version and build date from the assembly that contains this code,
 * and hands device families and configuration details to ConfigurationInformation.Create.
 */
using Configurator.Base.Device;
using Configurator.Configuration.ConfigurationInfo;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using System.Reflection;

namespace Configurator.Configuration.Models;

public record SystemInformation(
    string ApplicationName,
    string ApplicationVersion,
    DateTime ApplicationBuildDate,
    ConfigurationInformation ConfigurationInfo)
{
    public static SystemInformation Create(
        ConfigurationsInfo configurationsInfo,
        IEnumerable<DeviceFamily> supportedDeviceFamilies,
        string applicationName,
        string? commitHash = null)
    {
        string appVersion = AssemblyHelpers.GetVersion(Assembly.GetExecutingAssembly())?.ToString(3)
                            ?? Resources.NotFound;
        
        // Add commitHash if available
        if (!string.IsNullOrEmpty(commitHash))
        {
            // For example "2.4.1" with hash "abc123" gives "2.4.1+abc123"; the not-found fallback
            // also gets the suffix.
            appVersion = $"{appVersion}+{commitHash}";
        }
        
        DateTime buildDate = AssemblyHelpers.GetBuildDateUtc(Assembly.GetExecutingAssembly());
        
        ConfigurationInformation configInfo = ConfigurationInformation.Create(configurationsInfo, supportedDeviceFamilies);

        return new SystemInformation(applicationName, appVersion, buildDate, configInfo);
    }
}
