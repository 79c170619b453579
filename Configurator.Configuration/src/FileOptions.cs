namespace Configurator.Configuration;

/// <summary>
/// The file a configuration was opened from, or the FOTA file id it came with.
/// </summary>
public record FileOptions(string? FileName, int FotaFileId);
