using System.Text.Json.Serialization;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels.Table;

/// <summary>
/// A table laid out by columns; the first column holds the row labels.
/// </summary>
public class TableControl : Localized, ILayoutElement
{
    public ComponentType ComponentType { get; set; }
    public List<Column> Columns { get; set; } = [];
    public string? Title { get; set; }
    public bool IsWriteToDevice { get; set; }
    public bool IsNonEditable { get; set; }
    public bool CanBeExportedToReport { get; set; }

    /// <summary>
    /// Only columns are direct children; their components are reached one level deeper through
    /// Column.ChildElements.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Columns;
}

public class Column : Localized, ILayoutElement
{
    public int Index { get; set; }
    public int DataModeIndex { get; set; }
    public List<Component> Components { get; set; } = [];

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Components;
}
