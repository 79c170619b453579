using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Configuration.Models;
using Microsoft.Extensions.Configuration;

namespace Configurator;

/// <summary>
/// Feature flags and settings read from the configuration: section "Features" holds one key per
/// DynamicFeature, section "OptionalFeatures" one flag per OptionalFeatures member.
/// </summary>
internal sealed class Features(IConfiguration configuration) : IFeatureInspector
{
    private readonly IConfigurationSection _features = configuration.GetSection("Features");

    public T? GetFeature<T>(DynamicFeature feature) => _features.GetSection(feature.ToString()).Get<T>();

    public bool HasFeatureFlag(DynamicFeature feature) => _features.GetValue<bool>(feature.ToString());

    /// <summary>
    /// A flag may also be set for one family only, as "Features:&lt;flag&gt;:&lt;family&gt;".
    /// </summary>
    public bool HasFeatureFlag(DynamicFeature feature, DeviceFamily deviceFamily, string firmwareVersion) =>
        HasFeatureFlag(feature) || _features.GetValue<bool>($"{feature}:{deviceFamily}");

    public bool IsFeatureEnabled(OptionalFeatures feature) =>
        configuration.GetSection("OptionalFeatures").GetValue<bool>(feature.ToString());
}
