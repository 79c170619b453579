/*
 * Models generic table rows: a base row that holds components, and an IoRow, registered for
 * polymorphic JSON under the name IoRow, that adds a parameter id, pin info and an optional IO or
 * CAN item whose subtrees join the row's children.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.IoItems;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.GenericTable;

[JsonDerivedType(typeof(IoRow), nameof(IoRow))]
public class RowBase : ILayoutElement
{
    public int AvlId { get; set; }
    
    public List<Component> Components { get; init; } = new();

    [JsonIgnore]
    public virtual IEnumerable<ILayoutElement> ChildElements => Components;

    /// <summary>
    /// Uses the first component's parameter id if it is positive, else its switch component's id if
    /// that is positive, else 0; an empty row also gives 0. E.g. ParameterId 0 with a switch of id
    /// 15 returns 15.
    /// </summary>
    public int GetRowSwitchParameterId()
    {
        Component? component = Components.FirstOrDefault();
        if(component == null)
            return 0;
        if(component.ParameterId > 0)
            return component.ParameterId;
        if(component.SwitchComponent != null && component.SwitchComponent.ParameterId > 0)
            return component.SwitchComponent.ParameterId;
        return 0;
    }
}

public class IoRow : RowBase
{
    public int ParameterId { get; set; }
    
    public IoItem? IoItem { get; set; }

    public CanItem? CanItem { get; set; }

    public string? PinInfo { get; set; }
    
    /// <summary>
    /// Children come in a set order: the components, then the IO item, then the CAN item.
    /// </summary>
    [JsonIgnore]
    public override IEnumerable<ILayoutElement> ChildElements
        => ILayoutElement.NoChildren
            .ConcatSafe(Components)
            .ConcatSafe(IoItem)
            .ConcatSafe(CanItem);
}
