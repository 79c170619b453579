using System.Text.Json.Serialization;

namespace Configurator.LayoutModels;

/// <summary>
/// A part the user interface draws by itself; only its kind and id are sent.
/// </summary>
public class UIWidget : ILayoutElement
{
    public UIWidgetType Type { get; set; }
    public string? Uid { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren;
}
