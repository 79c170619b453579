/*
 * Sort rules, written to JSON by member name; Value is the zero default.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Collection;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SortRule
{
    Value,
    Visibility,
    Asc,
}
