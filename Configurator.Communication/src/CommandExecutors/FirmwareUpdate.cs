/*
 * Uploads firmware images, device-tree (DTB) images and modem firmware to the connected device
 * over ICommunication, and reports the outcome as a FirmwareUpdateResult. Each upload follows the
 * same path: get the bytes, negotiate the transfer with an UploadNegotiationDialog carrying the
 * length and CRC16, then send the bytes with a BrirenexFileUploadDialog using the negotiated
 * parameters. For firmware and DTB, Resurrector then drops the link and polls until the device
 * comes back with the expected IMEI. Modem updates instead finish when device events deliver a
 * result. UpdateDtb, UpdateModem and UpdateFirmware check and set the shared
 * CurrentDevice.FirmwareUpdateInProgress flag so they do not overlap.
 */
using Configurator.Base.Communication;
using Configurator.Base.Device;
using Configurator.Communication.Dialogs;
using Configurator.Communication.Dialogs.Files;
using Configurator.Communication.Models.ModemUpdate;
using Configurator.Communication.Brirenex;
using Configurator.Communication.Brirenex.Files;
using Configurator.Device;
using Configurator.Firmware.Models;
using Configurator.Firmware.Models.Enums;
using Configurator.Shared.Web;
using Jalterex.Brirenex.ProtoMessages;
using static Configurator.StaticResources.Resources;
using static Configurator.Base.LoggingFacade;
using Microsoft.Extensions.Logging;
using Configurator.Messaging.Models;

namespace Configurator.Communication.CommandExecutors;

internal class FirmwareUpdate : IFirmwareUpdateCommands
{
    private static readonly ILogger Logger = GetCurrentClassLogger();

    /// <summary>
    /// Pause before each reconnect attempt after a firmware image upload, passed to Resurrector as
    /// delayMs.
    /// </summary>
    private const int IntervalBetweenFwResurrectionChecksMs = 10000;
    /// <summary>
    /// DTB uploads use a shorter pause between reconnect attempts than full firmware images.
    /// </summary>
    private const int IntervalBetweenDtbResurrectionChecksMs = 5000;

    private readonly CurrentDevice _currentDevice;
    private readonly ICommunication _communication;
    private readonly IFirmwareContainerUnpacker _firmwareContainerUnpacker;

    public FirmwareUpdate(CurrentDevice currentDevice, ICommunication communication, IFirmwareContainerUnpacker firmwareContainerUnpacker)
    {
        _currentDevice = currentDevice;
        _communication = communication;
        _firmwareContainerUnpacker = firmwareContainerUnpacker;
    }

    /// <summary>
    /// Bundle-based firmware path. It first checks that the device reports a firmware version and
    /// the IMEI from updateParameters, and only then reads any file data. A mismatch is returned as
    /// a converted result, while DeviceNotConnectedException propagates to the caller.
    /// </summary>
    public async Task<FirmwareUpdateResult> UpdateFirmwareAsync(UpdateParameters updateParameters, Func<UpdateStatus, Task> progressCallback, CancellationToken ct)
    {
        Logger.LogInformation("Updating device firmware on {Port} from file bundle", _currentDevice.Port);

        try
        {
            await _communication.Generic.ValidateDeviceInfoAsync(updateParameters.IMEI, ct);
        }
        catch (ValidateVersionException e)
        {
            return FirmwareUpdateResult.ConvertFromValidateVersionException(e);
        }

        var firmwareBytes = await updateParameters.GetFileDataAsync();

        // The negotiation dialog must run first: after processing, it exposes the
        // TransferParameters that the upload dialog on the next step is built from.
        var uploadParamsDialog = new UploadNegotiationDialog(FileType.FwImage, firmwareBytes.Length, (uint)Crc16.ComputeChecksum(firmwareBytes.Span));
        var uploadParamsResult = await _communication.ProcessDialog(uploadParamsDialog, ct);
        if (uploadParamsResult.IsFailure)
        {
            return FirmwareUpdateResult.UpdateFailed(uploadParamsResult.Error);
        }

        // progressCallback receives upload progress here and later also the simulated reboot
        // progress from Resurrector.
        var fwUploadDialog = new BrirenexFileUploadDialog(uploadParamsDialog.TransferParameters, firmwareBytes, progressCallback);
        var fileUploadResult = await _communication.ProcessDialog(fwUploadDialog, ct);
        if (fileUploadResult.IsFailure)
        {
            Logger.LogError("{Error}", fileUploadResult.Error);
            return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.UpdateFailed, fileUploadResult.Error);
        }

        Logger.LogInformation("Firmware image was sent to the device, waiting for device to reboot...");

        // The device reboots after accepting the image. Resurrector terminates the link and
        // retries every 10 s until the IMEI validates, a version error occurs, waiting for reboot
        // fails, or ct is cancelled.
        var resurrector = new Resurrector(_communication, _currentDevice);
        var firmwareUpdateResult = await resurrector.WaitForResurrection(updateParameters.IMEI,
            IntervalBetweenFwResurrectionChecksMs, progressCallback, ct);

        Logger.LogInformation("Firmware update result: {Result}", firmwareUpdateResult.Type);

        return firmwareUpdateResult;
    }

    /// <summary>
    /// Path-based DTB update guarded by FirmwareUpdateInProgress: a call made while the flag is set
    /// returns UpdateInProgress without contacting the device. The expected IMEI is taken from the
    /// currently connected device, so the post-reboot check requires the same device to return.
    /// </summary>
    public async Task<FirmwareUpdateResult> UpdateDtb(string dtbFilepath, Func<UpdateStatus, Task> progressCallback, CancellationToken ct)
    {
        if (_currentDevice.FirmwareUpdateInProgress)
        {
            return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.UpdateInProgress, null);
        }
        _currentDevice.FirmwareUpdateInProgress = true;

        Logger.LogInformation("Starting DTB update from file {FilePath}", dtbFilepath);

        try
        {
            var updateParameters = new UpdateParameters(_currentDevice.Imei, dtbFilepath);
            var dtbUpdateResult = await UpdateDtbInternal(updateParameters, progressCallback, ct);

            Logger.LogInformation("Dtb update result: {ResultType}", dtbUpdateResult.Type);
            // The delay runs inside try, so the flag is cleared only after it. Cancelling ct
            // during the delay throws instead of returning the result.
            await Task.Delay(1100, ct).ConfigureAwait(false);

            return dtbUpdateResult;
        }
        finally
        {
            // Cleared in finally so that an exception or cancellation during the upload still
            // releases the flag for later updates.
            _currentDevice.FirmwareUpdateInProgress = false;
            Logger.LogInformation("Finished DTB update from file {FilePath}", dtbFilepath);
        }
    }

    /// <summary>
    /// Same DTB upload as UpdateDtb, but without the in-progress guard or the trailing delay. The
    /// caller supplies the expected IMEI in updateParameters.
    /// </summary>
    public async Task<FirmwareUpdateResult> UpdateDtbAsync(UpdateParameters updateParameters, Func<UpdateStatus, Task> progressCallback, CancellationToken ct)
    {
        Logger.LogInformation("Starting DTB update from file bundle");

        var dtbUpdateResult = await UpdateDtbInternal(updateParameters, progressCallback, ct);

        Logger.LogInformation("Dtb update result: {ResultType}", dtbUpdateResult.Type);
        return dtbUpdateResult;
    }

    /// <summary>
    /// Shared DTB upload. For container images only the unpacked firmware frame's bytes are sent,
    /// while plain files are sent as read. No device validation happens before the upload; the IMEI
    /// is checked only after the reboot.
    /// </summary>
    private async Task<FirmwareUpdateResult> UpdateDtbInternal(UpdateParameters updateParams, Func<UpdateStatus, Task> progressCallback, CancellationToken ct)
    {
        ReadOnlyMemory<byte> dtbBytes;
        if (updateParams.IsContainerImage)
        {
            var firmwareFrame = _firmwareContainerUnpacker.GetFirmwareFrameContainer(updateParams);
            // A null frame from the unpacker means the container could not be opened; the file
            // path goes into the error text.
            if (firmwareFrame is null)
            {
                return FirmwareUpdateResult.InvalidFw($"Failed to open DTB image from `{updateParams.FilePath}`");
            }
            dtbBytes = firmwareFrame.GetBytes();
        }
        else
        {
            dtbBytes = await updateParams.GetFileDataAsync();
        }

        var uploadParamsDialog = new UploadNegotiationDialog(FileType.FwDtb, dtbBytes.Length, (uint)Crc16.ComputeChecksum(dtbBytes.Span));
        var uploadParamsResult = await _communication.ProcessDialog(uploadParamsDialog, ct);
        if (uploadParamsResult.IsFailure)
        {
            return FirmwareUpdateResult.UpdateFailed(uploadParamsResult.Error);
        }

        var dtbUploadDialog = new BrirenexFileUploadDialog(uploadParamsDialog.TransferParameters, dtbBytes, progressCallback);
        var fileUploadResult = await _communication.ProcessDialog(dtbUploadDialog, ct);
        if (fileUploadResult.IsFailure)
        {
            Logger.LogError("{Error}", fileUploadResult.Error);
            return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.UpdateFailed, fileUploadResult.Error);
        }

        Logger.LogInformation("Dtb image was sent to the device, waiting for device to reboot...");

        var resurrector = new Resurrector(_communication, _currentDevice);
        return await resurrector.WaitForResurrection(updateParams.IMEI,
            IntervalBetweenDtbResurrectionChecksMs, progressCallback, ct);
    }

    /// <summary>
    /// Modem update: subscribes a ModemEventListener to device events, enables event sending,
    /// uploads the file, then awaits the listener's ModemUpdateResult rather than polling for
    /// reconnection. The in-progress check returns before the try block, so an early
    /// UpdateInProgress result does not clear the flag held by the running update.
    /// </summary>
    public async Task<FirmwareUpdateResult> UpdateModem(string modemFilepath, Func<UpdateStatus, Task> progressCallback, CancellationToken ct)
    {
        Logger.LogInformation("Starting modem firmware update from file {FilePath}", modemFilepath);

        if (_currentDevice.FirmwareUpdateInProgress)
        {
            return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.UpdateInProgress, null);
        }

        // The listener is given progressCallback and ct, and it supplies the ModemUpdateResult
        // task awaited after the upload.
        var eventListener = new ModemEventListener(progressCallback, ct);

        _currentDevice.FirmwareUpdateInProgress = true;

        var modemType = _currentDevice.TryGetDeviceModemType();
        var useFakeProgress = modemType == ModemType.Nb1; //Device sends firmware upgrade complete right after its signed with authority, so for NB1 this was added.

        // Linked to ct, so cancelling the caller also stops the simulated counter; finally cancels
        // it so the counter stops however the update ends.
        CancellationTokenSource counterCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(ct);

        try
        {
            // Subscribing before events are enabled means events sent right after enabling reach
            // the listener.
            _communication.OnDeviceEvent += eventListener.DeviceEvent;
            await AllowEvents(allowSending: true, ct);

            // The whole modem file is read into memory; its length and CRC16 go into the
            // negotiation.
            var fileBody = await File.ReadAllBytesAsync(modemFilepath, ct);
            var uploadParamsDialog = new UploadNegotiationDialog(FileType.ModemFw, fileBody.Length, (uint)Crc16.ComputeChecksum(fileBody));
            var uploadParamsResult = await _communication.ProcessDialog(uploadParamsDialog, ct);
            if (uploadParamsResult.IsFailure)
            {
                return FirmwareUpdateResult.UpdateFailed(uploadParamsResult.Error);
            }

            var modemUploadDialog = new BrirenexFileUploadDialog(uploadParamsDialog.TransferParameters, fileBody, progressCallback);
            var fileUploadResult = await _communication.ProcessDialog(modemUploadDialog, ct);

            if (fileUploadResult.IsFailure)
            {
                Logger.LogError("{Error}", fileUploadResult.Error);

                return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.UpdateFailed, fileUploadResult.Error);
            }

            if (useFakeProgress)
            {
                var counterCancellationToken = counterCancellationTokenSource.Token;
                // Not awaited: the counter reports percentages over three minutes alongside the
                // wait below, until the linked token is cancelled in finally.
                Task.Run(() => ProgressCounter.RunCounterMock(TimeSpan.FromMinutes(3), progressCallback, counterCancellationToken), counterCancellationToken);
            }

            // This await has no token of its own; whether it ends on cancellation depends on the
            // listener, which was built with ct.
            var modemUpdateResult = await eventListener.ModemUpdateResult;

            if (modemUpdateResult.IsFailure)
            {
                var result = FirmwareUpdateResult.WithType(FirmwareUpdateResultType.ModemUpdateFailed, modemUpdateResult.Error);
                Logger.LogInformation("Finished modem firmware update from file {FilePath}: {Type}, {ErrorDetails}",
                    modemFilepath, result.Type, result.ErrorDetails);
                return result;
            }

            Logger.LogInformation("Finished modem firmware update from file {ModemFilepath} completed successfully", modemFilepath);
            return FirmwareUpdateResult.Ok();
        }
        finally
        {
            // Cleanup order: flag cleared, handler removed, event sending disabled on the device,
            // then the counter source is cancelled and disposed.
            _currentDevice.FirmwareUpdateInProgress = false;
            _communication.OnDeviceEvent -= eventListener.DeviceEvent;
            await AllowEvents(allowSending: false, ct);
            counterCancellationTokenSource.Cancel();
            counterCancellationTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Sends EnableEventsSendingDialog to switch device event sending on or off; UpdateModem does
    /// not check the returned Result.
    /// </summary>
    private Task<Result> AllowEvents(bool allowSending, CancellationToken ct)
    {
        var allowEventSendingDialog = new EnableEventsSendingDialog(allowSending);
        return _communication.ProcessDialog(allowEventSendingDialog, ct);
    }

    /// <summary>
    /// On success returns the array the DfuIdentityDialog collected. Any failure becomes the same
    /// fixed invalid-response error, whatever the underlying cause.
    /// </summary>
    public async Task<Result<DfuIdentity[]>> GetDfuIdentitiesAsync(CancellationToken ct)
    {
        var dfuDialog = new DfuIdentityDialog();
        var identitiesResult = await _communication.ProcessDialog(dfuDialog, ct);
        return identitiesResult.IsSuccess
            ? Result.Ok(dfuDialog.DfuIdentities)
            : Result.Fail<DfuIdentity[]>(InvalidResponseReceivedFromDevice);
    }

    /// <summary>
    /// Configuration-based firmware update. Unlike the other paths, it throws
    /// InvalidOperationException when an update is already running. After the internal update it
    /// disconnects from the device whatever the result type, and it logs and rethrows any
    /// exception.
    /// </summary>
    public async Task<FirmwareUpdateResult> UpdateFirmware(FirmwareConfiguration configuration, Func<UpdateStatus, Task> progressCallback,
        CancellationToken ct)
    {
        if (_currentDevice.FirmwareUpdateInProgress)
        {
            throw new InvalidOperationException("Firmware update already in progress...");
        }

        Logger.LogInformation("Firmware update started");

        _currentDevice.FirmwareUpdateInProgress = true;

        // Starts as a non-Ok result, so if UpdateFirmwareInternal throws, finally sees a non-Ok
        // type and clears the flag.
        var result = FirmwareUpdateResult.NotAcceptedUnknown();
        try
        {
            result = await UpdateFirmwareInternal(configuration, progressCallback, ct);

            Logger.LogInformation("Firmware update result: {UpdateResult}, is authorized: {IsDeviceAuthorized}",
                result.Type, _currentDevice.CurrentInfo?.Authorized);

            await _communication.DisconnectFromDeviceAsync(ct);

            // After FOTA update the system rewrites short 16-byte password to 64-byte encrypted, making
            // device always require re-authentication from tool.
            if (result.Type == FirmwareUpdateResultType.UpdateOk
                && _currentDevice.DeviceFamily.IsNewPlatform()
                && _currentDevice.CurrentInfo.Authorized)
            {
                // Clearing both stored passwords and Authorized makes the tool treat the device as
                // unauthenticated after a successful update on a new platform; the following delay
                // happens before the result is returned.
                _currentDevice.SetPrimaryPassword(null);
                _currentDevice.SetRecoveryPassword(null);

                _currentDevice.CurrentInfo.Authorized = false;
                await Task.Delay(1100, ct).ConfigureAwait(false);
            }

            return result;
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Error on fw update");
            throw;
        }
        finally
        {
            if (result.Type != FirmwareUpdateResultType.UpdateOk)
            {
                _currentDevice.FirmwareUpdateInProgress = false;
            }
        }
    }

    /// <summary>
    /// Before uploading, the container must unpack and the device must report the expected IMEI.
    /// Unless BlueNrg is set, the container must also allow the device's IMEI and its current
    /// firmware version. Validation failures become results, while DeviceNotConnectedException
    /// passes up to UpdateFirmware.
    /// </summary>
    private async Task<FirmwareUpdateResult> UpdateFirmwareInternal(FirmwareConfiguration configuration, Func<UpdateStatus, Task> statusCallback, CancellationToken ct)
    {
        Logger.LogInformation("Updating device on {Port} with firmware from `{FirmwareFilePath}`", _currentDevice.Port, configuration.FilePath);
        var firmware = _firmwareContainerUnpacker.GetFirmwareFrameContainer(configuration);
        if (firmware is null)
        {
            return FirmwareUpdateResult.InvalidFw();
        }

        try
        {
            var validateInfo = await _communication.Generic.ValidateDeviceInfoAsync(configuration.IMEI, ct);
            if (!configuration.BlueNrg)
            {
                if (!firmware.IsImeiAllowed(validateInfo.Imei))
                {
                    throw new ValidateVersionException(ValidateVersionError.WrongImei);
                }

                // The allowed-version check compares against the string form of the device's
                // FirmwareVersion.
                if (!firmware.IsFirmwareAllowed(validateInfo.FirmwareVersion.ToString()))
                {
                    throw new ValidateVersionException(ValidateVersionError.WrongFirmware);
                }
            }
        }
        catch (ValidateVersionException e)
        {
            return FirmwareUpdateResult.ConvertFromValidateVersionException(e);
        }

        // Size comes from GetSize, while the CRC16 is computed over GetBytes. GetBytes is called
        // again for the upload itself.
        var uploadParamsDialog = new UploadNegotiationDialog(FileType.FwImage, firmware.GetSize(), (uint)Crc16.ComputeChecksum(firmware.GetBytes().Span));
        var uploadParamsResult = await _communication.ProcessDialog(uploadParamsDialog, ct);
        if (uploadParamsResult.IsFailure)
        {
            return FirmwareUpdateResult.UpdateFailed(uploadParamsResult.Error);
        }

        var fwUploadDialog = new BrirenexFileUploadDialog(uploadParamsDialog.TransferParameters, firmware.GetBytes(), statusCallback);
        var fileUploadResult = await _communication.ProcessDialog(fwUploadDialog, ct);
        if (fileUploadResult.IsFailure)
        {
            Logger.LogError("{Error}", fileUploadResult.Error);
            return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.UpdateFailed, fileUploadResult.Error);
        }

        Logger.LogInformation("Firmware image was sent to the device, waiting for device to reboot...");

        var resurrector = new Resurrector(_communication, _currentDevice);
        return await resurrector.WaitForResurrection(configuration.IMEI,
            IntervalBetweenFwResurrectionChecksMs, statusCallback, ct);
    }
}

/// <summary>
/// Waits for the device to come back after an image upload. It optionally starts simulated
/// progress, terminates the device link, then repeatedly waits, waits for a reboot and revalidates
/// the IMEI.
/// </summary>
public class Resurrector(ICommunication communication, CurrentDevice currentDevice)
{
    private static readonly ILogger Logger = GetCurrentClassLogger();

    /// <param name="imei">Expected IMEI</param>
    /// <param name="delayMs">Time between reconnect attempts in milliseconds</param>
    public async Task<FirmwareUpdateResult> WaitForResurrection(string imei, int delayMs, Func<UpdateStatus, Task> progressCallback, CancellationToken ct, bool skipFakeRebootProgress = false)
    {
        // The linked source lets finally stop the simulated counter on every exit path without
        // cancelling the caller's token.
        CancellationTokenSource counterCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(ct);
        try
        {
            if (!skipFakeRebootProgress)
            {
                var counterCancellationToken = counterCancellationTokenSource.Token;
                Task.Run(() => ProgressCounter.RunCounterMock(TimeSpan.FromMinutes(3), progressCallback, counterCancellationToken), counterCancellationToken);
            }

            // The link is terminated before polling, so the reconnect loop starts from a dropped
            // connection.
            await communication.TerminateDeviceLink(ct);

            return await CycleResurrectionWait(imei, delayMs, progressCallback, ct);
        }
        catch (ObjectDisposedException e)
        {
            Logger.LogWarning(e, "Could not get device info");
            return FirmwareUpdateResult.UpdateFailed(UnexpectedError);
        }
        finally
        {
            await counterCancellationTokenSource.CancelAsync();
            counterCancellationTokenSource.Dispose();
        }
    }

    /// <summary>
    /// The loop has no attempt limit: it ends on successful IMEI validation, a failed
    /// WaitForReboot, a version error, or cancellation. With delayMs 10000, each round waits 10 s,
    /// calls WaitForReboot, then reads device info, and a DeviceNotConnectedException starts
    /// another 10 s round.
    /// </summary>
    private async Task<FirmwareUpdateResult> CycleResurrectionWait(string imei, int delayMs, Func<UpdateStatus, Task> progressCallback, CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            Logger.LogInformation("Firmware image was sent to the device. {DelayBeforeReconnectingMs} ms for device to flash",
                delayMs);
            // Cancellation during this delay throws rather than reaching the Cancelled result
            // after the loop.
            await Task.Delay(delayMs, ct);

            Logger.LogDebug("Checking for device arrival after firmware update");

            var resurrectionResult = await communication.WaitForReboot(ct);
            if (resurrectionResult.IsFailure)
            {
                Logger.LogError(resurrectionResult.Error);
                return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.DeviceResurrectionError, null);
            }

            try
            {
                Logger.LogInformation("Device reconnected to the port {PortName}. Checking IMEI...", currentDevice.Port);

                await communication.Generic.ValidateDeviceInfoAsync(imei, ct);

                Logger.LogInformation("Firmware update finished, device is reconnected to {PortName}", currentDevice.Port);
                // Reports 100% at the end; the Task returned by the callback is not awaited.
                progressCallback(new UpdateStatus() { Percentage = 100, Stage = UpdateStages.FwUploading });
                return FirmwareUpdateResult.Ok();
            }
            catch (DeviceNotConnectedException e)
            {
                // Device might take a while to restart
                Logger.LogDebug(e, "Could not get device info, will retry");
                continue;
            }
            catch (ValidateVersionException e)
            {
                return FirmwareUpdateResult.ConvertFromValidateVersionException(e);
            }
        }

        // Reached only when cancellation is seen at the loop check.
        Logger.LogError("Firmware update has timed out");
        return FirmwareUpdateResult.Cancelled();
    }
}
