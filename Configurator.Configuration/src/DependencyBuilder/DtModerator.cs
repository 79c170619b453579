/*
 * Exposes the dependency tree, the builder and the data service behind one interface. Most methods
 * simply forward to the tree or the builder. UpdateParametersSilently always passes silent: true,
 * and SaveDependencyTreeChanges takes the contexts returned by the tree and writes them through
 * the data service asynchronously.
 */
using Configurator.Configuration.Models;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.ParameterEditor.Interfaces;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.ParameterEditor.Parameters;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.DependencyBuilder;

public class DtModerator<T>(IDependencyTree<T> dependencyTree, IDataService dataService, IDependencyBuilder<T> dependencyBuilder) 
    : IDtModerator<T> where T : notnull
{
    public DtResponse BuildAndUpdateDependencyTree(ConfigurationParameters<T> configParams, IEnumerable<IDependable> dependableUi)
    {
        return dependencyBuilder.BuildAndSetDependencies(configParams, dependableUi);
    }

    public DtResponse LoadDefaultValues(List<T?> parametersToSkip)
    {
        return dependencyTree.LoadDefaultValues(parametersToSkip);
    }

    public Result<DtResponse> UpdateParametersSilently(IEnumerable<RawParameter<T?>> parametersWithValues)
    {
        // silent is fixed to true here; a non-silent update cannot be requested through this
        // method.
        return dependencyTree.UpdateParameters(parametersWithValues, silent: true);
    }

    public Dictionary<T, ParameterContext> GetCurrentParameterContextDictionary()
    {
        return dependencyTree.GetParameterContextDictionary();
    }

    public void LoadParameterContexts(Dictionary<T, ParameterContext> parameterContextList,
        List<IDependable> uiContextList)
    {
        dependencyTree.LoadParameterContexts(parameterContextList, uiContextList);
    }

    public async Task SaveDependencyTreeChanges()
    {
        // The tree produces the contexts first, and only then are they written. Any exception from
        // the data service surfaces through the returned Task.
        var parameterContexts = dependencyTree.SaveDependencyTree();

        await dataService.SetParameterContextsAsync(parameterContexts);
    }
}
