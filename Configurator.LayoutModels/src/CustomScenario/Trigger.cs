/*
 * Modal layout model for a custom scenario trigger, holding optional IO components for source,
 * logic, levels, CAN fields, timing and priority. ChildElements chains the base Components with
 * these components through ConcatSafe, so layout traversal sees them as one sequence. Translate
 * translates each component and rebuilds Tooltip as markup: the modal's own text, then one line
 * per component with its name and parameter id. IsHidden is another view of IsDisabled.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.IoItems;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.CustomScenario;

public sealed class Trigger : Modal, IIoItem, IDependable
{
    /// <summary>
    /// Counter shared by every Trigger instance, used to hand out Index values.
    /// </summary>
    private static int _uniqueIndexSeed;

    public int Index { get; set; }
    public bool SwitchHidden { get; set; }
    public TriggerType Type { get; set; }

    [JsonIgnore]
    public override IEnumerable<ILayoutElement> ChildElements =>
        Components.ConcatSafe(Source)
            .ConcatSafe(Logic)
            .ConcatSafe(Active)
            .ConcatSafe(EventOnly)
            .ConcatSafe(HighLevel)
            .ConcatSafe(LowLevel)
            .ConcatSafe(AveragingConstant)
            .ConcatSafe(CanType)
            .ConcatSafe(DataMask)
            .ConcatSafe(CanId)
            .ConcatSafe(CanSrc)
            .ConcatSafe(TimeInterval)
            .ConcatSafe(Priority)
            .ConcatSafe(Operand);

    public Component? Logic { get; set; }
    public Component? Active { get; set; }
    public Component Source { get; set; } = new();
    public IoPriority? Priority { get; set; }
    public IoOperand? Operand { get; set; }
    public IoPriority? EventOnly { get; set; }
    public IoLevel? HighLevel { get; set; }
    public List<Configurator.LayoutModels.List.ListValue>? NotEmptyDependentItems { get; set; }
    public string[]? DependsOnIdsStr { get; set; }
    public int[]? DependsOnIds { get; set; }
    public LogicNode? ExpressionTree { get; set; }
    public IoLevel? LowLevel { get; set; }
    public IoLevel? AveragingConstant { get; set; }
    public string? VisibilityDependOnIdDelta { get; set; }
    public string? VisibilityDependOnValues { get; set; }
    public IoOperand? CanType { get; set; }
    public IoText? DataMask { get; set; }
    public IoCanId? CanId { get; set; }
    public string? InvisibilityDependOnValues { get; set; }
    public string? VisibilityDependOnMask { get; set; }
    public IoOperand? CanSrc { get; set; }
    public bool IsDisabled { get; set; }
    public IoLevel? TimeInterval { get; set; }
    public string? VisibilityDependOn { get; set; }
    public string? DisableOnValues { get; set; }
    public List<IoCustom>? CustomOptions { get; set; }
    public string? DependenceName { get; set; }
    public string? VisibilityDependOnId { get; set; }
    public string? DependsOnList { get; set; }
    public string? GoToTooltip { get; set; }

    public Trigger()
    {
        // The atomic increment gives each trigger a distinct index even when triggers are built on
        // several threads. The first trigger created gets 1.
        Index = Interlocked.Increment(ref _uniqueIndexSeed);
    }

    public override void Translate(IConfigurationTranslator translator)
    {
        // Runs before the tooltip is rebuilt, so the wrapped text is whatever Tooltip holds after
        // the base translation.
        base.Translate(translator);

        // The order of these calls sets the order of the tooltip lines; a null component adds
        // nothing.
        var tooltips = new List<string>();
        AddTooltip(tooltips, Source, translator);
        AddTooltip(tooltips, Active, translator);
        AddTooltip(tooltips, Logic, translator);
        AddTooltip(tooltips, Operand, translator);
        AddTooltip(tooltips, Priority, translator);
        AddTooltip(tooltips, EventOnly, translator);
        AddTooltip(tooltips, HighLevel, translator);
        AddTooltip(tooltips, LowLevel, translator);
        AddTooltip(tooltips, AveragingConstant, translator);
        AddTooltip(tooltips, CanType, translator);
        AddTooltip(tooltips, DataMask, translator);
        AddTooltip(tooltips, CanId, translator);
        AddTooltip(tooltips, CanSrc, translator);
        AddTooltip(tooltips, TimeInterval, translator);

        if (CustomOptions is not null)
            foreach (var customOption in CustomOptions)
                AddTooltip(tooltips, customOption, translator);

        foreach (var component in Components)
            AddTooltip(tooltips, component, translator);

        // Wraps the modal tooltip in a paragraph, followed by the component paragraphs, inside one
        // Fragment element.
        Tooltip = $"""
                   <Fragment><p>{Tooltip}</p>{string.Join(string.Empty, tooltips)}</Fragment>
                   """;
    }

    /// <summary>
    /// Translates the component before reading Name, so the listed name is the translated one. For
    /// example, a component named Source with parameter id 12 adds &lt;p&gt;Source: 12&lt;/p&gt;.
    /// </summary>
    private static void AddTooltip(List<string> tooltips, Component? component, IConfigurationTranslator translator)
    {
        if (component is null)
            return;

        component.Translate(translator);
        tooltips.Add($"""<p>{component.Name}: {component.ParameterId}</p>""");
    }

    /// <summary>
    /// Hiding and disabling share one flag: setting IsHidden sets IsDisabled, and reading IsHidden
    /// returns IsDisabled.
    /// </summary>
    public bool IsHidden {
        get => IsDisabled;
        set => IsDisabled = value;
    }
}
