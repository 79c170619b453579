namespace Configurator.Shared.Web.Extensions;

public static class StringHelpers
{
    /// <summary>
    /// FT type devices are those outside the FM line (FMB, FMC, ...), whose hardware versions
    /// start with "FM"; e.g. "FWu9CP" is FT type.
    /// </summary>
    public static bool IsFtTypeDevice(this string hwVersion) =>
        hwVersion.Length > 0 && !hwVersion.StartsWith("FM", StringComparison.OrdinalIgnoreCase);

    public static bool IsAllDigitsOrEmpty(string? value) => value is null || value.All(char.IsDigit);

    /// <summary>
    /// Gives the full path of a file path that can be used, creating its folder when asked; false
    /// for an empty or malformed path.
    /// </summary>
    public static bool TryGetValidPath(string? path, out string validPath, bool createDirIfNotExists = true)
    {
        validPath = string.Empty;
        if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
        {
            return false;
        }

        try
        {
            var fullPath = Path.GetFullPath(path);
            var directory = Path.GetDirectoryName(fullPath);
            if (string.IsNullOrEmpty(Path.GetFileName(fullPath)) || directory is null)
            {
                return false;
            }

            if (!Directory.Exists(directory))
            {
                if (!createDirIfNotExists) return false;
                Directory.CreateDirectory(directory);
            }

            validPath = fullPath;
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            return false;
        }
    }
}
