namespace MetadataGenerator.Models.Layout.GenericTable;

/// <summary>
/// Any element that the editor mapper's Map(Layout) dispatch receives (Configurator.Configuration LayoutMapper.LayoutElements); it
/// tells the element kinds apart by their class, so the interface has no members.
/// </summary>
public interface Layout
{
}
