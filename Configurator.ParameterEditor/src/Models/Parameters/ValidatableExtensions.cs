using Configurator.LayoutModels;

namespace Configurator.ParameterEditor.Models.Parameters;

/// <summary>
/// Lets callers holding parameter metadata reach the IValidatable default methods without a cast
/// (a same-named class method would replace the default method and call itself).
/// </summary>
public static class ValidatableExtensions
{
    public static bool IsValidationDependent(this IValidatable validatable) => validatable.IsValidationDependent();

    public static IEnumerable<T> GetValidationDependentIds<T>(this IValidatable validatable) => validatable.GetValidationDependentIds<T>();
}
