/*
 * Guide step kinds, written to JSON by name; Necessary is the zero default.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum GuideStepType
{
    Necessary,
    Optional,
    ParameterCheck
}
