/*
 * Converts UInt64 text between hex and decimal in both directions; any parse failure returns the
 * input unchanged.
 */
using System.Globalization;

namespace Configurator.ParameterEditor.Converters;

public class UInt64ToHexConverter : IParameterValueConverter
{
    public string ConvertTo(string value)
    {
        try
        {
            ulong intVal = ulong.Parse(value, NumberStyles.HexNumber);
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
            ulong intVal = ulong.Parse(value);
            // Zero gives a bare "0"; other values pad to eight hex digits, e.g. 26 gives
            // "0000001A".
            return intVal == 0 ? "0" : intVal.ToString("X8"); 
        }
        catch
        {
            return value;
        }
    }
}
