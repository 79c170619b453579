/*
 * Recognises Meig modem firmware files by a fixed marker in the path and accepts only one
 * extension. It checks the stem against a version-suffix pattern and that the file exists, and
 * derives a version string from the stem. Checks run in order and stop at the first failure.
 */
using System.IO;
using System.Text.RegularExpressions;
using Configurator.Device;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.Configuration;

public partial class MeigModemFirmwareFileNameValidator : IModemFirmwareFileNameValidator
{
    private static readonly string[] ModemFwExtensions = [".pack"];

    public bool CanValidate(string filePath)
    {
        return filePath?.Contains("SLM336", StringComparison.InvariantCulture) ?? false;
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

        // The second match starts at its 'V', which the +1 drops. Example: stem
        // "A_V1_U2_U3_V4_U5_U6" has matches at 2 and 11, giving "SLM336" plus "4_U5_U6". With any
        // other match count the stem is returned unchanged.
        return "SLM336" + fileName[(matches[1].Index + 1)..];
    }

    public Result ValidateFileName(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return Result.Fail(Resources.InvalidMeigModemFirmwareFileName);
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
            return Result.Fail(Resources.InvalidMeigModemFirmwareFileName);
        }

        if (!File.Exists(filePath))
        {
            return Result.Fail(Resources.FileNotExist);
        }

        return Result.Ok();
    }

    public ModemType GetSupportedModemType()
    {
        return ModemType.Meig;
    }


    /// <summary>
    /// The stem must end with the _V, _U, _U digit groups, and no further characters may follow.
    /// </summary>
    [GeneratedRegex(@"^.*_V[0-9]+_U[0-9]+_U[0-9]+$")]
    private static partial Regex ModemFirmwareFileNameRegex();
    

    [GeneratedRegex(@"V[0-9]+_U[0-9]+_U[0-9]+")]
    private static partial Regex ModemFirmwareVersionRegex();
}
