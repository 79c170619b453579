/*
 * Checks that a password is not blank and is 4 to 10 ASCII letters or digits, or 5 to 10 on the
 * new platform family.
 */
using System.Text.RegularExpressions;
using Configurator.Base.Device;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.ParameterEditor.Parameters.Validators;

public static partial class PasswordFormatValidator
{
    public static Result Validate(string value, DeviceFamily deviceFamily)
    {
        // Whitespace-only input fails as empty before any pattern is tried.
        if (string.IsNullOrWhiteSpace(value))
        {
            return Result.Fail(Resources.ValueCantBeEmpty);
        }
        
        // For example "abcd" passes for an older family but fails for a new-platform one.
        Regex regex = deviceFamily.IsNewPlatform() ? FtPasswordRegex() : FmbPasswordRegex();

        if (!regex.IsMatch(value))
        {
            return Result.Fail(Resources.InvalidPasswordFormat);
        }

        return Result.Ok();
    }

    [GeneratedRegex("^[a-zA-Z0-9]{5,10}$")]
    private static partial Regex FtPasswordRegex();
    [GeneratedRegex("^[a-zA-Z0-9]{4,10}$")]
    private static partial Regex FmbPasswordRegex();
}
