/*
 * Converts Int64 text between hex and decimal in both directions; any parse failure hands back the
 * input unchanged.
 */
using System.Globalization;

namespace Configurator.ParameterEditor.Converters;

public class Int64ToHexConverter : IParameterValueConverter
{
    public string ConvertTo(string value)
    {
        try
        {
            long intVal = long.Parse(value, NumberStyles.HexNumber);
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
            long intVal = long.Parse(value);
            // X8 pads to at least eight digits: 26 gives "0000001A", while -1 gives sixteen Fs.
            return intVal.ToString("X8"); 
        }
        catch
        {
            return value;
        }
    }
}
