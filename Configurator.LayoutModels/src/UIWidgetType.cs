/*
 * UI widget kinds written by name; Widget aliases Unknown, so both are zero.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum UIWidgetType
{
    Unknown,
    CanConfiguration,
    AinLlsCalibration,
    Widget = Unknown,
}
