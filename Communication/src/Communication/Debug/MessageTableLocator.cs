using System.Collections.Concurrent;
using Configurator.Base;

namespace Communication.Debug;

/// <summary>
/// Finds message-table files (<see cref="MessageTablesFacade.SupportedFileNames"/>) in the folders
/// of the FtFirmwareMessageTablesFolders feature, separated by ';', and their subfolders.
/// </summary>
public sealed class MessageTableLocator(IDynamicFeaturesChecker featuresChecker) : IMessageTableLocator
{
    /// <summary>
    /// Each table is loaded once per path and kept. Concurrent first requests for one path may each
    /// call LoadFromFile, but only one result is stored.
    /// </summary>
    private readonly ConcurrentDictionary<string, IMessageTable> _loadedTables = new();
    /// <summary>
    /// Null until the first scan. It holds only files whose header is valid.
    /// </summary>
    private List<(string Path, MessageTableInfo Info)>? _files;

    public async Task InitAsync(CancellationToken ct)
    {
        // For example "C:\a; ;D:\b" yields "C:\a" and "D:\b". Blank and padded entries are
        // dropped.
        var folders = featuresChecker.GetFtFirmwareMessageTablesFolders()
            .Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // The scan runs off the caller's thread. Folders that do not exist are skipped. Calling
        // InitAsync again rescans, but tables already loaded stay cached.
        _files = await Task.Run(() => folders.Where(Directory.Exists)
            .SelectMany(folder => Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
            .Where(path => MessageTablesFacade.SupportedFileNames.Contains(Path.GetFileName(path)))
            .Select(path => (path, MessageTablesFacade.GetFileInformation(path)))
            .Where(file => file.Item2.IsValid)
            .ToList(), ct);
    }

    public async Task<IMessageTable> FindMessageTableAsync(string buildVersion, string buildTime, int cpuId, CancellationToken ct)
    {
        // Scans on first use when InitAsync has not run.
        if (_files is null)
        {
            await InitAsync(ct);
        }

        // The first match in scan order wins. A cpuId of 0, on either side, matches any CPU.
        var (path, _) = _files!.FirstOrDefault(file => file.Info.BuildVersion == buildVersion
            && IsSameBuildTime(file.Info.BuildTime, buildTime)
            && (cpuId == 0 || file.Info.CpuId == 0 || file.Info.CpuId == cpuId));
        // With no match this returns FtEmpty, never null.
        return path is null ? MessageTablesFacade.FtEmpty : _loadedTables.GetOrAdd(path, MessageTablesFacade.LoadFromFile);
    }

    // Build times written in different formats match when they parse to the same time.
    private static bool IsSameBuildTime(string tableTime, string buildTime)
        => tableTime == buildTime || (MessageTableExtensions.ParseDateTime(tableTime) is var time
                                      && time != DateTime.MinValue && time == MessageTableExtensions.ParseDateTime(buildTime));
}
