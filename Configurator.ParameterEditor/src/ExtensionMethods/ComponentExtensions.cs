/*
 * Converts a value through a named value converter, falling back to the unchanged value in three
 * cases: no converter is named, the value formats to an empty string, or the conversion throws.
 * The component argument is not read.
 */
using Configurator.LayoutModels;
using Configurator.LayoutModels.Localization;
using Configurator.ParameterEditor.Parameters.Converters;

namespace Configurator.ParameterEditor.ExtensionMethods;

public static class ComponentExtensions
{
    public static object GetConverted(this Component component, string valueConverter, object value)
    {
        if (string.IsNullOrEmpty(valueConverter))
        {
            return value;
        }

        // Interpolation turns null into an empty string, so a null value is returned unchanged by
        // the next check.
        string stringValue = $"{value}";

        if (string.IsNullOrEmpty(stringValue))
        {
            return value;
        }

        try
        {
            value = ValueConvertersFacade.ConvertFrom(valueConverter, stringValue);
        }
        catch
        {
            // Any exception from the converter is swallowed, and the caller gets back the original
            // object.
            return value;
        }

        return value;
    }
}
