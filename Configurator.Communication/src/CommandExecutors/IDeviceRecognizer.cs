using Configurator.Base.Communication;
using Configurator.Device;
using Configurator.Shared.Web;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// Queries version string, version code and IMEI using an explicit port and connection type rather
/// than through ICommunication.
/// </summary>
public interface IDeviceRecognizer
{
    /// <summary>
    /// Gets device general information, including version string, version code and imei.
    /// </summary>
    /// <returns>a result of a device info call</returns>
    Task<Result<DeviceInfo>> GetDeviceInfoFromPortAsync(string port, ConnectionType connectionType, CancellationToken cancellationToken);
}
