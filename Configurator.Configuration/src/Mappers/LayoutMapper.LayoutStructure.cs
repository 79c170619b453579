using Configurator.Base.Device;
using Configurator.Configuration.Extensions;
using Configurator.Configuration.Helpers;
using Configurator.Configuration.LayoutModifiers;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Banners;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.EcoCalculatorModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.ScheduleModels;
using Configurator.LayoutModels.Slider;
using Configurator.LayoutModels.Table;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Helpers;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Layout.Banners;
using MetadataGenerator.Models.Layout.EcoCalculatorModels;
using MetadataGenerator.Models.Layout.Geofence;
using MetadataGenerator.Models.Layout.ScheduleModels;
using Microsoft.Extensions.Logging;
using Riok.Mapperly.Abstractions;
using System;
using System.Linq;
using IoItem = Configurator.LayoutModels.IoItems.IoItem;

namespace Configurator.Configuration.Mappers;

public partial class LayoutMapper : ILayoutMapper
{
    #region Methods (forward declaration)

    /// <summary>
    /// Generated IoRow mapping. PinInfo has no source and is left unset.
    /// </summary>
    [MapperIgnoreTarget(nameof(IoRow.PinInfo))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.GenericTable.IoRow.IoItem), nameof(IoRow.IoItem))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.GenericTable.IoRow.CanItem), nameof(IoRow.CanItem))]
    private partial IoRow Map(MetadataGenerator.Models.Layout.GenericTable.IoRow source);

    /// <summary>
    /// Generated component mapping for table labels. Min, Max and Increment are parsed from strings
    /// with the invariant culture, so "0.5" reads the same under any UI culture.
    /// </summary>
    [MapperIgnoreTarget(nameof(LayoutModels.Component.IsCheckable))]
    [MapProperty(nameof(TableLabel.Min), nameof(LayoutModels.Component.Min), Use = nameof(ParseStringToDoubleInvariant))]
    [MapProperty(nameof(TableLabel.Max), nameof(LayoutModels.Component.Max), Use = nameof(ParseStringToDoubleInvariant))]
    [MapProperty(nameof(TableLabel.MinId), nameof(LayoutModels.Component.MinId))]
    [MapProperty(nameof(TableLabel.MaxId), nameof(LayoutModels.Component.MaxId))]
    [MapProperty(nameof(TableLabel.Increment), nameof(LayoutModels.Component.Increment), Use = nameof(ParseStringToDoubleInvariant))]
    [MapProperty(nameof(TableLabel.Label), nameof(LayoutModels.Component.Label))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.HiddenByDefault), nameof(LayoutModels.Component.HiddenByDefault))]
    [MapProperty(nameof(TableLabel.TableLabelProps), nameof(LayoutModels.Component.TableLabelProps))]
    [MapProperty(nameof(TableLabel.AliasId), nameof(LayoutModels.Component.AliasId))]
    [MapProperty(nameof(TableLabel.Default), nameof(LayoutModels.Component.Default))]
    private partial LayoutModels.Component Map(TableLabel source);

    /// <summary>
    /// Maps the specified tabs source object and its contained tab items to a new instance of the target object.
    /// </summary>
    /// <remarks>If the source object's tab items collection is not null, each tab item is mapped to the
    /// corresponding target tab item collection. This method is typically used to convert between data transfer
    /// objects and domain models.</remarks>
    /// <param name="source">The source object containing tab items to map. Cannot be null. If the tab items collection is null, the target
    /// object's tab items collection will not be set.</param>
    /// <returns>A new instance of the target object with its tab items mapped from the specified source.</returns>
    [MapperIgnoreTarget(nameof(LayoutModels.Tabs.DependenceName))]
    [MapProperty(nameof(LayoutModels.Tabs.TabItems), nameof(LayoutModels.Tabs.TabItems))]
    private partial LayoutModels.Tabs Map(MetadataGenerator.Models.Layout.Tabs source);

    /// <summary>
    /// Maps a <see cref="Tab"/> object from its source representation to a new instance in the target format.
    /// </summary>
    /// <remarks>This method is typically used to convert data between different layers or representations of
    /// tab objects. The mapping is defined for specific properties such as <see cref="Segment.Component"/>,
    /// <see cref="Segment.GroupBox"/>, <see cref="Segment.Modal"/>, <see cref="Segment.EcoCalculator"/>,
    /// <see cref="Segment.Schedule"/>, <see cref="Segment.PasswordBox"/>, <see cref="Segment.RangeSlider"/>,
    /// <see cref="Segment.IOItem"/>, <see cref="Segment.CanItem"/>, <see cref="Segment.Table"/>, and
    /// <see cref="Segment.LinkBox"/>. Only properties supported by the mapping are copied; others are ignored.</remarks>
    /// <param name="source">The source object containing tab and segment data to map. Cannot be null.</param>
    /// <returns>A new <see cref="Tab"/> instance populated with values from the specified source object.</returns>
    [MapperIgnoreTarget(nameof(LayoutModels.Tab.DependenceName))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Component), nameof(LayoutModels.Tab.Component))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.GroupBox), nameof(LayoutModels.Tab.GroupBox))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Modal), nameof(LayoutModels.Tab.Modal))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.EcoCalculator), nameof(LayoutModels.Tab.EcoCalculator))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Schedule), nameof(LayoutModels.Tab.Schedule))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.PasswordBox), nameof(LayoutModels.Tab.PasswordBox))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.RangeSlider), nameof(LayoutModels.Tab.RangeSlider))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.IOItem), nameof(LayoutModels.Tab.IoItem))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.CanItem), nameof(LayoutModels.Tab.CanItem))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Table), nameof(LayoutModels.Tab.Table))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.LinkBox), nameof(LayoutModels.Tab.LinkBox))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.ManualGeofence), nameof(LayoutModels.Tab.ManualGeofence))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Button), nameof(LayoutModels.Tab.Button))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.UIWidget), nameof(LayoutModels.Tab.UIWidget))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.CustomScenario), nameof(LayoutModels.Tab.CustomScenario))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Weekdays), nameof(LayoutModels.Tab.Weekdays))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Tabs), nameof(LayoutModels.Tab.Tabs))]
    private partial LayoutModels.Tab Map(MetadataGenerator.Models.Layout.Tab source);

    #endregion

    /// <summary>
    /// Entry point that turns generator layout metadata into the tool's layout model. ControllerId
    /// and FileId are left unset for the caller, and the generator's Version becomes Version.
    /// Returns a failed result instead of throwing.
    /// </summary>
    [MapperIgnoreTarget(nameof(LayoutModels.Layout.ControllerId))]
    [MapperIgnoreTarget(nameof(LayoutModels.Layout.FileId))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.Origin))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.Style))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.LayoutVariante))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.AndroidDeviceArchitecture))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.AndroidDeviceModel))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.FirmwareVersion))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.LastUpdate))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.MinimumAppReleaseVersion))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.DeviceFamily))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.MenuItems), nameof(LayoutModels.Layout.MenuItems))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.LayoutMetadata.Version), nameof(LayoutModels.Layout.Version))]
    public Result<LayoutModels.Layout> MapLayoutWithMetadata(LayoutMetadata src)
    {
        // Declared outside the try so the successful result can be returned after the catch; every
        // path that reaches the return has assigned it inside the try.
        LayoutModels.Layout res;
        try
        {
            // The resolver is chosen per device family before mapping starts, because the
            // generated and user mappings invoked by Map(src) read this field; swapping the order
            // would map with the resolver left over from a previous layout.
            _ioParameterIdsResolver = IoParameterIdsResolverFactory.GetResolver(src.DeviceFamily);

            res = Map(src);
            // Menu items are numbered 0, 1, 2… in source order after the whole tree is mapped,
            // because Index is ignored by the generated menu item mapping. Three menu items get
            // indices 0, 1 and 2.
            var index = 0;
            foreach (var item in res.MenuItems)
            {
                item.Index = index++;
            }
        }
        catch (Exception e)
        {
            // Any exception from the resolver lookup or from any nested mapping ends here, so one
            // bad element fails the whole layout rather than producing a partial one.
            _logger.LogError(e, "An error occurred while trying to map the layout");
            // Only the exception message reaches the caller; the stack trace is kept in the log
            // entry above.
            return Result.Fail<LayoutModels.Layout>(e.Message);
        }

        return Result.Ok(res);
    }

    #region Methods

    [MapperIgnoreTarget(nameof(LayoutModels.MenuItem.Index))]
    [MapperIgnoreTarget(nameof(LayoutModels.MenuItem.MenuType))]
    [MapperIgnoreTarget(nameof(LayoutModels.MenuItem.DependenceName))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.ModelBases.LayoutBase.SortIndex))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.MenuItem.InternalAliases))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.MenuItem.IsRemovable))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.MenuItem.Accordions), nameof(LayoutModels.MenuItem.Accordions))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.MenuItem.Banners), nameof(LayoutModels.MenuItem.Banners))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.MenuItem.Aliases), nameof(LayoutModels.MenuItem.DefaultComponents))]
    private partial LayoutModels.MenuItem Map(MetadataGenerator.Models.Layout.MenuItem src);

    /// <summary>
    /// Builds a menu item from the generated mapping, then numbers its frames and derives their
    /// dependence names. Frames are ignored as a target here and InternalAliases feed Aliases.
    /// </summary>
    [MapperIgnoreTarget(nameof(LayoutModels.MenuItem.Frames))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.MenuItem.InternalAliases), nameof(LayoutModels.MenuItem.Aliases))]
    private LayoutModels.MenuItem MapToMenuItem(MetadataGenerator.Models.Layout.MenuItem src)
    {
        var res = Map(src);
        // The localization key is the source Name, not a value carried over by the generated
        // mapping.
        res.LocalizationKey = src.Name;
        // Frames are numbered before unnecessary frames are removed, so the remaining frames can
        // keep gaps in their indices. Frames at 0, 1 and 2 with the middle one removed leave
        // indices 0 and 2.
        var index = 0;
        foreach (var frame in res.Frames)
        {
            frame.Index = index++;
            // The dependence name combines the frame's localization key with its index, so two
            // frames sharing a key still get distinct names.
            frame.DependenceName = SlugGenerator.Generate(frame.LocalizationKey, frame.Index.ToString());
        }

        // Removal runs before the containing menu item name is set, so only the frames that remain
        // are tagged.
        MenuItemAfterMaps.RemoveUnnecessaryFrames(res.Frames);
        MenuItemAfterMaps.SetFramesContainingMenuItemName(res);
        return res;
    }

    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Accordion.AliasId))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Accordion.Name), nameof(LayoutModels.Accordion.LocalizationKey))]
    [MapperIgnoreTarget(nameof(LayoutModels.Accordion.IsNotNullOrEmpty))]
    private partial LayoutModels.Accordion Map(MetadataGenerator.Models.Layout.Accordion src);

    /// <summary>
    /// Maps the specified accordion source object to a new instance and sets its localization key from the
    /// source's name.
    /// </summary>
    /// <param name="src">The accordion source object to map. Cannot be null.</param>
    /// <returns>An accordion instance with its properties set based on the source object.</returns>
    [UserMapping(Default = true)]
    private LayoutModels.Accordion MapToAccordion(MetadataGenerator.Models.Layout.Accordion src)
    {
        // Name is also mapped to LocalizationKey by attribute; it is set again here so the key
        // always follows Name.
        var res = Map(src);
        res.LocalizationKey = src.Name;
        return res;
    }

    /// <summary>
    /// Generated frame mapping. The runtime state flags IsOffline, IsReadOnly, IsActive,
    /// IsManualGeofenceFrame and IsLocked are ignored here.
    /// </summary>
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Frame.InternalAlias))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.Loginwindow), nameof(LayoutModels.Frame.IsLoginWindow))]
    [MapperIgnoreTarget(nameof(LayoutModels.Frame.IsOffline))]
    [MapperIgnoreTarget(nameof(LayoutModels.Frame.IsReadOnly))]
    [MapperIgnoreTarget(nameof(LayoutModels.Frame.IsActive))]
    [MapperIgnoreTarget(nameof(LayoutModels.Frame.IsManualGeofenceFrame))]
    [MapperIgnoreTarget(nameof(LayoutModels.Frame.IsLocked))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.HiddenByDefault), nameof(LayoutModels.Frame.HiddenByDefault))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.DisableValidation), nameof(LayoutModels.Frame.DisableValidation))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.DisableScheduleMode), nameof(LayoutModels.Frame.DisableScheduleMode))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.DisableGeofenceMode), nameof(LayoutModels.Frame.DisableGeofenceMode))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.DisableResetImportFactory), nameof(LayoutModels.Frame.DisableResetImportFactory))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.DisableChanges), nameof(LayoutModels.Frame.DisableChanges))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.OnApplyChangesCleanUpParameterCache), nameof(LayoutModels.Frame.OnApplyChangesCleanUpParameterCache))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Frame.ExcludeFromConverterAllTables), nameof(LayoutModels.Frame.ExcludeFromConverterAllTables))]
    private partial LayoutModels.Frame Map(MetadataGenerator.Models.Layout.Frame src);

    /// <summary>
    /// Manual geofence frames map without their geofence references and default geofence.
    /// </summary>
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Frame.ManualGeofenceReferences))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Frame.DefaultManualGeofence))]
    private partial Configurator.LayoutModels.Frame Map(MetadataGenerator.Models.Layout.Geofence.ManualGeofenceFrame src);

    [UserMapping(Default = true)]
    private LayoutModels.Frame MapToFrame(MetadataGenerator.Models.Layout.Frame src)
    {
        // Blocks are numbered in source order, and each dependence name combines its localization
        // key with its index, the same way frame names are built.
        var res = Map(src);
        var index = 0;
        foreach (var block in res.Blocks)
        {
            block.Index = index++;
            block.DependenceName = SlugGenerator.Generate(block.LocalizationKey, block.Index.ToString());
        }

        // This runs after blocks are mapped, so the switchable items it inspects already exist.
        GenericAfterMaps.MarkFirstSwitchableItemAsDisabled(res);
        // A frame's dependence name is its Name alone, unlike blocks and frames within a menu
        // item, which append their index.
        res.DependenceName = res.Name;
        // Searches the whole mapped subtree, so a generic table nested at any depth sets this
        // flag.
        res.HasGenericTable = res.FindAllElements<LayoutModels.GenericTable.GenericTable>().Any();
        return res;
    }

    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Block.InternalAlias))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Block.ListConfig), nameof(LayoutModels.Block.ListConfig))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Block.DisableValidation), nameof(LayoutModels.Block.DisableValidation))]
    private partial LayoutModels.Block Map(MetadataGenerator.Models.Layout.Block src);

    [UserMapping(Default = true)]
    private LayoutModels.Block MapToBlock(MetadataGenerator.Models.Layout.Block src)
    {
        var res = Map(src);
        // The localization key is set before the segments are numbered; the segment indices 0, 1,
        // 2… follow source order.
        res.LocalizationKey = src.Name;
        var index = 0;
        foreach (var segment in res.Segments)
        {
            segment.Index = index++;
        }

        // Applied per block after the segments exist; frames and group boxes apply the same step
        // at their own level.
        GenericAfterMaps.MarkFirstSwitchableItemAsDisabled(res);
        return res;
    }

    #endregion

    /// <summary>
    /// Maps a <see cref="Segment"/> object from its source representation to a new instance in the target format.
    /// </summary>
    /// <remarks>This method is typically used to convert data between different layers or representations of
    /// tab objects. The mapping is defined for specific properties such as <see cref="Segment.Component"/>,
    /// <see cref="Segment.GroupBox"/>, <see cref="Segment.Modal"/>, <see cref="Segment.EcoCalculator"/>,
    /// <see cref="Segment.Schedule"/>, <see cref="Segment.PasswordBox"/>, <see cref="Segment.RangeSlider"/>,
    /// <see cref="Segment.IOItem"/>, <see cref="Segment.CanItem"/>, <see cref="Segment.Table"/>, and
    /// <see cref="Segment.LinkBox"/>. Only properties supported by the mapping are copied; others are ignored.</remarks>
    /// <param name="src">The source object containing tab and segment data to map. Cannot be null.</param>
    /// <returns>A new <see cref="Segment"/> instance populated with values from the specified source object.</returns>
    [MapperIgnoreTarget(nameof(LayoutModels.Segment.RatioExponent))]
    [MapperIgnoreTarget(nameof(LayoutModels.Segment.IsRange))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.IOItem), nameof(LayoutModels.Segment.IoItem))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.GroupBox), nameof(LayoutModels.Segment.GroupBox))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Modal), nameof(LayoutModels.Segment.Modal))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.EcoCalculator), nameof(LayoutModels.Segment.EcoCalculator))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Schedule), nameof(LayoutModels.Segment.Schedule))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.PasswordBox), nameof(LayoutModels.Segment.PasswordBox))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.RangeSlider), nameof(LayoutModels.Segment.RangeSlider))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.BluetoothView), nameof(LayoutModels.Segment.BluetoothView))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.CanItem), nameof(LayoutModels.Segment.CanItem))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Table), nameof(LayoutModels.Segment.Table))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.LinkBox), nameof(LayoutModels.Segment.LinkBox))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Label), nameof(LayoutModels.Segment.Label))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.ManualGeofence), nameof(LayoutModels.Segment.ManualGeofence))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Button), nameof(LayoutModels.Segment.Button))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.UIWidget), nameof(LayoutModels.Segment.UIWidget))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.CustomScenario), nameof(LayoutModels.Segment.CustomScenario))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.GenericTable), nameof(LayoutModels.Segment.GenericTable))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Tabs), nameof(LayoutModels.Segment.Tabs))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.Weekdays), nameof(LayoutModels.Segment.Weekdays))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.Segment.InlineComponents), nameof(LayoutModels.Segment.InlineComponents))]
    private partial LayoutModels.Segment Map(MetadataGenerator.Models.Layout.Segment src);

    /// <summary>
    /// The non-null entry point throws ArgumentNullException on null instead of passing null into
    /// the generated mapping.
    /// </summary>
    private LayoutModels.Segment MapToSegment(MetadataGenerator.Models.Layout.Segment src)
    {
        ArgumentNullException.ThrowIfNull(src);
        return MapToSegment2(src);
    }

    /// <summary>
    /// The nullable variant returns null for a missing segment rather than throwing.
    /// </summary>
    private LayoutModels.Segment? MapToSegment1(MetadataGenerator.Models.Layout.Segment? src)
    {
        if (src == null)
        {
            return null;
        }

        return MapToSegment2(src);
    }

    [UserMapping(Default = true)]
    private LayoutModels.Segment MapToSegment2(MetadataGenerator.Models.Layout.Segment src)
    {
        var res = Map(src);
        // Weekdays is optional on a segment; when it is present, its entries are numbered from 0
        // in order.
        if (res.Weekdays != null)
        {
            // set index
            var index = 0;
            foreach (var wd in res.Weekdays)
            {
                wd.Index = index++;
            }
        }

        return res;
    }

    [MapProperty(nameof(MetadataGenerator.Models.Layout.GroupPanel.Components), nameof(LayoutModels.GroupBox.Components))]
    [MapProperty(nameof(MetadataGenerator.Models.Layout.GroupPanel.LinkBox), nameof(LayoutModels.GroupBox.LinkBox))]
    [MapperIgnoreTarget(nameof(LayoutModels.GroupBox.CanItem))]
    [MapperIgnoreTarget(nameof(LayoutModels.GroupBox.IoItem))]
    [MapperIgnoreSource(nameof(GroupPanel.AliasId))]
    [MapperIgnoreSource(nameof(GroupPanel.CanItem))]
    [MapperIgnoreSource(nameof(GroupPanel.IOItem))]
    private partial LayoutModels.GroupBox Map(MetadataGenerator.Models.Layout.GroupPanel src);

    [UserMapping(Default = true)]
    private Configurator.LayoutModels.GroupBox MapToGroupBox(MetadataGenerator.Models.Layout.GroupPanel src)
    {
        // The first switchable item is marked disabled once the group box's components are mapped.
        var grp =  Map(src);
        GenericAfterMaps.MarkFirstSwitchableItemAsDisabled(grp);
        return grp;
    }

    // link box
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.LinkBox.Name))]
    [MapperIgnoreTarget(nameof(LayoutModels.Search.LinkBox.LocalizationKey))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Localized.AliasId))]
    private partial Configurator.LayoutModels.Search.LinkBox Map(MetadataGenerator.Models.Layout.LinkBox src);

    /// <summary>
    /// Forwards to MapToLinkBox so callers get the same localization key handling.
    /// </summary>
    private Configurator.LayoutModels.Search.LinkBox MapToLinkBox1(MetadataGenerator.Models.Layout.LinkBox src)
    {
        return MapToLinkBox(src);
    }

    /// <summary>
    /// Maps the specified <see cref="LinkBox"/> source object to a new <see cref="LayoutModels.Search.LinkBox"/> instance and sets its localization key.
    /// </summary>
    /// <param name="src">The source <see cref="LinkBox"/> object to map. Cannot be null.</param>
    /// <returns>A new <see cref="LayoutModels.Search.LinkBox"/> instance with properties mapped from the source and its localization key set to the source <see cref="LinkBox"/>'s name.</returns>
    [UserMapping(Default = true)]
    private LayoutModels.Search.LinkBox MapToLinkBox(MetadataGenerator.Models.Layout.LinkBox src)
    {
        var res = Map(src);
        res.LocalizationKey = src.Name;
        return res;
    }

    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Banners.Banner.Name))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.Banners.Banner.AliasId))]
    [MapperIgnoreTarget(nameof(LayoutModels.Banners.Banner.LocalizationKey))]
    private partial Configurator.LayoutModels.Banners.Banner Map(MetadataGenerator.Models.Layout.Banners.Banner src);

    /// <summary>
    /// Maps the specified banner source object to its corresponding layout model and sets its localization key.
    /// </summary>
    /// <remarks>If the input is a recognized error, success, or info banner, the method uses a more specific
    /// mapping for better property fidelity. For all other banners, a generic mapping is used. The localization key is
    /// always set to the source banner's name after mapping.</remarks>
    /// <param name="src">The banner source object to map. Can be an ErrorBanner, SuccessBanner, InfoBanner, or a generic Banner instance.
    /// Cannot be null.</param>
    /// <returns>A Banner instance that represents the mapped layout model, including the localization key from the source
    /// banner.</returns>
    [UserMapping(Default = true)]
    private Configurator.LayoutModels.Banners.Banner MapToBanner(MetadataGenerator.Models.Layout.Banners.Banner src)
    {
        // Each specific banner type uses its own generated mapping so that subtype properties are
        // kept; any other banner falls back to the base mapping.
        Configurator.LayoutModels.Banners.Banner res = src switch
        {
            MetadataGenerator.Models.Layout.Banners.ErrorBanner errorBanner => Map(errorBanner),
            MetadataGenerator.Models.Layout.Banners.SuccessBanner successBanner => Map(successBanner),
            MetadataGenerator.Models.Layout.Banners.InfoBanner infoBanner => Map(infoBanner),
            _ => Map(src)
        };
        // Name is ignored as a source for every banner mapping, so the key has to be set here for
        // every branch.
        res.LocalizationKey = src.Name;
        return res;
    }

    [MapperIgnoreTarget(nameof(LayoutModels.EcoCalculatorModels.EcoCalculator.LocalizationKey))]
    private partial LayoutModels.EcoCalculatorModels.EcoCalculator Map(MetadataGenerator.Models.Layout.EcoCalculatorModels.EcoCalculator src);

    /// <summary>
    /// Maps an EcoCalculator object to a new instance of its target model, setting the localization key from the
    /// source.
    /// </summary>
    /// <param name="src">The source EcoCalculator object to map. Cannot be null.</param>
    /// <returns>A new EcoCalculator instance with properties mapped from the source and its localization key set to the
    /// source's name.</returns>
    [UserMapping(Default = true)]
    private LayoutModels.EcoCalculatorModels.EcoCalculator MapToEcoCalculator(MetadataGenerator.Models.Layout.EcoCalculatorModels.EcoCalculator src)
    {
        // This covers the same localization issue that the comment below describes.
        var res = Map(src);
        // fix localization key as metadata generation is using ecoCalculator.Name for all localization entries not ecoCalculator.LocalizationKey
        res.LocalizationKey = src.Name;
        return res;
    }


    /// <summary>
    /// The Interval and Thumb overloads can serve this slider's nested members of those
    /// types.
    /// </summary>
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.SliderModels.RangeSlider.Name))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.SliderModels.RangeSlider.AliasId))]
    [MapperIgnoreTarget(nameof(Configurator.LayoutModels.Slider.RangeSlider.LocalizationKey))]
    [MapperIgnoreTarget(nameof(Configurator.LayoutModels.Slider.RangeSlider.IsRange))]
    private partial Configurator.LayoutModels.Slider.RangeSlider Map(MetadataGenerator.Models.Layout.SliderModels.RangeSlider src);

    [UserMapping(Default = true)]
    private Configurator.LayoutModels.Slider.RangeSlider MapToRangeSlider(MetadataGenerator.Models.Layout.SliderModels.RangeSlider src)
    {
        // Intervals and thumbs are numbered separately, each starting at 0. Two intervals and
        // three thumbs get 0–1 and 0–2.
        var rs = Map(src);
        rs.LocalizationKey = src.Name;
        // set index
        var index = 0;
        foreach (var interval in rs.Intervals)
        {
            interval.Index = index++;
        }

        // The counter resets so thumb indices do not continue from the interval count.
        index = 0;
        foreach (var thumb in rs.Thumbs)
        {
            thumb.Index = index++;
        }

        return rs;
    }

    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.SliderModels.Interval.Name))]
    [MapperIgnoreTarget(nameof(Configurator.LayoutModels.Slider.Interval.LocalizationKey))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.SliderModels.Interval.AliasId))]
    private partial Configurator.LayoutModels.Slider.Interval Map(MetadataGenerator.Models.Layout.SliderModels.Interval src);

    [UserMapping(Default = true)]
    private Configurator.LayoutModels.Slider.Interval MapToInterval(MetadataGenerator.Models.Layout.SliderModels.Interval src)
    {
        var res = Map(src);
        res.LocalizationKey = src.Name;
        return res;
    }

    /// <summary>
    /// The settings, weekday and start-settings overloads can serve this schedule's nested members
    /// of those types.
    /// </summary>
    [MapperIgnoreTarget(nameof(LayoutModels.ScheduleModels.Schedule.LocalizationKey))]
    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.ScheduleModels.Schedule.DefaultReference))]
    private partial LayoutModels.ScheduleModels.Schedule Map(MetadataGenerator.Models.Layout.ScheduleModels.Schedule src);

    [UserMapping(Default = true)]
    private LayoutModels.ScheduleModels.Schedule MapToSchedule(MetadataGenerator.Models.Layout.ScheduleModels.Schedule src)
    {
        // Weekdays inside a schedule are numbered from 0 in order after the key is fixed.
        var res = Map(src);
        // fix localization key as metadata generation is using schedule.Name for all localization entries not schedule.LocalizationKey
        res.LocalizationKey = src.Name;
        // set index
        var index = 0;
        foreach (var weekday in res.Weekdays)
        {
            weekday.Index = index++;
        }
        return res;
    }

    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.ScheduleModels.Weekday.AliasId))]
    [MapperIgnoreTarget(nameof(LayoutModels.ScheduleModels.Weekday.LocalizationKey))]
    private partial LayoutModels.ScheduleModels.Weekday Map(MetadataGenerator.Models.Layout.ScheduleModels.Weekday src);

    [UserMapping(Default = true)]
    private LayoutModels.ScheduleModels.Weekday MapToWeekday(MetadataGenerator.Models.Layout.ScheduleModels.Weekday src)
    {
        var res = Map(src);
        // fix localization key as metadata generation is using weekday.Name for all localization entries not weekday.LocalizationKey
        res.LocalizationKey = src.Name;
        return res;
    }

    [MapperIgnoreSource(nameof(MetadataGenerator.Models.Layout.ScheduleModels.ScheduleStartSettings.AliasId))]
    [MapperIgnoreTarget(nameof(LayoutModels.ScheduleModels.ScheduleStartSettings.LocalizationKey))]
    private partial LayoutModels.ScheduleModels.ScheduleStartSettings Map(MetadataGenerator.Models.Layout.ScheduleModels.ScheduleStartSettings src);

    [UserMapping(Default = true)]
    private LayoutModels.ScheduleModels.ScheduleStartSettings MapToScheduleStartSettings(MetadataGenerator.Models.Layout.ScheduleModels.ScheduleStartSettings src)
    {
        var res = Map(src);
        // fix localization key as metadata generation is using Setting.Name for all localization entries not Setting.LocalizationKey
        res.LocalizationKey = src.Name;
        return res;
    }

    [UserMapping(Default = true)]
    private LayoutModels.ScheduleModels.ScheduleEndSettings MapToScheduleEndSettings(MetadataGenerator.Models.Layout.ScheduleModels.ScheduleEndSettings src)
    {
        var res = Map(src);
        // fix localization key as metadata generation is using Setting.Name for all localization entries not Setting.LocalizationKey
        res.LocalizationKey = src.Name;
        return res;
    }

    [UserMapping(Default = true)]
    private LayoutModels.Table.TableControl MapToTableControl(MetadataGenerator.Models.Base.Table.TableControl src)
    {
        // The generated mapping ignores IsWriteToDevice, IsNonEditable and CanBeExportedToReport
        // as targets, so these are filled afterwards from the source table control.
        var tableControl = Map(src);
        ComponentAfterMaps.UpdateTableControl(src, tableControl);
        return tableControl;
    }

    [UserMapping(Default = true)]
    private LayoutModels.Table.Column MapToColumn(MetadataGenerator.Models.Base.Table.Column src)
    {
        var column = Map(src);
        // When Label is null, the column's mapped Name is used as the key instead.
        column.LocalizationKey = src.Label ?? column.Name;
        // set index
        var index = 0;
        // Every component in a column gets its position and the column's key, so each cell can be
        // localized through its column.
        foreach (var component in column.Components)
        {
            component.Index = index++;
            component.ColumnLocalizationKey = column.LocalizationKey;
        }
        return column;
    }

    /// <summary>
    /// Maps the configuration in the specified collection configuration source to a new instance of the
    /// CollectionConfiguration type.
    /// </summary>
    /// <remarks>This method is typically used to convert data between different representations of collection
    /// configuration, such as when loading configuration from an external source into an application's domain
    /// model.</remarks>
    /// <param name="src">The collection configuration source object containing the configuration data to map. Cannot be null.</param>
    /// <returns>A new CollectionConfiguration instance populated with values from the specified source object.</returns>
    [UserMapping(Default = true)]
    internal LayoutModels.Collection.CollectionConfiguration MapToCollectionConfiguration(MetadataGenerator.Models.Collections.CollectionConfiguration src)
    {
        // Collection names are set on the contained items after the whole configuration is mapped.
        var configuration = Map(src);
        ComponentAfterMaps.SetContainingCollectionNames(configuration);
        return configuration;
    }

    [UserMapping(Default = true)]
    private LayoutModels.Collection.CollectionItem MapToCollectionItem(MetadataGenerator.Models.Collections.CollectionItem src)
    {
        var item = Map(src);
        // Collection items take their localization key from Text; Text itself is ignored as a
        // mapping source.
        item.LocalizationKey = src.Text;
        return item;
    }

    /// <summary>
    /// Forwards to MapToComponent so callers get the same component handling.
    /// </summary>
    private LayoutModels.Component MapToComponent1(MetadataGenerator.Models.Base.Component src)
    {
        return MapToComponent(src);
    }
}
