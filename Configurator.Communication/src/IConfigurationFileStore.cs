using Configurator.Shared.Web;

namespace Configurator.Communication;

/// <summary>
/// Saves files read from the device (downloads, dumps); the program gives the store.
/// </summary>
public interface IConfigurationFileStore
{
    Result Save(string path, byte[] content);
}
