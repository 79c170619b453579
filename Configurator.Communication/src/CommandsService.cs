/*
 * Wraps the device connection for SIM PIN changes, file transfer and deletion, file info lookup
 * and setting the device password, and reports every outcome as a Result rather than throwing.
 * Each public file method hands off to a private overload or readiness check. The check validates
 * the path and file type pair, then requires a connected device that advertises path-based file
 * support, and only then calls the Files channel. A SIM PIN operation runs the operation on the
 * device, reads the remaining PIN attempts in a way that depends on the platform, and then starts
 * a status refresh in the background.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Base.Functional;
using Configurator.Communication.CommandExecutors;
using Configurator.Communication.Extensions;
using Configurator.Communication.Models;
using Configurator.Communication.Models.FileTransfer;
using Configurator.Device;
using Configurator.Device.Conventions;
using Configurator.Device.Enums;
using Configurator.Device.Status;
using Configurator.Shared;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication;

/// <summary>
/// Keeps no state of its own beyond the injected services; connection state, statuses and stored
/// passwords are read from and written to the shared CurrentDevice.
/// </summary>
public class CommandsService
{
	/// <summary>
	/// Static, so one logger serves every instance.
	/// </summary>
	private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

	private readonly ICommunication _communication;
	private readonly IStatusUpdateService _statusUpdate;
	private readonly CurrentDevice _currentDevice;
	private readonly IDynamicFeaturesChecker _dynamicFeaturesChecker;

	public CommandsService(
		ICommunication communication,
		IStatusUpdateService statusUpdate,
		CurrentDevice currentDevice,
		IDynamicFeaturesChecker dynamicFeaturesChecker)
	{
		_communication = communication;
		_statusUpdate = statusUpdate;
		_currentDevice = currentDevice;
		_dynamicFeaturesChecker = dynamicFeaturesChecker;
	}

	/// <summary>
	/// Chains three steps: the PIN operation on the device, the lookup of attempts left, and a
	/// status refresh whose result is not awaited.
	/// </summary>
	public async Task<Result<SimOperationResult>> ExecuteSimPinOperationAsync(
		int simId,
		SimPinOperationCode operationCode,
		string currentPin,
		string newPin,
		CancellationToken cancellationToken)
	{
		return await _communication.Security.PerformSimPinOperationAsync(simId, operationCode, currentPin, newPin, cancellationToken)
			.OnSuccess(simOperationInfo => GetCurrentSimStatusAsync(simId, simOperationInfo, cancellationToken))
			.OnSuccess(simOperationResult =>
			{
				// The task is discarded, so the caller gets its result without waiting for the
				// refresh. Exceptions from the refresh never reach this method, and a token that
				// is already cancelled stops Task.Run from starting it.
				_ = Task.Run(() => _statusUpdate.TriggerStatusUpdateAsync(cancellationToken), cancellationToken);

				return Result.Ok(simOperationResult);
			});
	}

	/// <summary>
	/// The attempts-left count comes from one of two sources. New-platform devices use a per-SIM
	/// status array indexed by simId, and other devices use the device info's ActiveSimRetryLeft.
	/// </summary>
	private async Task<Result<SimOperationResult>> GetCurrentSimStatusAsync(
		int simId,
		SimOperationInfo simOperationInfo,
		CancellationToken cancellationToken)
	{
		if (_currentDevice.Layout.DeviceFamily.IsNewPlatform())
		{
			var simStatusResult = await _communication.Status.GetSimSecurityStatusAsync(cancellationToken);

			if (simStatusResult.IsFailure)
			{
				return Result.Fail<SimOperationResult>(simStatusResult.Error);
			}

			// The status must be the FT type and must have an entry at simId. With two entries,
			// simId 0 and 1 pass and simId 2 fails as SimNotFound.
			if (simStatusResult.Value is not FtSimSecurityStatus ftStatus || ftStatus.SimStatuses.Length <= simId)
			{
				Logger.LogError("Could not get FT device's SIM status for SIM {SimId}", simId);
				return Result.Fail<SimOperationResult>(StaticResources.Resources.SimNotFound);
			}

			return Result.Ok(new SimOperationResult(simOperationInfo, (int)ftStatus.SimStatuses[simId].PinAttemptsLeft));
		}

		var deviceInfoResult = await _communication.Generic.GetDeviceInfo(cancellationToken);

		if (deviceInfoResult.IsFailure)
		{
			return Result.Fail<SimOperationResult>(deviceInfoResult.Error);
		}

		// simId is not consulted on this path; the count reported is the one for the active SIM.
		return Result.Ok(new SimOperationResult(simOperationInfo, deviceInfoResult.Value.ActiveSimRetryLeft));
	}

	/// <summary>
	/// Uploads to an explicit path on the device, using the ByPath type.
	/// </summary>
	public async Task<Result> UploadFileAsync(string pathToFileOnDevice, Stream fileStream, CancellationToken cancellationToken)
	{
		return await UploadFileAsync(pathToFileOnDevice, FileType.ByPath, fileStream, cancellationToken);
	}

	public async Task<Result> UploadFileAsync(FileType fileType, Stream fileStream, CancellationToken cancellationToken)
	{
		// An empty path means the type alone picks the target, so the readiness check lets only
		// FileType.Exception through.
		return await UploadFileAsync(string.Empty, fileType, fileStream, cancellationToken);
	}

	public async Task<Result> DeleteFiles(List<string> pathsToFilesOnDevice, CancellationToken cancellationToken)
	{
		// Only checks that the list has at least one entry and that the device is ready; the
		// individual paths are passed on as they are.
		var deviceReadyForOperationResult = CanExecuteFileManagementOperation(pathsToFilesOnDevice);

		if (deviceReadyForOperationResult.IsFailure)
		{
			return Result.Fail<DeviceFileInfo>(deviceReadyForOperationResult.Error);
		}

		return await _communication.Files.DeleteFilesFromDevice(pathsToFilesOnDevice, cancellationToken);
	}

	public async Task<Result> DeleteFile(FileType fileType, CancellationToken cancellationToken)
	{
		var deviceReadyForOperationResult = CanExecuteFileManagementOperation(string.Empty, fileType);

		if (deviceReadyForOperationResult.IsFailure)
		{
			return Result.Fail(deviceReadyForOperationResult.Error);
		}

		return await _communication.Files.DeleteFileFromDevice(fileType, cancellationToken);
	}

	public async Task<Result<byte[]>> DownloadFileAsync(string pathToFileOnDevice, CancellationToken cancellationToken)
	{
		return await DownloadFileAsync(pathToFileOnDevice, FileType.ByPath, cancellationToken);
	}

	public async Task<Result<byte[]>> DownloadFileAsync(FileType fileType, CancellationToken cancellationToken)
	{
		return await DownloadFileAsync(string.Empty, fileType, cancellationToken);
	}

	public async Task<Result<DeviceFileInfo?>> GetFileInfo(string pathToFileOnDevice, CancellationToken cancellationToken)
	{
		// Forces ByPath, so an empty path fails as NotImplemented in the empty-path branch because
		// ByPath is not Exception.
		var deviceReadyForOperationResult =
			CanExecuteFileManagementOperation(pathToFileOnDevice, FileType.ByPath);

		if (deviceReadyForOperationResult.IsFailure)
		{
			return Result.Fail<DeviceFileInfo?>(deviceReadyForOperationResult.Error);
		}

		return await _communication.Files.RequestFileInfo(pathToFileOnDevice, cancellationToken);
	}


	public async Task<Result> SetDevicePassword(string password, ConfigurationKeyType keyNo, CancellationToken cancellationToken)
	{
		// The connection is checked first, so nothing is sent to a disconnected device.
		if (!_currentDevice.Connected)
		{
			return Result.Fail(StaticResources.Resources.NotConnected);
		}
		
		var result = await _communication.Security.SetKeyword(password, password, keyNo, cancellationToken);

		if (result.IsFailure)
		{
			return result;
		}

		// Logs the password masked to its length, so "abc" becomes "***", and a null password logs
		// as an empty string.
		Logger.LogTrace(() => $"SetConfigurationPassword({keyNo}, pwd:{new string('*', password?.Length ?? 0)}) -> result.Value:{result.Value}");
		
		// A successful call is not enough; the device must also report ResultSuccess before
		// anything is stored.
		if (!result.Value.ResultSuccess)
		{
			return Result.Fail(StaticResources.Resources.FailedToSetPassword);
		}

		// The cached password is updated only after the device confirms, so a rejected password
		// never replaces the stored one.
		_currentDevice.SetPassword(keyNo, password);

		return result;
	}

	private async Task<Result<byte[]>> DownloadFileAsync(string pathToFileOnDevice, FileType fileType, CancellationToken cancellationToken)
	{
		var deviceReadyForOperationResult = CanExecuteFileManagementOperation(pathToFileOnDevice, fileType);

		if (deviceReadyForOperationResult.IsFailure)
		{
			return Result.Fail<byte[]>(deviceReadyForOperationResult);
		}

		return await _communication.Files.DownloadFileFromDevice(pathToFileOnDevice, fileType, null, ct: cancellationToken);
	}

	private async Task<Result> UploadFileAsync(
		string pathToFileOnDevice,
		FileType fileType,
		Stream fileStream,
		CancellationToken cancellationToken)
	{
		var deviceReadyForOperationResult = CanExecuteFileManagementOperation(pathToFileOnDevice, fileType);

		if (deviceReadyForOperationResult.IsFailure)
		{
			return deviceReadyForOperationResult;
		}

		// Only FileNotFoundException is turned into a FileNotExist failure; any other exception
		// from the upload goes to the caller.
		try
		{
			return await _communication.Files.UploadFileToDevice(fileStream, pathToFileOnDevice, fileType, cancellationToken);
		}
		catch (FileNotFoundException)
		{
			return Result.Fail(StaticResources.Resources.FileNotExist);
		}
	}

	private Result CanExecuteFileManagementOperation(string filePath, FileType fileType)
	{
		// An empty path means the file type alone names the target. Only the listed types are
		// accepted that way, and Exception also needs the device's status to report exception dump
		// support. Every other type fails as NotImplemented.
		if (string.IsNullOrEmpty(filePath))
		{
			return fileType switch
			{
				FileType.Exception => _currentDevice.CurrentStatuses is FtDeviceStatus { SwFeatures.FileSystemFeatures.ExceptionDumpSupported: true } ? Result.Ok() :
					Result.Fail(StaticResources.Resources.NotSupported),
				_ => Result.Fail(StaticResources.Resources.NotImplemented)
			};
		}
		// For a non-empty path, the type's ChosenFilePathOrType validates the pair, and a failure
		// carries both its own error and BadArguments.
		var chosenFilePathOrType = fileType.ChosenFilePathOrType(filePath);

		if (chosenFilePathOrType.IsFailure)
		{
			return Result.Fail(chosenFilePathOrType.Error, StaticResources.Resources.BadArguments);
		}

		return CanDeviceExecuteFileManagementOperation();
	}

	private Result CanExecuteFileManagementOperation(List<string> filePaths)
	{
		// A null or empty list fails as FileNotExist before the device state is looked at.
		if (filePaths == null || !filePaths.Any())
		{
			return Result.Fail(StaticResources.Resources.FileNotExist);
		}

		return CanDeviceExecuteFileManagementOperation();
	}

	private Result CanDeviceExecuteFileManagementOperation()
	{
		// The connection is tested before the feature flag, so a disconnected device reports
		// DeviceNotConnected even when the flag is also missing.
		if (!_currentDevice.Connected)
		{
			return Result.Fail<DeviceFileInfo>(StaticResources.Resources.DeviceNotConnected);
		}

		// Path-based file operations need the device to advertise FileUploadByPathSupported. This
		// applies to delete, download and info requests as well as uploads.
		if (!_currentDevice.StatusProtocolFeatures.HasFlag(StatusProtocolFeatures.FileUploadByPathSupported))
		{
			return Result.Fail<DeviceFileInfo>(StaticResources.Resources.FileUploadByPathSupported);
		}

		return Result.Ok();
	}
}
