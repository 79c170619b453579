using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Base of the validators; the value is passed by ref so that a validator may fix it.
/// </summary>
public abstract class ParameterValidator
{
    public Result Validate(ParameterMetadata parameterMetadata, ref string value, ValidatorOptions options)
    {
        EnsureThat.EnsureArg.IsNotNull(parameterMetadata);

        return ValidateImpl(parameterMetadata, ref value, options);
    }

    /// <summary>
    /// A parameter with a collection takes its value from the collection's items.
    /// </summary>
    public static bool IsCollection(ParameterMetadata parameterMetadata) => parameterMetadata.CollectionConfig != null;

    protected abstract Result ValidateImpl(ParameterMetadata parameterMetadata, ref string value, ValidatorOptions options);

    /// <summary>
    /// Puts "Parameter {id}: " before the message, unless the options leave ids out.
    /// </summary>
    protected static string PrefixMessageWithParameterDisplayString(ParameterMetadata parameterMetadata, ValidatorOptions options, string message)
    {
        return options.HasFlag(ValidatorOptions.DontUseParameterIdsInMessages)
            ? message
            : $"Parameter {parameterMetadata.GetParameterId()}: {message}";
    }
}
