/*
 * Turns a port-change event into an AvailableDevice result in one of two ways: by asking the
 * device recognizer for info from the named port, or by running a device-info dialog and then an
 * auth-status dialog over the current communication channel. Both paths pass the info to
 * UpdateDiscoveredDeviceInfo. That method matches the hardware version against the provider's
 * hardware version types, fills in type, technologies and family, and rejects devices without an
 * IMEI. A static flag shared by all instances stops the list of known version types from being
 * logged again after the first dump.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Base.Functional;
using Configurator.Communication.CommandExecutors;
using Configurator.Communication.Dialogs;
using Configurator.Configuration;
using Configurator.Configuration.Models.Hardware;
using Configurator.Device;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Configurator.Communication;

public class DeviceIdentifier
{
    /// <summary>
    /// Static, so it is shared by every DeviceIdentifier; once set, later identifications skip the
    /// debug dump of version types.
    /// </summary>
    private static bool _availableHardwareVersionTypesWereTraced;

    private readonly IHardwareVersionTypeProvider _hardwareVersionTypeProvider;
    private readonly ICommunication _communication;
    private readonly IDeviceRecognizer _deviceRecognizer;
    private readonly ILogger _logger;

    public DeviceIdentifier(IDeviceRecognizer deviceRecognizer, IHardwareVersionTypeProvider hardwareVersionTypeProvider, ILoggerFactory loggerFactory,
        IDynamicFeaturesChecker featuresChecker, ICommunication communication)
    {
        _hardwareVersionTypeProvider = hardwareVersionTypeProvider;
        _communication = communication;
        _deviceRecognizer = deviceRecognizer;
        // When the DisableLoggingDeviceIdentifier flag is on, NullLogger discards every message,
        // including the unrecognized-hardware warning.
        _logger = !featuresChecker.HasFeatureFlag(DynamicFeature.DisableLoggingDeviceIdentifier)
            ? loggerFactory.GetLogger<DeviceIdentifier>(this)
            : NullLogger.Instance;
    }

    public async Task<Result<AvailableDevice>> IdentifyDeviceAsync(PortChangedEventArgs args, CancellationToken ct)
    {
        // Ensure turns a successful read whose InfoAvailable is false into a failure carrying "No
        // info", so only usable info reaches the mapping.
        var deviceInfoResult = await _deviceRecognizer
            .GetDeviceInfoFromPortAsync(args.PortName, args.ConnectionType, ct)
            .Ensure(info => info.InfoAvailable, "No info");

        if (deviceInfoResult.IsFailure)
        {
            return Result.Fail<AvailableDevice>(deviceInfoResult.Error);
        }

        return UpdateDiscoveredDeviceInfo(deviceInfoResult.Value, args);
    }

    public async Task<Result<AvailableDevice>> IdentifyCurrentDeviceAsync(PortChangedEventArgs args, CancellationToken ct)
    {
        var deviceDialog = new DeviceInfoDialog();
        // The auth dialog runs only after device info was read successfully; its answer overwrites
        // Authorized, which the mapping copies into IsAuthorized.
        await _communication.ProcessDialog(deviceDialog, ct);
        var deviceInfoResult = deviceDialog.GetDeviceInfo();
        if (deviceInfoResult.IsFailure)
        {
            return Result.Fail<AvailableDevice>(deviceInfoResult.Error);
        }

        var auth = new AuthStatusDialog();
        await _communication.ProcessDialog(auth, ct);
        deviceInfoResult.Value.Authorized = auth.IsAuthorised;

        return UpdateDiscoveredDeviceInfo(deviceInfoResult.Value, args);
    }

    private Result<AvailableDevice> UpdateDiscoveredDeviceInfo(DeviceInfo info, PortChangedEventArgs args)
    {
        var device = GetAvailableDeviceFromDeviceInfo(info, args);

        // A null or empty IMEI fails the whole result even when the hardware was recognized.
        if (string.IsNullOrEmpty(device.Imei))
        {
            return Result.Fail<AvailableDevice>(Resources.InvalidImei);
        }

        return Result.Ok(device);
    }

    private AvailableDevice GetAvailableDeviceFromDeviceInfo(DeviceInfo info, PortChangedEventArgs args)
    {
        var hardwareInfo = _hardwareVersionTypeProvider.GetHardwareInfo();
        LogAvailableHardwareVersionTypesOnce(hardwareInfo.HardwareVersionTypes);

        // A type matches when its Version or its BaseOf equals the device's HwVersion; a null
        // BaseOf counts as no match. Find returns the first match in list order, or null.
        var currentHardware = hardwareInfo.HardwareVersionTypes
            .Find(hwvt => hwvt.Version.Equals(info.HwVersion) ||
                          (hwvt.BaseOf?.Equals(info.HwVersion) ?? false));

        var device = new AvailableDevice(args.PortName, info.HwVersion, args.ConnectionType, info.Imei)
        {
            DebugPortName = args.DiscoveredDevice.DebugPortAddress,
            Firmware = info.FirmwareVersionString,
            FmType = currentHardware?.FmType,
            SpecId = info.SpecId,
            Technologies = currentHardware?.Technologies,
            IsAuthorized = info.Authorized,
            DeviceFamily = currentHardware?.Family ?? DeviceFamily.Unknown,
            IsConfigurable = true
        };

        // Unknown hardware still yields a device, but marked not configurable, with FmType
        // replaced by the not-supported text, Technologies left null and family Unknown.
        if (currentHardware is null)
        {
            device.FmType = Resources.NotSupportedSimple;
            device.IsConfigurable = false;
            _logger.LogWarning("Device on port {PortName} was not recognized because hardware version type was not found.\nHwVersion={HwVersion}",
                device.PortName, device.HwVersion);
        }

        return device;
    }

    private void LogAvailableHardwareVersionTypesOnce(List<HardwareVersionType> hardwareVersionTypes)
    {
        if (_availableHardwareVersionTypesWereTraced)
        {
            return;
        }

        // The flag is set before logging, so a logging call that throws does not cause the dump to
        // be retried on the next identification.
        SetHwVersionTypesTraced();

        _logger
            .LogDebug("Available hardware version types:\n{HwVersionTypes}", string.Join("\n", hardwareVersionTypes.Select(hwvType => hwvType.Version)));
    }

    private static void SetHwVersionTypesTraced()
    {
        _availableHardwareVersionTypesWereTraced = true;
    }
}
