namespace MetadataGenerator.Models.Layout;

// Layout element kinds that only the editor mapper's Map(Layout) dispatch names (Configurator.Configuration
// LayoutMapper.LayoutElements); no metadata document of this product holds them, so they carry no members.

public class MainMenu;
public class RadioButtons;
public class CheckboxList;
public class DropdownList;
public class OptionsList;
public class NumericPicker;
public class HeroText;
public class CountrySelector;
public class StatusMessage;
public class ButtonList;
public class BusDevice;
public class CanAddress;
public class CanStandardAddress;
public class CanExtendedAddress;
public class OutputToJ1939;
public class InputFromJ1939;
public class InputFromJ1939Raw;
public class OutputToCan;
public class InputFromCan;
public class InputCyclicBulkCan;
public class InputCyclicBulkJ1939;
public class InputCyclicBulkBrirenexCan;
public class StateParameter;
public class State;
public class StateMachine;
public class ConfiguratorState;
public class CalibratedValuesList;
public class DaylightSavings;
public class AbsoluteTimeSwitches;
public class RecurringTimeSwitches;
public class Timers;
public class AvlId;
public class VinAvlId;
public class IoMathChannel;
public class SpreadSheet;
public class CollectionSegment;
public class SingleTextBox;
public class ToggleSwitch;
public class IoEdge;
public class VirtualCanEe;
public class JsonTable;
public class Table;
