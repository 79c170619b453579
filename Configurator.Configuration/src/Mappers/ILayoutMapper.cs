/*
 * Maps generated LayoutMetadata into a Layout, returning a Result that can report failure.
 */
using Configurator.LayoutModels;
using MetadataGenerator.Models.Layout;
using Configurator.Shared.Web;

namespace Configurator.Configuration.Mappers;

public interface ILayoutMapper
{
    Result<Layout> MapLayoutWithMetadata(LayoutMetadata src);
}
