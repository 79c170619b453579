/*
 * Converts Int32 text between hex and decimal in both directions, returning the input unchanged
 * whenever parsing fails.
 */
using System.Globalization;

namespace Configurator.ParameterEditor.Converters;

public class Int32ToHexConverter : IParameterValueConverter
{
    public string ConvertTo(string value)
    {
        try
        {
            // Hex fills all 32 bits, so "FFFFFFFF" becomes -1 and "1A" becomes 26.
            int intVal = int.Parse(value, NumberStyles.HexNumber);
            return intVal.ToString(); 
        }
        catch
        {
            return value;
        }
    }

    public string ConvertFrom(string value)
    {
        try
        {
            int intVal = int.Parse(value);
            return intVal.ToString("X8"); 
        }
        catch
        {
            return value;
        }
    }
}
