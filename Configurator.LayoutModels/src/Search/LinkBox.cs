using System.Text.Json.Serialization;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels.Search;

/// <summary>
/// A link to another place of the layout. Link is "menu.frame.parameterId"; the search path to it
/// is filled when the layout is built.
/// </summary>
public class LinkBox : Localized, ILayoutElement
{
    public string? Link { get; set; }
    public LinkBoxStyle Style { get; set; }
    public string? Button { get; set; }
    public SearchPath? SearchPath { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren;
}
