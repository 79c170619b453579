using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.ScheduleModels;
using Configurator.LayoutModels.Table;
using MetadataGenerator.Models.Layout.ModelBases;
using MetadataGenerator.Models.Layout.ScheduleModels;
using CollectionItem = MetadataGenerator.Models.Collections.CollectionItem;
using ModelCollectionItem = Configurator.LayoutModels.Collection.CollectionItem;
using Layout = Configurator.LayoutModels.Layout;
using ModelTableControl = Configurator.LayoutModels.Table.TableControl;
using Localized = Configurator.LayoutModels.Localization.Localized;
using ModelColumn = Configurator.LayoutModels.Table.Column;
using TableControl = MetadataGenerator.Models.Base.Table.TableControl;
using ModelListConfig = Configurator.LayoutModels.List.ListConfiguration;
using ModelMirrorComponent = Configurator.LayoutModels.MirrorComponent;
using Riok.Mapperly.Abstractions;
using Column = MetadataGenerator.Models.Base.Table.Column;
using Component = MetadataGenerator.Models.Base.Component;

namespace Configurator.Configuration.Mappers;

public partial class LayoutMapper : ILayoutMapper
{
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.ScheduleModels.ScheduleEndSettings Map(MetadataGenerator.Models.Layout.ScheduleModels.ScheduleEndSettings source)
    {
        var target = new Configurator.LayoutModels.ScheduleModels.ScheduleEndSettings();
        if(source.Month != null)
        {
            target.Month = this.MapToComponent(source.Month);
        }
        else
        {
            target.Month = null;
        }
        if(source.Week != null)
        {
            target.Week = this.MapToComponent(source.Week);
        }
        else
        {
            target.Week = null;
        }
        if(source.Day != null)
        {
            target.Day = this.MapToComponent(source.Day);
        }
        else
        {
            target.Day = null;
        }
        if(source.Time != null)
        {
            target.Time = this.MapToComponent(source.Time);
        }
        else
        {
            target.Time = null;
        }
        target.Name = source.Name;
        target.Description = source.Description;
        return target;
    }

    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.Table.TableControl Map(MetadataGenerator.Models.Base.Table.TableControl source)
    {
        var target = new Configurator.LayoutModels.Table.TableControl();
        if(source.Columns != null)
        {
            target.Columns = this.MapToListOfColumn(source.Columns);
        }
        target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)source.ComponentType;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Tooltip = source.Tooltip;
        return target;
    }

    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.Table.Column Map(MetadataGenerator.Models.Base.Table.Column source)
    {
        var target = new Configurator.LayoutModels.Table.Column();
        if(source.Components != null)
        {
            target.Components = this.MapToListOfComponent1(source.Components);
        }
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Tooltip = source.Tooltip;
        return target;
    }

    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.Collection.CollectionConfiguration Map(MetadataGenerator.Models.Collections.CollectionConfiguration source)
    {
        var target = new Configurator.LayoutModels.Collection.CollectionConfiguration();
        target.Name = source.Name;
        target.CollectionType = (Configurator.LayoutModels.Enums.ParameterType)source.CollectionType;
        if(source.ButtonsInRow != null)
        {
            target.ButtonsInRow = int.Parse(source.ButtonsInRow);
        }
        target.Mask = source.Mask;
        target.SortBy = (Configurator.LayoutModels.Collection.SortRule)source.SortBy;
        if(source.InheritanceOrder != null)
        {
            target.InheritanceOrder = source.InheritanceOrder;
        }
        target.CollectionItems = this.MapToListOfCollectionItem(source.CollectionItems);
        return target;
    }

    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.Collection.CollectionItem Map(MetadataGenerator.Models.Collections.CollectionItem source) => new Configurator.LayoutModels.Collection.CollectionItem
    {
        Text = source.Text,
        Value = source.Value,
        IsInvisible = source.IsInvisible,
        VisibilityDependOn = source.VisibilityDependOn,
        VisibilityDependOnId = source.VisibilityDependOnId,
        VisibilityDependOnValues = source.VisibilityDependOnValues,
        DisableOnValues = source.DisableOnValues,
        VisibilityDependOnMask = source.VisibilityDependOnMask,
        InvisibilityDependOnValues = source.InvisibilityDependOnValues,
        VisibilityDependOnIdDelta = source.VisibilityDependOnIdDelta,
        DependsOnList = source.DependsOnList,
        GoToTooltip = source.GoToTooltip
    };

    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.Component Map(MetadataGenerator.Models.Base.Component source)
    {
        var target = new Configurator.LayoutModels.Component();
        target.ParameterId = source.ParameterId;
        target.GeofenceId = source.GeofenceId;
        if(source.Default != null)
        {
            target.Default = source.Default;
        }
        target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)source.ComponentType;
        target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)source.ParameterType;
        target.AvlId = source.AvlId;
        target.Label = source.Label;
        target.Min = ParseStringToDoubleInvariant(source.Min);
        target.Max = ParseStringToDoubleInvariant(source.Max);
        target.MinId = new System.Nullable<int>(source.MinId);
        target.MaxId = new System.Nullable<int>(source.MaxId);
        target.Increment = ParseStringToDoubleInvariant(source.Increment);
        target.Units = source.Units;
        target.Guid = source.Guid;
        target.VisibilityDependOnId = source.VisibilityDependOnId;
        target.VisibilityDependOnValues = source.VisibilityDependOnValues;
        target.VisibilityDependOn = source.VisibilityDependOn;
        target.InvisibilityDependOnValues = source.InvisibilityDependOnValues;
        target.VisibilityDependOnMask = source.VisibilityDependOnMask;
        target.VisibilityDependOnIdDelta = source.VisibilityDependOnIdDelta;
        target.Feature = source.Feature;
        target.Validate = source.Validate;
        target.ValidationDependsOn = source.ValidationDependsOn;
        target.TextMask = source.TextMask;
        target.TextWrap = source.TextWrap;
        if(source.TextMinLength != null)
        {
            target.TextMinLength = int.Parse(source.TextMinLength);
        }
        if(source.TextMaxLength != null)
        {
            target.TextMaxLength = int.Parse(source.TextMaxLength);
        }
        if(source.CollectionConfig != null)
        {
            target.CollectionConfig = this.MapToCollectionConfiguration(source.CollectionConfig);
        }
        else
        {
            target.CollectionConfig = null;
        }
        if(source.ListConfig != null)
        {
            target.ListConfig = this.Map(source.ListConfig);
        }
        else
        {
            target.ListConfig = null;
        }
        target.DependsOnList = source.DependsOnList;
        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        if(source.SwitchComponent != null)
        {
            target.SwitchComponent = this.MapToComponent(source.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = null;
        }
        target.GoToTooltip = source.GoToTooltip;
        target.EnableOnValues = source.EnableOnValues;
        target.Orientation = source.Orientation;
        target.SourceBindToList = source.SourceBindToList;
        target.Placeholder = source.Placeholder;
        target.CollectionType = source.CollectionType;
        target.CollectionStyle = source.CollectionStyle;
        target.IoType = source.IoType;
        target.Condition = source.Condition;
        target.Switch = source.Switch;
        target.ValueConverter = source.ValueConverter;
        target.DisableOnValues = source.DisableOnValues;
        target.AliasId = source.AliasId;
        target.AllowLeadingZeros = source.AllowLeadingZeros;
        target.LocalizationKey = source.LocalizationKey;
        target.Name = source.Name;
        target.Tooltip = source.Tooltip;
        return target;
    }

    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.MirrorComponent Map(MetadataGenerator.Models.Base.MirrorComponent src)
    {
        var target = new Configurator.LayoutModels.MirrorComponent();
        target.ParameterId = src.ParameterId;
        target.GeofenceId = src.GeofenceId;
        target.ContainerId = src.ContainerId;
        if(src.Default != null)
        {
            target.Default = src.Default;
        }
        target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)src.ComponentType;
        target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)src.ParameterType;
        target.AvlId = src.AvlId;
        target.Label = src.Label;
        target.Min = ParseStringToDoubleInvariant(src.Min);
        target.Max = ParseStringToDoubleInvariant(src.Max);
        target.MinId = new System.Nullable<int>(src.MinId);
        target.MaxId = new System.Nullable<int>(src.MaxId);
        target.Increment = ParseStringToDoubleInvariant(src.Increment);
        target.Units = src.Units;
        target.Guid = src.Guid;
        target.VisibilityDependOnId = src.VisibilityDependOnId;
        target.VisibilityDependOnValues = src.VisibilityDependOnValues;
        target.VisibilityDependOn = src.VisibilityDependOn;
        target.InvisibilityDependOnValues = src.InvisibilityDependOnValues;
        target.VisibilityDependOnMask = src.VisibilityDependOnMask;
        target.VisibilityDependOnIdDelta = src.VisibilityDependOnIdDelta;
        target.Feature = src.Feature;
        target.Validate = src.Validate;
        target.ValidationDependsOn = src.ValidationDependsOn;
        target.TextMask = src.TextMask;
        target.TextWrap = src.TextWrap;
        if(src.TextMinLength != null)
        {
            target.TextMinLength = int.Parse(src.TextMinLength);
        }
        if(src.TextMaxLength != null)
        {
            target.TextMaxLength = int.Parse(src.TextMaxLength);
        }
        if(src.CollectionConfig != null)
        {
            target.CollectionConfig = this.MapToCollectionConfiguration(src.CollectionConfig);
        }
        else
        {
            target.CollectionConfig = null;
        }
        if(src.ListConfig != null)
        {
            target.ListConfig = this.Map(src.ListConfig);
        }
        else
        {
            target.ListConfig = null;
        }
        target.DependsOnList = src.DependsOnList;
        target.SwitchId = src.SwitchId;
        target.SwitchValue = src.SwitchValue;
        target.SwitchDefaultValue = src.SwitchDefaultValue;
        target.SwitchOffValue = src.SwitchOffValue;
        target.SwitchOnValue = src.SwitchOnValue;
        target.DynamicSwitchId = src.DynamicSwitchId;
        if(src.SwitchComponent != null)
        {
            target.SwitchComponent = this.MapToComponent(src.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = null;
        }
        target.GoToTooltip = src.GoToTooltip;
        target.EnableOnValues = src.EnableOnValues;
        target.Orientation = src.Orientation;
        target.SourceBindToList = src.SourceBindToList;
        target.Placeholder = src.Placeholder;
        target.CollectionType = src.CollectionType;
        target.CollectionStyle = src.CollectionStyle;
        target.IoType = src.IoType;
        target.Condition = src.Condition;
        target.Switch = src.Switch;
        target.ValueConverter = src.ValueConverter;
        target.DisableOnValues = src.DisableOnValues;
        target.AliasId = src.AliasId;
        target.AllowLeadingZeros = src.AllowLeadingZeros;
        target.LocalizationKey = src.LocalizationKey;
        target.Name = src.Name;
        target.Tooltip = src.Tooltip;
        return target;
    }

    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.Component Map(MetadataGenerator.Models.Base.TimePicker src)
    {
        var target = new Configurator.LayoutModels.Component();
        target.ParameterId = src.ParameterId;
        target.GeofenceId = src.GeofenceId;
        if(src.Default != null)
        {
            target.Default = src.Default;
        }
        target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)src.ComponentType;
        target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)src.ParameterType;
        target.AvlId = src.AvlId;
        target.Label = src.Label;
        target.Min = ParseStringToDoubleInvariant(src.Min);
        target.Max = ParseStringToDoubleInvariant(src.Max);
        target.MinId = new System.Nullable<int>(src.MinId);
        target.MaxId = new System.Nullable<int>(src.MaxId);
        target.Increment = ParseStringToDoubleInvariant(src.Increment);
        target.Units = src.Units;
        target.Guid = src.Guid;
        target.VisibilityDependOnId = src.VisibilityDependOnId;
        target.VisibilityDependOnValues = src.VisibilityDependOnValues;
        target.VisibilityDependOn = src.VisibilityDependOn;
        target.InvisibilityDependOnValues = src.InvisibilityDependOnValues;
        target.VisibilityDependOnMask = src.VisibilityDependOnMask;
        target.VisibilityDependOnIdDelta = src.VisibilityDependOnIdDelta;
        target.Feature = src.Feature;
        target.Validate = src.Validate;
        target.ValidationDependsOn = src.ValidationDependsOn;
        target.TextMask = src.TextMask;
        target.TextWrap = src.TextWrap;
        if(src.TextMinLength != null)
        {
            target.TextMinLength = int.Parse(src.TextMinLength);
        }
        if(src.TextMaxLength != null)
        {
            target.TextMaxLength = int.Parse(src.TextMaxLength);
        }
        if(src.CollectionConfig != null)
        {
            target.CollectionConfig = this.MapToCollectionConfiguration(src.CollectionConfig);
        }
        else
        {
            target.CollectionConfig = null;
        }
        if(src.ListConfig != null)
        {
            target.ListConfig = this.Map(src.ListConfig);
        }
        else
        {
            target.ListConfig = null;
        }
        target.DependsOnList = src.DependsOnList;
        target.SwitchId = src.SwitchId;
        target.SwitchValue = src.SwitchValue;
        target.SwitchDefaultValue = src.SwitchDefaultValue;
        target.SwitchOffValue = src.SwitchOffValue;
        target.SwitchOnValue = src.SwitchOnValue;
        target.DynamicSwitchId = src.DynamicSwitchId;
        if(src.SwitchComponent != null)
        {
            target.SwitchComponent = this.MapToComponent(src.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = null;
        }
        target.GoToTooltip = src.GoToTooltip;
        target.EnableOnValues = src.EnableOnValues;
        target.Orientation = src.Orientation;
        target.SourceBindToList = src.SourceBindToList;
        target.Placeholder = src.Placeholder;
        target.CollectionType = src.CollectionType;
        target.CollectionStyle = src.CollectionStyle;
        target.IoType = src.IoType;
        target.Condition = src.Condition;
        target.Switch = src.Switch;
        target.ValueConverter = src.ValueConverter;
        target.DisableOnValues = src.DisableOnValues;
        target.AliasId = src.AliasId;
        target.AllowLeadingZeros = src.AllowLeadingZeros;
        target.LocalizationKey = src.LocalizationKey;
        target.Name = src.Name;
        target.Tooltip = src.Tooltip;
        return target;
    }
}
