using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.LayoutModels;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.ParameterEditor.Parameters;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Configurator.StaticResources;
using Localization.Client;

namespace Configurator.ParameterEditor;

/// <summary>
/// What a save does with the configuration and recovery passwords.
/// </summary>
public record PasswordState(ConfigurationPasswordState ConfigurationPasswordState, ConfigurationPasswordState RecoveryConfigurationPasswordState);

/// <summary>
/// Edits the stored parameters keyed by T: the contexts of the edited parameters and of those that
/// depend on them are loaded into the dependency tree, the values go through its validation and
/// dependency solving, and the contexts are stored back, also when an update of a batch fails
/// part way (the tree rolls nothing back).
/// </summary>
public abstract class ParameterEditing<T> where T : notnull
{
    protected ParameterEditing(IDependencyTree<T> dependencyTree, IDataService dataService, CurrentDevice currentDevice,
        IConfigurationTranslatorFactory configurationTranslatorFactory)
    {
        DependencyTree = dependencyTree;
        DataService = dataService;
        CurrentDevice = currentDevice;
        ConfigurationTranslatorFactory = configurationTranslatorFactory;
    }

    protected IDependencyTree<T> DependencyTree { get; }
    protected IDataService DataService { get; }
    protected CurrentDevice CurrentDevice { get; }
    protected IConfigurationTranslatorFactory ConfigurationTranslatorFactory { get; }

    public async Task<Result<DtResponse>> UpdateParameterAsync(int configurationId, T parameterId, string value,
        bool forceDependencyUpdate, bool convertValue, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        await LoadTreeAsync(configurationId, await GetParameterContextWithDependenciesAsync(parameterId));
        var result = DependencyTree.UpdateParameter(parameterId, value, forceDependencyUpdate, convertValue);
        await SetParameterContextsAsync(DependencyTree.GetParameterContextDictionary());
        return result;
    }

    public async Task<Result<DtResponse>> UpdateParametersAsync(int configurationId, List<RawParameter<T>> parameters,
        bool skipNotExisting, bool skipErrors, bool includeAllFails, bool convertValues, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        await LoadTreeAsync(configurationId, await GetParameterContextsWithDependenciesAsync(parameters.Select(p => p.Id)));
        var result = DependencyTree.UpdateParameters(parameters, skipNotExisting, skipErrors, includeAllFails, convertValues);
        await SetParameterContextsAsync(DependencyTree.GetParameterContextDictionary());
        return result;
    }

    /// <summary>
    /// Puts the parameters back to their default values; ids that are not stored are skipped, and a
    /// default that does not validate becomes a warning.
    /// </summary>
    public async Task<Result<DtResponse>> ResetParametersAsync(int configurationId, IEnumerable<T> parameterIds,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var contexts = await GetParameterContextsWithDependenciesAsync(parameterIds);
        var defaults = parameterIds
            .Where(contexts.ContainsKey)
            .Select(id => new RawParameter<T>(id, contexts[id].ParameterProperties.Default ?? string.Empty))
            .ToList();
        await LoadTreeAsync(configurationId, contexts);
        var result = DependencyTree.UpdateParameters(defaults, skipNotExisting: true, skipErrors: true);
        await SetParameterContextsAsync(DependencyTree.GetParameterContextDictionary());
        return result;
    }

    /// <summary>
    /// Checks a password entered for one of the layout's password parameters against the current one.
    /// </summary>
    public async Task<Result> ValidatePasswordAsync(int configurationId, T parameterId, string password, CancellationToken cancellationToken)
    {
        var layout = await DataService.GetLayoutAsync(configurationId);
        if (layout is null)
        {
            return Result.Fail(Resources.GetLayoutFail);
        }

        var parameter = await GetParameterContextAsync(parameterId);
        if (parameter is null || !IsPassword(parameterId, layout))
        {
            return Result.Fail(string.Format(Resources.ParameterDoesNotExistsFmt, parameterId));
        }

        return await ValidatePasswordAsync(parameter, layout, password, cancellationToken);
    }

    /// <summary>
    /// The parameters to write to the device, and what to do with the passwords. Password
    /// parameters are not written as parameters; with a device connected, only the parameters it
    /// reports are kept.
    /// </summary>
    public async Task<Result<ModifiedParameters>> GetModifiedParametersAsync(int configurationId)
    {
        var layout = await DataService.GetLayoutAsync(configurationId);
        if (layout is null)
        {
            return Result.Fail<ModifiedParameters>(Resources.GetLayoutFail);
        }

        var modifiedParameters = (await GetModifiedParametersAsync()).Values.ToList();
        var passwordState = HandleModifiedPasswords(layout, modifiedParameters);
        if (CurrentDevice.Connected)
        {
            modifiedParameters = HandleOnlineModifiedParameters(modifiedParameters);
        }

        var parameters = modifiedParameters
            .Distinct()
            .Where(parameter => !parameter.GetParameterId<T>().Equals(default(T)))
            .Select(parameter => new ModifiedParameter
            {
                ParameterId = parameter.ParameterId,
                GeofenceId = parameter.ParameterProperties.GeofenceId,
                OldParameterValue = parameter.ParameterProperties.OldParameterValue ?? string.Empty,
                NewParameterValue = parameter.ParameterValue,
                Label = parameter.ParameterProperties.Label ?? string.Empty,
            })
            .ToList();

        return Result.Ok(new ModifiedParameters(parameters, passwordState.ConfigurationPasswordState,
            passwordState.RecoveryConfigurationPasswordState));
    }

    protected abstract Task<Dictionary<T, ParameterContext>> GetModifiedParametersAsync();
    protected abstract Task<ParameterContext> GetParameterContextAsync(T parameterId);
    protected abstract Task<Dictionary<T, ParameterContext>> GetParameterContextsWithDependenciesAsync(IEnumerable<T> parameterIds);
    protected abstract Task<Dictionary<T, ParameterContext>> GetParameterContextWithDependenciesAsync(T parameterId);
    protected abstract Task SetParameterContextsAsync(IDictionary<T, ParameterContext> parameterContexts);

    protected virtual bool IsPassword(T parameterId, Layout layout) => false;

    protected virtual PasswordState HandleModifiedPasswords(Layout layout, List<ParameterContext> modifiedParameters) =>
        new(ConfigurationPasswordState.NoChange, ConfigurationPasswordState.NoChange);

    protected virtual Task<Result> ValidatePasswordAsync(ParameterContext parameter, Layout layout, string password, CancellationToken cancellationToken) =>
        Task.FromResult(Result.Fail(Resources.IncorrectPassword));

    protected virtual List<ParameterContext> HandleOnlineModifiedParameters(List<ParameterContext> modifiedParameters) => modifiedParameters;

    private async Task LoadTreeAsync(int configurationId, Dictionary<T, ParameterContext> parameterContexts) =>
        DependencyTree.LoadParameterContexts(parameterContexts, await DataService.GetDependableUiAsync(configurationId));
}
