using System.Text.Json.Serialization;

namespace Configurator.LayoutModels;

/// <summary>
/// TabItems is serialized once under its own name, so this second view of it is left out of the
/// JSON.
/// </summary>
public class Tabs : ILayoutElement
{
    public List<Tab> TabItems { get; set; } = [];
    public string? DependenceName { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => TabItems;
}
