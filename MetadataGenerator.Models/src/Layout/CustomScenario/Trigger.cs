using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.CustomScenario;
using MetadataGenerator.Models.Base.Io;

namespace MetadataGenerator.Models.Layout.CustomScenario;

/// <summary>
/// A trigger of a custom scenario: the IO item AvlId, whose parts it shows, and its logic, active
/// and source parameters (given by ParameterId).
/// </summary>
public class Trigger : ILayoutElement
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute]
    public int Index { get; set; }

    [XmlAttribute]
    public TriggerType Type { get; set; }

    [XmlAttribute]
    public int AvlId { get; set; }

    /// <summary>
    /// Written in the layout with a ParameterId; Fill swaps it for the parameter of that id when
    /// one is found, and the same holds for Active.
    /// </summary>
    public Component Logic { get; set; }

    public Component Active { get; set; }

    public TriggerSource Source { get; set; }

    /// <summary>
    /// Not serialized. Fill looks it up by AvlId, and it stays null when no item has that AvlId.
    /// </summary>
    [XmlIgnore]
    public IOItem IoItem { get; set; }

    /// <summary>
    /// This and the following properties pass through parts of IoItem and hold no state of their
    /// own, so all of them are null while IoItem is null.
    /// </summary>
    [XmlIgnore]
    public IoPriority Priority => IoItem?.Priority;

    [XmlIgnore]
    public IoOperand Operand => IoItem?.Operand;

    [XmlIgnore]
    public IoPriority EventOnly => IoItem?.EventOnly;

    [XmlIgnore]
    public IoLevel HighLevel => IoItem?.HighLevel;

    [XmlIgnore]
    public IoLevel LowLevel => IoItem?.LowLevel;

    [XmlIgnore]
    public IoLevel AveragingConstant => IoItem?.AveragingConstant;

    [XmlIgnore]
    public List<IoCustom> CustomOptions => IoItem?.CustomOptions;

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        // The callback nulls IoItem once the item ends up empty, which makes CanRemove true and so
        // drops the whole trigger.
        IoItem?.RemoveEmptyComponents(() => IoItem = null, context);
    }

    /// <summary>
    /// A trigger without its IO item is removed.
    /// </summary>
    public bool CanRemove(ConfigurationContext context) => IoItem == null;

    /// <summary>
    /// Resolves the item and both parameters through the layout's UiItemsParser; containerContext
    /// plays no part here.
    /// </summary>
    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        var parser = layoutContext.UiItemsParser;
        IoItem = parser.GetIoItemByAvlId(AvlId);
        // The found item has its own parameter ids resolved as well, before the pass-through
        // properties read from it.
        IoItem?.ResolveParameterIds();
        // When the id resolves to nothing, the written Logic stays, so the trigger keeps what the
        // layout gave.
        Logic = parser.GetParameterById(Logic?.ParameterId) ?? Logic;
        Active = parser.GetParameterById(Active?.ParameterId) ?? Active;
    }
}

// The editor shows these modals of a custom scenario from its own data; they carry no parameters.

public class CommonSettings
{
}

/// <summary>
/// Five settings each for priorities 1 to 4 and for event-only triggers, all kept as plain strings.
/// </summary>
public class CustomScenarioCondition
{
    public string TriggerPriority1_StartConfId { get; set; }
    public string TriggerPriority1_EndConfId { get; set; }
    public string TriggerPriority1_StartDefValue { get; set; }
    public string TriggerPriority1_EndDefValue { get; set; }
    public string TriggerPriority1_Condition { get; set; }
    public string TriggerPriority2_StartConfId { get; set; }
    public string TriggerPriority2_EndConfId { get; set; }
    public string TriggerPriority2_StartDefValue { get; set; }
    public string TriggerPriority2_EndDefValue { get; set; }
    public string TriggerPriority2_Condition { get; set; }
    public string TriggerPriority3_StartConfId { get; set; }
    public string TriggerPriority3_EndConfId { get; set; }
    public string TriggerPriority3_StartDefValue { get; set; }
    public string TriggerPriority3_EndDefValue { get; set; }
    public string TriggerPriority3_Condition { get; set; }
    public string TriggerPriority4_StartConfId { get; set; }
    public string TriggerPriority4_EndConfId { get; set; }
    public string TriggerPriority4_StartDefValue { get; set; }
    public string TriggerPriority4_EndDefValue { get; set; }
    public string TriggerPriority4_Condition { get; set; }
    public string TriggerEventOnly_StartConfId { get; set; }
    public string TriggerEventOnly_EndConfId { get; set; }
    public string TriggerEventOnly_StartDefValue { get; set; }
    public string TriggerEventOnly_EndDefValue { get; set; }
    public string TriggerEventOnly_Condition { get; set; }
}

/// <summary>
/// Interval, State and EmptyState for each of priorities 1 to 4 and event-only, plus one display
/// setting.
/// </summary>
public class CustomScenarioTimer
{
    public string DisplayTimeBetweenTriggers { get; set; }
    public string TriggerPriority1_Interval { get; set; }
    public string TriggerPriority2_Interval { get; set; }
    public string TriggerPriority3_Interval { get; set; }
    public string TriggerPriority4_Interval { get; set; }
    public string TriggerEventOnly_Interval { get; set; }
    public string TriggerPriority1_State { get; set; }
    public string TriggerPriority2_State { get; set; }
    public string TriggerPriority3_State { get; set; }
    public string TriggerPriority4_State { get; set; }
    public string TriggerEventOnly_State { get; set; }
    public string TriggerPriority1_EmptyState { get; set; }
    public string TriggerPriority2_EmptyState { get; set; }
    public string TriggerPriority3_EmptyState { get; set; }
    public string TriggerPriority4_EmptyState { get; set; }
    public string TriggerEventOnly_EmptyState { get; set; }
}
