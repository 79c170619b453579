using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.ParameterEditor.Parameters;

public static class ParametersDiff
{
    /// <summary>
    /// Ordinal comparison with the stored value, which falls back to the default.
    /// </summary>
    public static bool IsValueEqual(ParameterContext parameter, string value) =>
        string.Equals(parameter.ParameterProperties.ParameterValue, value, StringComparison.Ordinal);
}
