using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Base;

// Counterparts of the layout element kinds that only the configuration mapper's Map(Layout)
// dispatch names (Configurator.Configuration LayoutMapper.LayoutElements, MetadataGenerator.Models.Layout); no layout of this product
// holds them, so they carry no data beyond a state's name.

public abstract class DispatchedLayoutElement : ILayoutElement
{
    /// <summary>
    /// ChildElements is computed, so it is kept out of the JSON. NoChildren ends any layout
    /// traversal at these elements.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren;
}

/// <summary>
/// Name is the only data a state carries; the type alone tells it apart from StateMachine.
/// </summary>
public class State : DispatchedLayoutElement
{
    public string? Name { get; set; }
}

public class StateMachine : DispatchedLayoutElement
{
    public string? Name { get; set; }
}

/// <summary>
/// These classes add nothing to the base, so they serialize with no properties and are told apart
/// only by their type.
/// </summary>
public class MainMenu : DispatchedLayoutElement;
public class RadioButtons : DispatchedLayoutElement;
public class CheckboxList : DispatchedLayoutElement;
public class DropdownList : DispatchedLayoutElement;
public class OptionsList : DispatchedLayoutElement;
public class NumericPicker : DispatchedLayoutElement;
public class HeroText : DispatchedLayoutElement;
public class CountrySelector : DispatchedLayoutElement;
public class StatusMessage : DispatchedLayoutElement;
public class ButtonList : DispatchedLayoutElement;
public class BusDevice : DispatchedLayoutElement;
public class CanAddress : DispatchedLayoutElement;
public class CanStandardAddress : DispatchedLayoutElement;
public class CanExtendedAddress : DispatchedLayoutElement;
public class OutputToJ1939 : DispatchedLayoutElement;
public class InputFromJ1939 : DispatchedLayoutElement;
public class InputFromJ1939Raw : DispatchedLayoutElement;
public class OutputToCan : DispatchedLayoutElement;
public class InputFromCan : DispatchedLayoutElement;
public class InputCyclicBulkCan : DispatchedLayoutElement;
public class InputCyclicBulkJ1939 : DispatchedLayoutElement;
public class InputCyclicBulkBrirenexCan : DispatchedLayoutElement;
public class StateParameter : DispatchedLayoutElement;
public class ConfiguratorState : DispatchedLayoutElement;
public class CalibratedValuesList : DispatchedLayoutElement;
public class DaylightSavings : DispatchedLayoutElement;
public class AbsoluteTimeSwitches : DispatchedLayoutElement;
public class RecurringTimeSwitches : DispatchedLayoutElement;
public class Timers : DispatchedLayoutElement;
public class AvlId : DispatchedLayoutElement;
public class VinAvlId : DispatchedLayoutElement;
public class IoMathChannel : DispatchedLayoutElement;
public class SpreadSheet : DispatchedLayoutElement;
public class CollectionSegment : DispatchedLayoutElement;
public class SingleTextBox : DispatchedLayoutElement;
public class ToggleSwitch : DispatchedLayoutElement;
public class IoEdge : DispatchedLayoutElement;
public class VirtualCanEe : DispatchedLayoutElement;
public class JsonTable : DispatchedLayoutElement;
public class Table : DispatchedLayoutElement;
