/*
 * Runs device firmware updates through the communication layer. Single firmware, DTB and modem
 * files are passed straight on, while a bundle is opened, matched against the DFU identities the
 * device reports, filtered by the user's choices and flashed step by step. For a bundle, the
 * public entry stops status polling and routes per-step progress to the message publisher. The
 * private overload then checks and sets the device's FirmwareUpdateInProgress flag, runs the steps
 * under a ten-minute linked cancellation, and afterwards disconnects, publishes the final status
 * and clears the flag.
 */
using System.Buffers;
using Configurator.Base;
using Configurator.Communication.CommandExecutors;
using Configurator.Communication.Helpers;
using Configurator.Device;
using Configurator.Firmware.Models;
using Configurator.Firmware.Models.Enums;
using Configurator.Messaging;
using Configurator.Messaging.Models;
using Configurator.Shared.Web;
using Configurator.Shared.Web.FirmwareBundleUpdate;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication;

public class FirmwareUpdateService
{
	/// <summary>
	/// Milliseconds: 10 * 60 * 1000 = 600000, which is ten minutes. It is applied with CancelAfter
	/// to the whole bundle run, not to each step.
	/// </summary>
	public const int FwUpdateTimeout = 10 * 60 * 1000;
	private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();
	
	private readonly CurrentDevice _currentDevice;
	private readonly ICommunication _communication;
	private readonly IStatusUpdateService _statusUpdateService;
	private readonly IAsynchronousMessagePublisher _messagePublisher;

	public FirmwareUpdateService(
		CurrentDevice currentDevice,
		ICommunication communication,
		IStatusUpdateService statusUpdateService,
		IAsynchronousMessagePublisher messagePublisher
	)
	{
		_currentDevice = currentDevice;
		_communication = communication;
		_statusUpdateService = statusUpdateService;
		_messagePublisher = messagePublisher;
	}

	/// <summary>
	/// Builds a FirmwareConfiguration from the connected device's Imei, firmware version and XIM
	/// minification support, with the last flag fixed to false. Unlike the DTB and modem methods,
	/// exceptions from the call reach the caller.
	/// </summary>
	public async Task<FirmwareUpdateResult> UpdateFirmware(string path, Func<UpdateStatus, Task> statusUpdate, CancellationToken ct)
	{
		var configuration = new FirmwareConfiguration(
			path,
			_currentDevice.Imei,
			_currentDevice.FirmwareVersion,
			_currentDevice.SupportXimMinification,
			false
		);
		return await _communication.Firmware.UpdateFirmware(configuration, statusUpdate, ct);
	}

	public async Task<FirmwareUpdateResult> UpdateDtb(string path, Func<UpdateStatus, Task> statusUpdate, CancellationToken ct)
	{
		try
		{
			return await _communication.Firmware.UpdateDtb(path, statusUpdate, ct);
		}
		catch (Exception ex)
		{
			Logger.LogError(ex, "DTB update error");
			return FirmwareUpdateResult.UpdateFailed(ex.Message);
		}
	}

	public async Task<FirmwareUpdateResult> UpdateModem(string path, Func<UpdateStatus, Task> statusUpdate, CancellationToken ct)
	{
		try
		{
			return await _communication.Firmware.UpdateModem(path, statusUpdate, ct);
		}
		catch (OperationCanceledException) when (ct.IsCancellationRequested)
		{
			// Reached only when the caller's token was cancelled, and that case is reported as a
			// timeout with the OperationTimeout resource. Other cancellations fall through to the
			// general handler below.
			Logger.LogError("Modem update with file {FilePath} timed out", path);
			return FirmwareUpdateResult.UpdateFailed(Resources.OperationTimeout);
		}
		catch (Exception ex)
		{
			Logger.LogError(ex, "Modem FW update error");
			return FirmwareUpdateResult.UpdateFailed(ex.Message);
		}
	}

	/// <summary>
	/// Opens the bundle from the stream and, on success, queries the device through the private
	/// overload. An open failure is returned with its error and error title unchanged.
	/// </summary>
	public async Task<Result<FirmwareBundleUpdateInfo>> GetFirmwareBundleUpdateInfoAsync(Stream firmwareBundleStream, CancellationToken ct)
	{
		var bundleResult = await FirmwareBundle.OpenAsync(firmwareBundleStream);
		if (bundleResult.IsFailure)
		{
			return Result.Fail<FirmwareBundleUpdateInfo>(bundleResult.Error, errorTitle: bundleResult.ErrorTitle);
		}

		return await GetFirmwareBundleUpdateInfoAsync(bundleResult.Value, ct);
	}

	public async Task<FirmwareUpdateResult> UpdateFirmwareBundleAsync(Stream firmwareBundleStream, FirmwareBundleUpdateInfo userUpdatePreference,
		CancellationToken ct)
	{
		// Disable polling while firmware bundle update is being performed
		_statusUpdateService.StopUpdating();

		try
		{
			// Each progress message is keyed by the step's McuType and FileType, so steps for
			// different MCU and file type pairs report under different keys.
			return await UpdateFirmwareBundleAsync(firmwareBundleStream, userUpdatePreference, prm =>
				_messagePublisher.UpdateBundleProgressBar($"firmware_bundle_{prm.McuType}_{prm.FileType}", prm, ct), ct
			);
		}
		catch (Exception ex)
		{
			// Exceptions not handled inside end here as a plain UpdateFailed with no error
			// details. This includes the InvalidOperationException for an update already in
			// progress.
			Logger.LogError(ex, "An error occurred during firmware bundle update");
			return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.UpdateFailed);
		}
	}

	private async Task<FirmwareUpdateResult> UpdateFirmwareBundleAsync(
		Stream firmwareBundleStream,
		FirmwareBundleUpdateInfo userUpdatePreference,
		Func<BundleUpdateStatus, Task> progressCallback,
		CancellationToken ct)
	{
		// Checked before opening the bundle and again just before the flag is set, since the
		// awaits in between can let another update set it.
		if (_currentDevice.FirmwareUpdateInProgress)
		{
			throw new InvalidOperationException("Firmware update already in progress...");
		}

		// Returns made before the flag is set skip the finally block below. On these paths the
		// device stays connected and no bundle status is published.
		var bundleOpenResult = await FirmwareBundle.OpenAsync(firmwareBundleStream);
		if (bundleOpenResult.IsFailure)
		{
			return FirmwareUpdateResult.InvalidFw(bundleOpenResult.Error);
		}

		var firmwareBundle = bundleOpenResult.Value;

		// Get bundle update info
		var updateInfoResult = await GetFirmwareBundleUpdateInfoAsync(firmwareBundle, ct);
		if (updateInfoResult.IsFailure)
		{
			return FirmwareUpdateResult.UpdateFailed(updateInfoResult.Error);
		}

		// Compile list of updates to perform
		var updateSteps = GetUpdateStepsToPerform(updateInfoResult.Value.UpdateSteps, userUpdatePreference.UpdateSteps);
		// An empty selection, for example every optional step deselected and no mandatory ones, is
		// reported as NoFilesToUpdate.
		if (!updateSteps.Any())
		{
			return FirmwareUpdateResult.WithType(FirmwareUpdateResultType.NoFilesToUpdate);
		}

		if (ct.IsCancellationRequested)
		{
			return FirmwareUpdateResult.Cancelled();
		}

		if (_currentDevice.FirmwareUpdateInProgress)
		{
			throw new InvalidOperationException("Firmware update already in progress...");
		}

		_currentDevice.FirmwareUpdateInProgress = true;
		// Linked to the caller's token, so either caller cancellation or FwUpdateTimeout expiry
		// cancels the steps. It is disposed when the method returns.
		using var cancellation = CancellationTokenSource.CreateLinkedTokenSource(ct);
		cancellation.CancelAfter(FwUpdateTimeout);

		var bundleOutcome = FirmwareUpdateResult.Ok();
		try
		{
			bundleOutcome = await PerformFirmwareBundleUpdateAsync(firmwareBundle, updateSteps, progressCallback, cancellation.Token);
		}
		catch (Exception ex)
		{
			// Includes the NotSupportedException thrown for an unhandled file type.
			bundleOutcome = FirmwareUpdateResult.UpdateFailed(ex.Message);
		}
		finally
		{
			// Disconnect from device to refresh device
			await _communication.DisconnectFromDeviceAsync(ct);
			// Reports success only for an Ok outcome. The disconnect above takes the caller's
			// token rather than the timed one, so the ten-minute limit does not cancel it.
			await _messagePublisher.TransmitFirmwareBundleUpdateStatus(bundleOutcome.Type == FirmwareUpdateResultType.Ok,
				bundleOutcome.ErrorDetails, ct);

			_currentDevice.FirmwareUpdateInProgress = false;
		}

		return bundleOutcome;
	}

	/// <summary>
	/// Returns updates, to perform, if they are from default list or from user's preference if they exist
	/// </summary>
	internal static List<FirmwareBundleUpdateStep> GetUpdateStepsToPerform(
		IEnumerable<FirmwareBundleUpdateStep> defaultSteps,
		IEnumerable<FirmwareBundleUpdateStep> userUpdatePreference)
	{
		var updateSteps = new List<FirmwareBundleUpdateStep>();
		foreach (var updateStep in defaultSteps)
		{
			// Steps the user cannot choose are always kept, whatever the preference list says.
			if (!updateStep.CanChooseToUpdate)
			{
				updateSteps.Add(updateStep);
				continue;
			}

			// A preference matches only on McuType, FileType and NewVersion together. Example: an
			// optional step with ShouldUpdate true and a matching preference with ShouldUpdate
			// false is dropped. With no matching preference, the step is kept.
			var userSelection = userUpdatePreference.FirstOrDefault(step =>
				step.McuType == updateStep.McuType &&
				step.FileType == updateStep.FileType &&
				step.NewVersion == updateStep.NewVersion
			);
			if (userSelection == null)
			{
				if (updateStep.ShouldUpdate)
				{
					updateSteps.Add(updateStep);
				}
			}
			else if (userSelection.ShouldUpdate)
			{
				updateSteps.Add(updateStep);
			}
		}
		return updateSteps;
	}

	/// <summary>
	/// Flashes steps in order and stops at the first failure, leaving later steps unapplied. It
	/// returns that step's result, or Ok when all succeed.
	/// </summary>
	private async Task<FirmwareUpdateResult> PerformFirmwareBundleUpdateAsync(FirmwareBundle firmwareBundle,
		IEnumerable<FirmwareBundleUpdateStep> updateSteps, Func<BundleUpdateStatus, Task> progressCallback, CancellationToken ct)
	{
		foreach (var updateStep in updateSteps)
		{
			var fileResult = await firmwareBundle.GetFileContentAsync(updateStep.FileName);
			if (fileResult.IsFailure)
			{
				// A file named by a step but unreadable from the bundle aborts the run as
				// InvalidFw, without sending a failed progress message.
				return FirmwareUpdateResult.InvalidFw($"Cannot read the file {updateStep.FileName} from the bundle");
			}

			var updateParams = new UpdateParameters(_currentDevice.Imei, updateStep.FileName, fileResult.Value);

			// Status updates don't return the raw stage for optimization purposes
			// So we have to deal with that here
			var lastStage = UpdateStages.Unknown;
			// Captured by this callback so that, if the step fails, the failed status can name the
			// last stage reported, or Unknown if none arrived.
			async Task UpdateStatusCallback(UpdateStatus updateStatus)
			{
				lastStage = updateStatus.Stage;
				// A percentage of 100 or more is sent as a succeeded status for the step, and
				// anything lower as in progress.
				if (updateStatus.Percentage >= 100)
				{
					var updateSucceededStatus = BundleUpdateStatus.CreateSucceeded(updateStep, updateStatus);
					await progressCallback(updateSucceededStatus);
					return;
				}

				var updateInProgressStatus = BundleUpdateStatus.CreateInProgress(updateStep, updateStatus);
				await progressCallback(updateInProgressStatus);
			}

			// Only Firmware and Dtb files are flashed. Any other file type throws, which the
			// caller turns into UpdateFailed.
			var updateResult = updateStep.FileType switch
			{
				BundleFileType.Firmware => await _communication.Firmware.UpdateFirmwareAsync(updateParams, UpdateStatusCallback, ct),
				BundleFileType.Dtb => await _communication.Firmware.UpdateDtbAsync(updateParams, UpdateStatusCallback, ct),
				_ => throw new NotSupportedException($"Firmware update for file of type `{updateStep.FileType}` is not supported"),
			};

			if (updateResult.Type != FirmwareUpdateResultType.Ok)
			{
				var failedResult = BundleUpdateStatus.CreateFailed(updateStep, lastStage);
				await progressCallback(failedResult);
				return updateResult;
			}
		}

		return FirmwareUpdateResult.Ok();
	}

	private async Task<Result<FirmwareBundleUpdateInfo>> GetFirmwareBundleUpdateInfoAsync(FirmwareBundle firmwareBundle, CancellationToken ct)
	{
		var identitiesResult = await _communication.Firmware.GetDfuIdentitiesAsync(ct);
		if (identitiesResult.IsFailure)
		{
			return Result.Fail<FirmwareBundleUpdateInfo>(
				Resources.FirmwareBundleDeviceDoesNotSupportFirmwareBundle
			);
		}

		// Check if any firmware file is applicable
		if (!firmwareBundle.Manifest.Files.Any(file => identitiesResult.Value.Any(dfu => CanUpdateFirmware(file, dfu))))
		{
			return Result.Fail<FirmwareBundleUpdateInfo>(Resources.FirmwareBundleNotApplicable);
		}

		var steps = new List<FirmwareBundleUpdateStep>();
		var incompleteBundle = false;
		// Every identity the device reports must be covered by a bundle file. A missing one is
		// logged and remembered while the loop continues, so all gaps are logged before the bundle
		// is rejected as incomplete.
		foreach (var dfuIdentity in identitiesResult.Value)
		{
			var updatableFiles = firmwareBundle.Manifest.Files.Where(file => CanUpdateFirmware(file, dfuIdentity)).ToArray();
			if (updatableFiles.Length > 1)
			{
				var files = updatableFiles.Select(file => $"{file.Filename} ({file.Version} (spec: {file.Id.Spec})): [{string.Join(", ", file.Ident.Select(ident => ident.Id))}]");
				Logger.LogWarning($"Found multiple updatable files for image {dfuIdentity.ImgType}: [{string.Join(", ", files)}]. Will use the first one");
			}
			var fileToUpdate = updatableFiles.FirstOrDefault();

			if (fileToUpdate == null)
			{
				Logger.LogWarning($"No updatable files found for image {dfuIdentity.ImgType}");
				incompleteBundle = true;
				continue;
			}

			// An empty FwVersion for a main firmware image is filled from the connected device's
			// version string. This writes to the identity object itself before the step is created
			// from it.
			if (string.IsNullOrEmpty(dfuIdentity.FwVersion) && fileToUpdate.Type == FirmwareBundleItemType.MainFw)
			{
				dfuIdentity.FwVersion = _currentDevice.FirmwareVersionString;
			}

			var updateStep = FirmwareBundleUpdateStepHelper.Create(fileToUpdate, dfuIdentity);
			Logger.LogInformation($"Can update {updateStep.McuType} mcu's {updateStep.FileType} file from {updateStep.CurrentVersion} to {updateStep.NewVersion}");
			steps.Add(updateStep);
		}

		if (incompleteBundle)
		{
			return Result.Fail<FirmwareBundleUpdateInfo>(Resources.FirmwareBundleIncomplete);
		}

		return Result.Ok(new FirmwareBundleUpdateInfo(steps));
	}

	/// <summary>
	/// A file fits an identity when its type falls in the identity's image-type category and any of
	/// its Ident ids equals the identity's Hash.
	/// </summary>
	private static bool CanUpdateFirmware(FirmwareBundleItem firmwareFile, DfuIdentity deviceCompatibility)
	{
		var isImageTypeSame = IsImageTypeTheSame(firmwareFile.Type, deviceCompatibility.ImgType);
		if (!isImageTypeSame)
		{
			return false;
		}

		return firmwareFile.Ident.Any(fileIdentity => fileIdentity.Id == deviceCompatibility.Hash);
	}

	/// <summary>
	/// The ranges rely on the numbers of DfuIdentityImgType values (1xx main firmware, 2xx DTB,
	/// 3xx external firmware). Renumbering that enum changes which images match.
	/// </summary>
	private static bool IsImageTypeTheSame(FirmwareBundleItemType fileType, DfuIdentityImgType imageType) => fileType switch
	{
		FirmwareBundleItemType.MainFw when (
			imageType == DfuIdentityImgType.ImageTypeMainFwAny ||
			imageType is > DfuIdentityImgType.ImageTypeMainFwAny and < DfuIdentityImgType.ImageTypeDtbany
		) => true,
		FirmwareBundleItemType.Dtb when (
			imageType == DfuIdentityImgType.ImageTypeDtbany ||
			imageType is > DfuIdentityImgType.ImageTypeDtbany and < DfuIdentityImgType.ImageTypeExtFwAny
		) => true,
		FirmwareBundleItemType.ExtFw when (
			imageType is DfuIdentityImgType.ImageTypeExtFwAny or DfuIdentityImgType.ImageTypeExtFwBleMcu or
			DfuIdentityImgType.ImageTypeExtFwCanMcu
		) => true,
		_ => false
	};
}
