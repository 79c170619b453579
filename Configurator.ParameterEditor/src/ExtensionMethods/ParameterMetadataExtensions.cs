/*
 * Decides whether a parameter's current value counts as empty, using a rule chosen by its
 * ParameterType. Text-like types are empty when null or "". Integer and bool types are empty only
 * on the exact text "0", and floating types when the text parses to zero. ParameterValue falls
 * back to Default when no value was set, and any type not listed throws.
 */
using System;
using Configurator.LayoutModels.Enums;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.ParameterEditor.ExtensionMethods;

public static class ParameterMetadataExtensions
{
    public static bool HasEmptyValue(this ParameterMetadata parameterMetadata)
    {
        EnsureThat.EnsureArg6.IsNotNull(parameterMetadata, null, nameof(parameterMetadata));

        string parameterValue = parameterMetadata.ParameterValue;

        switch (parameterMetadata.ParameterType)
        {
            case ParameterType.Hex:
            case ParameterType.String:
            case ParameterType.Password:
                return string.IsNullOrEmpty(parameterValue);
            case ParameterType.Int8:
            case ParameterType.Byte:
            case ParameterType.Int16:
            case ParameterType.UInt16:
            case ParameterType.Int32:
            case ParameterType.UInt32:
            case ParameterType.Bool:
                // Exact string comparison: "00", "-0" and " 0" are not empty, and neither is null.
                return "0"
                   .Equals(parameterValue);
            case ParameterType.Double:
                // Text that fails to parse, such as null or "abc", is not empty, while "0.0"
                // parses to 0 and is. Parsing follows the current culture.
                return double.TryParse(parameterValue, out double doubleValue) && Math.Abs(doubleValue) < double.Epsilon;
            case ParameterType.Float:
                return float.TryParse(parameterValue, out float floatValue) && Math.Abs(floatValue) < float.Epsilon;
            default:
                throw new InvalidOperationException($"Unknown parameter type: {parameterMetadata.ParameterType}");
        }
    }
}
