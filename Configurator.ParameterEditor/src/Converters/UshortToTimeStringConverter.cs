/*
 * Maps a time-of-day string to an HHmm number and back, with an empty string and "2500" standing
 * for each other as the unset value; unparseable input throws instead of passing through.
 */
using System;

namespace Configurator.ParameterEditor.Converters;

public class UshortToTimeStringConverter : IParameterValueConverter
{
    private const string UndefinedValue = "2500";

    public string ConvertTo(string value)
    {
        return value == "" ? UndefinedValue : ConvertToOrThrow(value);
    }

    public string ConvertFrom(string value)
    {
        return value == UndefinedValue ? "" : ConvertFromOrThrow(value);
    }

    private static string ConvertToOrThrow(string value)
    {
        // Parsing follows the current culture's date and time rules.
        var isSuccess = DateTime.TryParse(value, out var timeValue);
        if (!isSuccess)
        {
            throw new ArgumentException("Invalid expected time(HH:mm) parameter value: '" + value + "'");
        }

        // "07:30" formats as "0730", and the UInt16 conversion drops the leading zero, giving
        // "730".
        return Convert.ToUInt16(timeValue.ToString("HHmm")).ToString();
    }

    private static string ConvertFromOrThrow(string value)
    {
        var isSuccess = ushort.TryParse(value, out var timeInValue);
        if (!isSuccess)
        {
            throw new ArgumentException("Invalid expected short (HHmm) parameter value: '" + value + "'");
        }

        // Splits the HHmm number back apart: 730 gives 7 and 30, rendered "07:30".
        int hours = timeInValue / 100;
        int minutes = timeInValue % 100;
        return $"{hours:00}:{minutes:00}";
    }
}
