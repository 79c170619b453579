using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.Search;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.Data.Common.Interfaces;

/// <summary>
/// Access to the stored device configuration: its layout, parameter contexts (int ids), geofence
/// parameter contexts (string ids), geozones and device guide.
/// </summary>
public interface IDataService
{
    Task<int> InsertDeviceConfigurationAsync(DeviceConfiguration configuration);
    DeviceConfiguration? GetDeviceConfiguration(int configurationId, bool includeParameters);
    Task<Layout?> GetLayoutAsync(int configurationId);

    /// <summary>
    /// Menu items and frames are copies, so filling them with values leaves the stored layout as it was.
    /// </summary>
    Task<MenuItem?> GetMenuItemAsync(int configurationId, int menuItemIndex, int frameIndex);
    Task<Frame?> GetFrameItemAsync(int configurationId, int menuItemIndex, int frameIndex);
    Task<IList<Frame>> GetMenuItemFramesAsync(int menuItemIndex);
    Task<IEnumerable<IDependable>> GetDependableUiAsync(int configurationId);
    Task<List<SearchResult>> FindComponentsWithLocalizationAsync(string searchTerm, int configurationId);

    Task<ParameterContext?> GetParameterContextAsync(int configurationId, int parameterId);
    Task<Dictionary<int, ParameterContext>?> GetParameterContextsAsync(int configurationId);
    Dictionary<int, ParameterContext> GetParameterContexts(int[] parameterIds);
    Task<Dictionary<int, ParameterContext>> GetParameterContextsWithDependenciesAsync(int configurationId, IEnumerable<int> parameterIds);
    Task<Dictionary<int, ParameterContext>> GetParameterContextWithDependenciesAsync(int configurationId, int parameterId);

    /// <summary>
    /// Copies of the modified parameter contexts.
    /// </summary>
    Task<Dictionary<int, ParameterContext>> GetModifiedParametersAsync();
    Task SetParameterContextsAsync(IDictionary<int, ParameterContext> parameterContexts);

    /// <summary>
    /// Contexts with a positive ParameterId are stored as parameters, the others as geofence parameters.
    /// </summary>
    Task SetParameterContextsAsync(IEnumerable<ParameterContext> parameterContexts);

    ParameterContext? GetParameterContext(string geofenceParameterId);
    Dictionary<string, ParameterContext>? GetParameterContexts();
    Dictionary<string, ParameterContext> GetParameterContexts(string[] geofenceParameterIds);
    Dictionary<string, ParameterContext> GetParameterContextsWithDependencies(IEnumerable<string> geofenceParameterIds);
    void SetParameterContexts(Dictionary<string, ParameterContext> parameterContexts);

    /// <summary>
    /// Drops every geofence parameter context.
    /// </summary>
    void ResetParameterContexts();

    ManualGeozone? GetGeozone(int geozoneId);
    IEnumerable<ManualGeozone> GetGeozones();
    void SaveGeozone(int geozoneId, ManualGeozone geozone);
    void DeleteGeozone(int geozoneId);

    Task<DeviceGuide?> GetDeviceGuideAsync(int configurationId);
    Task SetDeviceGuideAsync(DeviceGuide deviceGuide);
}
