/*
 * Runs a value through the rule checkers named in a semicolon-separated rule string. Each rule
 * whose trimmed, lowercased text starts with a registered keyword goes to that keyword's checker
 * untrimmed. Rules matching no keyword are ignored, and a null rule string passes. The first
 * failing result is returned at once, and the remaining rules are skipped.
 */
using System.Collections.Generic;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal static class ValidateAttributeValidator
{
    private static readonly Dictionary<string, AttributeValidator> Validators = new Dictionary<string, AttributeValidator>
    {
        {"operator", new OperatorValidator()},
        {"phone", new PhoneValidator()},
        {"mac", new MacValidator()},
        {"length", new LengthValidator()},
        {"regex", new RegexValidator()},
        {"ibutton", new IbuttonValidator()},
        {"hex", new HexValidator()},
    };

    private const string RulesSeparator = ";";

    public static Result Validate(string? validateAttribute, string value)
    {
        if (validateAttribute == null)
        {
            return Result.Ok();
        }
        
        foreach (KeyValuePair<string,AttributeValidator> validator in Validators)
        {
            // Empty pieces, such as those from "phone;;length(1-16)" or a trailing semicolon, are
            // dropped.
            foreach (string config in validateAttribute.Split(new[] {RulesSeparator}, System.StringSplitOptions.RemoveEmptyEntries))
            {
                if (config.Trim().ToLowerInvariant().StartsWith(validator.Key))
                {
                    Result result = validator.Value.Validate(config, value);

                    if (result.IsFailure)
                    {
                        return result;
                    }
                }
            }
        }

        return Result.Ok();
    }
}
