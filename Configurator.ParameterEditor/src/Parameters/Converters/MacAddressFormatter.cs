/*
 * Turns a hex MAC value, optionally prefixed "0x", into colon-separated pairs for display, and
 * back into a "0x"-prefixed string without colons.
 */
using Configurator.ParameterEditor.Converters;

namespace Configurator.ParameterEditor.Parameters.Converters;

public class MacAddressFormatter : IParameterValueConverter
{
    public string ConvertTo(string value)
    {
        if (string.IsNullOrEmpty(value)) return value;

        string result;
        if (!value.StartsWith("0x"))
            result = value;
        else
            result = value[2..];

        // Only the first 12 digits are used; shorter text is returned as given, prefix included.
        if (result.Length >= 12)
        {
            return $"{result.Substring(0, 2)}:{result.Substring(2, 2)}:{result.Substring(4, 2)}:{result.Substring(6, 2)}:{result.Substring(8, 2)}:{result.Substring(10, 2)}";
        }

        return value;
    }

    public string ConvertFrom(string value)
    {
        if (!string.IsNullOrEmpty(value))
            return "0x" + value.Replace(":", "");
        
        return value;
    }
}
