using Configurator.Communication;
using Configurator.Shared.Web;

namespace Configurator;

/// <summary>
/// The configuration file store: saves the files read from the device (dumps) under one folder; a
/// rooted path is kept as given.
/// </summary>
internal sealed class FileStore(string folder) : IConfigurationFileStore
{
    public Result Save(string path, byte[] content)
    {
        try
        {
            var fullPath = Path.Combine(folder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath)!);
            File.WriteAllBytes(fullPath, content);
            return Result.Ok();
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException)
        {
            return Result.Fail(e.Message);
        }
    }
}
