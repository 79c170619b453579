/*
 * Declares a dependency-tree moderator keyed by parameter id type T. It builds and updates the
 * tree from configuration parameters and UI dependables, loads and reads parameter contexts,
 * applies raw values, loads defaults and saves changes asynchronously.
 */
using Configurator.LayoutModels;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Configuration.Models;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.DependencyBuilder;

public interface IDtModerator<T>
{
    DtResponse BuildAndUpdateDependencyTree(
        ConfigurationParameters<T> configParams,
        IEnumerable<IDependable> dependableUi);

    Dictionary<T, ParameterContext> GetCurrentParameterContextDictionary();

    void LoadParameterContexts(Dictionary<T, ParameterContext> parameterContextList,
        List<IDependable> uiContextList);

    Task SaveDependencyTreeChanges();
    /// <summary>
    /// Unlike the other update members, this one wraps its DtResponse in a Result, so a failure can
    /// come back without a response.
    /// </summary>
    Result<DtResponse> UpdateParametersSilently(IEnumerable<RawParameter<T>> parametersWithValues);
    DtResponse LoadDefaultValues(List<T> parametersToSkip);
}
