using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.List;
using MetadataGenerator.Models.IO;
using MetadataGenerator.Models.Template;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Condition;
using Configurator.LayoutModels.Layout;
using Configurator.LayoutModels.List.ListItem;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Condition;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Layouts;
using MetadataGenerator.Models.Base.Profiles;
using MetadataGenerator.Models.Base.Sim;
using MetadataGenerator.Models.Base.Validation;
using MetadataGenerator.Models.Extension;
using MetadataGenerator.Models.Profiles;
using MetadataGenerator.Models.SIM;
using Riok.Mapperly.Abstractions;
using Riok.Mapperly.Abstractions.Internal;
using Component = Configurator.LayoutModels.Component;
using ItemData = Configurator.LayoutModels.Layout.ItemData;
using ParameterType = Configurator.LayoutModels.ParameterType;
using SubItemData = Configurator.LayoutModels.Layout.SubItemData;

namespace Configurator.Configuration.Mappers
{
    [Mapper(UseDeepCloning = true, CaseInsensitiveMatching = true)]
    public partial class LayoutMapper: ILayoutMapper
    {
        /// <summary>
        /// Mapperly generates this body and reuses it for nested IOItem properties; with deep
        /// cloning on, nested objects are copied, not shared with the metadata model. Properties
        /// are matched ignoring case.
        /// </summary>
        private partial IoItem Map(IOItem source);

        /// <summary>
        /// Both types are named CanItem, so they are written fully qualified to tell the metadata
        /// type from the layout type.
        /// </summary>
        private partial Configurator.LayoutModels.IoItems.CanItem Map(MetadataGenerator.Models.Base.Io.CanItem source);
        /// <summary>
        /// Data-mask items become IoText in the layout model.
        /// </summary>
        private partial IoText Map(IoDataMask source);
        private partial Configurator.LayoutModels.IoItems.IoLevel Map(MetadataGenerator.Models.Base.Io.IoLevel source);
    }
}
