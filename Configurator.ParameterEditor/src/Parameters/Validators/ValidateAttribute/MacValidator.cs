/*
 * Requires a non-empty MAC value to be exactly 12 hex digits with no separators, reporting length
 * and character errors together; empty or null passes.
 */
using System.Text;
using System.Text.RegularExpressions;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal class MacValidator : AttributeValidator
{
    public override Result Validate(string attributeValue, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return Result.Ok();
        }

        StringBuilder builder = new StringBuilder();

        if (value.Length != 12)
        {
            builder.AppendLine($"{value} Mac address must be 12 characters.");
        }

        // A colon form such as "00:11:22:AA:BB:CC" fails both checks: it is 17 chars and has
        // non-hex colons.
        if (!Regex.IsMatch(value, "^[0-9a-fA-F]+$"))
        {
            builder.AppendLine($"{value} Mac address has some invalid characters.");
        }

        string result = builder.ToString();

        if (!string.IsNullOrEmpty(result))
        {
            return Result.Fail(result);
        }

        return Result.Ok();
    }
}
