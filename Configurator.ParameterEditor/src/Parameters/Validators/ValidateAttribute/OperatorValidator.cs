/*
 * Validates an operator number: "0" passes and empty fails. Any other value must not start with a
 * zero, must be digits with an optional leading plus, and must stay within 6 chars, with all
 * errors reported together.
 */
using System.Text;
using System.Text.RegularExpressions;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal class OperatorValidator : AttributeValidator
{
    public override Result Validate(string attributeValue, string value)
    {
        StringBuilder builder = new StringBuilder();

        bool hasInvalidCharacters = false;

        // Length is read directly, so value must not be null; empty text skips the remaining
        // checks.
        if (value.Length == 0)
        {
            builder.AppendLine("Operator can't be empty. Default value is \"0\"");
            hasInvalidCharacters = true;
        }

        if (value.Length == 1 && int.TryParse(value, out int intValue) && intValue == 0)
        {
            return Result.Ok();
        }
        
        if (!hasInvalidCharacters)
        {
            if (value.StartsWith("0"))
            {
                builder.AppendLine($"{value} Operator can't start with zero.");
            }

            if (!Regex.IsMatch(value, "^(\\+?)[0-9]+$"))
            {
                builder.AppendLine($"{value} Operator can consist from numbers only.");
            }

            // The plus sign counts toward the limit: "+12345" passes, "+123456" fails.
            if (value.Length > 6)
            {
                builder.AppendLine($"{value} Operator cannot exceed limit of 6 digits per number");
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
