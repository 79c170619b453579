/*
 * Identifies the device on a port by opening a link through the factory and wrapping it in a
 * Brirenex communicator. It then runs a device-info dialog and, if that succeeds, an
 * authorization-status dialog whose answer is stored on the returned info. Any exception along the
 * way is logged and turned into a failed result, so callers always receive a Result and never an
 * exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Communication.Base;
using Configurator.Base;
using Configurator.Communication.Dialogs;
using Configurator.Communication.Brirenex;
using Configurator.Device;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Configurator.Communication.CommandExecutors;

public class DeviceRecognizer(IDynamicFeaturesChecker featuresChecker, ILoggerFactory loggerFactory, IDeviceLinkFactory deviceLinkFactory)
    : IDeviceRecognizer
{
    private readonly IDeviceLinkFactory _deviceLinkFactory = deviceLinkFactory;

    /// <summary>
    /// The getter runs on each access, so the simulated-device flag is checked every time a message
    /// is logged; while that flag is set, warnings are discarded.
    /// </summary>
    private ILogger _logger => featuresChecker.HasFeatureFlag(DynamicFeature.SimulateDevice)
        ? NullLogger.Instance
        : loggerFactory.GetLogger<DeviceRecognizer>(this);

    public async Task<Result<DeviceInfo>> GetDeviceInfoFromPortAsync(string port, Base.Communication.ConnectionType connectionType, CancellationToken cancellationToken)
    {
        try
        {
            // Both the link and the communicator are disposed when the method exits, whether it
            // succeeds or throws; the communicator is declared second, so it is disposed first.
            using var deviceLink = await _deviceLinkFactory.Create(port, connectionType, cancellationToken);
            await using var brirenexCommunicator = new BrirenexCommunicator(deviceLink);
            
            // Both dialogs below run over this one started session, in sequence.
            brirenexCommunicator.StartCommunication();
            
            var deviceDialog = new DeviceInfoDialog();
            await brirenexCommunicator.PerformDialog(deviceDialog, cancellationToken);

            var deviceInfoResult = deviceDialog.GetDeviceInfo();
            // The auth dialog runs only when the device info was read; a failed info result is
            // returned unchanged, with no Authorized value set.
            if (deviceInfoResult.IsSuccess)
            {
                var auth = new AuthStatusDialog();
                await brirenexCommunicator.PerformDialog(auth, cancellationToken);

                deviceInfoResult.Value.Authorized = auth.IsAuthorised;
            }
            
            return deviceInfoResult;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Device was not recognized");
        }

        // Reached only after an exception. Cancellation also ends here, because
        // OperationCanceledException is caught by the general handler.
        return Result.Fail<DeviceInfo>("Device was not recognized.");
    }
}
