/*
 * Checks a string parameter's length against bounds drawn from its metadata and capped by the
 * defaults. Over-long text can optionally be truncated, and the rules named by the metadata's
 * RenderType are applied afterwards.
 */
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators;

internal class StringParameterValidator : ParameterValidator
{
    private static readonly Margins DefaultMargins = new()
    {
        TextMinLength = 0,
        TextMaxLength = 160
    };

    protected struct Margins
    {
        public int TextMinLength { get; set; }
        public int TextMaxLength { get; set; }
    }

    protected override Result ValidateImpl(
        ParameterMetadata parameterMetadata, 
        ref string value,
        ValidatorOptions options)
    {
        Margins margins = GetMargins(parameterMetadata);

        int valueLength = value?.Length ?? 0;
        bool isLengthValid = valueLength >= margins.TextMinLength && valueLength <= margins.TextMaxLength;

        // Only over-long text is fixed: with TryToFixValue, a 12-char value under a max of 10 is
        // cut to its first 10 chars, while too-short text still fails.
        if (!string.IsNullOrEmpty(value) && valueLength > margins.TextMaxLength && options.HasFlag(ValidatorOptions.TryToFixValue))
        {
            value = value.Substring(0, margins.TextMaxLength);
            isLengthValid = true;
        }

        if (!isLengthValid)
            return Result.Fail(PrefixMessageWithParameterDisplayString(parameterMetadata, 
                options, $"\"{value ?? string.Empty}\" (MaxLength:{margins.TextMaxLength}, MinLength: {margins.TextMinLength})"));
        
        return ValidateAttributeValidator.Validate(parameterMetadata.RenderType, value);
    }

    private static Margins GetMargins(ParameterMetadata properties)
    {
        // Margins is a struct, so this is a copy and the shared defaults stay untouched.
        var margins = DefaultMargins;

        // A metadata maximum of 0, or of 160 and above, keeps the default 160.
        if (properties.TextMaxLength < margins.TextMaxLength && properties.TextMaxLength != 0)
        {
            margins.TextMaxLength = properties.TextMaxLength;
        }

        // A minimum is taken only when it is below the chosen maximum: max 20 with min 30 keeps
        // min 0.
        if (properties.TextMinLength > margins.TextMinLength && properties.TextMinLength < margins.TextMaxLength)
        {
            margins.TextMinLength = properties.TextMinLength;
        }

        return margins;
    }
}
