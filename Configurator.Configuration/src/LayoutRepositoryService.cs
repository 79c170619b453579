/*
 * Loads layout objects (menu items, frames, the device guide) from the data service and refreshes
 * their parameter components before returning them as Results. Every refresh follows the same
 * order: collect parameter ids from the components, fetch their contexts with dependencies, write
 * the latest values, then adjust switchable elements. Menu items also get per-frame counts of
 * enabled features, computed from the stored frame rather than the refreshed one. Missing data
 * becomes a failed Result with a resource message instead of null.
 */
using Configurator.Base.Configuration;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Helpers;
using Configurator.StaticResources;
using Configurator.Shared.Web;

namespace Configurator.Configuration;

/// <summary>
/// Provides access to menu items and frames from the a database
/// </summary>
public class LayoutRepositoryService
{
    private readonly IComponentsUpdater _componentsUpdater;

    private readonly IDataService _dataService;
    private readonly IDeviceGuideUpdater _deviceGuideUpdater;

    public LayoutRepositoryService(IDataService dataService, IComponentsUpdater componentsUpdater,
        IDeviceGuideUpdater deviceGuideUpdater)
    {
        _componentsUpdater = componentsUpdater;
        _deviceGuideUpdater = deviceGuideUpdater;
        _dataService = dataService;
    }

    /// <summary>
    /// Gets a desired menu item from the database by menu item id and if exists, update all parameter components which it
    /// contains.
    /// </summary>
    /// <param name="id">Menu item id</param>
    /// <param name="frameIndex"> The index of the child element in the frame element.</param>
    public async Task<Result<MenuItem>> GetMenuItemFromDbAsync(int configurationId, int id, int frameIndex)
    {
        var menuItem = await _dataService.GetMenuItemAsync(configurationId, id, frameIndex);
        if (menuItem == null)
        {
            return Result.Fail<MenuItem>(Resources.MenuItemNotFound);
        }

        var parametersIds = menuItem.FindAllComponents().Select(element => element.ParameterId).ToList();
        var parametersContextWithDependencies =
            await _dataService.GetParameterContextsWithDependenciesAsync(configurationId, parametersIds);

        // Values are written first and switchable elements adjusted second, both from the same
        // context set; ordering and feature counting then run on the updated item.
        _componentsUpdater.UpdateLayoutElementWithLatestValues(menuItem, parametersContextWithDependencies);
        _componentsUpdater.AdjustSwitchObjects(menuItem.FindAllSwitchableElements(), parametersContextWithDependencies);

        menuItem.OrderComponents();

        // Sets TurnedOnCount and TotalCount on every frame of the item, awaiting each frame in
        // turn.
        await CountEnabledFeaturesAsync(configurationId, menuItem);
        return Result.Ok(menuItem);
    }

    /// <summary>
    /// Gets a desired frame item with specific id on item position, so frame element and everything what is it
    /// containing. Updates all parameter components which it contains.
    /// </summary>
    /// <param name="menuItemId">Menu item index</param>
    /// <param name="frameIndex">The index of the child element in the frame element.</param>
    /// <returns> FrameElement in interactive object</returns>
    public async Task<Result<Frame>> GetFrameItemFromDbAsync(int menuItemId, int frameIndex)
    {
        // Always reads from the fixed configuration id in ConfigurationConstants, not one supplied
        // by the caller.
        var frame = await _dataService.GetFrameItemAsync(ConfigurationConstants.ConfigurationId, menuItemId,
            frameIndex);

        if (frame == null)
        {
            return Result.Fail<Frame>(Resources.FrameItemNotFound);
        }

        await UpdateAllParameterComponentsAsync(frame);

        frame.OrderComponents();
        // After ordering, every IoRow in the frame has its IoItem and CanItem cleared, so callers
        // receive rows without those references.
        var ioRows = frame.FindAllElements<IoRow>();
        foreach (var row in ioRows)
        {
            row.IoItem = null;
            row.CanItem = null;
        }

        return Result.Ok(frame);
    }

    /// <summary>
    /// Gets a desired device guide item and updates all frame components in all steps
    /// </summary>
    /// <param name="configurationId">Configuration Id</param>
    public async Task<Result<DeviceGuide>> GetDeviceGuideAsync(int configurationId)
    {
        var deviceGuide = await _dataService.GetDeviceGuideAsync(configurationId);

        if (deviceGuide == null)
        {
            return Result.Fail<DeviceGuide>(Resources.DeviceGuideNotFound);
        }

        // The guide is returned as loaded; no component refresh happens here.
        return Result.Ok(deviceGuide);
    }

    /// <summary>
    /// Sets a specific step as completed
    /// </summary>
    /// <param name="configurationId">Configuration id</param>
    /// <param name="stepIndex">The index of the step</param>
    /// <returns>Result</returns>
    public async Task<Result> SetGuideStepAsCompletedAsync(int configurationId, int stepIndex)
    {
        var deviceGuideResult = await GetDeviceGuideAsync(configurationId);
        if (deviceGuideResult.IsFailure)
        {
            // The failure Result from the lookup is passed through unchanged.
            return deviceGuideResult;
        }

        var deviceGuide = deviceGuideResult.Value;
        _deviceGuideUpdater.SetStepAsCompleted(deviceGuide, stepIndex);

        // The step is marked in memory on the loaded guide, so the whole guide is written back to
        // persist it.
        await _dataService.SetDeviceGuideAsync(deviceGuide);

        return Result.Ok();
    }

    private async Task UpdateAllParameterComponentsAsync(Frame frame)
    {
        // Geofence frames get a second pass keyed by string parameter ids after the integer-id
        // pass.
        await UpdateParameterComponentsAsync(frame);

        if (frame.Type == FrameType.Geofence)
        {
            UpdateGeofenceComponents(frame);
        }
    }

    private async Task UpdateParameterComponentsAsync(Frame frame)
    {
        var parametersIds = frame.FindAllComponents().Select(element => element.ParameterId).ToList();
        var parameterContextsWithDependencies =
            await _dataService.GetParameterContextsWithDependenciesAsync(
                ConfigurationConstants.ConfigurationId, parametersIds);

        _componentsUpdater.UpdateLayoutElementWithLatestValues(frame, parameterContextsWithDependencies);
        _componentsUpdater.AdjustSwitchObjects(frame.FindAllSwitchableElements(), parameterContextsWithDependencies);
    }

    private void UpdateGeofenceComponents(Frame frame)
    {
        // Only components with a non-empty string id are included; the lookup below is synchronous
        // and takes no configuration id.
        var stringParamIds = frame
            .FindAllComponents(element => !string.IsNullOrEmpty(element.GetParameterId<string>()))
            .Select(element => element.GetParameterId<string>()).ToArray();

        var geofenceParamsWithDependencies =
            _dataService.GetParameterContextsWithDependencies(stringParamIds);

        _componentsUpdater.UpdateLayoutElementWithLatestValues(frame, geofenceParamsWithDependencies);
        _componentsUpdater.AdjustSwitchObjects(frame.FindAllSwitchableElements(), geofenceParamsWithDependencies);
    }

    /// <summary>
    /// Gets the translatable names of the frames that belong to a given menu item index.
    /// </summary>
    public async Task<Result<TranslatableName[]>> GetTranslatedMenuFrameInfosAsync(int menuItemIndex)
    {
        var rawFrames = await _dataService.GetMenuItemFramesAsync(menuItemIndex);

        // An empty frame list is reported as a missing menu item.
        if (rawFrames.Count == 0)
        {
            return Result.Fail<TranslatableName[]>(Resources.MenuItemNotFound);
        }

        // Each stored frame becomes a TranslatableName carrying its localization key, name and
        // index.
        return Result.Ok(rawFrames.Select(frame => new TranslatableName(frame.LocalizationKey, frame.Name, frame.Index))
            .ToArray());
    }

    private async Task CountEnabledFeaturesAsync(int configurationId, MenuItem menuItem)
    {
        foreach (var frame in menuItem.Frames)
        {
            await CountEnabledFeaturesAsync(frame, configurationId, menuItem.Index);
        }
    }

    private async Task CountEnabledFeaturesAsync(Frame frame, int configurationId, int menuItemIndex)
    {
        // Re-reads the stored frame by menu index and frame index. Its SwitchId and elements drive
        // the counts, while the results are written to the frame passed in.
        var rawFrame = await _dataService.GetFrameItemAsync(configurationId, menuItemIndex, frame.Index);

        if (rawFrame.SwitchId > 0)
        {
            var parameterContext = await _dataService.GetParameterContextAsync(configurationId, rawFrame.SwitchId);
            // ?? binds tighter than ?:, so a missing context counts as off and the frame is either
            // 1 of 1 or 0 of 1.
            frame.TurnedOnCount = parameterContext?.IsParameterOn() ?? false ? 1 : 0;
            frame.TotalCount = 1;
            return;
        }

        var parameterIds = Array.Empty<int>();
        var paramStringIds = Array.Empty<string>();

        // Each geofence row contributes its Shape.Enable switch under both an int and a string id.
        // The total is the table's row capacity, not its current row count.
        var geofence = rawFrame.FindElement<BaseManualGeofence>();
        if (geofence?.GeofenceTable != null)
        {
            var switches = geofence.GeofenceTable.Rows.Select(row => row.Shape.Enable).ToArray();
            parameterIds = switches.Select(row => row.GetParameterId<int>()).ToArray();
            paramStringIds = switches.Select(row => row.GetParameterId<string>()).ToArray();

            frame.TotalCount = geofence.GeofenceTable.MaxRowsCount;
        }

        var customScenarios = rawFrame.FindAllElements<Configurator.LayoutModels.CustomScenario.CustomScenario>();
        if (customScenarios.Any())
        {
            // Custom scenarios replace any int ids gathered above with the positive SwitchId of
            // each block; the string ids from a geofence stay.
            parameterIds = rawFrame.Blocks.Where(block => block.SwitchId > 0).Select(block => block.SwitchId)
                .ToArray();
        }

        var tables = rawFrame.FindAllElements<GenericTable>().ToArray();
        if (tables.Length > 0)
        {
            // Generic tables override the int ids again, and their row switch ids are also kept as
            // the frame's priority parameters.
            parameterIds = tables.SelectMany(table => table.GetRowSwitchParameterIds()).ToArray();
            frame.PriorityParameterIds = parameterIds;
        }

        var parameterContexts = _dataService.GetParameterContexts(parameterIds);

        var paramStringContexts = _dataService.GetParameterContexts(paramStringIds);

        // The turned-on count sums enabled parameters from both lookups. Example: a table with
        // three row switches, two of them on, gives TurnedOnCount 2 and, with no earlier total,
        // TotalCount 3.
        frame.TurnedOnCount = parameterContexts.Values.Count(param => param.IsParameterOn()) +
                              paramStringContexts.Values.Count(param => param.IsParameterOn());

        // Falls back to the int id count only when no positive total was set, so a positive
        // geofence MaxRowsCount is kept.
        if (frame.TotalCount is null or <= 0)
        {
            frame.TotalCount = parameterIds.Length;
        }
    }
}
