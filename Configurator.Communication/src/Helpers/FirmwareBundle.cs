/*
 * Opens a compressed archive stream as a firmware bundle: it lists the archive's non-directory
 * entries, requires a manifest.json entry, and parses that entry as UTF-8 JSON into a manifest. If
 * the current manifest shape fails to parse, it falls back to a bare array of items. Files are
 * read on demand by rescanning the archive from its start with a forward-only reader, so scans
 * rewind the shared stream to position 0 before returning. The bundle owns the stream and disposes
 * it, and opening errors come back as failed results instead of exceptions.
 */
using System.Text.Json;
using Configurator.Base;
using Configurator.Shared.Web;
using Configurator.Shared.Web.JsonSerialization;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;
using SharpCompress.Readers;
using System.Text;
using IReader = SharpCompress.Readers.IReader;

namespace Configurator.Communication.Helpers;

public record FirmwareBundle : IDisposable, IAsyncDisposable
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    private readonly Stream _archiveStream;
    /// <summary>
    /// Keys of the file entries found at open time, checked before any rescan so unknown names fail
    /// without reading the archive.
    /// </summary>
    private readonly List<string> _entries;

    public FirmwareBundleManifest Manifest { get; private set; }

    private FirmwareBundle(Stream stream, List<string> entries)
    {
        _archiveStream = stream;
        _entries = entries;
    }

    public static async Task<Result<FirmwareBundle>> OpenAsync(Stream stream)
    {
        try
        {
            // This scan rewinds the stream, so the manifest read below starts again at the first
            // entry.
            var files = GetFilesFromArchive(stream);
            if (!files.Contains("manifest.json"))
            {
                Logger.LogError("The firmware bundle does not contain a manifest file");
                return Result.Fail<FirmwareBundle>(Resources.FirmwareBundleNoManifest);
            }

            // The bundle is built before the manifest is read, because reading an entry needs its
            // stream and entry list.
            var bundle = new FirmwareBundle(stream, files);
            try
            {
                var result = await bundle.GetFileContentAsync("manifest.json");
                if (result.IsFailure)
                {
                    Logger.LogError("Failed to get the manifest file from the archive");
                    return Result.Fail<FirmwareBundle>(Resources.FirmwareBundleFailedToGetManifest);
                }

                var manifestJson = Encoding.UTF8.GetString(result.Value);
                try
                {
                    bundle.Manifest = JsonSerializer.Deserialize<FirmwareBundleManifest>(manifestJson,
                        SerializerOptions.WebSerializerOptions)!;
                }
                catch (JsonException ex)
                {
                    // The older shape is a top-level array of items with no schema version, so
                    // SchemaVersion keeps its empty default.
                    Logger.LogError(ex, "Failed to deserialize the manifest file using the latest schema, will try to deserialize using the old schema");
                    var items = JsonSerializer.Deserialize<FirmwareBundleItem[]>(manifestJson,
                        SerializerOptions.WebSerializerOptions);
                    bundle.Manifest = new FirmwareBundleManifest { Files = items! };
                }
            }
            catch (Exception ex)
            {
                // A JsonException thrown by the fallback parse also lands here.
                Logger.LogError(ex, "Failed to deserialize the manifest file");
                return Result.Fail<FirmwareBundle>(Resources.FirmwareBundleFailedToDeserializeManifest);
            }

            return Result.Ok(bundle);
        }
        catch (InvalidDataException ex)
        {
            // Format errors raised as InvalidDataException get their own message, and any other
            // exception maps to the unexpected-error message.
            Logger.LogError(ex, "The specified file is not a valid firmware bundle format");
            return Result.Fail<FirmwareBundle>(Resources.FirmwareBundleInvalidFormat);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "An unexpected error has occurred while trying to open the firmware bundle");
            return Result.Fail<FirmwareBundle>(Resources.FirmwareBundleUnexpectedError);
        }
    }

    public async Task<Result<byte[]>> GetFileContentAsync(string fileName)
    {
        if (!_entries.Contains(fileName))
        {
            Logger.LogError($"The firmware bundle does not contain the file {fileName}");
            return Result.Fail<byte[]>(string.Format(Resources.FirmwareBundleFileNotFoundFmt0, fileName));
        }

        // A forward-only reader cannot go back, so each call opens a fresh reader over the whole
        // stream. LeaveStreamOpen keeps the shared stream usable after this reader is disposed.
        IReader reader = ReaderFactory.Open(_archiveStream, new ReaderOptions { LeaveStreamOpen = true });
        using (reader)
        {
            while (reader.MoveToNextEntry())
            {
                // Names match exactly and case-sensitively; if keys repeat, the first matching
                // entry wins.
                if (reader.Entry.Key != fileName) continue;
                var entryStream = reader.OpenEntryStream();
                using var memoryStream = new MemoryStream();
                await entryStream.CopyToAsync(memoryStream);
                // Rewinding before returning lets the next read or scan start at the archive's
                // beginning.
                _archiveStream.Seek(0, SeekOrigin.Begin);
                return Result.Ok(memoryStream.ToArray());
            }

            // Reached when the name was listed at open time but the rescan found no entry with
            // that key.
            _archiveStream.Seek(0, SeekOrigin.Begin);
            Logger.LogError($"The firmware bundle does not contain the file {fileName}");
            return Result.Fail<byte[]>(string.Format(Resources.FirmwareBundleFileNotFoundFmt0, fileName));
        }
    }

    private static List<string> GetFilesFromArchive(Stream stream)
    {
        using var reader = ReaderFactory.Open(stream, new ReaderOptions { LeaveStreamOpen = true });
        var files = new List<string>();
        while (reader.MoveToNextEntry())
        {
            // Directories are left out, so only file keys can be requested later.
            if (reader.Entry.IsDirectory) continue;

            files.Add(reader.Entry.Key);
        }
        stream.Seek(0, SeekOrigin.Begin);

        return files;
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // This disposes the stream given to OpenAsync, so callers must not use it afterwards.
            _archiveStream?.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual async ValueTask DisposeAsyncCore()
    {
        if (_archiveStream != null)
        {
            await _archiveStream.DisposeAsync();
        }
    }

    public async ValueTask DisposeAsync()
    {
        await DisposeAsyncCore();

        GC.SuppressFinalize(this);
    }
}
