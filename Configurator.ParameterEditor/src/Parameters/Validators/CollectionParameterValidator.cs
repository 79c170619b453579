using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Checks the value against the parameter type, then that it is one of the collection's item values.
/// </summary>
internal class CollectionParameterValidator : ParameterValidator
{
    protected override Result ValidateImpl(ParameterMetadata parameterMetadata, ref string value, ValidatorOptions options)
    {
        // The type validator runs first because it may rewrite the value through ref, and the
        // membership test below must see the rewritten form.
        ParameterValidator? typeValidator = ParameterValidatorsFacade.GetValidatorForType(parameterMetadata.ParameterType);
        if (typeValidator is null)
        {
            return Result.Fail(PrefixMessageWithParameterDisplayString(parameterMetadata, options,
                $"No parameter validator exists for type {parameterMetadata.ParameterType}"));
        }

        Result typeResult = typeValidator.Validate(parameterMetadata, ref value, options);
        // Either option leaves out the membership test, and the type check's result stands alone.
        if (typeResult.IsFailure
            || options.HasFlag(ValidatorOptions.AllowValuesNotInCollection)
            || options.HasFlag(ValidatorOptions.ValidateValueWithoutMask))
        {
            return typeResult;
        }

        // A lambda cannot capture a ref parameter, so the value is copied to a local first. The
        // match is exact, case-sensitive string equality.
        string candidate = value;
        if (parameterMetadata.CollectionConfig!.CollectionItems.Any(item => item.Value == candidate))
        {
            return Result.Ok();
        }

        return Result.Fail(PrefixMessageWithParameterDisplayString(parameterMetadata, options,
            $"\"{value}\" is not a value of collection {parameterMetadata.CollectionConfig.Name}"));
    }
}
