/*
 * Layout block holding ordered segments plus visibility, dependency and disabling settings.
 * ChildElements exposes the segments, then the inherited switch component, for tree walks.
 * OrderComponents sorts the block recursively, and Translate localizes its tooltip and accordion
 * before the inherited texts.
 */
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Messaging;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels;

public class Block : Switchable, ILayoutElement, IDisablableLayout
{
    public List<Segment> Segments { get; set; } = [];

    public int Index { get; set; }
    public bool Border { get; set; }
    public bool Separator { get; set; }
    public ContentAlignment JustifyContent { get; set; }
    public Orientation Orientation { get; set; }
    /// <summary>
    /// Name of a generated accordion component
    /// </summary>
    public string? AccordionName { get; set; }
    public Accordion? AccordionProperties { get; set; }
    /// <summary>
    /// Always null here, so it contributes nothing to ChildElements.
    /// </summary>
    public SmsEventList? SmsEventList => null;

    public string? DependenceName { get; set; }

    public string? VisibilityDependOn { get; set; }

    public LogicNode? ExpressionTree { get; set; }

    public string? VisibilityDependOnId { get; set; }

    public string? GoToTooltip { get; set; }
    public string? InvisibilityDependOnValues { get; set; }

    public string? DisableOnValues { get; set; }

    public string? VisibilityDependOnIdDelta { get; set; }

    public bool IsDisabled { get; set; }

    public bool IsHidden { get; set; }

    public string? DependsOnList { get; set; }

    public string? VisibilityDependOnValues { get; set; }

    public List<ListValue>? NotEmptyDependentItems { get; set; }

    public string[]? DependsOnIdsStr { get; set; }

    public string? VisibilityDependOnMask { get; set; }

    public int[]? DependsOnIds { get; set; }

    public ListConfiguration? ListConfig { get; set; }

    public bool DisableValidation { get; set; }

    [System.Text.Json.Serialization.JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Segments.ConcatSafe<ILayoutElement>(SwitchComponent).ConcatSafe(SmsEventList);

    public void OrderComponents()
    {
        // OrderBy is stable, so segments with equal Index keep their current order. The list is
        // replaced rather than sorted in place, and then each segment orders its own components.
        Segments = [.. Segments.OrderBy(b => b.Index)];
        foreach (var segment in Segments)
        {
            segment.OrderComponents();
        }
    }

    public override void Translate(IConfigurationTranslator translator)
    {
        // The block's own tooltip and accordion texts are translated first, and then the inherited
        // Switchable translation runs.
        DisabledTooltip?.Translate(translator);
        AccordionProperties?.Translate(translator);
        base.Translate(translator);
    }
}
