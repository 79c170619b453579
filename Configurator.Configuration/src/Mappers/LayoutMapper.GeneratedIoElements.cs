using System.CodeDom.Compiler;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.List;

namespace Configurator.Configuration.Mappers;

public partial class LayoutMapper : ILayoutMapper
{
    
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private Configurator.LayoutModels.IoItems.IoText Map(global::MetadataGenerator.Models.Base.Io.IoText source)
    {
        Configurator.LayoutModels.IoItems.IoText target = new Configurator.LayoutModels.IoItems.IoText();
        target.ParameterId = source.ParameterId;
        target.GeofenceId = source.GeofenceId;
        if (source.Default != null)
        {
            target.Default = source.Default;
        }
        target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)source.ComponentType;
        target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)source.ParameterType;
        target.AvlId = source.AvlId;
        target.Label = source.Label;
        target.Min = ParseStringToDoubleInvariant(source.Min);
        target.Max = ParseStringToDoubleInvariant(source.Max);
        target.MinId = source.MinId;
        target.MaxId = source.MaxId;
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
        if (source.TextMinLength != null)
        {
            target.TextMinLength = int.Parse(source.TextMinLength);
        }
        if (source.TextMaxLength != null)
        {
            target.TextMaxLength = int.Parse(source.TextMaxLength);
        }
        if (source.CollectionConfig != null)
        {
            target.CollectionConfig = MapToCollectionConfiguration(source.CollectionConfig);
        }
        else
        {
            target.CollectionConfig = null!;
        }
        if (source.ListConfig != null)
        {
            target.ListConfig = Map(source.ListConfig);
        }
        else
        {
            target.ListConfig = null!;
        }
        target.DependsOnList = source.DependsOnList;
        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        if (source.SwitchComponent != null)
        {
            target.SwitchComponent = MapToComponent(source.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = null!;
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
    private Configurator.LayoutModels.IoItems.IoCanId Map(global::MetadataGenerator.Models.Base.Io.IoCanId source)
    {
        Configurator.LayoutModels.IoItems.IoCanId target = new Configurator.LayoutModels.IoItems.IoCanId();
        target.ParameterId = source.ParameterId;
        target.GeofenceId = source.GeofenceId;
        if (source.Default != null)
        {
            target.Default = source.Default;
        }
        target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)source.ComponentType;
        target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)source.ParameterType;
        target.AvlId = source.AvlId;
        target.Label = source.Label;
        target.Min = ParseStringToDoubleInvariant(source.Min);
        target.Max = ParseStringToDoubleInvariant(source.Max);
        target.MinId = source.MinId;
        target.MaxId = source.MaxId;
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
        if (source.TextMinLength != null)
        {
            target.TextMinLength = int.Parse(source.TextMinLength);
        }
        if (source.TextMaxLength != null)
        {
            target.TextMaxLength = int.Parse(source.TextMaxLength);
        }
        if (source.CollectionConfig != null)
        {
            target.CollectionConfig = MapToCollectionConfiguration(source.CollectionConfig);
        }
        else
        {
            target.CollectionConfig = null!;
        }
        if (source.ListConfig != null)
        {
            target.ListConfig = Map(source.ListConfig);
        }
        else
        {
            target.ListConfig = null!;
        }
        target.DependsOnList = source.DependsOnList;
        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        if (source.SwitchComponent != null)
        {
            target.SwitchComponent = MapToComponent(source.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = null!;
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
    private Configurator.LayoutModels.IoItems.IoCustom Map(global::MetadataGenerator.Models.Base.Io.IoCustom source)
    {
        Configurator.LayoutModels.IoItems.IoCustom target = new Configurator.LayoutModels.IoItems.IoCustom();
        target.Offset = source.Offset;
        target.ParameterId = source.ParameterId;
        target.GeofenceId = source.GeofenceId;
        if (source.Default != null)
        {
            target.Default = source.Default;
        }
        target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)source.ComponentType;
        target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)source.ParameterType;
        target.AvlId = source.AvlId;
        target.Label = source.Label;
        target.Min = ParseStringToDoubleInvariant(source.Min);
        target.Max = ParseStringToDoubleInvariant(source.Max);
        target.MinId = source.MinId;
        target.MaxId = source.MaxId;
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
        if (source.TextMinLength != null)
        {
            target.TextMinLength = int.Parse(source.TextMinLength);
        }
        if (source.TextMaxLength != null)
        {
            target.TextMaxLength = int.Parse(source.TextMaxLength);
        }
        if (source.CollectionConfig != null)
        {
            target.CollectionConfig = MapToCollectionConfiguration(source.CollectionConfig);
        }
        else
        {
            target.CollectionConfig = null!;
        }
        if (source.ListConfig != null)
        {
            target.ListConfig = Map(source.ListConfig);
        }
        else
        {
            target.ListConfig = null!;
        }
        target.DependsOnList = source.DependsOnList;
        target.SwitchId = source.SwitchId;
        target.SwitchValue = source.SwitchValue;
        target.SwitchDefaultValue = source.SwitchDefaultValue;
        target.SwitchOffValue = source.SwitchOffValue;
        target.SwitchOnValue = source.SwitchOnValue;
        target.DynamicSwitchId = source.DynamicSwitchId;
        if (source.SwitchComponent != null)
        {
            target.SwitchComponent = MapToComponent(source.SwitchComponent);
        }
        else
        {
            target.SwitchComponent = null!;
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
}
