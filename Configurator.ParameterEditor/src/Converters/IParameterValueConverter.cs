/*
 * Declares a pair of string-to-string value conversions, one in each direction.
 */
namespace Configurator.ParameterEditor.Converters;

public interface IParameterValueConverter
{
    string ConvertTo(string value);

    string ConvertFrom(string value);
}
