using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Search;

/// <summary>
/// Where a parameter sits in the layout: menu item, frame and the component's index in it.
/// </summary>
public class SearchPath : ITranslatable
{
    public int Id { get; set; }
    public PathItem? MenuItem { get; set; }
    public int? MenuItemId { get; set; }
    public PathItem? Frame { get; set; }
    public int? FrameId { get; set; }
    public int? ComponentIndex { get; set; }

    /// <summary>
    /// The frame lies inside an accordion or IO container, so it is not the final place.
    /// </summary>
    public bool IsNested { get; set; }

    public void Translate(IConfigurationTranslator translator)
    {
        MenuItem?.Translate(translator);
        Frame?.Translate(translator);
    }
}

/// <summary>
/// One step of a search path, named like the menu item or frame it points to.
/// </summary>
public class PathItem : Localized
{
    public int Id { get; set; }
    public int Index { get; set; }
}

public class AvlSearchResult
{
    public int AvlId { get; set; }
    public string? ParameterName { get; set; }
}
