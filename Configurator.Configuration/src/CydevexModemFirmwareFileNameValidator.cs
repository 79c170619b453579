/*
 * Recognises Cydevex modem firmware files by a fixed marker in the path, checks their extension,
 * name pattern and existence, and derives a version string from the name. ValidateFileName stops
 * at the first failed check, so format errors are reported before the file system is touched.
 */
using System.IO;
using System.Text.RegularExpressions;
using Configurator.Device;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.Configuration;

public partial class CydevexModemFirmwareFileNameValidator : IModemFirmwareFileNameValidator
{
    private static readonly string[] ModemFwExtensions = [".pack", ".bin", ".zip"];

    public bool CanValidate(string filePath)
    {
        // The marker is searched in the whole path, directories included, and the match is
        // case-sensitive; a null path gives false.
        return filePath?.Contains("EG915UEUAB", StringComparison.InvariantCulture) ?? false;
    }

    public string ExtractModemFwVersion(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return string.Empty;
        }

        var fileName = Path.GetFileNameWithoutExtension(filePath);

        var matches = ModemFirmwareVersionRegex().Matches(fileName);

        if (matches.Count != 2)
        {
            return fileName;
        }

        // The +1 skips the hyphen of the second version token. Example: stem
        // "X-R01A02_Y-R03A04M08" has matches at 1 and 10, so the result is "EG915UEUAB" plus
        // "R03A04M08".
        return "EG915UEUAB" + fileName[(matches[1].Index + 1)..];
    }

    public Result ValidateFileName(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return Result.Fail(Resources.InvalidCydevexModemFirmwareFileName);
        }

        var extension = Path.GetExtension(filePath);

        if (!ModemFwExtensions.Contains(extension.ToLower()))
        {
            return Result.Fail(string.Format(Resources.InvalidFileTypeFormat, string.Join(",", ModemFwExtensions)));
        }

        var fileName = Path.GetFileNameWithoutExtension(filePath);

        var match = ModemFirmwareFileNameRegex().Match(fileName);

        if (!match.Success)
        {
            return Result.Fail(Resources.InvalidCydevexModemFirmwareFileName);
        }

        if (!File.Exists(filePath))
        {
            return Result.Fail(Resources.FileNotExist);
        }

        return Result.Ok();
    }

    public ModemType GetSupportedModemType()
    {
        return ModemType.Cydevex;
    }


    /// <summary>
    /// The pattern is applied to the stem without its extension, so the stem must itself contain a
    /// '.' after the second token.
    /// </summary>
    [GeneratedRegex(@"^.*-R[0-9]{2}A[0-9]{2}.*-R[0-9]{2}A[0-9]{2}.*\..*$")]
    private static partial Regex ModemFirmwareFileNameRegex();
    

    [GeneratedRegex(@"-R[0-9]{2}A[0-9]{2}")]
    private static partial Regex ModemFirmwareVersionRegex();
}
