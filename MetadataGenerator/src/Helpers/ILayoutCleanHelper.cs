/*
 * Contract for a cleanup step applied to layout metadata, returning nothing.
 */
using MetadataGenerator.Models.Layout;

namespace MetadataGenerator.Helpers;

public interface ILayoutCleanHelper
{
    void CleanupLayout(LayoutMetadata layoutMetadata);
}
