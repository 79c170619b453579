using Configurator.Base.Device;
using Configurator.Communication.Dialogs;
using Configurator.LayoutModels.Bluetooth;
using Configurator.Shared.Web;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// Scans for BLE devices through the connected device and maps the devices it reports.
/// </summary>
internal class Bluetooth : IBluetoothCommands
{
    private readonly ICommunication _communication;

    public Bluetooth(ICommunication communication)
    {
        _communication = communication;
    }

    public async Task<Result<BleDeviceInfo[]>> ScanBleDevices(CancellationToken ct)
    {
        var scanDialog = new ScanBleDevicesDialog();
        var result = await _communication.ProcessDialog(scanDialog, ct);
        if (result.IsFailure)
        {
            return Result.Fail<BleDeviceInfo[]>(result);
        }

        // Both device type enums carry the same numbers.
        return Result.Ok(scanDialog.BleDevices.Select(device => new BleDeviceInfo
        {
            MacAddress = new MacAddress(device.Address6Bytes.ToByteArray()),
            DeviceType = (BleDeviceType)device.DeviceType,
            SignalStrength = device.SignalStrengthDBm,
            BluetoothName = device.Name,
        }).ToArray());
    }
}
