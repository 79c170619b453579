/*
 * Uses Mapperly to generate a static conversion from a layout Component into ParameterMetadata.
 */
using Configurator.LayoutModels;
using Configurator.ParameterEditor.Models.Parameters;
using Riok.Mapperly.Abstractions;

namespace Configurator.Configuration.Mappers;

[Mapper(
EnumMappingStrategy = EnumMappingStrategy.ByValue,
RequiredMappingStrategy = RequiredMappingStrategy.Source,
ThrowOnMappingNullMismatch = true,
ThrowOnPropertyMappingNullMismatch = true
)]
public static partial class ParameterMetadataMapper
{
  /// <summary>
  /// Enums map by numeric value, source members must all map, and null mismatches throw.
  /// </summary>
  public static partial ParameterMetadata ComponentToParameterMetadata(Component component);
}
