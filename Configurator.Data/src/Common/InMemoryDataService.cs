using Configurator.Base.Configuration;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.Search;
using Configurator.LayoutServices;
using Configurator.LayoutServices.Helpers;
using Configurator.ParameterEditor.Helpers;
using Configurator.ParameterEditor.Models.Parameters;
using EnsureThat;

namespace Configurator.Data.Common;

/// <summary>
/// Keeps one device configuration in the data store. A store holds a single configuration, so every
/// configuration id reads that one; inserting another replaces it.
/// </summary>
public class InMemoryDataService : IDataService
{
    private readonly IDeviceGuideUpdater _deviceGuideUpdater;

    /// <summary>
    /// This constructor leaves DataStore unset, so a derived class must assign it before any other
    /// member runs; Configuration and the device guide members read it without a check.
    /// </summary>
    public InMemoryDataService(IDeviceGuideUpdater deviceGuideUpdater)
    {
        _deviceGuideUpdater = EnsureArg6.IsNotNull(deviceGuideUpdater);
    }

    public InMemoryDataService(IDataStore dataStore, IDeviceGuideUpdater deviceGuideUpdater) : this(deviceGuideUpdater)
    {
        DataStore = EnsureArg6.IsNotNull(dataStore);
    }

    protected IDataStore DataStore { get; set; }

    private DeviceConfiguration? Configuration => DataStore.Configuration;

    public Task<int> InsertDeviceConfigurationAsync(DeviceConfiguration configuration)
    {
        // The caller's id is always overwritten, so every stored configuration has the same id and
        // the configurationId arguments elsewhere are not used to look it up.
        configuration.Id = ConfigurationConstants.ConfigurationId;
        DataStore.Configuration = configuration;
        // Any guide set earlier through SetDeviceGuideAsync is replaced by this configuration's
        // guide, even when that guide is null.
        DataStore.DeviceGuide = configuration.DeviceGuide;
        return Task.FromResult(configuration.Id);
    }

    /// <summary>
    /// The in-memory store always keeps the parameters with the configuration, so the flag changes
    /// nothing; the configuration is returned itself, not a copy.
    /// </summary>
    public DeviceConfiguration? GetDeviceConfiguration(int configurationId, bool includeParameters) => Configuration;

    public Task<Layout?> GetLayoutAsync(int configurationId) => Task.FromResult(Configuration?.Layout);

    public Task<MenuItem?> GetMenuItemAsync(int configurationId, int menuItemIndex, int frameIndex)
    {
        var menuItem = FindMenuItem(menuItemIndex);
        return Task.FromResult(menuItem is null ? null : LayoutCloner.Clone(menuItem));
    }

    public Task<Frame?> GetFrameItemAsync(int configurationId, int menuItemIndex, int frameIndex)
    {
        var frame = FindMenuItem(menuItemIndex)?.Frames.FirstOrDefault(f => f.Index == frameIndex);
        return Task.FromResult(frame is null ? null : LayoutCloner.Clone(frame));
    }

    /// <summary>
    /// Unlike the two lookups above, this returns the stored frame list itself, so changes to it
    /// change the stored menu item. An unknown index gives a new empty list.
    /// </summary>
    public Task<IList<Frame>> GetMenuItemFramesAsync(int menuItemIndex) =>
        Task.FromResult<IList<Frame>>(FindMenuItem(menuItemIndex)?.Frames ?? []);

    /// <summary>
    /// ToList takes the elements at call time; later layout changes do not show up in the result.
    /// </summary>
    public Task<IEnumerable<IDependable>> GetDependableUiAsync(int configurationId) =>
        Task.FromResult(Configuration?.Layout.FindAllDependableUiElements().ToList() ?? Enumerable.Empty<IDependable>());

    public Task<List<SearchResult>> FindComponentsWithLocalizationAsync(string searchTerm, int configurationId) =>
        Task.FromResult(Configuration is null ? [] : SearchHelper.SearchMenuItems(Configuration.Layout.MenuItems, searchTerm).ToList());

    public Task<ParameterContext?> GetParameterContextAsync(int configurationId, int parameterId) =>
        Task.FromResult(Configuration?.Properties.GetValueOrDefault(parameterId));

    /// <summary>
    /// This is the live dictionary, not a selection; it is null when nothing is stored.
    /// </summary>
    public Task<Dictionary<int, ParameterContext>?> GetParameterContextsAsync(int configurationId) =>
        Task.FromResult(Configuration?.Properties);

    public Dictionary<int, ParameterContext> GetParameterContexts(int[] parameterIds) =>
        Select(Configuration?.Properties, parameterIds);

    public Task<Dictionary<int, ParameterContext>> GetParameterContextsWithDependenciesAsync(int configurationId, IEnumerable<int> parameterIds) =>
        Task.FromResult(SelectWithDependencies(Configuration?.Properties, parameterIds));

    public Task<Dictionary<int, ParameterContext>> GetParameterContextWithDependenciesAsync(int configurationId, int parameterId) =>
        Task.FromResult(SelectWithDependencies(Configuration?.Properties, [parameterId]));

    /// <summary>
    /// Only contexts flagged Modified are returned, under their stored keys; with no configuration
    /// the result is empty.
    /// </summary>
    public Task<Dictionary<int, ParameterContext>> GetModifiedParametersAsync() =>
        Task.FromResult((Configuration?.Properties ?? [])
            .Where(kv => kv.Value.Modified)
            .ToDictionary(kv => kv.Key, kv => ParameterCloner.Clone(kv.Value)));

    /// <summary>
    /// Stores the contexts under their keys and brings the device guide in line with the new values.
    /// </summary>
    public Task SetParameterContextsAsync(IDictionary<int, ParameterContext> parameterContexts)
    {
        if (Configuration is null)
        {
            return Task.CompletedTask;
        }

        // Existing entries are overwritten and new ids added; ids not in the input keep their
        // stored contexts.
        foreach (var (id, context) in parameterContexts)
        {
            Configuration.Properties[id] = context;
        }

        // The guide is updated once, after all writes, so the updater sees every new value
        // together with the rest of the stored properties.
        if (DataStore.DeviceGuide is not null)
        {
            _deviceGuideUpdater.Update(DataStore.DeviceGuide, Configuration.Properties);
        }

        return Task.CompletedTask;
    }

    public Task SetParameterContextsAsync(IEnumerable<ParameterContext> parameterContexts)
    {
        var contexts = parameterContexts.ToList();
        // Contexts with ParameterId <= 0 go to the geofence store under their string id and do not
        // update the device guide. A duplicate id in either group makes ToDictionary throw, and
        // the geofence group is already stored by the time the numeric group is built.
        SetParameterContexts(contexts.Where(c => c.ParameterId <= 0).ToDictionary(c => c.GetParameterId<string>()));
        return SetParameterContextsAsync(contexts.Where(c => c.ParameterId > 0).ToDictionary(c => c.ParameterId));
    }

    public ParameterContext? GetParameterContext(string geofenceParameterId) =>
        Configuration?.GeofenceProperties.GetValueOrDefault(geofenceParameterId);

    public Dictionary<string, ParameterContext>? GetParameterContexts() => Configuration?.GeofenceProperties;

    public Dictionary<string, ParameterContext> GetParameterContexts(string[] geofenceParameterIds) =>
        Select(Configuration?.GeofenceProperties, geofenceParameterIds);

    public Dictionary<string, ParameterContext> GetParameterContextsWithDependencies(IEnumerable<string> geofenceParameterIds) =>
        SelectWithDependencies(Configuration?.GeofenceProperties, geofenceParameterIds);

    public void SetParameterContexts(Dictionary<string, ParameterContext> parameterContexts)
    {
        if (Configuration is null)
        {
            return;
        }

        foreach (var (id, context) in parameterContexts)
        {
            Configuration.GeofenceProperties[id] = context;
        }
    }

    /// <summary>
    /// Only the geofence contexts are cleared; numeric parameters and geozones stay.
    /// </summary>
    public void ResetParameterContexts() => Configuration?.GeofenceProperties.Clear();

    public ManualGeozone? GetGeozone(int geozoneId) => Configuration?.Geozones.GetValueOrDefault(geozoneId);

    public IEnumerable<ManualGeozone> GetGeozones() => Configuration?.Geozones.Values.ToList() ?? [];

    public void SaveGeozone(int geozoneId, ManualGeozone geozone)
    {
        if (Configuration is not null)
        {
            Configuration.Geozones[geozoneId] = geozone;
        }
    }

    /// <summary>
    /// Removing an id that is not stored does nothing.
    /// </summary>
    public void DeleteGeozone(int geozoneId) => Configuration?.Geozones.Remove(geozoneId);

    public Task<DeviceGuide?> GetDeviceGuideAsync(int configurationId) => Task.FromResult(DataStore.DeviceGuide);

    public Task SetDeviceGuideAsync(DeviceGuide deviceGuide)
    {
        DataStore.DeviceGuide = deviceGuide;
        return Task.CompletedTask;
    }

    private MenuItem? FindMenuItem(int menuItemIndex) =>
        Configuration?.Layout.MenuItems.FirstOrDefault(m => m.Index == menuItemIndex);

    /// <summary>
    /// Ids missing from contexts are skipped, a null dictionary gives an empty result, and repeated
    /// ids collapse into one entry.
    /// </summary>
    private static Dictionary<TKey, ParameterContext> Select<TKey>(Dictionary<TKey, ParameterContext>? contexts, IEnumerable<TKey> ids)
        where TKey : notnull
    {
        var selected = new Dictionary<TKey, ParameterContext>();
        foreach (var id in ids)
        {
            if (contexts is not null && contexts.TryGetValue(id, out var context))
            {
                selected[id] = context;
            }
        }

        return selected;
    }

    /// <summary>
    /// The contexts of the ids and of every parameter that depends on them (the dependent ids are
    /// already resolved through the whole graph).
    /// </summary>
    private static Dictionary<TKey, ParameterContext> SelectWithDependencies<TKey>(Dictionary<TKey, ParameterContext>? contexts, IEnumerable<TKey> ids)
        where TKey : notnull
    {
        // Example: ids [5], where 5 lists dependents 7 and 9 and 9 is not stored, gives {5, 7}.
        // Dependents of 7 are not looked up again here.
        var selected = Select(contexts, ids);
        var dependentIds = selected.Values
            .SelectMany(context => context.DependencyProperties?.GetDependentIds<TKey>() ?? [])
            .ToList();
        // A dependent that is also a requested id is written again under the same key with the
        // same context.
        foreach (var (id, context) in Select(contexts, dependentIds))
        {
            selected[id] = context;
        }

        return selected;
    }
}
