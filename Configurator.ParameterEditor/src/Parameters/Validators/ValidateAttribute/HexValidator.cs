/*
 * Passes empty or null values and otherwise requires only hex digits, ignoring the rule text.
 */
using System.Text;
using System.Text.RegularExpressions;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal class HexValidator : AttributeValidator
{
    public override Result Validate(string attributeValue, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return Result.Ok();
        }

        StringBuilder builder = new StringBuilder();

        // No length limit applies: "1A2b" passes, while "0x1A" fails because of the x.
        if (!Regex.IsMatch(value, "^[0-9a-fA-F]+$"))
        {
            builder.AppendLine($"{value} There are some invalid characters.");
        }

        string result = builder.ToString();

        if (!string.IsNullOrEmpty(result))
        {
            return Result.Fail(result);
        }

        return Result.Ok();
    }
}
