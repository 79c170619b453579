/*
 * Maps I/O item models from the MetadataGenerator namespaces onto the Configurator layout I/O
 * models; Mapperly generates the partial method bodies, deep-clones nested objects and matches
 * property names regardless of case.
 */
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using Riok.Mapperly.Abstractions;
using Component = Configurator.LayoutModels.Component;

namespace Configurator.Configuration.Mappers
{
    [Mapper(UseDeepCloning = true, PropertyNameMappingStrategy = PropertyNameMappingStrategy.CaseInsensitive)]
    public partial class LayoutMapper: ILayoutMapper
    {
        private partial IoItem Map(IOItem source);

        /// <summary>
        /// Both imported namespaces declare CanItem and IoLevel, so these signatures spell out full
        /// names to avoid ambiguity.
        /// </summary>
        private partial Configurator.LayoutModels.IoItems.CanItem Map(MetadataGenerator.Models.Base.Io.CanItem source);
        private partial Configurator.LayoutModels.IoItems.IoText Map(IoDataMask source);
        private partial Configurator.LayoutModels.IoItems.IoLevel Map(MetadataGenerator.Models.Base.Io.IoLevel source);
    }
}
