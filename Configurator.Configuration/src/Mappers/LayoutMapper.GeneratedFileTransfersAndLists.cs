using System.CodeDom.Compiler;

namespace Configurator.Configuration.Mappers
{
    public partial class LayoutMapper : ILayoutMapper
    {
        [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
        private Configurator.LayoutModels.InlineComponents Map(MetadataGenerator.Models.Layout.InlineComponents src)
        {
            var target = new global::Configurator.LayoutModels.InlineComponents() {
                Components = MapToListOfComponent1(src.Components),
                ParameterId = src.ParameterId,
                GeofenceId = src.GeofenceId
            };
            if (src.Default != null)
            {
                target.Default = src.Default;
            }

            target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)src.ComponentType;
            target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)src.ParameterType;
            target.AvlId = src.AvlId;
            target.Label = src.Label;
            target.Min = ParseStringToDoubleInvariant(src.Min);
            target.Max = ParseStringToDoubleInvariant(src.Max);
            target.MinId = src.MinId;
            target.MaxId = src.MaxId;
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
            if (src.TextMinLength != null)
            {
                target.TextMinLength = global::System.Int32.Parse(src.TextMinLength);
            }

            if (src.TextMaxLength != null)
            {
                target.TextMaxLength = global::System.Int32.Parse(src.TextMaxLength);
            }

            if (src.CollectionConfig != null)
            {
                target.CollectionConfig = MapToCollectionConfiguration(src.CollectionConfig);
            }
            else
            {
                target.CollectionConfig = null;
            }

            if (src.ListConfig != null)
            {
                target.ListConfig = Map(src.ListConfig);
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
            if (src.SwitchComponent != null)
            {
                target.SwitchComponent = MapToComponent(src.SwitchComponent);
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
        private Configurator.LayoutModels.FileTransfer Map(MetadataGenerator.Models.Base.FileTransfer src)
        {
            var target = new global::Configurator.LayoutModels.FileTransfer();
            if (src.FileName != null)
            {
                target.FileName = src.FileName;
            }

            target.Path = src.Path;
            target.AllowDelete = src.AllowDelete;
            target.TransferType = (Configurator.LayoutModels.Enums.TransferTypes)src.TransferType;
            target.SupportedFormats = src.SupportedFormats;
            target.ParameterId = src.ParameterId;
            target.GeofenceId = src.GeofenceId;
            if (src.Default != null)
            {
                target.Default = src.Default;
            }

            target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)src.ComponentType;
            target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)src.ParameterType;
            target.AvlId = src.AvlId;
            target.Label = src.Label;
            target.Min = ParseStringToDoubleInvariant(src.Min);
            target.Max = ParseStringToDoubleInvariant(src.Max);
            target.MinId = src.MinId;
            target.MaxId = src.MaxId;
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
            if (src.TextMinLength != null)
            {
                target.TextMinLength = global::System.Int32.Parse(src.TextMinLength);
            }

            if (src.TextMaxLength != null)
            {
                target.TextMaxLength = global::System.Int32.Parse(src.TextMaxLength);
            }

            if (src.CollectionConfig != null)
            {
                target.CollectionConfig = MapToCollectionConfiguration(src.CollectionConfig);
            }
            else
            {
                target.CollectionConfig = null;
            }

            if (src.ListConfig != null)
            {
                target.ListConfig = Map(src.ListConfig);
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
            if (src.SwitchComponent != null)
            {
                target.SwitchComponent = MapToComponent(src.SwitchComponent);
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
        private Configurator.LayoutModels.TypedFileTransfer Map(MetadataGenerator.Models.Base.TypedFileTransfer src)
        {
            var target = new global::Configurator.LayoutModels.TypedFileTransfer() {
                FileType = (Configurator.LayoutModels.Enums.FileType)src.FileType,
                MaxItemCount = src.MaxItemCount,
                Wildcards = src.Wildcards
            };
            if (src.DataTypes != null)
            {
                target.DataTypes = MapToListOfFileDataType(src.DataTypes);
            }
            else
            {
                target.DataTypes = null;
            }

            if (src.FileName != null)
            {
                target.FileName = src.FileName;
            }

            target.Path = src.Path;
            target.AllowDelete = src.AllowDelete;
            target.TransferType = (Configurator.LayoutModels.Enums.TransferTypes)src.TransferType;
            target.SupportedFormats = src.SupportedFormats;
            target.ParameterId = src.ParameterId;
            target.GeofenceId = src.GeofenceId;
            if (src.Default != null)
            {
                target.Default = src.Default;
            }

            target.ComponentType = (Configurator.LayoutModels.Enums.ComponentType)src.ComponentType;
            target.ParameterType = (Configurator.LayoutModels.Enums.ParameterType)src.ParameterType;
            target.AvlId = src.AvlId;
            target.Label = src.Label;
            target.Min = ParseStringToDoubleInvariant(src.Min);
            target.Max = ParseStringToDoubleInvariant(src.Max);
            target.MinId = src.MinId;
            target.MaxId = src.MaxId;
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
            if (src.TextMinLength != null)
            {
                target.TextMinLength = global::System.Int32.Parse(src.TextMinLength);
            }

            if (src.TextMaxLength != null)
            {
                target.TextMaxLength = global::System.Int32.Parse(src.TextMaxLength);
            }

            if (src.CollectionConfig != null)
            {
                target.CollectionConfig = MapToCollectionConfiguration(src.CollectionConfig);
            }
            else
            {
                target.CollectionConfig = null;
            }

            if (src.ListConfig != null)
            {
                target.ListConfig = Map(src.ListConfig);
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
            if (src.SwitchComponent != null)
            {
                target.SwitchComponent = MapToComponent(src.SwitchComponent);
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
        private global::Configurator.LayoutModels.List.ListConfiguration Map(global::MetadataGenerator.Models.Lists.ListConfiguration source)
        {
            var target = new global::Configurator.LayoutModels.List.ListConfiguration();
            if (source.Name != null)
            {
                target.Name = source.Name;
            }

            target.StartId = source.StartId;
            target.StartIdSecond = source.StartIdSecond;
            target.NumberOfItems = source.NumberOfItems;
            target.NumberOfItemsSecond = source.NumberOfItemsSecond;
            target.ListType = (Configurator.LayoutModels.Enums.ParameterType)source.ListType;
            target.Mask = source.Mask;
            target.TextMaxLength = source.TextMaxLength;
            target.Validate = source.Validate;
            target.ValueConverter = source.ValueConverter;
            target.Default = source.Default;
            target.IsComponentComposite = source.IsComponentComposite;
            if (source.Components != null)
            {
                target.Components = MapToListOfComponent1(source.Components);
            }
            else
            {
                target.Components = null;
            }

            return target;
        }

        [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
        private global::Configurator.LayoutModels.Geofence.Table.GeofenceRow Map(global::MetadataGenerator.Models.Layout.Geofence.GeofenceRow source)
        {
            var target = new global::Configurator.LayoutModels.Geofence.Table.GeofenceRow() {
                Name = source.Name,
                GeozoneId = source.GeozoneId,
                Shape = source.Shape == null ? throw new global::System.ArgumentNullException(nameof(source.Shape)) : Map(source.Shape),
                VisibilityDependOn = source.VisibilityDependOn,
                VisibilityDependOnId = source.VisibilityDependOnId,
                VisibilityDependOnValues = source.VisibilityDependOnValues,
                VisibilityDependOnMask = source.VisibilityDependOnMask,
                InvisibilityDependOnValues = source.InvisibilityDependOnValues,
                DisableOnValues = source.DisableOnValues,
                VisibilityDependOnIdDelta = source.VisibilityDependOnIdDelta,
                DependsOnList = source.DependsOnList,
                GenerateEvent = source.GenerateEvent != null
                    ? MapToComponent(source.GenerateEvent)
                    : null,
                Priority = source.Priority != null
                    ? MapToComponent(source.Priority)
                    : null,
                AllParameters = MapToDictionaryOfStringAndString(source.AllParameters),
                ValuesToDisplay = MapGeofenceValuesToDisplay(source.ValuesToDisplay)
            };
            return target;
        }
    }
}
