/*
 * Distinguishes dependencies that affect a parameter's visibility from ones that affect its
 * validation.
 */
namespace Configurator.ParameterEditor.Models.Parameters;

public enum DependencyType
{
    Visibility,
    Validation,
}
