/*
 * Turns update file paths into version strings wrapped in Result. DTB files are checked statically
 * by name suffix and file existence; modem files need an active modem firmware update user key
 * before the injected validator checks the name and extracts the version.
 */
using Configurator.Configuration.Models;
using Configurator.Base.Device;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.Configuration;

public class UpdateFileService(IUserKeysService userKeysService, ModemFirmwareFileNameValidator modemFileNameValidator)
{
    private readonly IUserKeysService _userKeysService = userKeysService;
    private readonly ModemFirmwareFileNameValidator _modemFileNameValidator = modemFileNameValidator;

    public static Result<string> GetDtbFile(string filePath)
    {
        // The suffix test runs before the disk check and ignores case, so "fwE.XIM" passes while
        // "fw.xim" fails without touching the disk.
        if (!filePath.EndsWith("e.xim", StringComparison.OrdinalIgnoreCase))
        {
            return Result.Fail<string>(Resources.InvalidDTBFileName);
        }
        else if (!System.IO.File.Exists(filePath))
        {
            return Result.Fail<string>(Resources.DTBFileNotFound);
        }

        var fileName = Path.GetFileNameWithoutExtension(filePath);
        // Drops the trailing "e" of the name without extension, e.g. "fw123e.xim" gives "fw123".
        return Result.Ok(fileName[..^1]);
    }

    public Result<string> GetModemFile(string filePath)
    {
        var modemKeysFound = _userKeysService.GetActiveKeyValuesOfType(UserKeyType.ModemFWUpdateKey);
        // A failed lookup and an empty key list give the same error, and the file name is not
        // checked until a key exists.
        if (modemKeysFound.IsFailure || modemKeysFound.Value.Length == 0)
        {
            return Result.Fail<string>(Resources.UserKey_ModemFWUpdateKey);
        }

        var validationResult = _modemFileNameValidator.ValidateFileName(filePath);
        if (validationResult.IsFailure)
        {
            return Result.Fail<string>(validationResult.Error);
        }

        var modemFirmwareVersion = _modemFileNameValidator.ExtractModemFwVersion(filePath);
        return Result.Ok(modemFirmwareVersion);
    }
}
