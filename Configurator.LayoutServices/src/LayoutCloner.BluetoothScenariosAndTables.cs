/*
 * Deep-copies Bluetooth items and devices, table columns, custom-scenario triggers and generic
 * table rows, so that an edited copy of a layout does not share mutable state with the layout it
 * came from. Each item mapper builds a new object and copies its fields one by one. Nested objects
 * are handed to sibling helpers such as CloneComponent, CloneLogicNode and the MapTo* methods. The
 * list and array mappers call the item mappers once per element, keeping element order. Members
 * that may be null are checked before their helper runs; the rest are passed on unchecked.
 */
using CodeDom = System.CodeDom;
using GenericTable = Configurator.LayoutModels.GenericTable;
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.CustomScenario;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Table;
using Configurator.Base.Device;
using Configurator.LayoutModels.GenericTable;

namespace Configurator.LayoutServices;

public static partial class LayoutCloner
{
    #region Bluetooth

    /// <summary>
    /// Builds a new BtItem from source. Nested models go through the clone helpers, and the list
    /// and array members get new containers. Everything else is assigned directly, so
    /// reference-typed values in those members are shared between source and copy.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static BtItem MapToBtItem(BtItem source) {
        // A fresh instance is filled field by field, so a member not assigned below keeps whatever
        // the BtItem constructor sets, not the source's value.
        var target = new BtItem();
        // Each null-guarded line keeps null as null instead of passing it to a helper, so a source
        // with no device type yields a copy with no device type.
        if (source.DeviceType is not null) target.DeviceType = MapToBtDeviceType(source.DeviceType); else target.DeviceType = null;
        // ScenarioType and BleName are not null-checked, unlike DeviceType, so these helpers get
        // whatever the source holds.
        target.ScenarioType = MapToBtScenarioType(source.ScenarioType);
        target.BleName = CloneComponent(source.BleName);
        target.Index = source.Index;
        target.ParameterId = source.ParameterId;
        target.GeofenceId = source.GeofenceId;
        target.ContainerId = source.ContainerId;
        target.Default = source.Default;
        target.ParameterValue = source.ParameterValue;
        target.ComponentType = source.ComponentType;
        target.ParameterType = source.ParameterType;
        target.AvlId = source.AvlId;
        target.Label = source.Label;
        target.Min = source.Min;
        target.Max = source.Max;
        target.MinConverted = source.MinConverted;
        target.MaxConverted = source.MaxConverted;
        target.MinId = source.MinId;
        target.MaxId = source.MaxId;
        target.Increment = source.Increment;
        target.Units = source.Units;
        target.Guid = source.Guid;
        target.VisibilityDependOnId = source.VisibilityDependOnId;
        target.VisibilityDependOnValues = source.VisibilityDependOnValues;
        target.DependenceName = source.DependenceName;
        target.VisibilityDependOn = source.VisibilityDependOn;
        target.InvisibilityDependOnValues = source.InvisibilityDependOnValues;
        target.VisibilityDependOnMask = source.VisibilityDependOnMask;
        target.VisibilityDependOnIdDelta = source.VisibilityDependOnIdDelta;
        target.IsDisabled = source.IsDisabled;
        target.Feature = source.Feature;
        target.Validate = source.Validate;
        target.ValidationDependsOn = source.ValidationDependsOn;
        // ToList gives the copy its own list, so adding or removing message ids on the copy leaves
        // the source alone; the ids themselves are not duplicated.
        if (source.ValidationMessageIds is not null) target.ValidationMessageIds = source.ValidationMessageIds.ToList(); else target.ValidationMessageIds = null;
        // Array.Clone is shallow: the copy gets a new object[] of the same length, but each
        // parameter object is shared with the source.
        if (source.ValidationMessageParams is not null) target.ValidationMessageParams = source.ValidationMessageParams.Clone() as object[]; else target.ValidationMessageParams = null;
        target.RenderType = source.RenderType;
        // A non-null ValidationTable is passed to a dictionary mapper, so the copy does not share
        // the source's dictionary object.
        if (source.ValidationTable is not null) target.ValidationTable = MapToDictionaryOfStringAndValidationData(source.ValidationTable); else target.ValidationTable = null;
        target.ValidationMessage = source.ValidationMessage;
        target.TextMask = source.TextMask;
        target.TextWrap = source.TextWrap;
        target.TextMinLength = source.TextMinLength;
        target.TextMaxLength = source.TextMaxLength;
        if (source.CollectionConfig is not null) target.CollectionConfig = MapToCollectionConfiguration(source.CollectionConfig); else target.CollectionConfig = null;
        if (source.ListConfig is not null) target.ListConfig = MapToListConfiguration(source.ListConfig); else target.ListConfig = null;
        target.ListName = source.ListName;
        target.DependsOnList = source.DependsOnList;
        if (source.NotEmptyDependentItems is not null) target.NotEmptyDependentItems = MapToListOfListValue(source.NotEmptyDependentItems); else target.NotEmptyDependentItems = null;
        // Cloning the string and int arrays gives independent arrays; for int[] this is a full
        // copy, because the elements are values.
        if (source.DependsOnIdsStr is not null) target.DependsOnIdsStr = source.DependsOnIdsStr.Clone() as string[]; else target.DependsOnIdsStr = null;
        if (source.DependsOnIds is not null) target.DependsOnIds = source.DependsOnIds.Clone() as int[]; else target.DependsOnIds = null;
        // The logic expression tree is cloned, not shared, so rewriting conditions on the copy
        // cannot change how the source evaluates.
        if (source.ExpressionTree is not null) target.ExpressionTree = CloneLogicNode(source.ExpressionTree); else target.ExpressionTree = null;
        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        // The switch component goes through the same CloneComponent path as BleName, but only when
        // present.
        if (source.SwitchComponent is not null) target.SwitchComponent = CloneComponent(source.SwitchComponent); else target.SwitchComponent = null;
        if (source.DisabledTooltip is not null) target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip); else target.DisabledTooltip = null;
        target.GoToTooltip = source.GoToTooltip;
        target.EnableOnValues = source.EnableOnValues;
        target.Orientation = source.Orientation;
        target.SourceBindToList = source.SourceBindToList;
        target.Placeholder = source.Placeholder;
        target.CollectionType = source.CollectionType;
        target.CollectionStyle = source.CollectionStyle;
        target.ListItemNo = source.ListItemNo;
        target.IoType = source.IoType;
        target.TableLocalizationKey = source.TableLocalizationKey;
        target.ColumnLocalizationKey = source.ColumnLocalizationKey;
        target.Condition = source.Condition;
        target.Switch = source.Switch;
        target.ValueConverter = source.ValueConverter;
        if (source.DependentParameterIds is not null) target.DependentParameterIds = source.DependentParameterIds.ToList(); else target.DependentParameterIds = null;
        target.DisableOnValues = source.DisableOnValues;
        target.HiddenByDefault = source.HiddenByDefault;
        if (source.TableLabelProps is not null) target.TableLabelProps = MapToListOfTableLabelProps(source.TableLabelProps); else target.TableLabelProps = null;
        target.AliasId = source.AliasId;
        target.IgnoreVisibility = source.IgnoreVisibility;
        target.AllowLeadingZeros = source.AllowLeadingZeros;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        // Base-class members such as LocalizationKey, Name, Description and Tooltip are assigned
        // last, after the Bluetooth-specific members.
        return target;
    }

    /// <summary>
    /// Copies a Bluetooth item collection into a new List, one MapToBtItem call per element in
    /// enumeration order. An empty source gives an empty list.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static List<BtItem> MapToListOfBtItem(IReadOnlyCollection<BtItem> source) {
        // Count sets the list's starting capacity, so adding the copied elements needs no
        // resizing.
        var list = new List<BtItem>(source.Count);
        foreach (var i in source) {
            list.Add(MapToBtItem(i));
        }
        return list;
    }

    /// <summary>
    /// A device copy gets its own list of allowed scenarios, but the scenario elements inside it
    /// are shared. If AllowedScenarios is null, Enumerable.ToList throws ArgumentNullException.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static BtDevice MapToBtDevice(BtDevice source) => new() {
        DeviceType = source.DeviceType, AllowedScenarios = source.AllowedScenarios.ToList()};

    /// <summary>
    /// Maps every device through MapToBtDevice into a new list of the same length and order.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static List<BtDevice> MapToListOfBtDevice(IReadOnlyCollection<BtDevice> source) {
        var list = new List<BtDevice>(source.Count);
        foreach (var i in source) {
            list.Add(MapToBtDevice(i));
        }
        return list;
    }

    #endregion

    #region Table

    /// <summary>
    /// Copies a table column. Its component list is rebuilt by MapToListOfComponent, and the
    /// base-class text fields are assigned after the initializer.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static Column MapToColumn(Column source) {
        // Components is passed on without a null check, so a column's component list goes straight
        // to the list mapper.
        var target = new Column {
            Index = source.Index, DataModeIndex = source.DataModeIndex, Components = MapToListOfComponent(source.Components)};
        // These text keys are assigned after construction, the same pattern used at the end of
        // MapToBtItem.
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        return target;
    }

    /// <summary>
    /// Copies a column collection in order, with one MapToColumn call per element; a table with no
    /// columns becomes an empty list.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static List<Column> MapToListOfColumn(IReadOnlyCollection<Column> source) {
        var list = new List<Column>(source.Count);
        foreach (var i in source) {
            list.Add(MapToColumn(i));
        }
        return list;
    }

    #endregion

    #region Custom scenario

    /// <summary>
    /// Deep-copies a custom-scenario trigger. Most I/O settings (priority, operand, levels, CAN id,
    /// data mask, custom options) are optional and are mapped only when present.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static Configurator.LayoutModels.CustomScenario.Trigger MapToTrigger(Configurator.LayoutModels.CustomScenario.Trigger source) {
        var target = new Configurator.LayoutModels.CustomScenario.Trigger();
        target.Index = source.Index;
        target.SwitchHidden = source.SwitchHidden;
        target.Type = source.Type;
        // Source is cloned without a null check, unlike Logic and Active on the next lines.
        target.Source = CloneComponent(source.Source);
        if (source.Logic is not null) target.Logic = CloneComponent(source.Logic); else target.Logic = null;
        if (source.Active is not null) target.Active = CloneComponent(source.Active); else target.Active = null;
        if (source.Priority is not null) target.Priority = MapToIoPriority(source.Priority); else target.Priority = null;
        if (source.Operand is not null) target.Operand = MapToIoOperand(source.Operand); else target.Operand = null;
        // EventOnly uses the same priority mapper as Priority, so both members are copied as the
        // same kind of model.
        if (source.EventOnly is not null) target.EventOnly = MapToIoPriority(source.EventOnly); else target.EventOnly = null;
        // HighLevel, LowLevel, AveragingConstant and TimeInterval all go through MapToIoLevel,
        // each only when not null.
        if (source.HighLevel is not null) target.HighLevel = MapToIoLevel(source.HighLevel); else target.HighLevel = null;
        if (source.NotEmptyDependentItems is not null) target.NotEmptyDependentItems = MapToListOfListValue(source.NotEmptyDependentItems); else target.NotEmptyDependentItems = null;
        if (source.DependsOnIdsStr is not null) target.DependsOnIdsStr = source.DependsOnIdsStr.Clone() as string[]; else target.DependsOnIdsStr = null;
        if (source.DependsOnIds is not null) target.DependsOnIds = source.DependsOnIds.Clone() as int[]; else target.DependsOnIds = null;
        if (source.ExpressionTree is not null) target.ExpressionTree = CloneLogicNode(source.ExpressionTree); else target.ExpressionTree = null;
        if (source.LowLevel is not null) target.LowLevel = MapToIoLevel(source.LowLevel); else target.LowLevel = null;
        if (source.AveragingConstant is not null) target.AveragingConstant = MapToIoLevel(source.AveragingConstant); else target.AveragingConstant = null;
        target.VisibilityDependOnIdDelta = source.VisibilityDependOnIdDelta;
        target.VisibilityDependOnValues = source.VisibilityDependOnValues;
        if (source.CanType is not null) target.CanType = MapToIoOperand(source.CanType); else target.CanType = null;
        if (source.DataMask is not null) target.DataMask = MapToIoText(source.DataMask); else target.DataMask = null;
        if (source.CanId is not null) target.CanId = MapToIoCanId(source.CanId); else target.CanId = null;
        target.InvisibilityDependOnValues = source.InvisibilityDependOnValues;
        target.VisibilityDependOnMask = source.VisibilityDependOnMask;
        if (source.CanSrc is not null) target.CanSrc = MapToIoOperand(source.CanSrc); else target.CanSrc = null;
        target.IsDisabled = source.IsDisabled;
        if (source.TimeInterval is not null) target.TimeInterval = MapToIoLevel(source.TimeInterval); else target.TimeInterval = null;
        target.VisibilityDependOn = source.VisibilityDependOn;
        target.DisableOnValues = source.DisableOnValues;
        if (source.CustomOptions is not null) target.CustomOptions = MapToListOfIoCustom(source.CustomOptions); else target.CustomOptions = null;
        target.DependenceName = source.DependenceName;
        target.VisibilityDependOnId = source.VisibilityDependOnId;
        target.DependsOnList = source.DependsOnList;
        target.GoToTooltip = source.GoToTooltip;
        target.IsHidden = source.IsHidden;
        target.Border = source.Border;
        target.Orientation = source.Orientation;
        // Components and, further down, Segments are passed to their list mappers without a null
        // check, while Table and CollectionLookup are guarded.
        target.Components = MapToListOfComponent(source.Components);
        if (source.Table is not null) target.Table = MapToTableControl(source.Table); else target.Table = null;
        target.Segments = MapToListOfSegment(source.Segments);
        if (source.CollectionLookup is not null) target.CollectionLookup = MapToCollectionConfiguration(source.CollectionLookup); else target.CollectionLookup = null;
        // The modal captions and names below are assigned directly, so the copy shares these
        // values with the source.
        target.DaylightSavingsId = source.DaylightSavingsId;
        target.ModalName = source.ModalName;
        target.ModalDescription = source.ModalDescription;
        target.SaveCaption = source.SaveCaption;
        target.CancelCaption = source.CancelCaption;
        target.AddCaption = source.AddCaption;
        target.EditCaption = source.EditCaption;
        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        if (source.SwitchComponent is not null) target.SwitchComponent = CloneComponent(source.SwitchComponent); else target.SwitchComponent = null;
        if (source.DisabledTooltip is not null) target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip); else target.DisabledTooltip = null;
        target.AvlId = source.AvlId;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        // Returns a trigger with no references to the source's cloned sub-objects; the members
        // assigned directly are still shared.
        return target;
    }

    /// <summary>
    /// Copies a trigger array element by element. The result has the same length, and each index
    /// holds the copy of the trigger at that index.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static Configurator.LayoutModels.CustomScenario.Trigger[] MapToTriggerArray(Configurator.LayoutModels.CustomScenario.Trigger[] source) {
        // The target array is sized from source.Length before filling, so an empty source returns
        // an empty array.
        var targetArray = new Configurator.LayoutModels.CustomScenario.Trigger[source.Length];
        for (int index = 0; index < source.Length; index++) {
            targetArray[index] = MapToTrigger(source[index]);
        }
        return targetArray;
    }

    #endregion

        #region GenericTable
    /// <summary>
    /// Copies a collection of generic table rows into a new list, in the same order, one
    /// CloneRowBase call per row.
    /// </summary>
    [CodeDom::Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static List<GenericTable.RowBase> MapToListOfRowBase(IReadOnlyCollection<GenericTable.RowBase> source) {
        var list = new List<GenericTable.RowBase>(source.Count);
        foreach (var i in source) {
            // Rows go through CloneRowBase rather than a MapTo* method, so each row is copied by
            // that helper whatever its concrete row type.
            list.Add(CloneRowBase(i));
        }
        return list;
    }
    #endregion

}
