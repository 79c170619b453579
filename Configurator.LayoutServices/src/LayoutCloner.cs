namespace Configurator.LayoutServices;

using System.CodeDom.Compiler;
using System.Linq;
using Base.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Banners;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;

public static partial class LayoutCloner
{
    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    public static MenuItem Clone(MenuItem source)
    {
        var c = new MenuItem
        {
            LocalizationKey = source.LocalizationKey,
            Name = source.Name,
            Description = source.Description,
            Tooltip = source.Tooltip,
            Index = source.Index,
            Visible = source.Visible,
            Frames = MapToListOfFrame(source.Frames),
        };
        return c;
    }

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    public static ManualGeozone Clone(ManualGeozone source) => new ManualGeozone
    {
        Id = source.Id,
        GeozoneName = source.GeozoneName,
        Segments = MapToListOfSegment(source.Segments),
        GeoShape = MapToGeoShape(source.GeoShape),
    };

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    public static Frame Clone(Frame source)
    {
        var c = new Frame
        {
        Type = source.Type,
            Index = source.Index,
            LayoutType = source.LayoutType,
            Orientation = source.Orientation,
            AccordionName = source.AccordionName,
            IoContainerName = source.IoContainerName,
            TurnedOnCount = source.TurnedOnCount,
            TotalCount = source.TotalCount,
            MenuItemName = source.MenuItemName,
            MenuItemLocalizationKey = source.MenuItemLocalizationKey,
            IsDisabled = source.IsDisabled,
            VisibilityDependOnId = source.VisibilityDependOnId,
            VisibilityDependOnValues = source.VisibilityDependOnValues,
            HasGenericTable = source.HasGenericTable,
            DependenceName = source.DependenceName,
            VisibilityDependOn = source.VisibilityDependOn,
            VisibilityDependOnMask = source.VisibilityDependOnMask,
            InvisibilityDependOnValues = source.InvisibilityDependOnValues,
            DisableOnValues = source.DisableOnValues,
            VisibilityDependOnIdDelta = source.VisibilityDependOnIdDelta,
            DependsOnList = source.DependsOnList,
            GoToTooltip = source.GoToTooltip,
            LinkToModal = source.LinkToModal,
            LinkToModalName = source.LinkToModalName,
            AvlId = source.AvlId,
            SwitchId = source.SwitchId,
            SwitchValue = source.SwitchValue,
            SwitchDefaultValue = source.SwitchDefaultValue,
            SwitchOffValue = source.SwitchOffValue,
            SwitchOnValue = source.SwitchOnValue,
            DynamicSwitchId = source.DynamicSwitchId,
            IsHidden = source.IsHidden,
            LocalizationKey = source.LocalizationKey,
            Name = source.Name,
            Description = source.Description,
            Tooltip = source.Tooltip,
        };
        if (source.AccordionProperties != null) {
            c.AccordionProperties = MapToAccordion(source.AccordionProperties);
        }
        else {
            c.AccordionProperties = null;
        }
        if (source.PriorityParameterIds != null) {
            c.PriorityParameterIds = System.Linq.Enumerable.ToList(source.PriorityParameterIds);
        }
        else {
            c.PriorityParameterIds = null;
        }
        if (source.IoContainerProperties != null) {
            c.IoContainerProperties = MapToAccordion(source.IoContainerProperties);
        }
        else {
            c.IoContainerProperties = null;
        }
        c.Blocks = MapToListOfBlock(source.Blocks);
        if (source.LinkBoxes != null) {
            c.LinkBoxes = MapToListOfLinkBox(source.LinkBoxes);
        }
        else {
            c.LinkBoxes = null;
        }
        if (source.NotEmptyDependentItems != null) {
            c.NotEmptyDependentItems = MapToListOfListValue(source.NotEmptyDependentItems);
        }
        else {
            c.NotEmptyDependentItems = null;
        }
        if (source.DependsOnIdsStr != null) {
            c.DependsOnIdsStr = (string[])source.DependsOnIdsStr.Clone();
        }
        else {
            c.DependsOnIdsStr = null;
        }
        if (source.DependsOnIds != null) {
            c.DependsOnIds = (int[])source.DependsOnIds.Clone();
        }
        else {
            c.DependsOnIds = null;
        }
        if (source.ExpressionTree != null) {
            c.ExpressionTree = CloneLogicNode(source.ExpressionTree);
        }
        else {
            c.ExpressionTree = null;
        }
        if (source.Modal != null) {
            c.Modal = Clone(source.Modal);
        }
        else {
            c.Modal = null;
        }
        if (source.SwitchComponent != null) {
            c.SwitchComponent = CloneComponent(source.SwitchComponent);
        }
        else {
            c.SwitchComponent = null;
        }
        if (source.DisabledTooltip != null) {
            c.DisabledTooltip = MapToDisabledTooltip(source.DisabledTooltip);
        }
        else {
            c.DisabledTooltip = null;
        }
        return c;
    }

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static ManualGeofence Clone(ManualGeofence source)
    {
        var c = new ManualGeofence();
        if (source.ManualGeozones != null) {
            c.ManualGeozones = MapToListOfManualGeozone(source.ManualGeozones);
        }
        else {
            c.ManualGeozones = null;
        }
        c.Version = source.Version;
        if (source.ManualGeozoneTemplate != null) {
            c.ManualGeozoneTemplate = Clone(source.ManualGeozoneTemplate);
        }
        else {
            c.ManualGeozoneTemplate = null;
        }
        c.GeofenceTable = MapToGeofenceTable(source.GeofenceTable);
        if (source.FileStructure != null) {
            c.FileStructure = MapToFileStructure(source.FileStructure);
        }
        else {
            c.FileStructure = null;
        }
        return c;
    }

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static Configurator.LayoutModels.Banners.Banner Clone(Configurator.LayoutModels.Banners.Banner source) => new Configurator.LayoutModels.Banners.Banner
    {
        LocalizationKey = source.LocalizationKey,
        Name = source.Name,
        Description = source.Description,
        Tooltip = source.Tooltip,
    };

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static Configurator.LayoutModels.Banners.ErrorBanner Clone(Configurator.LayoutModels.Banners.ErrorBanner source) => new Configurator.LayoutModels.Banners.ErrorBanner
    {
        LocalizationKey = source.LocalizationKey,
        Name = source.Name,
        Description = source.Description,
        Tooltip = source.Tooltip,
    };

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static Configurator.LayoutModels.Banners.SuccessBanner Clone(Configurator.LayoutModels.Banners.SuccessBanner source) => new Configurator.LayoutModels.Banners.SuccessBanner
    {
        LocalizationKey = source.LocalizationKey,
        Name = source.Name,
        Description = source.Description,
        Tooltip = source.Tooltip,
    };

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static Configurator.LayoutModels.Banners.InfoBanner Clone(Configurator.LayoutModels.Banners.InfoBanner source) => new Configurator.LayoutModels.Banners.InfoBanner
    {
        LocalizationKey = source.LocalizationKey,
        Name = source.Name,
        Description = source.Description,
        Tooltip = source.Tooltip,
    };

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static RowBase Clone(RowBase source)
    {
        if (source is null) {
            throw new System.ArgumentNullException(nameof(source));
        }
        return new RowBase
        {
            Components = MapToListOfComponent(source.Components),
            AvlId = source.AvlId,
        };
    }

    [GeneratedCode("Riok.Mapperly", "4.2.1.0")]
    private static global::Configurator.LayoutModels.MirrorComponent Clone(global::Configurator.LayoutModels.MirrorComponent source)
    {
        var target = new global::Configurator.LayoutModels.MirrorComponent
        {
        };

        target.DependenceName = source.DependenceName;
        target.IsHidden = source.IsHidden;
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
            target.ValidationMessageIds = global::System.Linq.Enumerable.ToList(source.ValidationMessageIds);
        }
        else
        {
            target.ValidationMessageIds = null;
        }

        if (source.ValidationMessageParams != null)
        {
            target.ValidationMessageParams = (object[])source.ValidationMessageParams.Clone();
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
            target.DependsOnIdsStr = (string[])source.DependsOnIdsStr.Clone();
        }
        else
        {
            target.DependsOnIdsStr = null;
        }

        if (source.DependsOnIds != null)
        {
            target.DependsOnIds = (int[])source.DependsOnIds.Clone();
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
            target.DependentParameterIds = global::System.Linq.Enumerable.ToList(source.DependentParameterIds);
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
}
