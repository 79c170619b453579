/*
 * Adds IMEI validation on top of IGenericCommands.GetDeviceInfo. Failures become exceptions, which
 * the firmware update code either catches as results or lets propagate.
 */
using Configurator.Base.Device;
using Configurator.Device;
using Configurator.Firmware.Models;
using Configurator.Firmware.Models.Enums;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;
using static Configurator.Base.LoggingFacade;
using static Configurator.StaticResources.Resources;

namespace Configurator.Communication.CommandExecutors;

public static class GenericCommandsExtensions
{
    private static readonly ILogger Logger = GetCurrentClassLogger();

    /// <summary>
    /// Get device information and compare retrieved IMEI with provided one.
    /// </summary>
    /// <param name="expectedImei">IMEI to compare with received from device</param>
    /// <returns>Device information</returns>
    /// <exception cref="DeviceNotConnectedException">If retrieved device information fails</exception>
    /// <exception cref="ValidateVersionException">If device cant be validated</exception>
    public static async Task<DeviceInfo> ValidateDeviceInfoAsync(this IGenericCommands commands, string? expectedImei,
        CancellationToken cancellationToken)
    {
        // The authorization query is skipped because only the firmware version and IMEI are
        // needed.
        var deviceInfoResult = await commands.GetDeviceInfo(cancellationToken, checkAuthorizationStatus: false);
        if (deviceInfoResult.IsFailure)
        {
            throw new DeviceNotConnectedException();
        }

        var deviceInfo = deviceInfoResult.Value;

        // Checked before the IMEI comparison, so a device reporting no IMEI fails with
        // CheckFirmware rather than WrongImei.
        if (string.IsNullOrEmpty(deviceInfo.FirmwareVersionString) || string.IsNullOrEmpty(deviceInfo.Imei))
        {
            throw new ValidateVersionException(ValidateVersionError.CheckFirmware);
        }

        // Ordinal, case-sensitive comparison. A null or empty expectedImei always fails here,
        // because the device IMEI is known to be non-empty by this point.
        if (deviceInfo.Imei != expectedImei)
        {
            Logger.LogError("Provided IMEI (`{ExpectedImei}`) does not match device IMEI (`{ReceivedImei}`)",
                expectedImei, deviceInfo.Imei);

            throw new ValidateVersionException(ValidateVersionError.WrongImei);
        }

        return deviceInfo;
    }
}
