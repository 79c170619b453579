/*
 * Runs request dialogs over ICommunication to read device info and to send free-text commands;
 * reading device info can add a second query for authorization status.
 */
using Configurator.Communication.Dialogs;
using Configurator.Device;
using Configurator.Shared.Web;
using System.Threading;
using System.Threading.Tasks;

namespace Configurator.Communication.CommandExecutors;

internal class GenericCommands : IGenericCommands
{
    private readonly ICommunication _communication;

    public GenericCommands(ICommunication communication)
    {
        _communication = communication;
    }

    /// <summary>
    /// The result comes from the dialog itself; the return of ProcessDialog is ignored. A failed
    /// read, or checkAuthorizationStatus false, skips the auth query. Otherwise Authorized on the
    /// returned DeviceInfo is overwritten from CfgsecGetAuthStatusDialog.
    /// </summary>
    public async Task<Result<DeviceInfo>> GetDeviceInfo(CancellationToken ct, bool checkAuthorizationStatus = true)
    {
        var deviceInfoDialog = new DeviceInfoDialog();
        await _communication.ProcessDialog(deviceInfoDialog, ct);

        var deviceInfoResult = deviceInfoDialog.GetDeviceInfo();
        if (deviceInfoResult.IsFailure || !checkAuthorizationStatus)
        {
            return deviceInfoResult;
        }

        var getAuthStatusDialog = new CfgsecGetAuthStatusDialog();
        await _communication.ProcessDialog(getAuthStatusDialog, ct);

        deviceInfoResult.Value.Authorized = getAuthStatusDialog.IsAuthorized;

        return deviceInfoResult;
    }

    public Task<Result> OnSendTextCommandToDeviceAsync(string command, CancellationToken ct)
    {
        var sendTextCommandDialog = new TextCommandDialog(command);
        return _communication.ProcessDialog(sendTextCommandDialog, ct);
    }
}
