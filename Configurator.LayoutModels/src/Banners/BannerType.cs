/*
 * Banner kinds, written to JSON by member name rather than by number.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Banners;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum BannerType
{
    Success,
    Info,
    Error
}
