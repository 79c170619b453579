/*
 * Recognises Netprisma modem firmware files when the path contains either of two markers. It
 * validates extension, stem pattern and existence in that order, and takes the version as the part
 * of the stem after its single hyphen.
 */
using System.IO;
using System.Text.RegularExpressions;
using Configurator.Device;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.Configuration;

public partial class NetprismaModemFirmwareFileNameValidator : IModemFirmwareFileNameValidator
{
    private static readonly string[] ModemFwExtensions = [".par", ".bin"];

    public bool CanValidate(string filePath)
    {
        return filePath?.Contains("LUF", StringComparison.InvariantCulture) == true || filePath?.Contains("PCUL", StringComparison.InvariantCulture) == true;
    }

    public string ExtractModemFwVersion(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return string.Empty;
        }

        var fileName = Path.GetFileNameWithoutExtension(filePath);

        var split = fileName.Split('-');

        // Example: stem "AAA11BBBBB2222_x-CCC33DDDDD4444_y" splits into two parts and yields the
        // second. A stem with no hyphen, or with more than one, is returned whole.
        if (split.Length != 2)
        {
            return fileName;
        }

        return split[1];
    }

    public Result ValidateFileName(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return Result.Fail(Resources.InvalidNetprismaModemFirmwareFileName);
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
            return Result.Fail(Resources.InvalidNetprismaModemFirmwareFileName);
        }

        if (!File.Exists(filePath))
        {
            return Result.Fail(Resources.FileNotExist);
        }

        return Result.Ok();
    }

    public ModemType GetSupportedModemType()
    {
        return ModemType.Netprisma;
    }


    /// <summary>
    /// Expects two halves joined by a hyphen, each made of word-character and digit runs, an
    /// underscore and a 12 or 13 character tail. Because the stem is tested, a further '.' must
    /// follow the second half.
    /// </summary>
    [GeneratedRegex(@"^\w{3,4}\d{2}\w{5}\d{4}_[\w\.]{12,13}\-\w{3,4}\d{2}\w{5}\d{4}_[\w\.]{12,13}\..*$")]
    private static partial Regex ModemFirmwareFileNameRegex();
}
