/*
 * Declares mapping methods that turn metadata-generator models for Bluetooth device and scenario
 * types, error, success and info banners, slider thumbs and schedule settings into their
 * layout-model counterparts. Mapperly generates the bodies of these private partial methods at
 * compile time and matches properties by name unless an attribute redirects one.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.Banners;
using Configurator.LayoutModels.EcoCalculatorModels;
using Configurator.LayoutModels.Slider;
using Configurator.LayoutModels.ScheduleModels;
using Riok.Mapperly.Abstractions;
using JetBrains.Annotations;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Layout.ModelBases;

namespace Configurator.Configuration.Mappers;

[ExcludeFromCodeCoverage]
[UsedImplicitly]
public partial class LayoutMapper : ILayoutMapper
{
    
    /// <summary>
    /// The source Label fills LocalizationKey, because matching by name would not pair these
    /// differently named properties.
    /// </summary>
    [MapProperty(nameof(MetadataGenerator.Models.Base.Io.BtDeviceType.Label), nameof(BtDeviceType.LocalizationKey))]
    private partial BtDeviceType Map(MetadataGenerator.Models.Base.Io.BtDeviceType source);
    
    /// <summary>
    /// Source types are written fully qualified because the layout types imported above share their
    /// simple names.
    /// </summary>
    [MapProperty(nameof(MetadataGenerator.Models.Base.Io.BtScenarioType.Label), nameof(BtScenarioType.LocalizationKey))]
    private partial BtScenarioType Map(MetadataGenerator.Models.Base.Io.BtScenarioType source);
    
    /// <summary>
    /// The banner, thumb and schedule mappings have no attributes, so each target property is
    /// filled from the source property of the same name.
    /// </summary>
    private partial ErrorBanner Map(MetadataGenerator.Models.Layout.Banners.ErrorBanner source);
    
    private partial SuccessBanner Map(MetadataGenerator.Models.Layout.Banners.SuccessBanner source);
    
    private partial InfoBanner Map(MetadataGenerator.Models.Layout.Banners.InfoBanner source);
    
    private partial Thumb Map(MetadataGenerator.Models.Layout.SliderModels.Thumb source);
    
    private partial ScheduleSettings Map(MetadataGenerator.Models.Layout.ScheduleModels.ScheduleSettings source);
}
