/*
 * Models a custom table as rows of components, and each level exposes its children for layout tree
 * walks.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Enums;

namespace Configurator.LayoutModels.CustomTable;

public class CustomTable : ILayoutElement
{
    public string? Name { get; set; }
    public CustomTableType Type { get; set; }
    public bool NoPresets { get; set; }
    public List<Row> Rows { get; set; } = new();

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Rows;
}

public class Row : ILayoutElement
{
    [JsonIgnore]
    public int Index { get; set; }
    public int ParameterId { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Components;

    public string RowName { get; set; } = string.Empty;
    public List<Component> Components { get; set; } = new();

    /// <summary>
    /// True when every component still holds its default value; an empty row has no components, so
    /// All returns true and the row counts as hidden.
    /// </summary>
    public bool HideRow => Components.All(component => component.ParameterValue == component.Default);
}
