namespace MetadataGenerator.Models.Layout.GenericTable;

/// <summary>
/// Any element that the editor mapper's Map(Layout) dispatch receives (006 LayoutMapper.7); it
/// tells the element kinds apart by their class, so the interface has no members.
/// </summary>
public interface Layout
{
}
