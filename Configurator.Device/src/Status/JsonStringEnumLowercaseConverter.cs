using System.Text.Json;
using System.Text.Json.Serialization;

namespace Configurator.Device.Status;

/// <summary>
/// Writes enum values as lower-case names, e.g. BadgeColors.Warning as "warning".
/// </summary>
public class JsonStringEnumLowercaseConverter() : JsonStringEnumConverter(new LowercaseNamingPolicy())
{
    private sealed class LowercaseNamingPolicy : JsonNamingPolicy
    {
        public override string ConvertName(string name) => name.ToLowerInvariant();
    }
}
