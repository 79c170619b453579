/*
 * Matches a non-empty value against the pattern that follows the rule's keyword; empty or null
 * values pass.
 */
using System.Text;
using System.Text.RegularExpressions;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal class RegexValidator : AttributeValidator
{
    public override Result Validate(string attributeValue, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return Result.Ok();
        }

        StringBuilder builder = new StringBuilder();

        // Skips leading spaces, then strips the keyword that the rule begins with,
        // e.g. "Regex^[0-9]+$".
        string regex = attributeValue.TrimStart().Substring("Regex".Length);

        // IsMatch is unanchored, so a pattern without ^ and $ passes any value that contains a
        // match anywhere. The keyword is cut off by length alone, so it works in any letter case.
        if (!Regex.IsMatch(value, regex))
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
