/*
 * Validates a phone number: empty or null passes. Otherwise it must not start with "00", must be
 * digits with an optional leading plus, and must be at most 16 chars, with all errors joined into
 * one failure.
 */
using System.Text;
using System.Text.RegularExpressions;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal class PhoneValidator : AttributeValidator
{
    public override Result Validate(string attributeValue, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return Result.Ok();
        }

        StringBuilder builder = new StringBuilder();

        if (value.StartsWith("00"))
        {
            builder.AppendLine($"{value} Phone can't start with \"00\".");
        }

        if (!Regex.IsMatch(value, "^(\\+?)[0-9]+$"))
        {
            builder.AppendLine($"{value} Phone can consist from numbers only.");
        }

        // The plus counts toward the 16, so a plus followed by 16 digits fails.
        if (value.Length > 16)
        {
            builder.AppendLine($"{value} Phone cannot exceed limit of 16 digits per number");
        }

        string result = builder.ToString();

        if (!string.IsNullOrEmpty(result))
        {
            return Result.Fail(result);
        }

        return Result.Ok();
    }
}
