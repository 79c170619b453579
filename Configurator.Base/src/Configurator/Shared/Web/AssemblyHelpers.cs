using System.Reflection;
using System.Text.Json;

namespace Configurator.Shared.Web;

public static class AssemblyHelpers
{
    public static Version? GetVersion(this Assembly assembly) => assembly.GetName().Version;

    /// <summary>
    /// The build date is the last write time of the assembly file; the entry assembly is used when
    /// none is given.
    /// </summary>
    public static DateTime GetBuildDateUtc(Assembly? assembly = null)
    {
        var location = (assembly ?? Assembly.GetEntryAssembly() ?? typeof(AssemblyHelpers).Assembly).Location;
        return string.IsNullOrEmpty(location) ? DateTime.MinValue : File.GetLastWriteTimeUtc(location);
    }
}

public static class CloneExtensions
{
    public static T DeepCloneViaJson<T>(this T source) =>
        JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(source))!;
}
