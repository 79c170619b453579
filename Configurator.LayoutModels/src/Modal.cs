using System.Text.Json.Serialization;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Table;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels;

/// <summary>
/// A modal window of the layout: its own components, segments and table.
/// </summary>
public class Modal : SwitchableModal, ILayoutElement
{
    public bool Border { get; set; }
    public ModalType Type { get; set; }
    public string? Orientation { get; set; }
    public List<Component> Components { get; set; } = [];
    public TableControl? Table { get; set; }
    public List<Segment> Segments { get; set; } = [];
    public CollectionConfiguration? CollectionLookup { get; set; }
    public int DaylightSavingsId { get; set; }
    public bool DisplayTimeBetweenTriggers { get; set; }

    /// <summary>
    /// Children come in a fixed order: components, segments, the table, then the switch component
    /// inherited from SwitchableModal. The property is virtual so a subclass can change that set.
    /// </summary>
    [JsonIgnore]
    public virtual IEnumerable<ILayoutElement> ChildElements =>
        Components.ConcatSafe<ILayoutElement>(Segments).ConcatSafe(Table).ConcatSafe(SwitchComponent);
}
