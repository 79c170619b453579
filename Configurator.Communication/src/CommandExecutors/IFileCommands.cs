using Configurator.Communication.Models.FileTransfer;
using Configurator.Shared.Web;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// File transfer over the BRIRENEX file protocol. Paths are absolute device paths, and fileType tells
/// the device what kind of file is meant, e.g. FT_CAPTURE or FT_EXCEPT. DeleteFileFromDevice needs
/// only the type. DeleteFilesFromDevice removes every given path in a single session, not one
/// session per file. CaptureExceptionDump deletes the FT_EXCEPT file first and then downloads it.
/// CaptureDump saves EooLog.txt, LinuxCat.txt and SupvLog.txt only if they are present in the
/// capture, so callers must not expect all three. FileTransferStatusDelegate reports overall
/// capture progress. FileChunkTransferStatusDelegate reports per-file progress from 0 to 100 plus a
/// completion flag. RequestFileInfo returns an error when the file does not exist, so it can serve
/// as an existence check. Uploads accept either a Stream or in-memory bytes.
/// </summary>
public interface IFileCommands
{
    /// <summary>
    /// Deletes one or more files from the device in a single BRIRENEX file transfer session.
    /// </summary>
    /// <param name="paths">Absolute device paths of the files to delete.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result indicating success or failure.</returns>
    Task<Result> DeleteFilesFromDevice(IEnumerable<string> paths, CancellationToken ct);
    /// <summary>
    /// Deletes a device file by type only (e.g. FT_EXCEPT).
    /// Builds a FileChannelData with DeletePath set, sends it in a file transfer session,
    /// and returns success or failure from the transmitter ACK.
    /// </summary>
    /// <param name="fileType">The file type to delete (e.g. FT_EXCEPT for crash dumps)</param>
    /// <param name="ct">Cancellation token</param>
    /// <returns>Result indicating success or failure</returns>
    Task<Result> DeleteFileFromDevice(FileType fileType, CancellationToken ct);

    /// <summary>
    /// Downloads a file from the device and returns its contents as a byte array.
    /// </summary>
    /// <param name="fileInDevicePath">Absolute path of the file on the device.</param>
    /// <param name="fileType">File type identifier (e.g. "FT_CAPTURE", "FT_EXCEPT").</param>
    /// <param name="fileChunkTransferStatusDelegate">Optional progress callback.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result containing the file bytes, or an error if transfer failed.</returns>
    Task<Result<byte[]>> DownloadFileFromDevice(
        string fileInDevicePath,
        FileType fileType,
        FileChunkTransferStatusDelegate fileChunkTransferStatusDelegate,
        CancellationToken ct);

    /// <summary>
    /// Uploads a file stream to the device as part of the BRIRENEX file transfer protocol.
    /// </summary>
    /// <param name="fileStream">Readable stream containing the file data.</param>
    /// <param name="fileInDevicePath">Destination path on the device.</param>
    /// <param name="fileType">File type identifier as expected by the device (e.g. "FT_SETTING").</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result indicating success or a failure with details.</returns>
    Task<Result> UploadFileToDevice(
        Stream fileStream,
        string fileInDevicePath,
        FileType fileType,
        CancellationToken ct
    );

    /// <summary>
    /// Uploads file data to device as part of the BRIRENEX file transfer protocol.
    /// </summary>
    /// <param name="fileBytes">File content as a byte array.</param>
    /// <param name="fileInDevicePath">Destination path on the device.</param>
    /// <param name="fileType">File type identifier as expected by the device (e.g. "FT_SETTING").</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result indicating success or a failure with details.</returns>
    Task<Result> UploadFileToDevice(
        ReadOnlyMemory<byte> fileBytes,
        string fileInDevicePath,
        FileType fileType,
        CancellationToken ct);
    
    /// <summary>
    /// Captures a diagnostic dump from the device and saves daemon log files to the specified directory.
    /// Downloads the pubcat file (FT_CAPTURE) and extracts EooLog.txt, LinuxCat.txt, and SupvLog.txt if present.
    /// </summary>
    /// <param name="directoryPath">The directory path where the capture files should be saved.</param>
    /// <param name="fileTransferStatusDelegate">Optional callback to track overall capture progress.</param>
    /// <param name="fileChunkTransferStatusDelegate">Optional callback to track individual file transfer progress.</param>
    /// <param name="ct">Cancellation token.</param>
    Task<Result> CaptureDump(string directoryPath,
        FileTransferStatusDelegate? fileTransferStatusDelegate,
        FileChunkTransferStatusDelegate? fileChunkTransferStatusDelegate,
        CancellationToken ct
        
        );

    /// <summary>
    /// Captures the device exception dump (FT_EXCEPT) and saves it to the specified file path.
    /// Deletes the file first (since it gets overwritten anyway), then downloads and saves to the specified path.
    /// </summary>
    /// <param name="fileSavePath">The full file path where the exception dump should be saved.</param>
    /// <param name="fileChunkTransferStatusDelegate">Progress callback receiving (progress 0-100, isComplete).</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result indicating success or failure with details.</returns>
    Task<Result> CaptureExceptionDump(string fileSavePath,
        FileChunkTransferStatusDelegate? fileChunkTransferStatusDelegate,
        CancellationToken ct);

    /// <summary>
    /// Requests file information from the device (size, last modified time, and hash).
    /// </summary>
    /// <param name="fileInDevicePath">Absolute path of the file on the device.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result containing DeviceFileInfo with file metadata if file exists on device, or error if file doesn't exist or transfer failed.</returns>
    Task<Result<Models.FileTransfer.DeviceFileInfo>> RequestFileInfo(string fileInDevicePath, CancellationToken ct);
}
