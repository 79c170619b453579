/*
 * Checks an iButton value: empty or null passes, a single "0" passes, and anything else must be
 * exactly 16 hex digits, with every problem gathered into one failure message.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal class IbuttonValidator : AttributeValidator
{
    public override Result Validate(string attributeValue, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return Result.Ok();
        }

        StringBuilder builder = new StringBuilder();
        bool hasInvalidCharacters = false;

        if (value.Length == 0)
        {
            builder.AppendLine("IButton must be 16 characters long or \"0\"");
            hasInvalidCharacters = true;
        }

        // int.TryParse on one char succeeds only for a digit, so "0" is the only value that skips
        // the checks; "7" goes on to fail the length rule.
        if (value.Length == 1 && int.TryParse(value, out int intValue) && intValue == 0)
        {
            return Result.Ok();
        }

        if (!hasInvalidCharacters)
        {
            if (value.Length != 16)
            {
                builder.AppendLine($"{value} IButton must be 16 characters. Current {value.Length} characters");
            }

            Regex regex = new Regex("^[0-9a-fA-F]+$");

            if (!regex.IsMatch(value))
            {
                // Each character is tested alone to list the offenders, e.g. "12G4" reports G
                // alongside its length error.
                char[] invalidChars = value.Where(c => !regex.IsMatch(c.ToString())).ToArray();

                string invalidCharsString = string.Join(",", invalidChars);

                builder.AppendLine($"{value} IButton has some invalid characters: {invalidCharsString}.");
            }
        }

        string result = builder.ToString();

        if (!string.IsNullOrEmpty(result))
        {
            return Result.Fail(result);
        }

        return Result.Ok();
    }
}
