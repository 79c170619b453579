using Configurator.Device;
using Configurator.Shared.Web;

namespace Configurator.Configuration;

/// <summary>
/// Checks the file names of one modem maker's firmware and reads their version.
/// </summary>
public interface IModemFirmwareFileNameValidator
{
    bool CanValidate(string filePath);

    string ExtractModemFwVersion(string filePath);

    Result ValidateFileName(string filePath);

    ModemType GetSupportedModemType();
}
