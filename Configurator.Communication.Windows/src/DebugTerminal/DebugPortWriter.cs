/*
 * Appends each decoded debug packet as a timestamped ASCII line to a log file. By default that
 * file is in the temp folder and is named after the port. The constructor opens the file
 * synchronously, reusing a valid old path if one is given; otherwise it first deletes any existing
 * temp file. Writes and file switches are serialized by one async reader-writer lock, and the
 * stream field is read and replaced through Interlocked. Redirecting closes the current stream,
 * opens the new path in append mode and copies the old file's bytes into it. Packets and redirects
 * are refused once the shared token is cancelled.
 */
using Communication.Debug;
using Configurator.Base;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;
using Configurator.Shared.Web.Helpers;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;
using ILogger=Microsoft.Extensions.Logging.ILogger;

namespace Configurator.Communication.Windows.DebugTerminal;

internal sealed class DebugPortWriter
{
    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();
    private readonly CancellationToken _cancellationToken;
    /// <summary>
    /// Both WriteMessage and CreateLogFile take the writer lock, so a packet is never written to a
    /// stream that is being swapped.
    /// </summary>
    private readonly AsyncReaderWriterLock _locker = new();
    private readonly string _portName;
    private readonly string _tempFilePath;
    private FileStream? _streamFile;

    public DebugPortWriter(string portName, string? oldFilePathToReuse, CancellationToken cancellationToken)
    {
        _portName = portName;
        _cancellationToken = cancellationToken;
        // The default file lives in the temp folder and is named after the port, e.g. "COM3" gives
        // %TEMP%\COM3 and "/dev/ttyACM1" gives $TMPDIR/ttyACM1.
        _tempFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(portName));
        
        // A null or invalid old path becomes null, so CreateLogFile falls back to _tempFilePath.
        if(!StringHelpers.TryGetValidPath(oldFilePathToReuse, out var validPath))
            validPath = null;
        
        // The returned Result is not checked. If it fails, StreamFile stays null and OnNext logs
        // an error for each packet.
        CreateLogFile(validPath).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Returns the temp path even while no stream is open.
    /// </summary>
    public string? LogFileName => StreamFile?.Name ?? _tempFilePath;

    private FileStream? StreamFile
    {
        // CompareExchange with null for both the value and the comparand is an atomic read that
        // never changes the field.
        get => Interlocked.CompareExchange(ref _streamFile, null, null);
        set => Interlocked.Exchange(ref _streamFile, value);
    }

    public void OnNext(DebugPacket value)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            Log.LogWarning("{Reason}", Resources.OperationWasCancelled);
            return;
        }

        if (StreamFile is null)
        {
            Log.LogError("StreamFile is NULL");
            return;
        }

        WriteMessage(value);
    }

    public async Task<Result> RedirectDebugPortLog(string newFilePath)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            Log.LogWarning("Cancellation requested");
            return Result.Fail(Resources.OperationWasCancelled);
        }

        if (!StringHelpers.TryGetValidPath(newFilePath, out var validatedFilePath))
            return Result.Fail(Resources.BadArguments);

        // Full paths are compared case-insensitively. For example, "C:\logs\a.txt" and
        // "c:\LOGS\A.TXT" count as the same file, and the call returns Ok without reopening it.
        if (StreamFile is not null && Path.GetFullPath(validatedFilePath)
                .Equals(Path.GetFullPath(StreamFile?.Name ?? ""), StringComparison.InvariantCultureIgnoreCase))
            return Result.Ok();

        return await CreateLogFile(validatedFilePath);
    }

    public async Task TerminateAsync()
    {
        try
        {
            await DisposeStreamFileAsync();
        }
        catch (Exception e)
        {
            Log.LogWarning(e, "On terminating");
        }
    }

    private void WriteMessage(DebugPacket packet)
    {
        // This is a blocking acquire, so a packet waits while CreateLogFile is switching files,
        // including during its 500 ms pauses.
        _locker.AcquireWriterLock(_cancellationToken);
        try
        {
            // Checked again under the lock, because the stream may have been disposed between
            // OnNext's check and acquiring the lock.
            if (StreamFile is null)
                return;

            if (!StreamFile.CanWrite)
            {
                Log.LogError("Stream do not allows writing to file {FilePath} on port {PortName}",
                    StreamFile.Name, _portName);
                return;
            }

            var formattedMessage = GetFormattedLogMessage(packet);
            var bytes = GetFormattedLogMessageBytes(formattedMessage);

            StreamFile.Write(bytes);
            // Flushing after each line puts it on disk at once. Other processes can read the file
            // while it is open because it was opened with FileShare.Read.
            StreamFile.Flush();

            if (Log.IsEnabled(LogLevel.Trace))
                Log.LogTrace("Written DebugPacket [{Message}] to file [{FileName}]", formattedMessage,
                    StreamFile.Name);
        }
        catch (Exception e)
        {
            Log.LogError(e, "Error while writing message to file {File}", StreamFile?.Name);
        }
        finally
        {
            _locker.ReleaseWriterLock();
        }
    }

    /// <summary>
    /// ASCII encoding turns non-ASCII characters into '?'. Each line ends with CRLF.
    /// </summary>
    private static byte[] GetFormattedLogMessageBytes(string formattedMessage) =>
        System.Text.Encoding.ASCII.GetBytes(formattedMessage + "\r\n");

    /// <summary>
    /// The format string starts with a space, so each line begins with a space before the
    /// timestamp. Trailing whitespace is trimmed from the message.
    /// </summary>
    private static string GetFormattedLogMessage(DebugPacket packet) =>
        $"{packet.TimeReceived: yyyy-MM-dd HH:mm:ss.fff} {packet.Message.TrimEnd()}";

    /// <summary>
    /// Only IOException is caught and logged; other exceptions from File.Delete propagate.
    /// </summary>
    private static void DeleteFile(string path)
    {
        try
        {
            if (!File.Exists(path))
                return;

            if (!StringHelpers.TryGetValidPath(path, out var validPath, createDirIfNotExists: false))
            {
                Log.LogWarning("File has invalid path: {Path} ", path);
                return;
            }

            File.Delete(validPath);
        }
        catch (IOException io)
        {
            Log.LogError(io, "Error while deleting file {Path}", path);
        }
    }

    /// <summary>
    /// With no file name, it uses the temp path and deletes any existing file there first. With a
    /// file name, it appends to that file and copies in the previous log file's contents.
    /// </summary>
    private async Task<Result> CreateLogFile(string? fileNameToReuse = null)
    {
        var filePath = fileNameToReuse ?? _tempFilePath;
        if (!StringHelpers.TryGetValidPath(filePath, out var validPath, createDirIfNotExists: false))
            return Result.Fail("File has invalid path: " + filePath + " ");

        await _locker.AcquireWriterLockAsync(_cancellationToken);
        try
        {
            string? oldFilePath = null;
            if (StreamFile is not null)
            {
                oldFilePath = StreamFile.Name;
                await DisposeStreamFileAsync();
                // If the token is cancelled, this wait throws OperationCanceledException, which
                // propagates after the finally block releases the lock.
                await Task.Delay(500, _cancellationToken).ConfigureAwait(false);
            }

            // The delete happens only on the default temp path. A reused or redirected file keeps
            // its existing content.
            if (string.IsNullOrEmpty(fileNameToReuse) && File.Exists(validPath))
            {
                DeleteFile(validPath);
                await Task.Delay(500, _cancellationToken).ConfigureAwait(false);
            }

            StreamFile = OpenFileStream(ref validPath);

            // The copy is skipped when there was no previous file, when the default path is used,
            // when the old file is gone, or when the old and new names are equal ignoring case.
            if (string.IsNullOrEmpty(oldFilePath) || string.IsNullOrEmpty(fileNameToReuse) ||
                !File.Exists(oldFilePath) ||
                string.Equals(oldFilePath, fileNameToReuse, StringComparison.CurrentCultureIgnoreCase))
                return Result.Ok();

            Log.LogInformation("Reusing old file data from {OldFilePath} to new stream {NewStreamPath}",
                oldFilePath,
                StreamFile.Name);
            try
            {
                var stream = StreamFile;
                // The new stream is in append mode, so the old data goes after anything the target
                // file already held.
                var oldFileData = await File.ReadAllBytesAsync(oldFilePath, _cancellationToken);
                await stream.WriteAsync(oldFileData, _cancellationToken);
            }
            catch (IOException e)
            {
                Log.LogError(e,
                    "Error while trying to reuse old file data ({OldFilePath}) to new stream {NewStreamPath}, skipping due error: {Error}",
                    fileNameToReuse, StreamFile?.Name, e.Message);
            }

            return Result.Ok();
        }
        catch (IOException io)
        {
            Log.LogError(io, "Error while moving file {CurrentPath} to {NewPath}", StreamFile?.Name, fileNameToReuse);
            return Result.Fail(Resources.FileSystemError);
        }
        finally
        {
            _locker.ReleaseWriterLock();
        }
    }

    private FileStream OpenFileStream(ref string validPath)
    {
        try
        {
            // FileMode.Append creates the file if it is missing and starts writing at its end.
            // FileShare.Read lets others read the file but not write to it.
            return new FileStream(validPath, FileMode.Append, FileAccess.Write, FileShare.Read);
        }
        catch (IOException io)
        {
            Log.LogError("Creating file stream for debug port {PortName} on path {NewPath} raised error: {error}",
                _portName, validPath, io.Message);
            throw;
        }
    }


    private async Task DisposeStreamFileAsync()
    {
        if (StreamFile is not { } streamFile)
        {
            Log.LogTrace("FileStream is null, nothing to do");
            return;
        }
        var path = streamFile.Name;
        Log.LogTrace("Disposing {FilePath}", path);
        try
        {
            streamFile.Close();
            await streamFile.DisposeAsync();
            // Clears the StreamFile field, so that no disposed stream is kept and a later open of the
            // same path is not skipped.
            StreamFile = null;
        }
        catch (IOException e)
        {
            // On an IOException the field keeps the stream it held.
            Log.LogError(e, "PortName: {portName} , path: {path}", _portName, streamFile?.Name);
        }
    }

    public override string ToString() => $"{nameof(_portName)}: {_portName}, log file: {StreamFile?.Name}";
}
