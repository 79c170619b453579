using System.Text.Json.Serialization;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.GenericTable;

/// <summary>
/// Child elements list rows first, then columns.
/// </summary>
public class GenericTable : IRelativeParameterContainer, ILayoutElement
{
    public TableType Type { get; set; }

    public TableComponentType ComponentType { get; init; }

    public List<Component> Columns { get; init; } = [];

    public List<RowBase> Rows { get; init; } = [];

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements =>
        Rows.ConcatSafe(Columns.Cast<ILayoutElement>());

    /// <summary>
    /// Row switch parameter id is used when resolving dynamic row parameters.
    /// It uniquely identifies each row and is used to link a parameter within a row to its switch parameter.
    /// </summary>
    public IEnumerable<int> GetRowSwitchParameterIds()
    {
        foreach (var row in Rows)
        {
            yield return row.GetRowSwitchParameterId();
        }
    }
}
