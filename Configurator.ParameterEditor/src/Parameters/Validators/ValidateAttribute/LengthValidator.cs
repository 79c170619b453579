/*
 * Checks a value's length against one or more ranges written in the rule, such as
 * "Length(4,8-12)". The rule is lowercased, stripped of the word length and the parentheses, and
 * split on commas; each piece is either a range or a single exact length. The value passes if it
 * fits any piece. It fails only when every piece is malformed or missed, and the failure then
 * lists one message per piece.
 */
using System;
using System.Linq;
using System.Text;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal class LengthValidator : AttributeValidator
{
    public override Result Validate(string attributeValue, string value)
    {
        int errorCount = 0;
        // A null value counts as length zero.
        int valueLength = value?.Length ?? 0;

        string[] ranges = attributeValue
            .ToLowerInvariant()
            .Replace("length", "")
            .Replace("(", "")
            .Replace(")", "")
            .Split(',');

        StringBuilder builder = new StringBuilder();

        foreach (string range in ranges)
        {
            if (!ConfigurationIsValid(range, out int minValue, out int maxValue))
            {
                errorCount++;
                builder.AppendLine("Invalid configuration");
                continue;
            }

            if (valueLength < minValue || valueLength > maxValue)
            {
                errorCount++;

                builder.AppendLine(FormatErrorContent(minValue, maxValue));
            }
        }

        string result = builder.ToString();

        // With the pieces "4" and "8-12", length 10 passes, while length 6 fails with both
        // messages.
        if (ranges.Length == errorCount)
        {
            return Result.Fail(result);
        }

        return Result.Ok();
    }

    private static string FormatErrorContent(int minValue, int maxValue)
    {
        if (minValue == maxValue)
        {
            return $"Value must be {minValue} chars";
        }

        return $"Value must be {minValue}-{maxValue} chars";
    }

    private static bool ConfigurationIsValid(string range, out int minValue, out int maxValue)
    {
        minValue = 0;
        maxValue = 0;

        string[] values = range.Split('-');

        if (values.Length > 2 || values.Length < 1)
        {
            return false;
        }

        // A single number like "4" is both first and last, so it sets both min and max to 4.
        if (!int.TryParse(values.First(), out minValue))
        {
            return false;
        }

        if (!int.TryParse(values.Last(), out maxValue))
        {
            return false;
        }

        if (minValue > maxValue)
        {
            return false;
        }

        return true;
    }
}
