using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.List;

namespace Configurator.LayoutModels;

/// <summary>
/// One page of a Tabs part: a segment with a title and its own visibility rules.
/// </summary>
public class Tab : Segment, IDisablableLayout
{
    public string? Name { get; set; }
    public string? LocalizationKey { get; set; }
    public string? DependenceName { get; set; }
    public string? VisibilityDependOn { get; set; }
    public string? VisibilityDependOnId { get; set; }
    public string? VisibilityDependOnValues { get; set; }
    public string? VisibilityDependOnMask { get; set; }
    public string? InvisibilityDependOnValues { get; set; }
    public string? DisableOnValues { get; set; }
    public string? VisibilityDependOnIdDelta { get; set; }
    public bool IsDisabled { get; set; }
    public bool IsHidden { get; set; }
    public string? DependsOnList { get; set; }
    public List<ListValue>? NotEmptyDependentItems { get; set; }
    public string[]? DependsOnIdsStr { get; set; }
    public int[]? DependsOnIds { get; set; }
    public LogicNode? ExpressionTree { get; set; }
    public DisabledTooltip? DisabledTooltip { get; set; }
    public string? GoToTooltip { get; set; }

    /// <summary>
    /// A tab has no parameter of its own.
    /// </summary>
    public int ParameterId => 0;
}
