/*
 * Converts layout elements from the metadata-generator model into the editor's layout model types,
 * using Mapperly to generate the bodies of the partial Map methods from their attributes. The
 * public Map(Layout) takes a base-typed element, switches on its runtime type and hands it to the
 * matching typed overload. The attributes either route a target member through a helper (MapName,
 * MapStringToBool, MapWidgetDetails), flatten a nested source path, or exclude members from the
 * generated copy. Only the dispatcher is public; each typed overload is private.
 */
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Layout.CustomScenario;
using MetadataGenerator.Models.Layout.GenericTable;
using Riok.Mapperly.Abstractions;
using System.Diagnostics.CodeAnalysis;
using EditorLayout = Configurator.LayoutModels.Layout;

namespace Configurator.Configuration.Mappers
{
    public partial class LayoutMapper : ILayoutMapper
    {
        #region Layout (base class) mappings

        // Main Map method - dispatches to correct overload based on actual runtime type
        public Configurator.LayoutModels.ILayoutElement? Map(Layout source)
        {
            // A null source gives a null result instead of an exception, which is why the return
            // type is nullable.
            if (source is null)
            {
                return null;
            }

            // Arms are tested from top to bottom and the first type match wins. If a listed type
            // derives from one listed further down, its earlier arm takes it and it reaches its
            // own overload. Moving a base type above its subtypes would send those subtypes to the
            // base overload. A new Layout subtype must get an arm here, or it falls through to the
            // final arm and throws an ArgumentException naming its runtime type.
            return source switch
            {
                MainMenu mainMenu => Map(mainMenu),
                RadioButtons radioButtons => Map(radioButtons),
                CheckboxList checkboxList => Map(checkboxList),
                DropdownList dropdownList => Map(dropdownList),
                OptionsList optionsList => Map(optionsList),
                NumericPicker numericPicker => Map(numericPicker),
                HeroText heroText => Map(heroText),
                CountrySelector countrySelector => Map(countrySelector),
                StatusMessage statusMessage => Map(statusMessage),
                ModalPanel modalPanel => Map(modalPanel),
                ButtonList buttonList => Map(buttonList),
                BusDevice busDevice => Map(busDevice),
                CanAddress canAddress => Map(canAddress),
                CanStandardAddress canStandardAddress => Map(canStandardAddress),
                CanExtendedAddress canExtendedAddress => Map(canExtendedAddress),
                OutputToJ1939 outputToJ1939 => Map(outputToJ1939),
                InputFromJ1939 inputFromJ1939 => Map(inputFromJ1939),
                InputFromJ1939Raw inputFromJ1939Raw => Map(inputFromJ1939Raw),
                OutputToCan outputToCan => Map(outputToCan),
                InputFromCan inputFromCan => Map(inputFromCan),
                InputCyclicBulkCan inputCyclicBulkCan => Map(inputCyclicBulkCan),
                InputCyclicBulkJ1939 inputCyclicBulkJ1939 => Map(inputCyclicBulkJ1939),
                InputCyclicBulkBrirenexCan inputCyclicBulkBrirenexCan => Map(inputCyclicBulkBrirenexCan),
                CommonSettings commonSettings => Map(commonSettings),
                CustomScenarioCondition customScenarioCondition => Map(customScenarioCondition),
                CustomScenarioTimer customScenarioTimer => Map(customScenarioTimer),
                StateParameter stateParameter => Map(stateParameter),
                StateMachine stateMachine => Map(stateMachine),
                ConfiguratorState configuratorState => Map(configuratorState),
                State state => Map(state),
                IoPriority ioPriority => Map(ioPriority),
                UIWidget uiWidget => Map(uiWidget),
                Widget widget => Map(widget),
                CalibratedValuesList calibratedValuesList => Map(calibratedValuesList),
                DaylightSavings daylightSavings => Map(daylightSavings),
                AbsoluteTimeSwitches absoluteTimeSwitches => Map(absoluteTimeSwitches),
                RecurringTimeSwitches recurringTimeSwitches => Map(recurringTimeSwitches),
                Timers timers => Map(timers),
                AvlId avlId => Map(avlId),
                VinAvlId vinAvlId => Map(vinAvlId),
                IoMathChannel ioMathChannel => Map(ioMathChannel),
                SpreadSheet spreadSheet => Map(spreadSheet),
                CollectionSegment collectionSegment => Map(collectionSegment),
                SingleTextBox singleTextBox => Map(singleTextBox),
                ToggleSwitch toggleSwitch => Map(toggleSwitch),
                IoOperand ioOperand => Map(ioOperand),
                IoText ioText => Map(ioText),
                IoCanId ioCanId => Map(ioCanId),
                IoLevel ioLevel => Map(ioLevel),
                IoEdge ioEdge => Map(ioEdge),
                VirtualCanEe virtualCanEe => Map(virtualCanEe),
                GenericTable genericTable => Map(genericTable),
                JsonTable jsonTable => Map(jsonTable),
                Table table => Map(table),
                _ => throw new ArgumentException($"Unsupported layout type: {source.GetType().Name}")
            };
        }

        /// <summary>
        /// MapPropertyFromSource gives MapName the whole source State rather than one property, and
        /// the target Name is set from its result; the other members are matched by name.
        /// </summary>
        [MapPropertyFromSource(nameof(EditorLayout.Name), Use = nameof(MapName))]
        private partial Configurator.LayoutModels.Base.State Map(MetadataGenerator.Models.Layout.State source);

        /// <summary>
        /// Same Name rule as State: the target Name comes from MapName applied to the whole
        /// StateMachine source.
        /// </summary>
        [MapPropertyFromSource(nameof(EditorLayout.Name), Use = nameof(MapName))]
        private partial Configurator.LayoutModels.Base.StateMachine Map(MetadataGenerator.Models.Layout.StateMachine source);

        #endregion

        #region IoItems (IoBase) mappings

        /// <summary>
        /// There is no custom configuration, so the generated body copies members whose names match
        /// between the two IoOperand types.
        /// </summary>
        private partial Configurator.LayoutModels.IoItems.IoOperand Map(MetadataGenerator.Models.Base.Io.IoOperand source);

        /// <summary>
        /// Like IoOperand, IoPriority is copied purely by matching member names.
        /// </summary>
        private partial Configurator.LayoutModels.IoItems.IoPriority Map(MetadataGenerator.Models.Base.Io.IoPriority source);
        #endregion

        #region ModelBases mappings

        /// <summary>
        /// Details is built by MapWidgetDetails from the whole source Widget. The target's
        /// CurrentWidgetHeight is left out of the generated assignment, so it keeps whatever value
        /// the new object starts with. The source Type is excluded, so it is not carried over.
        /// </summary>
        [MapPropertyFromSource(nameof(Configurator.LayoutModels.Widget.Details), Use = nameof(MapWidgetDetails))]
        [MapperIgnoreTarget(nameof(Configurator.LayoutModels.Widget.CurrentWidgetHeight))]
        [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Widget.Type))]
        private partial Configurator.LayoutModels.Widget Map(MetadataGenerator.Models.Layout.Widget source);

        /// <summary>
        /// UIWidget has no attributes, so it relies entirely on name matching.
        /// </summary>
        private partial Configurator.LayoutModels.UIWidget Map(MetadataGenerator.Models.Layout.UIWidget source);
        #endregion

        #region CustomScenario mappings

        /// <summary>
        /// Trigger members are copied by name with no custom rules.
        /// </summary>
        private partial Configurator.LayoutModels.CustomScenario.Trigger Map(MetadataGenerator.Models.Layout.CustomScenario.Trigger source);
        #endregion

        /// <summary>
        /// ModalPanel becomes a Modal by plain name matching; unlike the other Modal overloads
        /// below, its Name does not go through MapName.
        /// </summary>
        private partial Configurator.LayoutModels.Modal Map(MetadataGenerator.Models.Layout.ModalPanel source);

        /// <summary>
        /// CommonSettings also produces a Modal, with Name computed by MapName from the whole
        /// source.
        /// </summary>
        [MapPropertyFromSource(nameof(Configurator.LayoutModels.Modal.Name), Use = nameof(MapName))]
        private partial Configurator.LayoutModels.Modal Map(MetadataGenerator.Models.Layout.CustomScenario.CommonSettings source);

        /// <summary>
        /// Excludes 25 trigger fields from the generated copy: five fields each for priorities 1 to
        /// 4 and for event-only. The resulting Modal therefore receives nothing from them in this
        /// method. Name still comes from MapName.
        /// </summary>
        [MapPropertyFromSource(nameof(Configurator.LayoutModels.Modal.Name), Use = nameof(MapName))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority1_StartConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority1_EndConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority1_StartDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority1_EndDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority1_Condition))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority2_StartConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority2_EndConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority2_StartDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority2_EndDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority2_Condition))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority3_StartConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority3_EndConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority3_StartDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority3_EndDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority3_Condition))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority4_StartConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority4_EndConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority4_StartDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority4_EndDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerPriority4_Condition))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerEventOnly_StartConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerEventOnly_EndConfId))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerEventOnly_StartDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerEventOnly_EndDefValue))]
        [MapperIgnoreSource(nameof(CustomScenarioCondition.TriggerEventOnly_Condition))]
        private partial Configurator.LayoutModels.Modal Map(MetadataGenerator.Models.Layout.CustomScenario.CustomScenarioCondition source);

        /// <summary>
        /// DisplayTimeBetweenTriggers is converted through MapStringToBool rather than copied
        /// directly. Fifteen trigger fields are excluded: Interval, State and EmptyState for each
        /// of priorities 1 to 4 and event-only. Name again comes from MapName.
        /// </summary>
        [MapPropertyFromSource(nameof(Configurator.LayoutModels.Modal.Name), Use = nameof(MapName))]
        [MapProperty(nameof(CustomScenarioTimer.DisplayTimeBetweenTriggers), nameof(Configurator.LayoutModels.Modal.DisplayTimeBetweenTriggers),
            Use = nameof(MapStringToBool))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority1_Interval))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority2_Interval))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority3_Interval))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority4_Interval))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerEventOnly_Interval))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority1_State))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority2_State))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority3_State))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority4_State))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerEventOnly_State))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority1_EmptyState))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority2_EmptyState))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority3_EmptyState))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerPriority4_EmptyState))]
        [MapperIgnoreSource(nameof(CustomScenarioTimer.TriggerEventOnly_EmptyState))]
        private partial Configurator.LayoutModels.Modal Map(MetadataGenerator.Models.Layout.CustomScenario.CustomScenarioTimer source);

        /// <summary>
        /// The two-element source paths flatten the nested values, so source.Columns.Columns fills
        /// the target Columns and source.Rows.Rows fills the target Rows. The NotNullIfNotNull
        /// return attribute tells nullable analysis that a non-null source always yields a non-null
        /// table and a null source yields null.
        /// </summary>
        [MapProperty(["Columns", "Columns"], [nameof(Configurator.LayoutModels.GenericTable.GenericTable.Columns)])]
        [MapProperty(["Rows", "Rows"], [nameof(Configurator.LayoutModels.GenericTable.GenericTable.Rows)])]
        [return: NotNullIfNotNull(nameof(source))]
        private partial Configurator.LayoutModels.GenericTable.GenericTable? Map(MetadataGenerator.Models.Layout.GenericTable.GenericTable? source);

        /// <summary>
        /// Accepts a nullable RowBase but declares a non-nullable result, so unlike the
        /// GenericTable overload it makes no null-in, null-out promise.
        /// </summary>
        private partial Configurator.LayoutModels.GenericTable.RowBase Map(MetadataGenerator.Models.Layout.GenericTable.RowBase? source);

        /// <summary>
        /// A ComponentRow source is mapped to the RowBase target type, so the result exposes only
        /// the RowBase members.
        /// </summary>
        private partial Configurator.LayoutModels.GenericTable.RowBase Map(MetadataGenerator.Models.Layout.GenericTable.ComponentRow? source);
    }
}
