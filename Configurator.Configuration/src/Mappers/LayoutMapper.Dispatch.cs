using MetadataGenerator.Models.Layout;

namespace Configurator.Configuration.Mappers;

// The overloads that the Map(Layout) dispatch (LayoutMapper.LayoutElements) calls for the element kinds that
// carry no data: each becomes its empty counterpart in Configurator.LayoutModels.Base.
public partial class LayoutMapper
{
    /// <summary>
    /// Each overload ignores the source and returns a new empty target. Any data a source kind
    /// gains is dropped until it gets a real mapping. The overload is chosen by the argument's
    /// static type, so a call made through a base type does not reach these.
    /// </summary>
    private static Configurator.LayoutModels.Base.MainMenu Map(MainMenu source) => new();
    private static Configurator.LayoutModels.Base.RadioButtons Map(RadioButtons source) => new();
    private static Configurator.LayoutModels.Base.CheckboxList Map(CheckboxList source) => new();
    private static Configurator.LayoutModels.Base.DropdownList Map(DropdownList source) => new();
    private static Configurator.LayoutModels.Base.OptionsList Map(OptionsList source) => new();
    /// <summary>
    /// Source and target share simple names, so the return types must stay fully qualified;
    /// otherwise they would resolve to the source types.
    /// </summary>
    private static Configurator.LayoutModels.Base.NumericPicker Map(NumericPicker source) => new();
    private static Configurator.LayoutModels.Base.HeroText Map(HeroText source) => new();
    private static Configurator.LayoutModels.Base.CountrySelector Map(CountrySelector source) => new();
    private static Configurator.LayoutModels.Base.StatusMessage Map(StatusMessage source) => new();
    private static Configurator.LayoutModels.Base.ButtonList Map(ButtonList source) => new();
    private static Configurator.LayoutModels.Base.BusDevice Map(BusDevice source) => new();
    private static Configurator.LayoutModels.Base.CanAddress Map(CanAddress source) => new();
    private static Configurator.LayoutModels.Base.CanStandardAddress Map(CanStandardAddress source) => new();
    private static Configurator.LayoutModels.Base.CanExtendedAddress Map(CanExtendedAddress source) => new();
    private static Configurator.LayoutModels.Base.OutputToJ1939 Map(OutputToJ1939 source) => new();
    private static Configurator.LayoutModels.Base.InputFromJ1939 Map(InputFromJ1939 source) => new();
    private static Configurator.LayoutModels.Base.InputFromJ1939Raw Map(InputFromJ1939Raw source) => new();
    private static Configurator.LayoutModels.Base.OutputToCan Map(OutputToCan source) => new();
    private static Configurator.LayoutModels.Base.InputFromCan Map(InputFromCan source) => new();
    private static Configurator.LayoutModels.Base.InputCyclicBulkCan Map(InputCyclicBulkCan source) => new();
    private static Configurator.LayoutModels.Base.InputCyclicBulkJ1939 Map(InputCyclicBulkJ1939 source) => new();
    private static Configurator.LayoutModels.Base.InputCyclicBulkBrirenexCan Map(InputCyclicBulkBrirenexCan source) => new();
    private static Configurator.LayoutModels.Base.StateParameter Map(StateParameter source) => new();
    private static Configurator.LayoutModels.Base.ConfiguratorState Map(ConfiguratorState source) => new();
    private static Configurator.LayoutModels.Base.CalibratedValuesList Map(CalibratedValuesList source) => new();
    private static Configurator.LayoutModels.Base.DaylightSavings Map(DaylightSavings source) => new();
    private static Configurator.LayoutModels.Base.AbsoluteTimeSwitches Map(AbsoluteTimeSwitches source) => new();
    private static Configurator.LayoutModels.Base.RecurringTimeSwitches Map(RecurringTimeSwitches source) => new();
    private static Configurator.LayoutModels.Base.Timers Map(Timers source) => new();
    private static Configurator.LayoutModels.Base.AvlId Map(AvlId source) => new();
    private static Configurator.LayoutModels.Base.VinAvlId Map(VinAvlId source) => new();
    private static Configurator.LayoutModels.Base.IoMathChannel Map(IoMathChannel source) => new();
    private static Configurator.LayoutModels.Base.SpreadSheet Map(SpreadSheet source) => new();
    private static Configurator.LayoutModels.Base.CollectionSegment Map(CollectionSegment source) => new();
    private static Configurator.LayoutModels.Base.SingleTextBox Map(SingleTextBox source) => new();
    private static Configurator.LayoutModels.Base.ToggleSwitch Map(ToggleSwitch source) => new();
    private static Configurator.LayoutModels.Base.IoEdge Map(IoEdge source) => new();
    private static Configurator.LayoutModels.Base.VirtualCanEe Map(VirtualCanEe source) => new();
    private static Configurator.LayoutModels.Base.JsonTable Map(JsonTable source) => new();
    private static Configurator.LayoutModels.Base.Table Map(Table source) => new();
}
