using Configurator.Base.Configuration;
using Configurator.Configuration.Csv.Geofence;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.ParameterEditor;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.ParameterEditor.Parameters;
using Configurator.Shared.Web;
using Localization.Client;

namespace Configurator.Configuration;

/// <summary>
/// Edits the geofence parameters, which are keyed by their string geofence id.
/// </summary>
public class GeofenceParameterEditing(IDependencyTree<string> dependencyTree, IDataService dataService,
    CurrentDevice currentDevice, IConfigurationTranslatorFactory configurationTranslatorFactory)
    : ParameterEditing<string>(dependencyTree, dataService, currentDevice, configurationTranslatorFactory)
{
    /// <summary>
    /// Always targets ConfigurationConstants.ConfigurationId.
    /// </summary>
    public Task<Result<DtResponse>> UpdateGeoParameterAsync(string parameterId, string value, CancellationToken ct) =>
        UpdateParameterAsync(ConfigurationConstants.ConfigurationId, parameterId, value, false, false, ct);

    /// <summary>
    /// With skipErrors, unknown ids and invalid values become warnings instead of failing the batch.
    /// </summary>
    public Task<Result<DtResponse>> UpdateGeoParametersAsync(GeofenceParameter[] parameters, bool skipErrors, CancellationToken ct) =>
        UpdateParametersAsync(ConfigurationConstants.ConfigurationId, [.. parameters], skipErrors, skipErrors, false, false, ct);

    /// <summary>
    /// Only contexts marked Modified are returned. A null result from DataService counts as none.
    /// </summary>
    protected override Task<Dictionary<string, ParameterContext>> GetModifiedParametersAsync() =>
        Task.FromResult((DataService.GetParameterContexts() ?? []).Where(kv => kv.Value.Modified).ToDictionary());

    protected override Task<ParameterContext> GetParameterContextAsync(string parameterId) =>
        Task.FromResult(DataService.GetParameterContext(parameterId));

    /// <summary>
    /// DataService resolves the dependencies; ids are passed through as given.
    /// </summary>
    protected override Task<Dictionary<string, ParameterContext>> GetParameterContextsWithDependenciesAsync(IEnumerable<string> parameterIds) =>
        Task.FromResult(DataService.GetParameterContextsWithDependencies(parameterIds));

    /// <summary>
    /// The same lookup as for a list, with one id.
    /// </summary>
    protected override Task<Dictionary<string, ParameterContext>> GetParameterContextWithDependenciesAsync(string parameterId) =>
        Task.FromResult(DataService.GetParameterContextsWithDependencies([parameterId]));

    protected override Task SetParameterContextsAsync(IDictionary<string, ParameterContext> parameterContexts)
    {
        // Copies the entries into a new dictionary, so later adds or removes on the caller's
        // dictionary do not reach DataService.
        DataService.SetParameterContexts(new Dictionary<string, ParameterContext>(parameterContexts));
        return Task.CompletedTask;
    }
}
