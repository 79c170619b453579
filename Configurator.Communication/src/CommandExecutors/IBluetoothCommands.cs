using Configurator.LayoutModels.Bluetooth;
using Configurator.Shared.Web;

namespace Configurator.Communication.CommandExecutors;
/// <summary>
/// The scan runs on the connected device, and the result lists the BLE devices that device
/// discovered.
/// </summary>
public interface IBluetoothCommands
{
    /// <summary>
    /// Performs a BLE scan on the connected device and returns the discovered devices.
    /// </summary>
    /// <param name="ct">Cancellation token for the operation.</param>
    /// <returns>A result containing the discovered devices or an error if the operation failed.</returns>
    Task<Result<BleDeviceInfo[]>> ScanBleDevices(CancellationToken ct);
}
