using System.Globalization;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Checks that the value is a number within the type's margins, narrowed by the metadata's Min and
/// Max. A step of 1 takes whole numbers only; a step of 0 also takes fractions.
/// </summary>
internal abstract class NumericParameterValidator : ParameterValidator
{
    public record struct Margins(decimal Min, decimal Max, decimal Step);

    public abstract Margins DefaultMargins { get; }

    protected override Result ValidateImpl(ParameterMetadata parameterMetadata, ref string value, ValidatorOptions options)
    {
        Margins margins = GetMargins(parameterMetadata);
        NumberStyles styles = margins.Step == 1 ? NumberStyles.Integer : NumberStyles.Float;

        if (!decimal.TryParse(value, styles, CultureInfo.InvariantCulture, out decimal number))
        {
            return Result.Fail(PrefixMessageWithParameterDisplayString(parameterMetadata, options, $"\"{value}\" is not a valid number"));
        }

        if (number >= margins.Min && number <= margins.Max)
        {
            return Result.Ok();
        }

        // With TryToFixValue a value out of range is clamped to the nearest margin.
        if (options.HasFlag(ValidatorOptions.TryToFixValue))
        {
            value = Math.Clamp(number, margins.Min, margins.Max).ToString(CultureInfo.InvariantCulture);
            return Result.Ok();
        }

        return Result.Fail(PrefixMessageWithParameterDisplayString(parameterMetadata, options,
            $"\"{value}\" (Min:{margins.Min}, Max:{margins.Max})"));
    }

    private Margins GetMargins(ParameterMetadata properties)
    {
        Margins margins = DefaultMargins;

        // Metadata can only narrow the type's range.
        if (properties.Min is { } min && (decimal)min > margins.Min && (decimal)min <= margins.Max)
        {
            margins.Min = (decimal)min;
        }

        if (properties.Max is { } max && (decimal)max < margins.Max && (decimal)max >= margins.Min)
        {
            margins.Max = (decimal)max;
        }

        return margins;
    }
}
