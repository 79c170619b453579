/*
 * Looks up a value converter by its class name and forwards ConvertTo or ConvertFrom to it; a
 * null, empty or unregistered name passes the value through unchanged.
 */
using System.Collections.Generic;
using Configurator.ParameterEditor.Converters;
using Microsoft.Extensions.Logging;
using Configurator.Base;

namespace Configurator.ParameterEditor.Parameters.Converters;

public static class ValueConvertersFacade
{
    /// <summary>
    /// Keys are the exact class names, compared case-sensitively, and each entry is a single
    /// converter instance shared by all callers.
    /// </summary>
    private static readonly Dictionary<string, IParameterValueConverter> Converters = new()
    {
        { nameof(Int32ToHexConverter), new Int32ToHexConverter() },
        { nameof(Int64ToHexConverter), new Int64ToHexConverter() },
        { nameof(UshortToTimeStringConverter), new UshortToTimeStringConverter() },
        { nameof(UInt64ToHexConverter), new UInt64ToHexConverter() },
        { nameof(MacAddressFormatter), new MacAddressFormatter() }
    };

    public static string ConvertTo(string converter, string value)
    {
        if (string.IsNullOrEmpty(converter)) return value;
        var success = Converters.TryGetValue(converter, out var actualConverter);
        if (!success) return value;

        return actualConverter.ConvertTo(value);
    }

    public static string ConvertFrom(string converter, string value)
    {
        if (string.IsNullOrEmpty(converter)) return value;
        var success = Converters.TryGetValue(converter, out var actualConverter);
        if (!success) return value;

        return actualConverter.ConvertFrom(value);
    }
}
