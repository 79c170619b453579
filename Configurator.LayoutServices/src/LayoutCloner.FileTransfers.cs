/*
 * Makes deep-enough copies of file-transfer layout items, with one private static Clone overload
 * for TypedFileTransfer and one for FileTransfer. Each overload builds a new object and fills it
 * from the source one property at a time. Plain values and single references are assigned straight
 * across, so for reference-type properties the copy and the source share one instance. String, int
 * and object sequences get fresh containers through Enumerable.ToArray or ToList, and nested
 * layout objects go to the LayoutCloner helpers such as CloneLogicNode, CloneComponent and the
 * MapTo methods. Every null-checked member keeps its null: a null in the source gives a null in
 * the copy, and the helper is not called.
 */
using Configurator.Base.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;


namespace Configurator.LayoutServices;

public static partial class LayoutCloner
{
    /// <summary>
    /// Copies a TypedFileTransfer. Beyond what the FileTransfer overload copies, it also copies
    /// FileType, MaxItemCount, Wildcards and DataTypes. All other members follow the same order and
    /// the same null and container rules as that overload, so a member added to one overload
    /// usually has to be added to the other.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.TypedFileTransfer Clone(global::Configurator.LayoutModels.TypedFileTransfer source)
    {
        // Wildcards is assigned by reference, so if it is a mutable reference type, an edit made
        // through the copy is also seen by the source.
        var target = new global::Configurator.LayoutModels.TypedFileTransfer()
        {
            FileType = source.FileType,
            MaxItemCount = source.MaxItemCount,
            Wildcards = source.Wildcards,
        };
        // DataTypes gets a new list built by MapToListOfFileDataType rather than sharing the
        // source list. Adding an entry to the copy's list therefore leaves the source's list
        // unchanged.
        if (source.DataTypes != null)
        {
            target.DataTypes = MapToListOfFileDataType(source.DataTypes);
        }
        else
        {
            // The null-forgiving operator stores null in a property whose declared type is not
            // nullable. The copy mirrors the source instead of getting an empty list, so readers
            // of DataTypes on a clone still need a null check.
            target.DataTypes = (global::System.Collections.Generic.List<global::Configurator.LayoutModels.FileDataType>)null!;
        }

        // Direct assignments like this one and the long run below copy the value itself for value
        // types and the reference for reference types; no per-property deep copy happens here.
        target.FileName = source.FileName;
        target.Path = source.Path;
        target.AllowDelete = source.AllowDelete;
        target.TransferType = source.TransferType;
        target.SupportedFormats = source.SupportedFormats;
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
        // The copy carries the same Guid value as its source. Any lookup keyed on Guid cannot tell
        // the two apart unless the caller assigns a new value after cloning.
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
        if (source.ValidationMessageIds != null)
        {
            // ToList builds a separate list, so adding or removing message ids on the copy does
            // not change the source's collection.
            target.ValidationMessageIds = global::System.Linq.Enumerable.ToList(source.ValidationMessageIds);
        }
        else
        {
            target.ValidationMessageIds = null!;
        }

        if (source.ValidationMessageParams != null)
        {
            // ToArray gives the copy its own object array, but each element is the same object
            // reference. A mutable parameter object changed through the copy is also changed for
            // the source.
            target.ValidationMessageParams = global::System.Linq.Enumerable.ToArray(source.ValidationMessageParams);
        }
        else
        {
            target.ValidationMessageParams = (global::System.Object[])null!;
        }

        target.RenderType = source.RenderType;
        if (source.ValidationTable != null)
        {
            // ValidationTable is rebuilt by MapToDictionaryOfStringAndValidationData, so the copy
            // gets its own dictionary instead of sharing the source's.
            target.ValidationTable = MapToDictionaryOfStringAndValidationData(source.ValidationTable);
        }
        else
        {
            target.ValidationTable = (global::System.Collections.Generic.Dictionary<global::System.String, global::Configurator.LayoutModels.ValidationData>)null!;
        }

        target.ValidationMessage = source.ValidationMessage;
        target.TextMask = source.TextMask;
        target.TextWrap = source.TextWrap;
        target.TextMinLength = source.TextMinLength;
        target.TextMaxLength = source.TextMaxLength;
        if (source.CollectionConfig != null)
        {
            // CollectionConfig and ListConfig below are passed to their own MapTo helpers only
            // when present, so a null configuration skips the helper entirely.
            target.CollectionConfig = MapToCollectionConfiguration(source.CollectionConfig);
        }
        else
        {
            target.CollectionConfig = (global::Configurator.LayoutModels.Collection.CollectionConfiguration)null!;
        }

        if (source.ListConfig != null)
        {
            target.ListConfig = MapToListConfiguration(source.ListConfig);
        }
        else
        {
            target.ListConfig = (global::Configurator.LayoutModels.List.ListConfiguration)null!;
        }

        target.ListName = source.ListName;
        target.DependsOnList = source.DependsOnList;
        if (source.NotEmptyDependentItems != null)
        {
            // NotEmptyDependentItems is copied through MapToListOfListValue, which gives the copy
            // its own list instead of a shared reference.
            target.NotEmptyDependentItems = MapToListOfListValue(source.NotEmptyDependentItems);
        }
        else
        {
            target.NotEmptyDependentItems = (global::System.Collections.Generic.List<global::Configurator.LayoutModels.List.ListValue>)null!;
        }

        if (source.DependsOnIdsStr != null)
        {
            // Example: a source DependsOnIdsStr of ["3", "7"] yields a new two-element array.
            // Replacing index 0 on the copy leaves the source's "3" unchanged.
            target.DependsOnIdsStr = global::System.Linq.Enumerable.ToArray(source.DependsOnIdsStr);
        }
        else
        {
            target.DependsOnIdsStr = (global::System.String[])null!;
        }

        if (source.DependsOnIds != null)
        {
            // Same rule for the int ids: for [3, 7], the copy gets its own array, so setting
            // copy.DependsOnIds[0] = 9 leaves the source array at [3, 7].
            target.DependsOnIds = global::System.Linq.Enumerable.ToArray(source.DependsOnIds);
        }
        else
        {
            target.DependsOnIds = (global::System.Int32[])null!;
        }

        if (source.ExpressionTree != null)
        {
            // The logic tree goes through CloneLogicNode, so the copy receives what that method
            // returns instead of the source's root node. If the source has no tree, the copy has
            // none either.
            target.ExpressionTree = CloneLogicNode(source.ExpressionTree);
        }
        else
        {
            target.ExpressionTree = (global::Configurator.LayoutModels.LogicNode)null!;
        }

        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        if (source.SwitchComponent != null)
        {
            // A switch component nested inside this item is cloned through the general
            // CloneComponent, not assigned by reference.
            target.SwitchComponent = CloneComponent(source.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = (global::Configurator.LayoutModels.Component)null!;
        }

        if (source.DisabledTooltip != null)
        {
            // DisabledTooltip is mapped by MapToDisabledTooltip, while GoToTooltip on the next
            // lines is assigned directly, so only the first gets a new object.
            target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip);
        }
        else
        {
            target.DisabledTooltip = (global::Configurator.LayoutModels.Disablable.DisabledTooltip)null!;
        }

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
        if (source.DependentParameterIds != null)
        {
            // DependentParameterIds is declared as IEnumerable<string>. ToList enumerates it once,
            // right now, so a deferred query in the source is evaluated at clone time, and the
            // copy holds a fixed List with the results at that moment.
            target.DependentParameterIds = global::System.Linq.Enumerable.ToList(source.DependentParameterIds);
        }
        else
        {
            target.DependentParameterIds = (global::System.Collections.Generic.IEnumerable<global::System.String>)null!;
        }

        target.DisableOnValues = source.DisableOnValues;
        target.HiddenByDefault = source.HiddenByDefault;
        if (source.TableLabelProps != null)
        {
            // TableLabelProps goes through MapToListOfTableLabelProps, which gives the copy its
            // own list.
            target.TableLabelProps = MapToListOfTableLabelProps(source.TableLabelProps);
        }
        else
        {
            target.TableLabelProps = (global::System.Collections.Generic.List<global::Configurator.Base.Device.TableLabelProps>)null!;
        }

        target.AliasId = source.AliasId;
        target.IgnoreVisibility = source.IgnoreVisibility;
        target.AllowLeadingZeros = source.AllowLeadingZeros;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        // The returned object is new, but it may still share mutable instances with the source
        // through the directly assigned reference-type properties.
        return target;
    }

    /// <summary>
    /// Copies a plain FileTransfer with the same rules as the TypedFileTransfer overload. The
    /// simple members go into the object initializer, and every member that needs a null check, a
    /// new container or a helper call is set afterwards.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.FileTransfer Clone(global::Configurator.LayoutModels.FileTransfer source)
    {
        var target = new global::Configurator.LayoutModels.FileTransfer()
        {
            FileName = source.FileName,
            Path = source.Path,
            AllowDelete = source.AllowDelete,
            TransferType = source.TransferType,
            SupportedFormats = source.SupportedFormats,
            Index = source.Index,
            ParameterId = source.ParameterId,
            GeofenceId = source.GeofenceId,
            ContainerId = source.ContainerId,
            Default = source.Default,
            ParameterValue = source.ParameterValue,
            ComponentType = source.ComponentType,
            ParameterType = source.ParameterType,
            AvlId = source.AvlId,
            Label = source.Label,
            Min = source.Min,
            Max = source.Max,
            MinConverted = source.MinConverted,
            MaxConverted = source.MaxConverted,
            MinId = source.MinId,
            MaxId = source.MaxId,
            Increment = source.Increment,
            Units = source.Units,
            Guid = source.Guid,
            VisibilityDependOnId = source.VisibilityDependOnId,
            VisibilityDependOnValues = source.VisibilityDependOnValues,
            DependenceName = source.DependenceName,
            VisibilityDependOn = source.VisibilityDependOn,
            InvisibilityDependOnValues = source.InvisibilityDependOnValues,
            VisibilityDependOnMask = source.VisibilityDependOnMask,
            VisibilityDependOnIdDelta = source.VisibilityDependOnIdDelta,
            IsDisabled = source.IsDisabled,
            Feature = source.Feature,
            Validate = source.Validate,
            ValidationDependsOn = source.ValidationDependsOn,
        };
        if (source.ValidationMessageIds != null)
        {
            // A new list of message ids is built, so the source collection and the copy's
            // collection change independently.
            target.ValidationMessageIds = global::System.Linq.Enumerable.ToList(source.ValidationMessageIds);
        }
        else
        {
            target.ValidationMessageIds = null!;
        }

        if (source.ValidationMessageParams != null)
        {
            // A new array is built, but its elements are shared references, so mutable parameter
            // objects are seen by both copies.
            target.ValidationMessageParams = global::System.Linq.Enumerable.ToArray(source.ValidationMessageParams);
        }
        else
        {
            target.ValidationMessageParams = (global::System.Object[])null!;
        }

        target.RenderType = source.RenderType;
        if (source.ValidationTable != null)
        {
            // The dictionary is rebuilt by MapToDictionaryOfStringAndValidationData. A null table
            // stays null and the helper is not called.
            target.ValidationTable = MapToDictionaryOfStringAndValidationData(source.ValidationTable);
        }
        else
        {
            target.ValidationTable = (global::System.Collections.Generic.Dictionary<global::System.String, global::Configurator.LayoutModels.ValidationData>)null!;
        }

        target.ValidationMessage = source.ValidationMessage;
        target.TextMask = source.TextMask;
        target.TextWrap = source.TextWrap;
        target.TextMinLength = source.TextMinLength;
        target.TextMaxLength = source.TextMaxLength;
        if (source.CollectionConfig != null)
        {
            // Configuration objects are mapped only when present. A null CollectionConfig or
            // ListConfig stays null in the copy.
            target.CollectionConfig = MapToCollectionConfiguration(source.CollectionConfig);
        }
        else
        {
            target.CollectionConfig = (global::Configurator.LayoutModels.Collection.CollectionConfiguration)null!;
        }

        if (source.ListConfig != null)
        {
            target.ListConfig = MapToListConfiguration(source.ListConfig);
        }
        else
        {
            target.ListConfig = (global::Configurator.LayoutModels.List.ListConfiguration)null!;
        }

        target.ListName = source.ListName;
        target.DependsOnList = source.DependsOnList;
        if (source.NotEmptyDependentItems != null)
        {
            // The dependent list values get a new list from MapToListOfListValue instead of the
            // source's list.
            target.NotEmptyDependentItems = MapToListOfListValue(source.NotEmptyDependentItems);
        }
        else
        {
            target.NotEmptyDependentItems = (global::System.Collections.Generic.List<global::Configurator.LayoutModels.List.ListValue>)null!;
        }

        if (source.DependsOnIdsStr != null)
        {
            target.DependsOnIdsStr = global::System.Linq.Enumerable.ToArray(source.DependsOnIdsStr);
        }
        else
        {
            target.DependsOnIdsStr = (global::System.String[])null!;
        }

        if (source.DependsOnIds != null)
        {
            // Both id arrays are copied by ToArray, so element writes on the copy's array do not
            // reach the source.
            target.DependsOnIds = global::System.Linq.Enumerable.ToArray(source.DependsOnIds);
        }
        else
        {
            target.DependsOnIds = (global::System.Int32[])null!;
        }

        if (source.ExpressionTree != null)
        {
            // CloneLogicNode handles the expression tree, so the copy receives what that method
            // returns instead of the source's root node.
            target.ExpressionTree = CloneLogicNode(source.ExpressionTree);
        }
        else
        {
            target.ExpressionTree = (global::Configurator.LayoutModels.LogicNode)null!;
        }

        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        if (source.SwitchComponent != null)
        {
            // The nested switch component goes through the general CloneComponent, which keeps it
            // separate from the source's instance.
            target.SwitchComponent = CloneComponent(source.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = (global::Configurator.LayoutModels.Component)null!;
        }

        if (source.DisabledTooltip != null)
        {
            target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip);
        }
        else
        {
            target.DisabledTooltip = (global::Configurator.LayoutModels.Disablable.DisabledTooltip)null!;
        }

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
        if (source.DependentParameterIds != null)
        {
            // ToList enumerates the declared IEnumerable at this point, so the copy holds a fixed
            // List with the values at clone time, even if the source holds a deferred sequence.
            target.DependentParameterIds = global::System.Linq.Enumerable.ToList(source.DependentParameterIds);
        }
        else
        {
            target.DependentParameterIds = (global::System.Collections.Generic.IEnumerable<global::System.String>)null!;
        }

        target.DisableOnValues = source.DisableOnValues;
        target.HiddenByDefault = source.HiddenByDefault;
        if (source.TableLabelProps != null)
        {
            // Table label properties get a new list from MapToListOfTableLabelProps. A null list
            // stays null.
            target.TableLabelProps = MapToListOfTableLabelProps(source.TableLabelProps);
        }
        else
        {
            target.TableLabelProps = (global::System.Collections.Generic.List<global::Configurator.Base.Device.TableLabelProps>)null!;
        }

        target.AliasId = source.AliasId;
        target.IgnoreVisibility = source.IgnoreVisibility;
        target.AllowLeadingZeros = source.AllowLeadingZeros;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Description = source.Description;
        target.Tooltip = source.Tooltip;
        // The clone may still share reference-type values, such as Default, EnableOnValues or
        // Condition, with its source, because those were assigned directly.
        return target;
    }
}
