/*
 * Turns a validatable's Validate and ValidationDependsOn strings into a table of ValidationData
 * keyed by "parameter:value". "0:" is the default entry. Each validation string is resolved by
 * prefix: "Regex" strings are used as raw patterns, and "Length" strings are expanded into
 * generated length regexes with matching message ids. Any other string is looked up by name in the
 * provider's models for the device family and spec id. After the table is built, the default
 * entry's regex, render type and messages are copied back onto the validatable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Configurator.Base.Device;
using Configurator.Configuration;
using Configurator.LayoutModels;
using Configurator.ParameterEditor.Models.RegexValidation;

namespace Configurator.Configuration.LayoutModifiers;

public static class ValidateRegexUpdater
{
    private const string RegexStdHeader = "Regex";
    private const string LengthStdHeader = "Length";
    private const string GenericValidation = "GenericValidation";
    private const string ExactLengthValidation = "ExactLengthValidation";
    private const string MultipleLengthValidation = "MultipleLengthValidation";
    private const string EvenLengthValidation = "EvenLengthValidation";
    private const string HexValidation = "HexValidation";

    public static void Update(IValidatable validatable, IValidationProvider validationProvider, DeviceFamily deviceFamily, int specId = 1)
    {
        // If both are null there is nothing to do
        if (validatable.Validate == null && validatable.ValidationDependsOn == null)
        {
            // Validatable has no validation to worry about so move on
            return;
        }

        validatable.ValidationTable ??= new Dictionary<string, ValidationData>();
        ParseValidations(validatable, validationProvider, deviceFamily, specId);

        // No "0:" entry exists when Validate was empty or unrecognized. In that case only the
        // table changes, and the validatable's own fields stay as they were.
        if (!validatable.ValidationTable.TryGetValue("0:", out var value))
        {
            return;
        }

        // Set validatable validation values from default table entry
        validatable.RenderType = value.RenderType;
        // Validate is overwritten with the resolved pattern, for example "Length(4)" becomes
        // "(^\w{4}$)".
        validatable.Validate = value.Validate;
        validatable.ValidationMessageIds = value.ValidationMessageIds;
        validatable.ValidationMessageParams = value.ValidationMessageParams;
    }

    private static ValidationData? ParseValidation(string validationString, IValidationProvider validationProvider, DeviceFamily deviceFamily, int specId)
    {
        if (string.IsNullOrWhiteSpace(validationString))
        {
            return null;
        }

        // The prefixes are checked before the provider lookup, so a name starting with "Regex" or
        // "Length" never reaches the provider.
        if (validationString.StartsWith(RegexStdHeader))
        {
            return RemoveRegexPrefix(validationString);
        }

        if (validationString.StartsWith(LengthStdHeader))
        {
            return GenerateDynamicLengthRegex(validationString);
        }

        if (validationProvider.GetValidationModels(deviceFamily, specId).TryGetValue(validationString, out Validation? validation))
        {
            // A named validation carries exactly one message id and no message parameters.
            return new ValidationData(validationString, validation.Regex, [validation.ValidationMessageId]);
        }

        return null;
    }

    private static void ParseValidations(IValidatable validatable, IValidationProvider validationProvider, DeviceFamily deviceFamily, int specId)
    {
        validatable.ValidationTable ??= new Dictionary<string, ValidationData>();

        if (!string.IsNullOrWhiteSpace(validatable.Validate))
        {
            var validationData = ParseValidation(validatable.Validate, validationProvider, deviceFamily, specId);
            if (validationData is not null)
            {
                validatable.ValidationTable["0:"] = validationData;
            }
        }

        if (string.IsNullOrWhiteSpace(validatable.ValidationDependsOn))
        {
            return;
        }

        foreach (var validationDependency in IValidatable.SplitValidationDependents(validatable.ValidationDependsOn))
        {
            var validationData = ParseValidation(validationDependency.ValidationName, validationProvider, deviceFamily, specId);
            if (validationData is null)
            {
                // Unrecognized names add no entries for any of their dependencies.
                continue;
            }

            // Add a validation table entry for each unique "<param>:<value>" combination. These entries allow us to update the validation type when parameter values change
            foreach (var dependency in validationDependency.Dependencies)
            {
                // A later dependency with the same parameter and value overwrites an earlier
                // entry.
                validatable.ValidationTable[$"{dependency.ParameterName}:{dependency.Value}"] = validationData;
            }
        }
    }

    private static ValidationData GenerateDynamicLengthRegex(string validationString)
    {
        string result = string.Empty;
        var messageIds = new List<string>();
        object[]? messageIdParams = null;

        // For example, "Length(4,6,8);hex" splits into "Length(4,6,8)" and "hex".
        var splitValidationStrings = validationString.Split(";", StringSplitOptions.RemoveEmptyEntries);

        // Remove the 'hex' validation if it exists
        foreach (var splitValidation in splitValidationStrings.Where(splitValidation => !splitValidation.Contains("hex", StringComparison.OrdinalIgnoreCase)))
        {
            List<int> lengthValues = GetLengthValuesFromValidation(splitValidation);

            // Generate a generic validation message string unless there are specific values to reference
            messageIds = [GetLengthValidationMessage(lengthValues, out messageIdParams)];
            result = JoinAllowedLengthValuesIntoRegex(lengthValues);
        }

        // For the example, \w becomes [a-fA-F0-9], and the ids become EvenLengthValidation and
        // HexValidation.
        if (splitValidationStrings.FirstOrDefault(s => s.Contains("hex", StringComparison.OrdinalIgnoreCase)) != null)
        {
            result = ConvertRegexToHex(result);
            messageIds.Add(HexValidation);
        }

        return new ValidationData(validationString, result, [.. messageIds], messageIdParams);
    }

    private static string GetLengthValidationMessage(List<int> lengthValues, out object[]? validationMessageParams)
    {
        string validationMessageId = GenericValidation;
        var messageParams = new List<object>();

        // Zero lengths are dropped for the message only. Length(0,4) gives ExactLengthValidation
        // with "4", while the regex still contains (^\w{0}$), which matches the empty string.
        lengthValues = [.. lengthValues.Where(val => val != 0)];

        if (lengthValues.Count == 1)
        {
            validationMessageId = ExactLengthValidation;
            messageParams.Add(lengthValues.First().ToString());
        }
        else if (lengthValues.Count > 1)
        {
            // For [4,6,8], all values are even and (8-4)/2 = 2 = count-1, which gives
            // EvenLengthValidation with parameters 4 and 8. An empty list keeps GenericValidation
            // with no parameters.
            if (AllConsecutiveEvenNumbers(lengthValues))
            {
                validationMessageId = EvenLengthValidation;
                messageParams.Add(lengthValues.Min());
                messageParams.Add(lengthValues.Max());
            }
            else
            {
                // For [4,7,10], the parameters are "4, 7" and "10".
                validationMessageId = MultipleLengthValidation;
                messageParams.Add(string.Join(", ", lengthValues.SkipLast(1)));
                messageParams.Add(lengthValues.Last().ToString());
            }
        }

        validationMessageParams = [.. messageParams];

        return validationMessageId;
    }

    private static bool AllConsecutiveEvenNumbers(List<int> numbers)
        => numbers.All(number => number % 2 == 0) && ((numbers.Max() - numbers.Min()) / 2) == numbers.Count - 1;

    private static List<int> GetLengthValuesFromValidation(string splitValidation)
    {
        // "Length(4,6)" lowercases to "length(4,6)" and strips down to "4,6", giving [4,6]. Any
        // non-numeric piece makes int.Parse throw FormatException.
        return splitValidation.ToLowerInvariant().Replace("length", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Split(',').Select(int.Parse).ToList();
    }

    private static string JoinAllowedLengthValuesIntoRegex(List<int> lengthValues)
    {
        var result = new StringBuilder();

        if (lengthValues.Count > 0)
        {
            // The doubled braces emit literal braces, so 4 becomes (^\w{4}$), and each further
            // length adds |(^\w{n}$).
            result.Append($@"(^\w{{{lengthValues.First()}}}$)");
        }

        foreach (var value in lengthValues.Skip(1))
        {
            result.Append($@"|(^\w{{{value}}}$)");
        }

        return result.ToString();
    }

    private static string ConvertRegexToHex(string result)
    {
        return result.Replace(@"\w", "[a-fA-F0-9]");
    }

    private static ValidationData RemoveRegexPrefix(string validationString)
    {
        // For example, "Regex^[0-9]+$" yields the pattern "^[0-9]+$" with GenericValidation.
        return new ValidationData(validationString, validationString[RegexStdHeader.Length..^0], [GenericValidation]);
    }
}
