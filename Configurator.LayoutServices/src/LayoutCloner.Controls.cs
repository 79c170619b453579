/*
 * Copies several layout control models, one private static method per model type, within the
 * partial LayoutCloner class. Each method builds a new target, assigns plain members straight from
 * the source, and passes nested models to a matching MapTo method or to CloneComponent, so a
 * nested object that is present is rebuilt and a null one stays null. Lists of components, IO
 * items, link boxes, segments, weekdays, thumbs and intervals go through list helpers or LINQ
 * projections. None of the shown methods keeps state between calls, so they can run in any order.
 */
using System.CodeDom.Compiler;
using System.Linq;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.EcoCalculatorModels;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.ScheduleModels;
using Configurator.LayoutModels.Search;
using Configurator.LayoutModels.Table;
using Configurator.LayoutModels.Slider;

namespace Configurator.LayoutServices;

public static partial class LayoutCloner
{
    /// <summary>
    /// Copies a CAN IO item, rebuilding its operand, text, id, level and priority parts through
    /// their own map methods and assigning the remaining members as they stand.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.IoItems.CanItem MapToCanItem(global::Configurator.LayoutModels.IoItems.CanItem source)
    {
        var target = new global::Configurator.LayoutModels.IoItems.CanItem();
        // Every nested member follows the same pattern: map it when present, otherwise write null
        // into the copy. For example, a source with CanType set and Priority null gives a target
        // whose CanType comes from MapToIoOperand and whose Priority is null.
        if (source.CanType != null)
        {
            target.CanType = MapToIoOperand(source.CanType);
        }
        else
        {
            // The null-forgiving operator only silences the nullable-reference warning; the copy
            // ends up null exactly where the source was null.
            target.CanType = null!;
        }
        if (source.DataMask != null)
        {
            target.DataMask = MapToIoText(source.DataMask);
        }
        else
        {
            target.DataMask = null!;
        }
        if (source.CanId != null)
        {
            target.CanId = MapToIoCanId(source.CanId);
        }
        else
        {
            target.CanId = null!;
        }
        if (source.CanSrc != null)
        {
            // CanSrc, CanType and Operand share the IoOperand type, so each one goes through
            // MapToIoOperand separately.
            target.CanSrc = MapToIoOperand(source.CanSrc);
        }
        else
        {
            target.CanSrc = null!;
        }
        if (source.TimeInterval != null)
        {
            target.TimeInterval = MapToIoLevel(source.TimeInterval);
        }
        else
        {
            target.TimeInterval = null!;
        }
        // These members are assigned with no map call, so the target receives the same values the
        // source holds.
        target.IoId = source.IoId;
        target.SmsEventId = source.SmsEventId;
        target.IoTemplate = source.IoTemplate;
        target.DefaultText = source.DefaultText;
        target.Units = source.Units;
        target.ExternalData = source.ExternalData;
        target.CommandMask = source.CommandMask;
        target.ValueConverter = source.ValueConverter;
        if (source.Priority != null)
        {
            target.Priority = MapToIoPriority(source.Priority);
        }
        else
        {
            target.Priority = null!;
        }
        if (source.Operand != null)
        {
            target.Operand = MapToIoOperand(source.Operand);
        }
        else
        {
            target.Operand = null!;
        }
        target.AvlId = source.AvlId;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        return target;
    }
    /// <summary>
    /// Copies a group box together with its child components, IO items, link boxes, label, switch
    /// component and disabled tooltip.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.GroupBox MapToGroupBox(global::Configurator.LayoutModels.GroupBox source)
    {
        var target = new global::Configurator.LayoutModels.GroupBox();
        target.Border = source.Border;
        target.Separator = source.Separator;
        target.TopBorder = source.TopBorder;
        target.Orientation = source.Orientation;
        // Components is handed to MapToListOfComponent with no null test, unlike IoItems and
        // LinkBoxes below, which keep a null source as null.
        target.Components = MapToListOfComponent(source.Components);
        if (source.IoItems != null)
        {
            target.IoItems = MapToListOfIoItem(source.IoItems);
        }
        else
        {
            target.IoItems = null!;
        }
        if (source.LinkBoxes != null)
        {
            target.LinkBoxes = MapToListOfLinkBox(source.LinkBoxes);
        }
        else
        {
            target.LinkBoxes = null!;
        }
        if (source.Label != null)
        {
            target.Label = MapToLabel(source.Label);
        }
        else
        {
            target.Label = null!;
        }
        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        // The switch component is a general component, so it is cloned through CloneComponent
        // rather than through a map method for a single type.
        if (source.SwitchComponent != null)
        {
            target.SwitchComponent = CloneComponent(source.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = null!;
        }
        if (source.DisabledTooltip != null)
        {
            target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip);
        }
        else
        {
            target.DisabledTooltip = null!;
        }
        target.AvlId = source.AvlId;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        return target;
    }
    /// <summary>
    /// Copies a modal, including its components, table, segments and collection lookup, along with
    /// its captions and switch settings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.Modal MapToModal(global::Configurator.LayoutModels.Modal source)
    {
        var target = new global::Configurator.LayoutModels.Modal();
        target.Border = source.Border;
        target.Type = source.Type;
        target.Orientation = source.Orientation;
        target.Components = MapToListOfComponent(source.Components);
        if (source.Table != null)
        {
            target.Table = MapToTableControl(source.Table);
        }
        else
        {
            target.Table = null!;
        }
        // Segments, like Components, is passed straight to its list helper with no null test.
        target.Segments = MapToListOfSegment(source.Segments);
        if (source.CollectionLookup != null)
        {
            target.CollectionLookup = MapToCollectionConfiguration(source.CollectionLookup);
        }
        else
        {
            target.CollectionLookup = null!;
        }
        // Captions, the daylight-savings id and the switch values are assigned as they stand.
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
        // As in MapToGroupBox, a switch component that is present goes through CloneComponent, and
        // a null one stays null.
        if (source.SwitchComponent != null)
        {
            target.SwitchComponent = CloneComponent(source.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = null!;
        }
        if (source.DisabledTooltip != null)
        {
            target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip);
        }
        else
        {
            target.DisabledTooltip = null!;
        }
        target.AvlId = source.AvlId;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        return target;
    }
    /// <summary>
    /// Copies an eco-calculator, rebuilding its output parameters, input parameters and component
    /// list through their map methods.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.EcoCalculatorModels.EcoCalculator MapToEcoCalculator(global::Configurator.LayoutModels.EcoCalculatorModels.EcoCalculator source)
    {
        var target = new global::Configurator.LayoutModels.EcoCalculatorModels.EcoCalculator();
        target.Border = source.Border;
        if (source.OutputParameters != null)
        {
            target.OutputParameters = MapToOutputParameters(source.OutputParameters);
        }
        else
        {
            target.OutputParameters = null!;
        }
        if (source.InputParameters != null)
        {
            target.InputParameters = MapToInputParameters(source.InputParameters);
        }
        else
        {
            target.InputParameters = null!;
        }
        // Here Components is tested for null before it is mapped, so an eco-calculator without
        // components keeps a null list in the copy.
        if (source.Components != null)
        {
            target.Components = MapToListOfComponent(source.Components);
        }
        else
        {
            target.Components = null!;
        }
        // The captions and text members are plain assignments with no mapping.
        target.ModalName = source.ModalName;
        target.SaveCaption = source.SaveCaption;
        target.CancelCaption = source.CancelCaption;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        return target;
    }
    /// <summary>
    /// Copies a schedule, rebuilding its settings, weekday list and start and end settings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.ScheduleModels.Schedule MapToSchedule(global::Configurator.LayoutModels.ScheduleModels.Schedule source)
    {
        var target = new global::Configurator.LayoutModels.ScheduleModels.Schedule();
        target.Border = source.Border;
        if (source.Settings != null)
        {
            target.Settings = MapToScheduleSettings(source.Settings);
        }
        else
        {
            target.Settings = null!;
        }
        // Weekdays has no null test and always goes through MapToListOfWeekday; the three settings
        // objects are each checked first.
        target.Weekdays = MapToListOfWeekday(source.Weekdays);
        if (source.StartSettings != null)
        {
            target.StartSettings = MapToScheduleStartSettings(source.StartSettings);
        }
        else
        {
            target.StartSettings = null!;
        }
        if (source.EndSettings != null)
        {
            target.EndSettings = MapToScheduleEndSettings(source.EndSettings);
        }
        else
        {
            target.EndSettings = null!;
        }
        target.ModalName = source.ModalName;
        target.SaveCaption = source.SaveCaption;
        target.CancelCaption = source.CancelCaption;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        return target;
    }
    /// <summary>
    /// Copies a password box: the component and every modal title, button name and prompt are set
    /// in the object initializer, and the base text members are set after it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.PasswordBox MapToPasswordBox(global::Configurator.LayoutModels.PasswordBox source)
    {
        var target = new global::Configurator.LayoutModels.PasswordBox
        {
            // The inner component is cloned through CloneComponent with no null test, unlike the
            // switch components in MapToGroupBox and MapToModal.
            Component = CloneComponent(source.Component),
            SetModalTitle = source.SetModalTitle,
            SetModalButtonName = source.SetModalButtonName,
            SetButtonName = source.SetButtonName,
            ChangeModalTitle = source.ChangeModalTitle,
            ChangeModalButtonName = source.ChangeModalButtonName,
            ChangeButtonName = source.ChangeButtonName,
            RemoveModalTitle = source.RemoveModalTitle,
            RemoveModalButtonName = source.RemoveModalButtonName,
            RemoveButtonName = source.RemoveButtonName,
            EnterPasswordTitle = source.EnterPasswordTitle,
            EnterNewPasswordTitle = source.EnterNewPasswordTitle,
            EnterCurrentPasswordTitle = source.EnterCurrentPasswordTitle,
            ConfirmPasswordTitle = source.ConfirmPasswordTitle,
            ConfirmNewPasswordTitle = source.ConfirmNewPasswordTitle,
        };
        // These four text members are set after construction, in the same order the other methods
        // use.
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        return target;
    }
    /// <summary>
    /// Copies a range slider with its bounds, thumbs and intervals.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.Slider.RangeSlider MapToRangeSlider(global::Configurator.LayoutModels.Slider.RangeSlider source)
    {
        var target = new global::Configurator.LayoutModels.Slider.RangeSlider { MinValue = source.MinValue, MaxValue = source.MaxValue };
        // Thumbs and Intervals are projected element by element into new lists, so the copy gets
        // its own lists. Enumerable.Select throws ArgumentNullException on a null sequence, so
        // both must be non-null when this runs.
        target.Thumbs = source.Thumbs.Select(x => MapToThumb(x)).ToList();
        target.Intervals = source.Intervals.Select(x => MapToInterval(x)).ToList();
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        return target;
    }
}
