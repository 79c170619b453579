/*
 * Validates single lines of an imported list file by reusing the parameter editor's validators.
 * The constructor turns the list configuration into parameter metadata and picks the validators
 * once. Validate then runs them in order on each line and returns the first error message, or null
 * when all of them pass.
 */
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.List;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Parameters.Validators;
namespace Configurator.Configuration.Csv;

internal class ListValueValidator
{
    /// <summary>
    /// The same option flags are passed to every validator call for every line.
    /// </summary>
    private const ValidatorOptions CsvValidationOptions = ValidatorOptions.ValidateAuthListItemLength |
                                                          ValidatorOptions.ValidateValueWithoutMask;

    private readonly List<MetadataWithValidator> _validators = [];

    public ListValueValidator(ListConfiguration listConfig)
    {
        ArgumentNullException.ThrowIfNull(listConfig);

        var type = listConfig.ListType;
        var lineMetadata = new ParameterMetadata
        {
            CollectionConfig = new CollectionConfiguration
            {
                Mask = listConfig.Mask
            },
            ParameterType = type,
            TextMaxLength = listConfig.TextMaxLength,
            RenderType = listConfig.RenderType
        };
        // The facade picks the validator from this metadata, so the list's type, mask, length
        // limit and render type decide which checks apply.
        var lineValidator = ParameterValidatorsFacade.GetValidatorFor(lineMetadata);

        // Non-text lists with a length limit get an extra String check, because the typed validator
        // may not enforce TextMaxLength.
        if (type != ParameterType.String && listConfig.TextMaxLength > 0)
        {
            var commentMetadata = new ParameterMetadata
            {
                ParameterType = ParameterType.String,
                TextMaxLength = listConfig.TextMaxLength,
                RenderType = listConfig.RenderType
            };
            var commentValidator = ParameterValidatorsFacade.GetValidatorFor(commentMetadata);

            // This is added before the typed validator, so a line that is too long is reported
            // with the String validator's error before any type check runs.
            _validators.Add(new MetadataWithValidator(commentMetadata, commentValidator));
        }

        _validators.Add(new MetadataWithValidator(lineMetadata, lineValidator));
    }

    public string? Validate(string csvLine)
    {
        foreach (var validatorPack in _validators)
        {
            // csvLine is passed by ref, so whatever a validator leaves in the line is the value
            // the next validator checks.
            var result = validatorPack.Validator.Validate(validatorPack.Metadata, ref csvLine, CsvValidationOptions);

            // Stops at the first failure; the remaining validators are not run for that line.
            if (result.IsFailure)
                return result.Error;
        }

        return null;
    }

    /// <summary>
    /// Pairs each metadata object with the validator built from it, because the validator needs
    /// that metadata passed back on every call.
    /// </summary>
    private readonly struct MetadataWithValidator
    {
        public MetadataWithValidator(ParameterMetadata metadata, ParameterValidator validator)
        {
            Metadata = metadata;
            Validator = validator;
        }

        public ParameterMetadata Metadata { get; }

        public ParameterValidator Validator { get; }
    }
}
