using System.Text.Json.Serialization;

namespace Configurator.LayoutModels;

/// <summary>
/// A view drawn by the user interface itself from its settings (Details).
/// </summary>
public class Widget : ILayoutElement
{
    public string? Details { get; set; }

    /// <summary>
    /// The height the user interface currently gives the widget; not part of the layout metadata.
    /// </summary>
    public int CurrentWidgetHeight { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren;
}
