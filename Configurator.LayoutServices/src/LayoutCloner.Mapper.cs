#pragma warning disable CS0618 // Type or member is obsolete
namespace Configurator.LayoutServices
{
    using System.CodeDom.Compiler;
    using Device;
    using LayoutModels;
    using LayoutModels.Collection;
    using LayoutModels.IoItems;
    using LayoutModels.List;

    public static partial class LayoutCloner
    {
        #pragma warning disable
        [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
        private static IoLevel MapToIoLevel(IoLevel source)
        {
            var target = new IoLevel();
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
            if (source.ValidationMessageIds != null)
            {
                target.ValidationMessageIds = System.Linq.Enumerable.ToList(source.ValidationMessageIds);
            }
            else
            {
                target.ValidationMessageIds = null;
            }

            if (source.ValidationMessageParams != null)
            {
                target.ValidationMessageParams = ((object[])source.ValidationMessageParams.Clone());
            }
            else
            {
                target.ValidationMessageParams = null;
            }

            target.RenderType = source.RenderType;
            if (source.ValidationTable != null)
            {
                target.ValidationTable = MapToDictionaryOfStringAndValidationData(source.ValidationTable);
            }
            else
            {
                target.ValidationTable = null;
            }

            target.ValidationMessage = source.ValidationMessage;
            target.TextMask = source.TextMask;
            target.TextWrap = source.TextWrap;
            target.TextMinLength = source.TextMinLength;
            target.TextMaxLength = source.TextMaxLength;
            if (source.CollectionConfig != null)
            {
                target.CollectionConfig = MapToCollectionConfiguration(source.CollectionConfig);
            }
            else
            {
                target.CollectionConfig = null;
            }

            if (source.ListConfig != null)
            {
                target.ListConfig = MapToListConfiguration(source.ListConfig);
            }
            else
            {
                target.ListConfig = null;
            }

            target.ListName = source.ListName;
            target.DependsOnList = source.DependsOnList;
            if (source.NotEmptyDependentItems != null)
            {
                target.NotEmptyDependentItems = MapToListOfListValue(source.NotEmptyDependentItems);
            }
            else
            {
                target.NotEmptyDependentItems = null;
            }

            if (source.DependsOnIdsStr != null)
            {
                target.DependsOnIdsStr = ((string[])source.DependsOnIdsStr.Clone());
            }
            else
            {
                target.DependsOnIdsStr = null;
            }

            if (source.DependsOnIds != null)
            {
                target.DependsOnIds = ((int[])source.DependsOnIds.Clone());
            }
            else
            {
                target.DependsOnIds = null;
            }

            if (source.ExpressionTree != null)
            {
                target.ExpressionTree = CloneLogicNode(source.ExpressionTree);
            }
            else
            {
                target.ExpressionTree = null;
            }

            target.SwitchId = source.SwitchId;
            target.SwitchValue = source.SwitchValue;
            target.SwitchDefaultValue = source.SwitchDefaultValue;
            target.SwitchOffValue = source.SwitchOffValue;
            target.SwitchOnValue = source.SwitchOnValue;
            target.DynamicSwitchId = source.DynamicSwitchId;
            if (source.SwitchComponent != null)
            {
                target.SwitchComponent = CloneComponent(source.SwitchComponent);
            }
            else
            {
                target.SwitchComponent = null;
            }

            if (source.DisabledTooltip != null)
            {
                target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip);
            }
            else
            {
                target.DisabledTooltip = null;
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
                target.DependentParameterIds = System.Linq.Enumerable.ToList(source.DependentParameterIds);
            }
            else
            {
                target.DependentParameterIds = null;
            }

            target.DisableOnValues = source.DisableOnValues;
            target.HiddenByDefault = source.HiddenByDefault;
            if (source.TableLabelProps != null)
            {
                target.TableLabelProps = MapToListOfTableLabelProps(source.TableLabelProps);
            }
            else
            {
                target.TableLabelProps = null;
            }

            target.AliasId = source.AliasId;
            target.IgnoreVisibility = source.IgnoreVisibility;
            target.AllowLeadingZeros = source.AllowLeadingZeros;
            target.LocalizationKey = source.LocalizationKey;
            target.Name = source.Name;
            target.Description = source.Description;
            target.Tooltip = source.Tooltip;
            return target;
        }

        [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
        private static IoCustom MapToIoCustom(IoCustom source)
        {
            var target = new IoCustom();
            target.Offset = source.Offset;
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
            if (source.ValidationMessageIds != null)
            {
                target.ValidationMessageIds = System.Linq.Enumerable.ToList(source.ValidationMessageIds);
            }
            else
            {
                target.ValidationMessageIds = null;
            }

            if (source.ValidationMessageParams != null)
            {
                target.ValidationMessageParams = ((object[])source.ValidationMessageParams.Clone());
            }
            else
            {
                target.ValidationMessageParams = null;
            }

            target.RenderType = source.RenderType;
            if (source.ValidationTable != null)
            {
                target.ValidationTable = MapToDictionaryOfStringAndValidationData(source.ValidationTable);
            }
            else
            {
                target.ValidationTable = null;
            }

            target.ValidationMessage = source.ValidationMessage;
            target.TextMask = source.TextMask;
            target.TextWrap = source.TextWrap;
            target.TextMinLength = source.TextMinLength;
            target.TextMaxLength = source.TextMaxLength;
            if (source.CollectionConfig != null)
            {
                target.CollectionConfig = MapToCollectionConfiguration(source.CollectionConfig);
            }
            else
            {
                target.CollectionConfig = null;
            }

            if (source.ListConfig != null)
            {
                target.ListConfig = MapToListConfiguration(source.ListConfig);
            }
            else
            {
                target.ListConfig = null;
            }

            target.ListName = source.ListName;
            target.DependsOnList = source.DependsOnList;
            if (source.NotEmptyDependentItems != null)
            {
                target.NotEmptyDependentItems = MapToListOfListValue(source.NotEmptyDependentItems);
            }
            else
            {
                target.NotEmptyDependentItems = null;
            }

            if (source.DependsOnIdsStr != null)
            {
                target.DependsOnIdsStr = ((string[])source.DependsOnIdsStr.Clone());
            }
            else
            {
                target.DependsOnIdsStr = null;
            }

            if (source.DependsOnIds != null)
            {
                target.DependsOnIds = ((int[])source.DependsOnIds.Clone());
            }
            else
            {
                target.DependsOnIds = null;
            }

            if (source.ExpressionTree != null)
            {
                target.ExpressionTree = CloneLogicNode(source.ExpressionTree);
            }
            else
            {
                target.ExpressionTree = null;
            }

            target.SwitchId = source.SwitchId;
            target.SwitchValue = source.SwitchValue;
            target.SwitchDefaultValue = source.SwitchDefaultValue;
            target.SwitchOffValue = source.SwitchOffValue;
            target.SwitchOnValue = source.SwitchOnValue;
            target.DynamicSwitchId = source.DynamicSwitchId;
            if (source.SwitchComponent != null)
            {
                target.SwitchComponent = CloneComponent(source.SwitchComponent);
            }
            else
            {
                target.SwitchComponent = null;
            }

            if (source.DisabledTooltip != null)
            {
                target.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip);
            }
            else
            {
                target.DisabledTooltip = null;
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
                target.DependentParameterIds = System.Linq.Enumerable.ToList(source.DependentParameterIds);
            }
            else
            {
                target.DependentParameterIds = null;
            }

            target.DisableOnValues = source.DisableOnValues;
            target.HiddenByDefault = source.HiddenByDefault;
            if (source.TableLabelProps != null)
            {
                target.TableLabelProps = MapToListOfTableLabelProps(source.TableLabelProps);
            }
            else
            {
                target.TableLabelProps = null;
            }

            target.AliasId = source.AliasId;
            target.IgnoreVisibility = source.IgnoreVisibility;
            target.AllowLeadingZeros = source.AllowLeadingZeros;
            target.LocalizationKey = source.LocalizationKey;
            target.Name = source.Name;
            target.Description = source.Description;
            target.Tooltip = source.Tooltip;
            return target;
        }

        [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
        private static System.Collections.Generic.List<IoCustom> MapToListOfIoCustom(System.Collections.Generic.IReadOnlyCollection<IoCustom> source)
        {
            var target = new System.Collections.Generic.List<IoCustom>(source.Count);
            foreach (var item in source)
            {
                target.Add(MapToIoCustom(item));
            }

            return target;
        }
    }
}
#pragma warning restore
