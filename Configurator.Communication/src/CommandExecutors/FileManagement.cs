/*
 * Runs Brirenex file dialogs through the shared ICommunication to download and upload device
 * files, delete by type, check whether a path exists, and capture exception and full dumps.
 * Downloads and uploads set CurrentDevice.IsFileOperationInProgress for their duration and clear
 * it in a finally block. An upload first negotiates transfer parameters from the payload length
 * and CRC16, then sends the bytes using those parameters. CaptureDump lists the log files,
 * downloads and saves each one, and starts a background parse per saved file that writes decoded
 * text next to it; it waits for every parse before returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Communication.Base;
using Communication.Debug;
using Configurator.Base;
using Configurator.Base.Communication;
using Configurator.Communication.Dialogs.Files;
using Configurator.Communication.Helpers;
using Configurator.Communication.Models.FileTransfer;
using Configurator.Communication.Brirenex.Files;
using Configurator.Configuration;
using Configurator.Device;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using EnsureThat;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.CommandExecutors;

internal class FileManagement : IFileCommands
{
   private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

   private readonly ICommunication _communication;
   private readonly IConfigurationFileStore _fileStore;
   private readonly IMessageTableLocator _messageTableLocator;
   /// <summary>
   /// Shared device state; several operations here set its IsFileOperationInProgress flag on entry
   /// and clear it in finally.
   /// </summary>
   private readonly CurrentDevice _currentDevice;

   /// <summary>
   /// communication and currentDevice are stored without the null checks applied to the file store
   /// and the locator.
   /// </summary>
   public FileManagement(IConfigurationFileStore fileStore, IMessageTableLocator messageTableLocator, ICommunication communication, CurrentDevice currentDevice)
   {
      _communication = communication;
      _currentDevice = currentDevice;
      _fileStore = EnsureArg.IsNotNull(fileStore);
      _messageTableLocator = EnsureArg.IsNotNull(messageTableLocator);
   }

   public async Task<Result<byte[]>> DownloadFileFromDevice(string fileInDevicePath, FileType fileType, FileChunkTransferStatusDelegate fileChunkTransferStatusDelegate, CancellationToken ct)
   {
      try
      {
         _currentDevice.IsFileOperationInProgress = true;
         Log.LogInformation("File '{FileInDevicePath}' download requested", fileInDevicePath);

         var downloadDialog = new BrirenexFileDownloadDialog(fileInDevicePath, fileType, fileChunkTransferStatusDelegate);
         // The dialog only reports success or failure; the downloaded bytes stay on the dialog
         // object and are read from there afterwards.
         var downloadResult = await _communication.ProcessDialog(downloadDialog, ct);

         if (downloadResult.IsFailure)
         {
            Log.LogInformation("File '{FileInDevicePath}' download failed", fileInDevicePath);
            return Result.Fail<byte[]>(downloadResult);
         }

         Log.LogInformation("File '{FileInDevicePath}' was successfully downloaded", fileInDevicePath);

         // FileBody is read only after a successful ProcessDialog, when the dialog has finished
         // filling it.
         return Result.Ok(downloadDialog.FileBody);
      }
      finally
      {
         _currentDevice.IsFileOperationInProgress = false;
      }
   }

   /// <summary>
   /// Reads the stream from its current position into memory, then delegates to the byte overload;
   /// the incoming stream is not disposed here.
   /// </summary>
   public async Task<Result> UploadFileToDevice(Stream fileStream, string fileInDevicePath, FileType fileType, CancellationToken ct)
   {
      var ms = new MemoryStream();
      await fileStream.CopyToAsync(ms, ct);
      var bytes = ms.ToArray();

      return await UploadFileToDevice(bytes, fileInDevicePath, fileType, ct);
   }

   public async Task<Result> UploadFileToDevice(ReadOnlyMemory<byte> fileBytes, string fileInDevicePath, FileType fileType, CancellationToken ct)
   {
      try
      {
         _currentDevice.IsFileOperationInProgress = true;
         
         // Size and CRC16 of the whole payload are announced before any data is sent. For example,
         // a 1000-byte file is announced as length 1000, with the checksum computed over all 1000
         // bytes.
         var uploadParamsDialog = new UploadNegotiationDialog(fileType, fileBytes.Length, Crc16.ComputeChecksum(fileBytes.Span), fileInDevicePath);
         var uploadParamsResult = await _communication.ProcessDialog(uploadParamsDialog, ct);
         if (uploadParamsResult.IsFailure)
         {
            return uploadParamsResult;
         }

         // The data transfer is driven by TransferParameters returned by the negotiation, so the
         // two dialogs must run in this order.
         var uploadDialog = new BrirenexFileUploadDialog(uploadParamsDialog.TransferParameters, fileBytes, null);
         return await _communication.ProcessDialog(uploadDialog, ct);
      }
      finally
      {
         _currentDevice.IsFileOperationInProgress = false;
      }
   }

   /// <summary>
   /// Throws NotSupportedException instead of returning a failed Result; the flag is set and then
   /// cleared around the throw.
   /// </summary>
   public Task<Result> DeleteFilesFromDevice(IEnumerable<string> paths, CancellationToken ct)
   {
      try
      {
         _currentDevice.IsFileOperationInProgress = true;
         
         throw new System.NotSupportedException("Not supported in FT family");
      }
      finally
      {
         _currentDevice.IsFileOperationInProgress = false;
      }
   }

   public async Task<Result> CaptureExceptionDump(string fileSavePath, FileChunkTransferStatusDelegate fileChunkTransferStatusDelegate, CancellationToken ct)
   {
      // show progress bar during request in UI
      await fileChunkTransferStatusDelegate(new FileChunkTransferStatus(0, 100), ct);
      
      // The exception dump is requested by FileType.Exception with an empty path. A failed
      // download is returned as is, and nothing is saved.
      var fileBytes = await DownloadFileFromDevice(string.Empty, FileType.Exception, fileChunkTransferStatusDelegate, ct);
      if (fileBytes.IsFailure)
      {
         Log.LogWarning("Failed to download file of type 'Exception' from device: {ErrorTitle} {Error}", fileBytes.ErrorTitle, fileBytes.Error);
         return fileBytes;
      }

      // The store's save result becomes the method's result.
      return _fileStore.Save(fileSavePath, fileBytes.Value);
   }

   public Task<Result> DeleteFileFromDevice(FileType fileType, CancellationToken ct)
   {
      try
      {
         _currentDevice.IsFileOperationInProgress = true;
         
         // The deletion is selected by file type alone; no device path is involved.
         var fileDeleteDialog = new FileDeleteByTypeDialog(fileType);
         return _communication.ProcessDialog(fileDeleteDialog, ct);
      }
      finally
      {
         _currentDevice.IsFileOperationInProgress = false;
      }
   }

   public async Task<Result<DeviceFileInfo>> RequestFileInfo(string fileInDevicePath, CancellationToken ct)
   {
      EnsureArg.IsNotNullOrEmpty(fileInDevicePath);
      
      // Existence is checked by listing the files with FileType.ByPath and looking for an exact,
      // case-sensitive match with the requested path.
      var fileListDialog = new FileListDialog(FileType.ByPath);
      var result = await _communication.ProcessDialog(fileListDialog, ct);

      if (result.IsFailure)
      {
         Log.LogInformation("Got error response: {Error}", result.Error);
         return Result.Fail<DeviceFileInfo>(result.Error);
      }

      var containsFile = fileListDialog.FileList.Paths.Any(path => fileInDevicePath.Equals(path));
      var time = containsFile ? 1234 : 0;
      var fileInfo = new DeviceFileInfo(time, 0);
      if (containsFile)
      {
         // The file name is the text after the last '/'; for example, "logs/a.bin" gives "a.bin",
         // and a path without '/' is used whole.
         fileInfo.FileName = fileInDevicePath.Split('/').Last();
      }

      return Result.Ok(fileInfo);
   }

   public async Task<Result> CaptureDump(string directoryPath, FileTransferStatusDelegate fileTransferStatusDelegate, FileChunkTransferStatusDelegate fileChunkTransferStatusDelegate, CancellationToken ct)
   {
      // The locator is initialized before the loop because every background parser below is built
      // on it.
      await _messageTableLocator.InitAsync(ct);
      
      var devicePathsResult = await GetDevicePaths(ct);
      if (devicePathsResult.IsFailure)
      {
         return Result.Fail(devicePathsResult.Error, devicePathsResult.ErrorTitle);
      }

      var dumpFileConvertToTextTasks = new List<Task<bool>>();
      var totalDownloaded = 0;
      // For each file, chunk progress is reset to 0 of 100 and overall progress is reported as a
      // 1-based index; for example, the third of five files reports 3 of 5.
      for (var fileIndex = 0; fileIndex < devicePathsResult.Value.Count; fileIndex++)
      {
         var filePath = devicePathsResult.Value[fileIndex];

         if (fileChunkTransferStatusDelegate != null)
         {
            await fileChunkTransferStatusDelegate(new FileChunkTransferStatus(0, 100), ct);
         }

         if (fileTransferStatusDelegate != null)
         {
            await fileTransferStatusDelegate(new FileTransferStatus(fileIndex + 1, devicePathsResult.Value.Count), ct);
         }

         // RelativePathToFile holds only the last path segment, so every dump is written directly
         // inside directoryPath.
         var pathToDestinationDumpFile = Path.Combine(directoryPath, filePath.RelativePathToFile);
         var fileByteResult = await DownloadAndSaveDumpFile(fileChunkTransferStatusDelegate, filePath.FullPathToFile, pathToDestinationDumpFile, ct);

         // A file that fails is logged and skipped; the capture continues with the remaining
         // files.
         if (fileByteResult.IsFailure)
         {
            Log.LogWarning("Skipping file {PathToFileInDevice}, {ErrorTitle} {Error}", filePath.RelativePathToFile, fileByteResult.ErrorTitle, fileByteResult.Error);
            continue;
         }

         // Decoded text goes beside the dump, with .txt replacing the extension; for example,
         // dump.bin gives dump.txt.
         var pathToDecodedTextLogFile = Path.Combine(Path.GetDirectoryName(pathToDestinationDumpFile), Path.GetFileNameWithoutExtension(pathToDestinationDumpFile) + ".txt");
         // Parsing runs on the thread pool, so the next download can start while earlier files are
         // still being decoded; the bool each parse returns is not inspected.
         dumpFileConvertToTextTasks.Add(Task.Run(async () =>
         {
            var parser = new FtDumpParser(_messageTableLocator, false);
            return await parser.ParseAndSaveAsync(fileByteResult.Value, pathToDecodedTextLogFile, ct);
         }, ct));

         totalDownloaded++;
      }

      // The capture fails only when no file was downloaded at all; a partial download still ends
      // with Ok.
      if (totalDownloaded == 0)
      {
         Log.LogInformation("Failed to download dump");
         return Result.Fail(Resources.DownloadDumpFail);
      }

      // Waits for every parse before reporting success; if any parse task throws, its exception
      // surfaces here.
      await Task.WhenAll(dumpFileConvertToTextTasks);

      return Result.Ok();
   }

   private async Task<Result<List<FilePath>>> GetDevicePaths(CancellationToken ct)
   {
      var dumpFolderStructure = await GetDumpFilesStructure(ct);
      if (dumpFolderStructure.IsFailure)
      {
         return Result.Fail<List<FilePath>>(dumpFolderStructure.Error, dumpFolderStructure.ErrorTitle);
      }

      var filePaths = dumpFolderStructure.Value.FilePaths;
      // An empty listing is reported as a failure with the no-dump-files message, so CaptureDump
      // never enters its loop with zero files.
      if (filePaths.Count == 0)
      {
         Log.LogInformation("There are no dump files to download");
         return Result.Fail<List<FilePath>>(Resources.NoDumpFiles);
      }

      return Result.Ok(filePaths);
   }

   private async Task<Result<FileDumpStructure>> GetDumpFilesStructure(CancellationToken ct)
   {
      // Listing the log files yields the paths of the dump files.
      var fileListDialog = new FileListDialog(FileType.LogFiles);
      var result = await _communication.ProcessDialog(fileListDialog, ct);
      if (result.IsFailure)
      {
         return Result.Fail<FileDumpStructure>(result.Error);
      }

      var fileDumpStructure = new FileDumpStructure();
      foreach (var path in fileListDialog.FileList.Paths)
      {
         // Splits on both '/' and '\\' and keeps the last segment; for example,
         // "logs/run1/dump.bin" yields the relative path "dump.bin".
         var relativePathArray = path.Split('/', '\\');
         var filePathInfo = new FilePath(path, relativePathArray[relativePathArray.Length - 1]);
         fileDumpStructure.FilePaths.Add(filePathInfo);
      }

      return Result.Ok(fileDumpStructure);
   }

   /// <summary>
   /// Downloads by full device path, saves the bytes to disk and returns them, so the caller can
   /// parse the data without rereading the saved file.
   /// </summary>
   private async Task<Result<byte[]>> DownloadAndSaveDumpFile(FileChunkTransferStatusDelegate fileChunkTransferStatusDelegate, string fullDeviceFilePath, string fullPathToDestinationFolderFile, CancellationToken ct)
   {
      var fileDownloadResult = await DownloadFileFromDevice(fullDeviceFilePath, FileType.ByPath, fileChunkTransferStatusDelegate, ct);
      if (fileDownloadResult.IsFailure)
      {
         Log.LogWarning("Failed to download dump file: {FullDeviceFilePath}. Reason: {Error}", fullDeviceFilePath, fileDownloadResult.Error);
         return Result.Fail<byte[]>(fileDownloadResult.Error, fileDownloadResult.ErrorTitle);
      }

      var fileBytes = fileDownloadResult.Value;
      var saveResult = _fileStore.Save(fullPathToDestinationFolderFile, fileBytes);
      if (saveResult.IsFailure)
      {
         // A save failure is reported with the destination path formatted into the message, in
         // place of the store's own error.
         return Result.Fail<byte[]>(string.Format(Resources.FailedToSaveFileFrmt, fullPathToDestinationFolderFile));
      }

      return Result.Ok(fileBytes);
   }
}
